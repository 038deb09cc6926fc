using UnityEngine;

/// <summary>
/// A fish swims side to side until the hook touches its trigger (on a child); then it rides in the net.
/// </summary>
public class FishController : MonoBehaviour
{
    public double reward;

    public float speed = 1f;

    public bool calculate;

    public Animator anim;

    bool hooked;

    Transform home;

    Vector3 homePosition;

    float direction = 1;

    // Use this for initialization
    void Start()
    {
        home = transform.parent;
        homePosition = transform.position;
    }

    void Update()
    {
        if (hooked)
        {
            return;
        }
        Vector3 pos = transform.position;
        pos.x += direction * speed * Time.deltaTime;
        if (Mathf.Abs(pos.x) > PlayerPrefsManager.instance.x)
        {
            direction = -direction;
        }
        transform.position = pos;
    }

    public bool getHook()
    {
        return hooked;
    }

    public void hook(double reward)
    {
        hooked = true;
        // The trigger is turned off, so a fish in the net touches nothing more.
        GetComponentInChildren<BoxCollider2D>().enabled = false;
        transform.SetParent(FindObjectOfType<HookController>().net);
        SoundController.instance.playSoundBubble();
        FindObjectOfType<TextAnimationGroup>().showTextWhenHook(reward, transform.position);
    }

    public void resetPosition()
    {
        transform.SetParent(home);
        transform.position = homePosition;
        hooked = false;
        calculate = false;
        anim.SetBool("Calculate", false);
        GetComponentInChildren<BoxCollider2D>().enabled = true;
    }
}
