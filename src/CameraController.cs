using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform hook;

    float startY;

    // Use this for initialization
    void Start()
    {
        startY = transform.position.y;
    }

    public void updateCamera()
    {
        // Follows the hook down, never above where the camera started.
        Vector3 pos = transform.position;
        pos.y = Mathf.Min(hook.position.y, startY);
        transform.position = pos;
    }
}
