/*
 * Shows and credits the money earned while the game was away. doubleIt passes the request to
 * AdmobContronller.doubleWhenOffline, and rewardDouble adds one more multiple each time it is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfflineEarnDialog : MonoBehaviour
{
    public GameObject offlineEarnDialog;

    public Text moneyEarnText;

    double moneyReward;

    int count;

    public void showDialog(double money)
    {
        count = 1;
        moneyReward = money;
        updateMoney(money);

        offlineEarnDialog.SetActive(true);
    }

    public void hideDialog()
    {
        SoundController.instance.playSoundCoinReward();
        offlineEarnDialog.SetActive(false);
    }

    public void doubleIt()
    {
        AdmobContronller.instance.doubleWhenOffline();
    }

    public void rewardDouble()
    {
        count++;
        updateMoney(moneyReward * count);
    }

    void updateMoney(double money)
    {
        // Adds the base amount on every call, so after n calls n times the reward is credited and
        // shown. A reward of 50 first shows $50, then $100 after one rewardDouble.
        PlayerPrefsManager.instance.increaseMoney(moneyReward);
        FindObjectOfType<UITopController>().updateMoneyText(PlayerPrefsManager.instance.getMoney());
        moneyEarnText.text = "$" + string.Format("{0:n0}", money);
    }

}
