/*
 * Singleton, assigned in Awake, that wraps PlayerPrefs for the upgrade levels, money, money per
 * minute and pause time. Start caches the half view width and height in x and y. Levels are stored
 * as raw ints and turned into game values here. Doubles are stored as invariant-culture strings.
 */
using System;
using System.Globalization;
using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour
{
    public static PlayerPrefsManager instance;

    string NET_SIZE = "net_size";
    string DEPTH = "depth";
    string OFFLINE_EARN = "offline_earn";

    string MONEY_PER_MIN = "money_per_min";

    public float x;
    public float y;

    string MONEY = "money";

    string TIME_PAUSE = "time_pause";
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Orthographic half-height times aspect. Size 10 on a 1080×1920 screen gives x 5.625 and y
        // 10.
        x = Camera.main.orthographicSize * Screen.width / Screen.height;
        y = Camera.main.orthographicSize;
    }

    public void setNetSizeLevel(int ns)
    {
        PlayerPrefs.SetInt(NET_SIZE, ns);
    }

    public int getNetSizeLevel()
    {
        return PlayerPrefs.GetInt(NET_SIZE, 0);
    }

    public int getNetSize()
    {
        // A missing key reads as level 0, which gives 3 fish per trip.
        return PlayerPrefs.GetInt(NET_SIZE) + 3;
    }

    public void setDepthLevel(int d)
    {
        PlayerPrefs.SetInt(DEPTH, d);
    }

    public int getDepthLevel()
    {
        return PlayerPrefs.GetInt(DEPTH);
    }

    public int getDepth()
    {
        // Level 0 gives 40 and level 2 gives 60. HookController halves this for the hook's lowest
        // y.
        return PlayerPrefs.GetInt(DEPTH) * 10 + 40;
    }

    public void setOfflineEarnLevel(int l)
    {
        PlayerPrefs.SetInt(OFFLINE_EARN, l);
    }

    public int getOfflineEarnLevel()
    {
        return PlayerPrefs.GetInt(OFFLINE_EARN);
    }

    public void setMoneyPerMin(double moneyPerMin)
    {
        PlayerPrefs.SetString(MONEY_PER_MIN, moneyPerMin.ToString(CultureInfo.InvariantCulture));
    }

    public double getMoneyPerMin()
    {
        // With no saved value, the rate reads as 6.
        string myValue = PlayerPrefs.GetString(MONEY_PER_MIN, "6");
        return Double.Parse(myValue, CultureInfo.InvariantCulture);
    }

    public void setMoney(double money)
    {
        PlayerPrefs.SetString(MONEY, money.ToString(CultureInfo.InvariantCulture));
    }

    public double getMoney()
    {
        // Written and parsed in the invariant culture, so a saved total reads the same under any locale.
        string myValue = PlayerPrefs.GetString(MONEY, "0");
        return Double.Parse(myValue, CultureInfo.InvariantCulture);
    }

    public void increaseMoney(double moneyIncrease)
    {
        // Both increase and reduction read and rewrite the stored string. reductionMoney does not
        // stop at zero.
        setMoney(getMoney() + moneyIncrease);
    }

    public void reductionMoney(double moneyReduction)
    {
        setMoney(getMoney() - moneyReduction);
    }

    public void setTimePause()
    {
        // Stored with default formatting and read back with long.Parse. A missing value reads as
        // 0.
        PlayerPrefs.SetString(TIME_PAUSE, getCurrentTime().ToString());
    }

    public long getTimePause()
    {
        return long.Parse(PlayerPrefs.GetString(TIME_PAUSE, "0"));
    }

    public long getCurrentTime()
    {
        DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0);
        System.DateTime t = DateTime.UtcNow;
        // Ticks are 100 ns, so dividing by 10000 gives milliseconds since the Unix epoch.
        long milis = (t - epochStart).Ticks / 10000;

        return milis;
    }
}
