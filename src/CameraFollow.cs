using UnityEngine;

/// <summary>
/// Keeps the camera at a fixed offset from the player, taken from where both start in the scene.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        // The offset is captured once, so moving the camera in the editor sets the framing it
        // keeps.
        offset = transform.position - player.transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs in LateUpdate so it follows the player position after this frame's movement.
        transform.position = player.transform.position + offset; 
    }
}
