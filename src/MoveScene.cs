/*
 * When an object tagged Player enters this trigger, the code destroys that object and loads the
 * scene named in loadlevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveScene : MonoBehaviour
{
    [SerializeField] private string loadlevel;
    private void OnTriggerEnter2D(Collider2D coll)
    {
      if (coll.gameObject.tag.Equals("Player")){
            print("collided");
            Destroy(coll.gameObject);
            SceneManager.LoadScene(loadlevel);
        }
    }
}
