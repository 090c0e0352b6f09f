using UnityEngine;

/// <summary>
/// Per-bullet settings read by the shooter and by enemies; only the damage field matching the
/// bullet's tag is used.
/// </summary>
public class BulletBehaviour : MonoBehaviour
{
    /// <summary>
    /// The shooter multiplies this by 100 when applying the launch force, so a speed of 5 gives a
    /// force of 500.
    /// </summary>
    public int speed;
    private Rigidbody2D rb;
    public float duration;
    /// <summary>
    /// Damage values are read by the enemy, which picks the field by the bullet's tag, not by the
    /// prefab.
    /// </summary>
    public int SSdmg = 10;
    public int normalDmg = 2;
    public int Bullet2dmg = 5;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        //Bullet lifetime until it auto destroys
        duration -= Time.deltaTime;
        // Duration counts down in scaled time, so bullets do not expire while the game is paused.
        if (duration <= 0)
        {
            Destroy(this.gameObject);
        }
    }

}
