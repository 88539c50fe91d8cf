using UnityEngine;

/// <summary>
/// Scene-persistent sound singleton of the lobby and the table. Every sound is played only while
/// Sounds is on; the timer and the card dealing loop on their own sources so they can be stopped.
/// </summary>
public class SoundManager : MonoBehaviour {
    /// <summary>
    /// Global sound switch, started from the "Sound" pref that TitleScreen writes (on by default).
    /// </summary>
    public static bool Sounds = PlayerPrefs.GetInt("Sound", 1) == 1;

    public static SoundManager Instance;
    public AudioSource ADSButtons;
    public AudioSource ADSGame;
    public AudioSource ADSCards;
    public AudioSource ADSExtra;
    public AudioClip TapSound;
    public AudioClip BackSound;
    public AudioClip TimerSound;
    public AudioClip CardGiveSound;
    public AudioClip PackSound;
    public AudioClip YourTurnSound;
    public AudioClip ChipsToTableSound;
    public AudioClip YouWinSound;
    public AudioClip OtherWinSound;
    public AudioClip ProLimitSound;

    /// <summary>
    /// The first instance survives scene loads and reads the saved sound choice; later duplicates
    /// are destroyed.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
            Sounds = PlayerPrefs.GetInt("Sound", 1) == 1;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void PlayOn(AudioSource source, AudioClip clip, bool loop = false)
    {
        if (!Sounds)
        {
            return;
        }
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }

    public void PlayTapSound()
    {
        PlayOn(ADSButtons, TapSound);
    }

    public void PlayBackSound()
    {
        PlayOn(ADSButtons, BackSound);
    }

    /// <summary>
    /// The ticking of the last seconds of a turn; TeenPatiNode starts it only while ADSExtra is
    /// silent, so it loops until TimerSoundoff.
    /// </summary>
    public void TimerSoundOn()
    {
        PlayOn(ADSExtra, TimerSound, true);
    }

    public void TimerSoundoff()
    {
        ADSExtra.loop = false;
        ADSExtra.Stop();
    }

    /// <summary>
    /// Loops while the cards are dealt, until CardGiveOff.
    /// </summary>
    public void CardGiveOn()
    {
        PlayOn(ADSCards, CardGiveSound, true);
    }

    public void CardGiveOff()
    {
        ADSCards.loop = false;
        ADSCards.Stop();
    }

    public void Pack()
    {
        PlayOn(ADSGame, PackSound);
    }

    public void YourTurn()
    {
        PlayOn(ADSGame, YourTurnSound);
    }

    public void ChipsToTable()
    {
        PlayOn(ADSGame, ChipsToTableSound);
    }

    public void YouWin()
    {
        PlayOn(ADSGame, YouWinSound);
    }

    public void OtherWin()
    {
        PlayOn(ADSGame, OtherWinSound);
    }

    public void ProLimit()
    {
        PlayOn(ADSGame, ProLimitSound);
    }
}
