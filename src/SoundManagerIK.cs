/*
 * Plays the game's background loop and short effects through separate AudioSources. The first
 * instance registers itself as Instance and survives scene loads, and later copies destroy their
 * objects. The static setters switch the background volume and the overall listener volume, and
 * only the music setting is written to PlayerPrefs.
 */
using UnityEngine;

public class SoundManagerIK : MonoBehaviour {
    public static bool SoundStateBG =true;
    public static bool SoundStateMusic = true;

    private static SoundManagerIK instance;
    public static SoundManagerIK Instance;
    public AudioClip ClickSounds;
    public AudioSource ADSButtons;
    public AudioSource ADSParticles;
    public AudioSource ADSSling;
    public AudioSource ADSExtra;
    public AudioSource BG;
    public AudioClip TitleBg;
    public AudioClip GameBg;
    public AudioClip jumpSound;
    public AudioClip DropSound;
    public AudioClip SetSound;
    public AudioClip BombBlast;
    public AudioClip FailBombSound;
    public string currentLevel;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        // Destroy takes effect at the end of the frame, so a duplicate still reaches this line.
        BG.Play();



    }
    public static void SetSoundStateBG(bool value)
    {
        if (value)
        {
            // Uses the stored Instance, so one must already exist.
            Instance.BG.volume = 1f;
            SoundStateBG = true;
        }
        else
        {
            Instance.BG.volume = 0;
            SoundStateBG = false;
        }


    }
    public static void SetSoundStateMusic(bool value)
    {
        if (value)
        {
            SoundStateMusic = true;
            // AudioListener.volume scales every sound, the background included.
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("SoundStateMusic", 1);
        }
        else
        {
            AudioListener.volume = 0;
            SoundStateMusic = false;
            PlayerPrefs.SetInt("SoundStateMusic", 0);
        }
        PlayerPrefs.Save();
    }
    public void PlayTapSound()
    {
        // Setting the clip and calling Play restarts a click that is still sounding.
        ADSButtons.clip = ClickSounds;
        ADSButtons.Play();
    }
    public void EggJumpSound()
    {
        // Each effect plays on its own source, so different effects can overlap.
        ADSParticles.clip = jumpSound;
        ADSParticles.Play();
    }
    public void EggDropSound()
    {
        ADSExtra.clip = DropSound;
        ADSExtra.Play();
    }
    public void EggSetSound()
    {
        ADSSling.clip = SetSound;
        ADSSling.Play();
    }
    void Update()
    {
    }
}
