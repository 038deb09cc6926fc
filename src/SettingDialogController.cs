/*
 * Opens and closes the settings panel and toggles sound and music through SoundController. Each
 * button plays a click, and toggles refresh the ON/OFF labels and sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingDialogController : MonoBehaviour
{
    public GameObject settingDialog;

    public Text textSound;
    public Image imgSound;

    public Text textMusic;
    public Image imgMusic;

    public Sprite enable;
    public Sprite disable;
    // Use this for initialization
    void Start()
    {

    }

    public void showDialog()
    {
        SoundController.instance.playSoundClick();
        settingDialog.SetActive(true);
        updateUI();
    }

    public void hideDialog()
    {
        SoundController.instance.playSoundClick();
        settingDialog.SetActive(false);
    }

    public void setSound()
    {
        // The click plays under the old setting, so switching sound off still clicks and switching
        // it on does not.
        SoundController.instance.playSoundClick();
        SoundController.instance.setSound();
        updateUI();
    }

    public void setMusic()
    {
        SoundController.instance.playSoundClick();
        SoundController.instance.setMusic();
        updateUI();
    }

    /// <summary>
    /// The labels read the saved values through getSound and getMusic, which SoundController writes
    /// on every toggle.
    /// </summary>
    void updateUI()
    {
        if (SoundController.instance.getSound())
        {
            textSound.text = "SOUND ON";
            imgSound.sprite = enable;
        } else {
            textSound.text = "SOUND OFF";
            imgSound.sprite = disable; 
        }

        if (SoundController.instance.getMusic())
        {
            textMusic.text = "MUSIC ON";
            imgMusic.sprite = enable;
        }
        else
        {
            textMusic.text = "MUSIC OFF";
            imgMusic.sprite = disable;
        }
    }
}
