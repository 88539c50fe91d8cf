/*
 * Applies and toggles the static sound and music switches. Update mutes the music each frame from
 * musicOn, OnGUI swaps the button icons, and each toggle saves through SaveLoadManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManagerBJ : MonoBehaviour
{
    [Header("Classes")]
    public SaveLoadManager saveLoadManager;

    [Header("Sound")]
    public Image soundImage;

    public Sprite soundEnabled;
    public Sprite soundDisabled;
    public AudioSource click;
    public AudioSource cardPlace;
    public static bool soundOn;

    [Header("Music")]
    public Image musicImage;

    public Sprite musicEnabled;
    public Sprite musicDisabled;
    public AudioSource music;
    public static bool musicOn;

    void Update()
    {
        music.mute = !musicOn;
    }

    void OnGUI()
    {
        if (soundOn)
        {
            soundImage.sprite = soundEnabled;
        }
        else
        {
            soundImage.sprite = soundDisabled;
        }

        if (musicOn)
        {
            musicImage.sprite = musicEnabled;
        }
        else
        {
            musicImage.sprite = musicDisabled;
        }
    }

    public void Sound()
    {
        // The click is checked before the flip, so it plays when turning sound off and stays
        // silent when turning it on.
        ClickSound();

        soundOn = !soundOn;

        saveLoadManager.Save();
    }

    public void Music()
    {
        ClickSound();

        musicOn = !musicOn;

        saveLoadManager.Save();
    }

    /// <summary>
    /// Both effect methods play only while soundOn is set.
    /// </summary>
    public void ClickSound()
    {
        if (soundOn)
        {
            click.Play();
        }
    }

    public void CardPlaceSound()
    {
        if (soundOn)
        {
            cardPlace.Play();
        }
    }
}
