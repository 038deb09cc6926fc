/*
 * Shows the player's money in the top bar as a whole number with group separators, and shows or
 * hides that bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITopController : MonoBehaviour
{
    public GameObject uiTop;
    public Text moneyText;

    // Start is called before the first frame update
    void Start()
    {
        updateMoneyText(PlayerPrefsManager.instance.getMoney());
    }

    public void updateMoneyText(double money)
    {
        moneyText.text = string.Format("{0:n0}", money);
    }

    public void showUITop(bool show)
    {
        uiTop.SetActive(show);
    }
}
