/*
 * Keeps reef objects pinned to the left or right screen edge and jumps them 80 units along y as
 * the camera passes. While up is false, a reef more than 5 units above the camera moves down.
 * While up is true, one more than 40 below moves up. HookController flips the shared static up at
 * the bottom and the top of each trip.
 */
using UnityEngine;

/// <summary>
/// When fishing rod is pull up from water, Reef move down
/// </summary>
public class Reef : MonoBehaviour
{
    public static bool up;

    public bool right;

    Transform cam;

    // Use this for initialization
    void Start()
    {
        cam = Camera.main.transform;
        Vector3 pos = transform.position;
        if (right)
        {
            pos.x = PlayerPrefsManager.instance.x;
        }
        else
        {
            pos.x = -PlayerPrefsManager.instance.x;
        }
        transform.position = pos;
    }

    // Update is called once per frame
    void Update()
    {
        float camY = cam.position.y;
        if (up == false)
        {
            if (transform.position.y > camY + 5)
            {
                Vector3 pos = transform.position;
                pos.y -= 80;
                // A jump that would pass -680 is skipped, not clamped. A reef at -640 stays there,
                // since -720 is out of range.
                if (pos.y >= -680)
                {
                    transform.position = pos;
                }
            }
        }

        else
        {
            if (transform.position.y < camY - 40)
            {
                Vector3 pos = transform.position;
                pos.y += 80;
                // Likewise no jump goes above -40, so a reef at 0 cannot be reached by moving up.
                if (pos.y <= -40)
                {
                    transform.position = pos;
                }

            }
        }
    }

    void changeUp()
    {
        up = !up;
    }
}
