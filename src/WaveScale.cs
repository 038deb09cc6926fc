/*
 * Scales the wave sprite so its width matches a game width computed from
 * PlayerPrefsManager.instance.y and the screen aspect ratio.
 */
using UnityEngine;

public class WaveScale : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    void Start()
    {
        //wave scale
        spriteRenderer = GetComponent<SpriteRenderer>();
        Vector3 waveScale = transform.localScale;
        float spriteWidth = spriteRenderer.bounds.size.x;
        float gameWidth = PlayerPrefsManager.instance.y * 2f * Screen.width / Screen.height;
        // The same factor is used on both axes, so the sprite keeps its shape.
        waveScale.x = waveScale.y = gameWidth / spriteWidth;
        transform.localScale = waveScale;
    }
}
