/*
 * Builds a pool of floating-text children under this object: netSize at start, plus any added
 * later through addTextAnimation. The childs array is kept matched to the current children.
 * showTextWhenHook gives the reward to the first inactive child. If every child is active, nothing
 * is shown.
 */
using UnityEngine;

public class TextAnimationGroup : MonoBehaviour
{
    public GameObject textAnimationPrefab;

    public Transform[] childs;
    // Use this for initialization
    void Start()
    {
        int netSize = PlayerPrefsManager.instance.getNetSize();
        for (int i = 0; i < netSize; i++)
        {
            addTextAnimation();
        }
        findChild();
    }

    public void addTextAnimation()
    {
        // The new child is parented immediately, so the findChild call that follows already
        // includes it.
        Instantiate(textAnimationPrefab, Vector3.zero, Quaternion.identity, transform);
        findChild();
    }

    public void showTextWhenHook(double reward, Vector3 position)
    {
        for (int i = 0; i < childs.Length; i++)
        {
            if (childs[i].gameObject.activeSelf == false)
            {
                TextAnimation textAnimation = childs[i].GetComponent<TextAnimation>();
                textAnimation.showTextWhenHook(reward, position);
                break;
            }
        }
    }

    void findChild()
    {
        // Rebuilt in full from the current children each time, in sibling order, so the indices
        // match GetChild(i).
        childs = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            childs[i] = transform.GetChild(i);
        }
    }

}
