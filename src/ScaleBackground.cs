using UnityEngine;

public class ScaleBackground : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        //Cần tính Scale của back ground
        Vector3 backgroundScale = transform.localScale;

        //backgroundHeight sẽ lấy chiều cao tổng của sprite khi gán vào ( để đó là lát kéo vào )
        float backgroundHeight = spriteRenderer.bounds.size.y;
        float backgroundWidth = spriteRenderer.bounds.size.x;

        //gameHeight tính luôn chiều cao phần hiển thị của Device
        //orthographicsSize là nửa chiều cao
        float gameHeight = Camera.main.orthographicSize * 2f;
        // Width follows from height and the screen aspect ratio, for example 10 units high at 16:9
        // gives about 17.8 wide.
        float gameWidth = gameHeight * Screen.width / Screen.height;

        backgroundScale.x = gameWidth / backgroundWidth;
        backgroundScale.y = gameHeight / backgroundHeight;

        // Both axes take the larger factor, so the background covers the whole screen without
        // distortion and any extra is cropped.
        if (backgroundScale.y < backgroundScale.x)
        {
            backgroundScale.y = backgroundScale.x;
        }
        else
        {
            backgroundScale.x = backgroundScale.y;
        }

        transform.localScale = backgroundScale;
    }
}
