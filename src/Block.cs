using UnityEngine;

/// <summary>
/// Solid obstacle that removes player bullets that hit it, so shots do not pass through or bounce.
/// </summary>
public class Block : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only the "Bullet" and "PowerBullet" tags are removed; any other tag, including "SSbullet",
    /// is left untouched.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D coll)
    {
        string collTag = coll.gameObject.tag;

        //Destroy bullet on impact
        if (collTag.Equals("Bullet"))
        {
            Destroy(coll.gameObject);
        }
        else if (collTag.Equals("PowerBullet"))
        {
            Destroy(coll.gameObject);
        }
    }
}
