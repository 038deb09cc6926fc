// Stand-in for the rewarded-ad service: no ad is shown; each request counts as a watched ad and
// pays its reward on the dialog that asked for it at once.
using UnityEngine;

public class AdmobContronller : MonoBehaviour
{
    public static AdmobContronller instance;

    void Awake()
    {
        instance = this;
    }

    public void doubleWhenFishing()
    {
        FindObjectOfType<MoneyEarnedDialog>().rewardDouble();
    }

    public void doubleWhenOffline()
    {
        FindObjectOfType<OfflineEarnDialog>().rewardDouble();
    }
}
