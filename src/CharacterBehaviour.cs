/*
 * Drives a player character each frame: arrow keys move it by setting the transform directly,
 * Space jumps when it stands on a platform, Z fires the current bullet prefab, and X fires entry 2
 * once the ultimate slider is full. Update runs these steps in a fixed order. Because PlayerFire
 * runs before bullet2ndFire, a shot uses the bullet index chosen on the previous frame. Touching
 * an object tagged "BulletTwo" starts a ten-second power-up that switches shots to entry 1 of the
 * bullet list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CharacterBehaviour : MonoBehaviour
{
    //Character status
    private int charSpeed = 15;
    private int charHP = 10;
    private int charInitialDmg = 1;
    private int charcurrentDmg = 1;
    /// <summary>
    /// Firing indexes this list directly, so it needs at least three prefabs, entries 0 to 2.
    /// Firing also reads a Rigidbody2D and a BulletBehaviour from each prefab.
    /// </summary>
    [SerializeField]private List<GameObject> charBullets = new List<GameObject>();
    private int charArmor = 5;
    private float charUltimateBarFill;
    private bool isCharUltBarFull;
    private int charBulletIndex;

    //Extra Slider - For UI
    public Slider ssSlider;

    //Jumping
    public int jumpForce;
    private Vector2 charTransform;
    private Rigidbody2D rb;
    //Power up
    private bool isBullet2nd;
    /// <summary>
    /// Seconds left on the power-up; bullet2ndFire resets it to 10 on every frame the power-up is
    /// off.
    /// </summary>
    private float bullet2ndPowerUpTime = 10;
    public Transform spawnPoint;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        //Different additional features of Character
        PlayerMovement();
        PlayerJump();
        PlayerFire();
        UltimateTimer();
        bullet2ndFire();
    }

    private void PlayerMovement()
    {
        charTransform = transform.position;

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            // At speed 15 and a 0.02 s frame the character moves 0.3 units. Left wins when both
            // arrows are held, and the y rotation of 180 also turns the direction that shots are
            // aimed.
            charTransform.x -= charSpeed * Time.deltaTime;
            transform.eulerAngles = new Vector2(0, 180);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            charTransform.x += charSpeed * Time.deltaTime;
            transform.eulerAngles = new Vector2(0, 0);
        }
        transform.position = charTransform;
    }

    private void PlayerJump()
    {
        if ((Input.GetKeyDown(KeyCode.Space)) && IsGrounded())
        {
            // The force is jumpForce times 100, applied during a single frame; a jumpForce of 5
            // gives 500.
            rb.AddForce(Vector2.up * jumpForce * 100);
        }
    }

    private bool IsGrounded()
    {
        // Only one contact is read, so the character counts as grounded only when that first
        // contact's collider is tagged "platform". With no contacts the collider stays null and
        // the result is false.
        ContactPoint2D[] contactPoint = new ContactPoint2D[1];
        rb.GetContacts(contactPoint);
        if (contactPoint[0].collider && contactPoint[0].collider.tag.Equals("platform"))
        {
            return true;
        }
        else
            return false;
    }

    private void PlayerFire()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            // The Z key fires the current bullet: entry 1 while the power-up runs.
            GameObject bullet = Instantiate(charBullets[charBulletIndex], spawnPoint.position, spawnPoint.rotation);
            Rigidbody2D rigidBullet = bullet.GetComponent<Rigidbody2D>();
            int Speed = bullet.GetComponent<BulletBehaviour>().speed;
            // TransformDirection turns local right into world space, so a character rotated 180
            // degrees shoots left. A bullet speed of 10 gives a force of 1000.
            rigidBullet.AddForce(transform.TransformDirection(Vector2.right) * 100 * Speed);
        }
        else if (Input.GetKeyDown(KeyCode.X) && (ssSlider.value == ssSlider.maxValue))
        {
            // The ultimate shot always uses entry 2 and empties the slider, which UltimateTimer
            // then refills.
            GameObject highPower = Instantiate(charBullets[2], spawnPoint.position, spawnPoint.rotation);
            Rigidbody2D rigidPower = highPower.GetComponent<Rigidbody2D>();
            int Speed = highPower.GetComponent<BulletBehaviour>().speed;
            rigidPower.AddForce(transform.TransformDirection(Vector2.right) * 100 * Speed);
            ssSlider.value = 0;
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        string collTag = coll.gameObject.tag;
                
        //Character collide with power up - Bullet Two
        if (collTag.Equals("BulletTwo"))
        {
            // Setting the flag again while the power-up is running does not restart its countdown.
            isBullet2nd = true;
            Destroy(coll.gameObject);
        }
    }
    private void bullet2ndFire()
    {
        print(charBulletIndex);
        if (isBullet2nd)
        {
            // The index is reassigned every frame, so a value set through
            // SetCharCurrentBulletIndex lasts only until the next frame.
            charBulletIndex = 1;
            bullet2ndPowerUpTime -= Time.deltaTime;
            // With 0.02 s frames the ten seconds last 500 frames. On the frame after expiry the
            // else branch restores entry 0 and the full timer.
            if (bullet2ndPowerUpTime <= 0)
            {
                isBullet2nd = false;
            }
        }
        else
        {
            charBulletIndex = 0;
            bullet2ndPowerUpTime = 10;
        }
    }
    //Ultimate slider value
    private void UltimateTimer()
    {
        // The slider rises one unit per second, so a maxValue of 10 fills in 10 seconds. The else
        // branch pins the value at maxValue, the exact value the X shot checks for.
        if ((ssSlider.value) < (ssSlider.maxValue))
        {
            ssSlider.value += Time.deltaTime;
        }
        else
        {
            ssSlider.value = ssSlider.maxValue;
        }
    }

    //Getters and setters for character status component

    public int GetcharHP() { return charHP; }
    public int GetcharSpeed() { return charSpeed; }
    public int GetcharcurrentDmg() { return charcurrentDmg; }
    public int GetcharArmor() { return charArmor; }
    /// <summary>
    /// charUltimateBarFill is only read and written through these accessors; the ultimate shot is
    /// driven by the slider, not by this field.
    /// </summary>
    public float GetcharUltimateBarFill() { return charUltimateBarFill; }
    public GameObject GetcharBullets(int i) { return charBullets[i]; }
    public List<GameObject> GetCharBulletList() { return charBullets; }
    public int GetCharCurrentBulletIndex() { return charBulletIndex; }
    public GameObject GetCharCurrentBullet() { return charBullets[charBulletIndex]; }

    public void SetcharHP(int hp) { charHP = hp; }
    public void SetcharSpeed(int speed) { charSpeed = speed; }
    public void SetcharcurrentDmg(int damage) { charcurrentDmg = damage; }
    public void SetcharArmor(int armor) { charArmor = armor; }
    public void SetcharUltimateBarFill(float ult) { charUltimateBarFill = ult; }
    public void SetcharBullets(int i, GameObject g) { charBullets[i] = g; }
    public void SetCharBulletList(List<GameObject> bullets) { charBullets = bullets; }
    public void SetCharCurrentBulletIndex(int index) { charBulletIndex = index; }
    public void SetCharCurrentBullet(GameObject currBullet) { charBullets[charBulletIndex] = currBullet; }
}
