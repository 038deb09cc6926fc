using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One +$ text slot; it is inactive while idle and hides itself again after showing a text.
/// </summary>
public class TextAnimation : MonoBehaviour
{
    public float showTime = 1f;

    public void playAnimationWithText(string text)
    {
        GetComponent<Text>().text = text;
        gameObject.SetActive(true);
        CancelInvoke("hide");
        Invoke("hide", showTime);
    }

    public void showTextWhenHook(double reward, Vector3 position)
    {
        transform.position = position;
        playAnimationWithText("+$" + string.Format("{0:n0}", reward));
    }

    void hide()
    {
        gameObject.SetActive(false);
    }
}
