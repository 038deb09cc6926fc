/*
 * Quits on Escape, saves a timestamp whenever the app pauses, and on regaining focus converts the
 * whole minutes elapsed since that timestamp into offline earnings at the stored per-minute rate,
 * shown in a dialog.
 */
using UnityEngine;

public class ApplicationFocus : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            long timePause = PlayerPrefsManager.instance.getTimePause();
            if (timePause != 0)
            {
                long currentTime = PlayerPrefsManager.instance.getCurrentTime();
                // The difference is divided as milliseconds and truncated, so 150000 gives 2
                // minutes and anything under 60000 gives none.
                int time = (int)((currentTime - timePause) / 1000 / 60);
                Debug.Log(time);
                if (time > 0)
                {
                    double moneyPerMin = PlayerPrefsManager.instance.getMoneyPerMin();
                    double moneyProducing = moneyPerMin * time;
                    FindObjectOfType<OfflineEarnDialog>().showDialog(moneyProducing);
                }
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PlayerPrefsManager.instance.setTimePause();
        }
    }
}
