using UnityEngine;

public class Fishing : MonoBehaviour
{
    /// <summary>
    /// Called by the fishing button: the upgrade panel and top bar hide while the hook goes down.
    /// </summary>
    public void beginFishing()
    {
        FindObjectOfType<UIUpgradeController>().showUpgrade(false);
        FindObjectOfType<UITopController>().showUITop(false);
        FindObjectOfType<HookController>().beginFishing();
    }

    public void endFishing()
    {
        FindObjectOfType<UIUpgradeController>().showUpgrade(true);
        FindObjectOfType<UITopController>().showUITop(true);
    }
}
