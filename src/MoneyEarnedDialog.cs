using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and credits the money earned by a trip. doubleIt hands off to
/// AdmobContronller.doubleWhenFishing, and each later rewardDouble call raises the multiplier by
/// one.
/// </summary>
public class MoneyEarnedDialog : MonoBehaviour
{
    public GameObject moneyEarnedDialog;

    public Text moneyEarnText;

    double moneyReward;

    int count;

    public void showDialog(double money)
    {
        count = 1;
        moneyReward = money;
        updateMoney(money);
        moneyEarnedDialog.SetActive(true);
    }

    public void hideDialog()
    {
        SoundController.instance.playSoundCoinReward();
        moneyEarnedDialog.SetActive(false);
    }

    public void doubleIt()
    {
        AdmobContronller.instance.doubleWhenFishing();
    }

    public void rewardDouble()
    {
        count++;
        updateMoney(moneyReward * count);
    }

    void updateMoney(double money)
    {
        // Every call credits the base reward, not the shown amount, so the total credited matches
        // the shown multiple. A reward of 100 credits 100 and shows $100, then rewardDouble
        // credits 100 more and shows $200.
        PlayerPrefsManager.instance.increaseMoney(moneyReward);
        FindObjectOfType<UITopController>().updateMoneyText(PlayerPrefsManager.instance.getMoney());
        moneyEarnText.text = "$" + string.Format("{0:n0}", money);
    }

}
