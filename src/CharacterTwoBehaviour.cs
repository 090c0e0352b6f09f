/*
 * Runs the player character in a level: movement, jumping, three kinds of shot with sounds,
 * pickups, armor and HP shown on sliders, and scene changes at a goal or on death. Update runs its
 * steps in a fixed order each frame. The power-up and speed-up steps overwrite the bullet index
 * and move speed every frame, and HPUI refreshes the HP slider just before GameFinish reads it.
 * Trigger contacts handle pickups and the goal, while solid collisions with enemies cost armor
 * first and then HP.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class CharacterTwoBehaviour : MonoBehaviour
{
    //Character Status
    private int charSpeed = 5;
    private int charHP = 10;
    private int charInitialDmg = 1;
    public int charCurrentDmg = 1;
    /// <summary>
    /// Entries 0, 1 and 2 are used for the normal, power-up and ultimate shots. Each prefab needs a
    /// Rigidbody2D and a BulletBehaviour.
    /// </summary>
    [SerializeField]private List<GameObject> charBullets = new List<GameObject>();
    private int charArmor;
    private float charUltimateBarFill;
    private bool isCharUltBarFull;
    private int charBulletIndex;
    //Character Sliders
    public Slider ultimateTimerSlider;
    public Slider ArmorSlider;
    public Slider HPslider;
    //Character Jumping
    public int jumpForce;
    private Vector2 charTransform;
    private Rigidbody2D rb;
    //Power Ups
    private bool isBullet2nd;
    private float bullet2ndPowerUpTimer = 10;
    public Transform spawnPoint;
    private bool isSpeedup;
    /// <summary>
    /// Seconds left on the speed boost; charSpeedUp resets it to 20 while no boost is active.
    /// </summary>
    private float speedUpTimer = 20;
    //Sound Effects
    public AudioSource aSource;
    public AudioClip BulletSfx;
    public AudioClip PBulletSfx;
    public AudioClip SSbulletSfx;
    public AudioClip PlayerHurt;
    //Load scene
    [SerializeField] private string loadlevel;
    [SerializeField] private string GameOver;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        //Player functions
        PlayerMovement();
        PlayerJump();
        PlayerFire();
        UltimateTimer();
        Bullet2ndFire();
        charSpeedUp();
        ArmorUI();
        HPUI();
        GameFinish();
    }

    private void PlayerMovement()
    {
        charTransform = transform.position;

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            charTransform.x -= charSpeed * Time.deltaTime;
            transform.eulerAngles = new Vector2(0, 180);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            // At speed 15 and a 0.02 s frame this is 0.3 units; the y rotation of 180 flips the
            // direction TransformDirection gives to shots.
            charTransform.x += charSpeed * Time.deltaTime;
            transform.eulerAngles = new Vector2(0, 0);
        }
        transform.position = charTransform;
    }

    private void PlayerJump()
    {
        if ((Input.GetKeyDown(KeyCode.Space)) && isGrounded())
        {
            rb.AddForce(Vector2.up * jumpForce * 100);
        }
    }

    private bool isGrounded()
    {
        ContactPoint2D[] contactPoint = new ContactPoint2D[1];
        rb.GetContacts(contactPoint);
        // Only the first contact is read; the character is grounded only when that collider exists
        // and is tagged "platform".
        if (contactPoint[0].collider && contactPoint[0].collider.tag.Equals("platform"))
        {
            return true;
        }
        else
            return false;
    }

    private void PlayerFire()
    {
        // The two Z branches spawn the same charBullets[charBulletIndex] and differ only in the
        // sound, which is chosen by whether the power-up is active.
        if (Input.GetKeyDown(KeyCode.Z) && !isBullet2nd)
        {
            GameObject bullet = Instantiate(charBullets[charBulletIndex], spawnPoint.position, spawnPoint.rotation);
            Rigidbody2D rigidBullet = bullet.GetComponent<Rigidbody2D>();
            int Speed = bullet.GetComponent<BulletBehaviour>().speed;
            rigidBullet.AddForce(transform.TransformDirection(Vector2.right) * 100 * Speed);
            aSource.PlayOneShot(BulletSfx);
        }
        else if (isBullet2nd && Input.GetKeyDown(KeyCode.Z))
        {
            GameObject bullet = Instantiate(charBullets[charBulletIndex], spawnPoint.position, spawnPoint.rotation);
            Rigidbody2D rigidBullet = bullet.GetComponent<Rigidbody2D>();
            int Speed = bullet.GetComponent<BulletBehaviour>().speed;
            rigidBullet.AddForce(transform.TransformDirection(Vector2.right) * 100 * Speed);
            aSource.PlayOneShot(PBulletSfx);
        }
        else if (Input.GetKeyUp(KeyCode.X) && (ultimateTimerSlider.value == ultimateTimerSlider.maxValue))
        {
            // The ultimate fires when X is released, not when it is pressed. It only fires while
            // the slider sits exactly at its maximum, and firing empties the slider.
            GameObject highPower = Instantiate(charBullets[2], spawnPoint.position, spawnPoint.rotation);
            Rigidbody2D rigidPower = highPower.GetComponent<Rigidbody2D>();
            int Speed = highPower.GetComponent<BulletBehaviour>().speed;
            rigidPower.AddForce(transform.TransformDirection(Vector2.right) * 100 * Speed);
            ultimateTimerSlider.value = 0;
            aSource.PlayOneShot(SSbulletSfx);
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Each pickup branch applies its effect and destroys the pickup. Armor and HP add 5, and
        // ArmorUI and HPUI later cap them at their slider maximums.
        string collTag = coll.gameObject.tag;

        //Character collide with power up - Bullet Two
        if(collTag.Equals("BulletTwo"))
        {
            isBullet2nd = true;
            Destroy(coll.gameObject);
        }
        else if (collTag.Equals("Armor"))
        {
            charArmor += 5;
            Destroy(coll.gameObject);
        }
        else if (collTag.Equals("HP"))
        {
            charHP += 5;
            Destroy(coll.gameObject);
        }
        else if (collTag.Equals("SpeedUp"))
        {
            isSpeedup = true;
            Destroy(coll.gameObject);
        }
        else if (collTag.Equals("GM"))
        {
            // Switches to the scene named in loadlevel; the goal object is destroyed as well.
            SceneManager.LoadScene(loadlevel);
            Destroy(coll.gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        string collTag = coll.gameObject.tag;

        //Enemy collision
        if (collTag.Equals("Enemy"))
        {
            // Objects tagged "Enemy" must carry an EnemyBehaviour. Its atkDmg, 5 by default, goes
            // through CharDamage, and the enemy is destroyed on contact.
            int atkDmg = coll.gameObject.GetComponent<EnemyBehaviour>().atkDmg;
            print(atkDmg + "deduction");
            CharDamage(atkDmg);
            aSource.PlayOneShot(PlayerHurt);
            Destroy(coll.gameObject);
        }    
    }

    private void charSpeedUp()
    {
        if (isSpeedup)
        {
            // The boost gives speed 20 for 20 seconds, 1000 frames at 0.02 s. When it ends, the
            // else branch sets 15 and refills the timer. Picking up another boost during one does
            // not extend it.
            charSpeed = 20;
            speedUpTimer -= Time.deltaTime;
            if (speedUpTimer <= 0)
            {
                isSpeedup = false;
            }
        }
        else
        {
            charSpeed = 15;
            speedUpTimer = 20;
        }
    }

    private void Bullet2ndFire()
    {

        if (isBullet2nd)
        {
            // The index is overwritten every frame; the power-up lasts 10 seconds and then falls
            // back to entry 0.
            charBulletIndex = 1;
            bullet2ndPowerUpTimer -= Time.deltaTime;
            if (bullet2ndPowerUpTimer <= 0)
            {
                isBullet2nd = false;
            }
        }
        else
        {
            charBulletIndex = 0;
            bullet2ndPowerUpTimer = 10;
        }
    }

    //Character ultimate bullet timer slider
    private void UltimateTimer()
    {
        if ((ultimateTimerSlider.value) < (ultimateTimerSlider.maxValue))
        {
            // The slider gains one unit per second of game time; the else branch pins it at
            // maxValue, the exact value the X release checks for.
            ultimateTimerSlider.value += Time.deltaTime;
            
        }
        else
        {
            ultimateTimerSlider.value = ultimateTimerSlider.maxValue;
        }
    }

    //UI for character armor slider
    private void ArmorUI()
    {
        // Keeps charArmor within the slider range. With a maxValue of 10, armor 8 plus a pickup of
        // 5 gives 13, which is cut back to 10 in both the slider and the field.
        if (charArmor <= ArmorSlider.maxValue)
        {
            ArmorSlider.value = charArmor;
        }
        else
        {
            ArmorSlider.value = ArmorSlider.maxValue;
            charArmor = (int)ArmorSlider.maxValue;
        }
    }

    // Character damage when there is armor and HP
    private void CharDamage(int dmg)
    {
        // Armor absorbs a hit first; with armor 3 and damage 5, armor drops to 0 and HP loses 2.
        if(charArmor >= dmg)
        {
            // When armor equals the damage, as with 5 against 5, armor reaches 0 and HP is
            // untouched.
            charArmor -= dmg;
        }
        else if(charArmor < dmg)
        {
            int damage = dmg - charArmor;
            charHP -= damage;
            charArmor = 0;

        }
    }

    //UI for character HP
    private void HPUI()
    {
        // Caps charHP at the slider maximum the same way, so an HP pickup never raises HP above
        // it.
        if (charHP <= HPslider.maxValue)
        {
            HPslider.value = charHP;
        }
        else
        {
            HPslider.value = HPslider.maxValue;
            charHP = (int)HPslider.maxValue;
        }
    }

    //Character HP reaches 0 then game is end and loads next scene
    private void GameFinish()
    {
        // Reads the slider rather than charHP, so it relies on HPUI having run earlier in the same
        // Update. HP at or below the slider minimum loads the scene named in GameOver.
        if(HPslider.value <= HPslider.minValue)
        {
            Debug.Log("Dead");
            SceneManager.LoadScene(GameOver);
        }
    }

    //Getters and Setters

    public int GetCharHP() { return charHP; }
    public int GetCharMovespeed() { return charSpeed; }
    public int GetCharCurrentDmg() { return charCurrentDmg; }
    public int GetCharArmor() { return charArmor; }
    /// <summary>
    /// Only these accessors touch charUltimateBarFill; the ultimate shot is driven by
    /// ultimateTimerSlider.
    /// </summary>
    public float GetCharacterUltBarValue() { return charUltimateBarFill; }
    public GameObject GetCharBullet(int i) { return charBullets[i]; }
    public List<GameObject> GetCharacterBulletList() { return charBullets; }
    public int GetCharCurrentBulletIndex() { return charBulletIndex; }
    public GameObject GetCharCurrentBullet() { return charBullets[charBulletIndex]; }

    public void SetCharHP(int hp) { charHP = hp; }
    /// <summary>
    /// A speed set here lasts only until the next charSpeedUp call replaces it.
    /// </summary>
    public void SetCharMovespeed(int speed) { charSpeed = speed; }
    public void SetCharCurrentDmg(int currDmg) { charCurrentDmg = currDmg; }
    public void SetCharArmor(int armor) { charArmor = armor; }
    public void SetCharacterUltBarValue(float ultBarVal) { charUltimateBarFill = ultBarVal; }
    public void SetCharBullet(int i, GameObject g) { charBullets[i] = g; }
    public void SetCharacterBulletList(List<GameObject> bullets) { charBullets = bullets; }
    /// <summary>
    /// An index set here lasts only until Bullet2ndFire overwrites it on the next frame.
    /// </summary>
    public void SetCharCurrentBulletIndex(int index) { charBulletIndex = index; }
    public void SetCharCurrentBullet(GameObject currBullet) { charBullets[charBulletIndex] = currBullet; }
}
