using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveScene : MonoBehaviour
{
    [SerializeField] private string loadlevel;
    /// <summary>
    /// Compares the collider object to a string, not its tag.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
      if (coll.Equals("Player")){
            print("collided");
            Destroy(coll.gameObject);
        }
    }
}
