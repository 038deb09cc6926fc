/*
 * Singleton, set in Awake, that owns the game's AudioSources. Start loads the sound and music
 * flags from PlayerPrefs. Each toggle flips a flag and saves 1 or 0. The sound flag gates every
 * effect played here. The music flag starts or stops the looping background and water tracks.
 * stopSound stops a source whatever the flags.
 */
using UnityEngine;


public class SoundController : MonoBehaviour
{
    public static SoundController instance;

    public AudioSource backgroundAudio;
    public AudioSource waterAudio;

    public AudioSource coinAudioSource;
    public AudioSource coinRewardAudioSource;

    public AudioSource bubbleAudioSource;

    public AudioSource clickAudioSource;

    bool sound;
    bool music;

    string SOUND = "sound";
    string MUSIC = "music";

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        sound = getSound();
        music = getMusic();
        // Applies the saved music state, which also writes it back.
        turnOnMusic(music);
    }

    public void setSound()
    {
        sound = !sound;
        if (sound)
        {
            PlayerPrefs.SetInt(SOUND, 1);
        }
        else
        {
            PlayerPrefs.SetInt(SOUND, 0);
        }
    }

    public void setMusic()
    {
        music = !music;
        turnOnMusic(music);
    }

    void turnOnMusic(bool on)
    {
        if (on)
        {
            PlayerPrefs.SetInt(MUSIC, 1);

            backgroundAudio.loop = true;
            backgroundAudio.Play();

            waterAudio.loop = true;
            waterAudio.Play();
        }
        else
        {
            PlayerPrefs.SetInt(MUSIC, 0);
            backgroundAudio.Stop();
            waterAudio.Stop();
        }
    }

    public void playSound(AudioSource audio, AudioClip clip)
    {
        if (sound)
        {
            // PlayOneShot lets several clips overlap on the caller's own source.
            audio.PlayOneShot(clip);
        }
    }

    public void stopSound(AudioSource audioSource)
    {
        audioSource.Stop();
    }

    public bool getSound()
    {
        // Any stored value other than 1 means off. The default of 1 turns sound on at first
        // launch.
        int value = PlayerPrefs.GetInt(SOUND, 1);
        if (value == 1)
        {
            return true;
        }
        return false;
    }

    public bool getMusic()
    {
        int value = PlayerPrefs.GetInt(MUSIC, 1);
        if (value == 1)
        {
            return true;
        }
        return false;
    }

    public void playSoundCoin()
    {
        if (sound)
        {
            // Play restarts this source, so a quick series of coins restarts the sound instead of
            // layering it.
            coinAudioSource.Play();
        }
    }

    public void playSoundCoinReward()
    {
        if (sound)
        {
            coinRewardAudioSource.Play();
        }
    }

    public void playSoundBubble()
    {
        if (sound)
        {
            bubbleAudioSource.Play();
        }
    }

    public void playSoundClick()
    {
        if (sound)
        {
            clickAudioSource.Play();
        }
    }
}
