/*
 * Runs one fishing trip for the hook. beginFishing sends it down fast with its trigger off. Each
 * frame, moveUpDown steps it along y between its start height and the depth limit. At the bottom
 * it pauses 0.5 s and then rises slowly with the trigger on, while moveLeftRight follows mouse or
 * touch drags. Filling the net, or rising above y -7, switches to a fast pull. At the top it
 * resets and has NetController count the catch. The move, fishing and pull flags carry this state
 * between Update, the trigger callback and the Invoke calls.
 */
using UnityEngine;

/// <summary>
/// All player action is execute in here
/// </summary>
public class HookController : MonoBehaviour
{
    public float fastSpeed;

    public float slowSpeed;

    public Transform net;

    public CameraController cameraController;

    public AudioClip pullClip;

    BoxCollider2D boxCollider2D;

    AudioSource audioSource;

    bool fishing;
    bool move;
    bool pull;

    Vector3 positionDefault;    //first position of fishing rod

    Vector3 positionFishingHook; //last position

    float mouseDownX;
    float mouseDragX;
    float positionX;

    /// <summary>
    /// Set to -1 while dragging right and 1 while dragging left. It is also set from the hook's
    /// side of the screen when a fast pull starts.
    /// </summary>
    [HideInInspector]
    public float toRight;

    /// <summary>
    /// Maximum fish per trip, read from the stored net level (level + 3).
    /// </summary>
    int netSize;

    [SerializeField]
    float currentSpeed;

    /// <summary>
    /// Counts triggers while below netSize, whether or not the other object's parent has a
    /// FishController.
    /// </summary>
    int countFish;

    // Use this for initialization
    void Start()
    {
        boxCollider2D = GetComponent<BoxCollider2D>();
        audioSource = GetComponent<AudioSource>();

        positionDefault = transform.position;
        positionFishingHook = positionDefault;
        // Integer division before negation, so depth 40 gives y -20 and depth 90 gives y -45.
        positionFishingHook.y = -PlayerPrefsManager.instance.getDepth() / 2;

        netSize = PlayerPrefsManager.instance.getNetSize();
    }

    void Update()
    {
        moveLeftRight();
        moveUpDown();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (countFish < netSize)
        {
            countFish++;

            FishController fishControl = other.transform.parent.GetComponent<FishController>();
            if (fishControl != null)
            {
                if (!fishControl.getHook())
                {
                    fishControl.hook(fishControl.reward);
                }
            }
        }

        // A full net stops dragging and descent and turns the trigger off, so no more fish are
        // counted. The fast pull starts half a second later.
        if (countFish == netSize)
        {
            boxCollider2D.enabled = false;
            move = false;
            fishing = false;

            Invoke("pullFishingRodFast", 0.5f);
        }
    }

    void moveLeftRight()
    {
        if (fishing)
        {
            //Touch screen
            if (Input.GetMouseButtonDown(0))
            {
                mouseDownX = Camera.main.ScreenPointToRay(Input.mousePosition).origin.x;
            }
            else if (Input.GetMouseButton(0))
            {
                mouseDragX = Camera.main.ScreenPointToRay(Input.mousePosition).origin.x;
                // Drag offsets build up in world x across frames. Moving the reference point each
                // frame adds every movement only once.
                positionX += mouseDragX - mouseDownX;
                if (mouseDragX > mouseDownX)
                {
                    toRight = -1;
                }
                else if (mouseDragX < mouseDownX)
                {
                    toRight = 1;
                }
                mouseDownX = mouseDragX;
            }

            Vector3 pos = transform.position;
            // The summed drag is scaled by 2.5 and clamped to plus or minus half the view width
            // held in PlayerPrefsManager.x.
            pos.x = positionX * 2.5f;
            pos.x = Mathf.Clamp(pos.x, -PlayerPrefsManager.instance.x, PlayerPrefsManager.instance.x);
            transform.position = pos;
        }
    }

    void moveUpDown()
    {
        if (move)
        {
            Vector3 pos = transform.position;
            pos.y = pos.y + currentSpeed * Time.deltaTime;
            // Clamping keeps y between the lowest point and the start height, so the equality
            // checks below can be reached.
            pos.y = Mathf.Clamp(pos.y, positionFishingHook.y, positionDefault.y);
            transform.position = pos;

            //first position is equal to the deepest position
            if (Mathf.Round(transform.position.y) == Mathf.Round(positionFishingHook.y) && pull == false)
            {
                pull = true;
                move = false;

                transform.position = positionFishingHook;
                Invoke("pullFishingRod", 0.5f);
                Reef.up = !Reef.up;
                SoundController.instance.stopSound(audioSource);
                FindObjectOfType<RopeController>().updateRope();
            }
            else if (Mathf.Round(transform.position.y) == Mathf.Round(positionDefault.y) && pull == true)
            {
                move = false;
                pull = false;

                transform.position = positionDefault;

                boxCollider2D.enabled = true;
                Reef.up = !Reef.up;
                SoundController.instance.stopSound(audioSource);
                cameraController.updateCamera();
                FindObjectOfType<NetController>().calculateMoney();
                FindObjectOfType<RopeController>().ropeIdle();
            }
            else if (transform.position.y > -7 && pull == true)
            {
                fishing = false;
                currentSpeed = calculateFastSpeed();
                FindObjectOfType<RopeController>().pullRopeFast();
            }
            else
            {
                FindObjectOfType<RopeController>().updateRope();
            }

            cameraController.updateCamera();
            // Fish are refreshed whenever rounded y is a multiple of 5, such as -15 or -20. This
            // can hold on several frames in a row.
            if (Mathf.Round(transform.position.y) % 5 == 0)
            {
                FindObjectOfType<FishSpawn>().updateFish();
            }
        }
    }

    void pullFishingRod()
    {
        move = true;
        fishing = true;
        currentSpeed = slowSpeed;
        boxCollider2D.enabled = true;
    }

    void pullFishingRodFast()
    {
        move = true;
        currentSpeed = calculateFastSpeed();
        FindObjectOfType<RopeController>().pullRopeFast();
        if (transform.position.x > 0)
        {
            toRight = 1;
        }
        else
        {
            toRight = -1;
        }

        SoundController.instance.playSound(audioSource, pullClip);
    }


    public void beginFishing()
    {
        countFish = 0;
        positionFishingHook.y = -PlayerPrefsManager.instance.getDepth() / 2;
        netSize = PlayerPrefsManager.instance.getNetSize();

        move = true;
        positionX = 0;
        // Negative speed means descent. Ascent uses the positive slowSpeed or fast speed.
        currentSpeed = -calculateFastSpeed();

        boxCollider2D.enabled = false;

        SoundController.instance.playSound(audioSource, pullClip);
    }

    float calculateFastSpeed()
    {
        // getDepth is an int, so it is halved with integer division. Level 0 gives depth 40, half
        // 20, speed 10, raised to the floor of 20. Level 5 gives depth 90, half 45, speed 22.5.
        float halfDepth = PlayerPrefsManager.instance.getDepth() / 2;
        float speed = halfDepth / 2;

        if (Mathf.Abs(speed) < 20)
        {
            speed = 20;
        }
        return speed;
    }
}
