/*
 * Logs "Quit" and closes the application; the editor ignores Application.Quit.
 */
using UnityEngine;

public class QuitScript : MonoBehaviour
{
    public void QuitGame()
    {
        Debug.Log("Quit");
        Application.Quit();
    }
}
