using UnityEngine;
using System.Collections;

/// <summary>
/// On player contact, moves the player to the Telport object after a short delay.
/// </summary>
public class Portal : MonoBehaviour
{
    public GameObject Telport;
    public GameObject Player;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Checks only the tag; entering again during the delay starts another teleport.
        if (other.gameObject.tag == "Player")
        {
            StartCoroutine(Teleport());
        }
    }
    IEnumerator Teleport()
    {
        // The wait uses scaled time, so it stalls while the game is paused.
        yield return new WaitForSeconds(0.5f);
        Player.transform.position = new Vector2(Telport.transform.position.x, Telport.transform.position.y);
    }
}
