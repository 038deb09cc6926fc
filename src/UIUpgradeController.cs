/*
 * Runs three upgrade buttons: net size, depth and offline earning. Each has a level stored through
 * PlayerPrefsManager and a price that grows exponentially with that level. Start fills in the
 * texts and prices, and every frame Update enables each button only while money covers its current
 * price. A purchase deducts the price, raises the level by one and calls the matching update
 * method, which recomputes the price and refreshes the money text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class UIUpgradeController : MonoBehaviour
{
    //Money
    [Header("Money Text")]
    public Text moneyText;

    //Net Size
    [Header("Net Size")]
    public Button netSize;
    public Text countFishText;
    public Text moneyUpgradeNetSize;

    //Depth 
    [Header("Depth")]
    public Button depthButton;
    public Text metText;
    public Text moneyUpgradeDepth;

    //Offline Earning
    [Header("Offline Earning")]
    public Button offlineEarning;
    public Text earnText;
    public Text moneyUpgradeEarn;

    //Sound
    [Header("Sound")]
    public AudioSource audioSource;
    public AudioClip upgradeClip;

    /// <summary>
    /// Refreshed from PlayerPrefsManager each time updateDepth runs.
    /// </summary>
    public float depth;
    private double priceUpgradeNetSize;
    private double priceUpgradeDepth;
    private double priceUpgradeOfflineEarn;
    /// <summary>
    /// The upgrade methods refuse any purchase at or above these levels, and the labels show MAX
    /// there.
    /// </summary>
    private int netSizeMax = 47;
    private int depthMax = 126;
    private int offlineEarnMax = 125;

    // Start is called before the first frame update
    void Start()
    {
        updateNetSize();
        updateDepth();
        updateOfflineEarn();
    }

    // Update is called once per frame
    void Update()
    {
        // The balance is read again for each button, so all three follow the latest money every
        // frame.
        if (PlayerPrefsManager.instance.getMoney() >= priceUpgradeNetSize)
        {
            netSize.interactable = true;
        }
        else
        {
            netSize.interactable = false;
        }

        if (PlayerPrefsManager.instance.getMoney() >= priceUpgradeDepth)
        {
            depthButton.interactable = true;
        }
        else
        {
            depthButton.interactable = false;
        }

        if (PlayerPrefsManager.instance.getMoney() >= priceUpgradeOfflineEarn)
        {
            offlineEarning.interactable = true;
        }
        else
        {
            offlineEarning.interactable = false;
        }
    }

    public void showUpgrade(bool show)
    {
        netSize.gameObject.SetActive(show);
        depthButton.gameObject.SetActive(show);
        offlineEarning.gameObject.SetActive(show);
    }

    public void upgradeNetSize()
    {
        int netSizeLevel = PlayerPrefsManager.instance.getNetSizeLevel();
        if (netSizeLevel < netSizeMax)
        {
            SoundController.instance.playSound(audioSource, upgradeClip);
            // The price is deducted without a balance check here, so Update disabling the button
            // is what keeps unaffordable clicks out.
            PlayerPrefsManager.instance.reductionMoney(priceUpgradeNetSize);
            netSizeLevel++;
            PlayerPrefsManager.instance.setNetSizeLevel(netSizeLevel);
            // Only the net size upgrade triggers the text animation; it is looked up by type on
            // every purchase.
            FindObjectOfType<TextAnimationGroup>().addTextAnimation();
            updateNetSize();
        }
    }

    public void upgradeDepth()
    {
        int depthLevel = PlayerPrefsManager.instance.getDepthLevel();
        if (depthLevel < depthMax)
        {
            SoundController.instance.playSound(audioSource, upgradeClip);
            PlayerPrefsManager.instance.reductionMoney(priceUpgradeDepth);
            depthLevel++;
            PlayerPrefsManager.instance.setDepthLevel(depthLevel);
            updateDepth();
        }
    }

    public void upgradeOfflineEarn()
    {
        int offlineEarnLevel = PlayerPrefsManager.instance.getOfflineEarnLevel();
        if (offlineEarnLevel < offlineEarnMax)
        {
            SoundController.instance.playSound(audioSource, upgradeClip);
            PlayerPrefsManager.instance.reductionMoney(priceUpgradeOfflineEarn);
            offlineEarnLevel++;
            PlayerPrefsManager.instance.setOfflineEarnLevel(offlineEarnLevel);
            updateOfflineEarn();
        }
    }

    private void updateNetSize()
    {
        int netSizeLevel = PlayerPrefsManager.instance.getNetSizeLevel();
        countFishText.text = PlayerPrefsManager.instance.getNetSize() + " FISH";
        // The price is for moving from the current level to the next, so it is recomputed after
        // each level change.
        priceUpgradeNetSize = calculatePrice(netSizeLevel);
        if (netSizeLevel >= netSizeMax)
        {
            moneyUpgradeNetSize.text = "MAX";
        }
        else
        {
            moneyUpgradeNetSize.text = "$" + formatNumber(priceUpgradeNetSize);
        }
        moneyText.text = formatNumber(PlayerPrefsManager.instance.getMoney());
    }

    private void updateDepth()
    {
        int depthLevel = PlayerPrefsManager.instance.getDepthLevel();
        depth = PlayerPrefsManager.instance.getDepth();
        metText.text = depth + "M";
        priceUpgradeDepth = calculatePrice(depthLevel);
        if (depthLevel >= depthMax)
        {
            moneyUpgradeDepth.text = "MAX";
        }
        else
        {
            moneyUpgradeDepth.text = "$" + formatNumber(priceUpgradeDepth);
        }
        moneyText.text = formatNumber(PlayerPrefsManager.instance.getMoney());
    }

    private void updateOfflineEarn()
    {
        int offlineEarnLevel = PlayerPrefsManager.instance.getOfflineEarnLevel();
        priceUpgradeOfflineEarn = calculatePrice(offlineEarnLevel);
        double value = calculateOfflineEarn(offlineEarnLevel);
        earnText.text = "+" + formatNumber(value) + "/MIN";
        // The per-minute value is stored so other code can read the current offline earning rate.
        PlayerPrefsManager.instance.setMoneyPerMin(value);
        if (offlineEarnLevel >= offlineEarnMax)
        {
            moneyUpgradeEarn.text = "MAX";
        }
        else
        {
            moneyUpgradeEarn.text = "$" + formatNumber(priceUpgradeOfflineEarn);
        }
        moneyText.text = formatNumber(PlayerPrefsManager.instance.getMoney());
    }

    /// <summary>
    /// Price is 280·e^(0.2231·level), rounded: level 0 costs 280, level 1 about 350, and level 10
    /// about 2607, so each level costs roughly 25% more.
    /// </summary>
    private double calculatePrice(int level)
    {
        return System.Math.Round(280 * (Math.Pow(Math.E, 0.2231 * level)));
    }

    /// <summary>
    /// Rate is 6.1·e^(0.225·level), rounded: level 0 gives 6 and level 1 gives 8 per minute.
    /// </summary>
    private double calculateOfflineEarn(int level)
    {
        return System.Math.Round(6.1 * (Math.Pow(Math.E, 0.225 * level)));
    }

    /// <summary>
    /// "n0" rounds to a whole number and adds culture-specific group separators; under en-US,
    /// 1234567.8 becomes "1,234,568".
    /// </summary>
    private String formatNumber(double d)
    {
        return string.Format("{0:n0}", d);
    }
}
