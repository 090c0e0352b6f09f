/*
 * Moves an enemy straight toward a target each frame and flips its sprite to face that target. It
 * also takes damage from the player's bullets. Each bullet tag reads a different damage field from
 * the bullet's BulletBehaviour, subtracts it from health and destroys the bullet. Health at or
 * below zero destroys the enemy.
 */
using UnityEngine;

public class EnemyBehaviour : MonoBehaviour
{
    public int moveSpeed = 3;
    /// <summary>
    /// The player reads this on contact and takes it off armor first, then HP.
    /// </summary>
    public int atkDmg = 5;
    public int health = 5;
    private bool isPatroling;
    public Transform target;
    public int jumpForce;
    
    //Sound effect
    public AudioSource aSource;
    public AudioClip EnemyHurtSfx;

    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // MoveTowards steps at most moveSpeed times the frame time toward the target, 3 units per
        // second by default, and never passes it.
        transform.position = Vector2.MoveTowards(transform.position, target.position, moveSpeed * Time.deltaTime);
        FlipEnemy();
    }

    private void EnemyJump()
    {
        if (isGrounded())
        {
            // The force is jumpForce times 100, applied only when the first contact is tagged
            // "platform".
            rb.AddForce(Vector2.up * jumpForce * 100);
        }
    }

    private bool isGrounded()
    {
        ContactPoint2D[] contactPoint = new ContactPoint2D[1];
        rb.GetContacts(contactPoint);
        if (contactPoint[0].collider && contactPoint[0].collider.tag.Equals("platform"))
        {
            return true;
        }
        else
            return false;
    }

    //Flip Enemy Sprite direction
    private void FlipEnemy()
    {
        float positionX = transform.position.x;
        float TargetX = target.position.x;
        if(positionX > TargetX)
        {
            // The unflipped sprite is used while the target is to the left.
            GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        string collTag = coll.gameObject.tag;
        
        //Enemy collision with bullets
        if(collTag.Equals("Bullet"))
        {
            // With the default values a normal bullet does 2 damage, so a 5-health enemy needs
            // three hits (5, 3, 1, -1). A power bullet (5) or an ultimate (10) kills it at once.
            int normalDmgs = coll.gameObject.GetComponent<BulletBehaviour>().normalDmg;
            print(normalDmgs + "deduction");
            EnemyDmg(normalDmgs);
            aSource.PlayOneShot(EnemyHurtSfx);
            Destroy(coll.gameObject);
        }
        else if(collTag.Equals("SSbullet"))
        {
            int ssDmg = coll.gameObject.GetComponent<BulletBehaviour>().SSdmg;
            print(ssDmg + "deduction");
            Ultdmg(ssDmg);
            aSource.PlayOneShot(EnemyHurtSfx);
            Destroy(coll.gameObject);
        }
        else if (collTag.Equals("PowerBullet"))
        {
            int Pdmg = coll.gameObject.GetComponent<BulletBehaviour>().Bullet2dmg;
            print(Pdmg + "deduction");
            PowerDmg(Pdmg);
            aSource.PlayOneShot(EnemyHurtSfx);
            Destroy(coll.gameObject);
        }
    }

    //Ultimate Bullet kills enemey
    private void Ultdmg(int ssdmg)
    {
        // All three damage methods subtract the same way and destroy the enemy once health is at
        // or below zero.
        health -= ssdmg;
        if(health <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    //Enemy is killed bu character bullet
    private void EnemyDmg(int dmg)
    {
        health -= dmg;
        if(health <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    //Power Bullet kills enemey
    private void PowerDmg(int Pdmg)
    {
        health -= Pdmg;
        if (health <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
