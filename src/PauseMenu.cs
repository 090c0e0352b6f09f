/*
 * Escape toggles between two states. Pausing shows the pause menu, hides the player UI and stops
 * game time; resuming reverses all three.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public static bool isPause = false;
    public GameObject PMenuUI;
    public GameObject PlayerCanvasUI;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(isPause)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }
    public void Resume()
    {
        PMenuUI.SetActive(false);
        PlayerCanvasUI.SetActive(true);
        Time.timeScale = 1f;
        isPause = false;
    }

    private void Pause()
    {
        PMenuUI.SetActive(true);
        PlayerCanvasUI.SetActive(false);
        // A time scale of 0 makes Time.deltaTime zero, which freezes every timer and movement
        // scaled by it, while Update still runs to catch Escape.
        Time.timeScale = 0f;
        isPause = true;
    }
}
