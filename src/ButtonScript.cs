/*
 * Loads the scene at the given build index, replacing the current one.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
    public void ChangToScene(int sceneToChangeTo)
    {
        Application.LoadLevel(sceneToChangeTo);
    }
}
