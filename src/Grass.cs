/*
 * Moves this grass object once, at start, to the wave's height and to the left or right screen
 * edge, as chosen by the serialized flag.
 */
using UnityEngine;

public class Grass : MonoBehaviour
{
    [SerializeField]
    private bool right;

    // Use this for initialization
    void Start()
    {
        float waveY = GameObject.Find("Wave").transform.position.y;
        // Half the view width in world units. It is the orthographic half-height held in y, scaled
        // by the screen's aspect ratio.
        float x = PlayerPrefsManager.instance.y * Screen.width / Screen.height;
        Vector3 pos = transform.position;
        if (right)
        {
            pos.x = x;
        }
        else
        {
            pos.x = -x;
        }
        pos.y = waveY;
        transform.position = pos;
    }
}
