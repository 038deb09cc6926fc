using UnityEngine;

/// <summary>
/// The rope hangs from its own position, the anchor, down to the hook.
/// </summary>
public class RopeController : MonoBehaviour
{
    public Transform hook;

    Animator anim;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void updateRope()
    {
        Vector3 scale = transform.localScale;
        scale.y = transform.position.y - hook.position.y;
        transform.localScale = scale;
    }

    public void pullRopeFast()
    {
        anim.SetBool("Fast", true);
        updateRope();
    }

    public void ropeIdle()
    {
        anim.SetBool("Fast", false);
        updateRope();
    }
}
