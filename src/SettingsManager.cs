/*
 * Drives the settings screen: the sound, vibration and language toggles, logout, and the
 * account-deactivated dialog. One instance persists across scenes. Start copies
 * SoundManager.Sounds, GameConstant.VIBRATION and GameConstant.LANGID into the toggles and
 * connects each language toggle to Action_Lang_Chaneg. The change handlers write the toggle states
 * back to those settings, and a language change is also posted to the server. Logout and the
 * deactivation OK button both clear the auth key, log out of Facebook if logged in, and load scene
 * 0.
 */
using DG.Tweening;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    public static SettingsManager Instance;

    public GameObject SettingMenu;

    public GameObject DeactivateMenu;

    public Text txtDeactivatedText;

    public GameObject langPanel;

    public GameObject vibPanel;

    public Toggle tglSoundOn;

    public Toggle tglSoundOff;

    public Toggle tglVibOn;

    public Toggle tglVibOff;

    public List<Toggle> LangToggle;

    /// <summary>
    /// A second copy, such as one created when a scene reloads, is destroyed, so Instance keeps
    /// pointing at the first.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        // The sound setting also drives the global AudioListener volume, 1 for on and 0 for off,
        // so muting covers all audio.
        if (SoundManager.Sounds)
        {
            tglSoundOn.isOn = true;
            tglSoundOff.isOn = false;
            AudioListener.volume = 1;
        }
        else
        {
            tglSoundOff.isOn = true;
            tglSoundOn.isOn = false;
            AudioListener.volume = 0;
        }

        if (GameConstant.VIBRATION)
        {
            tglVibOn.isOn = true;
            tglVibOff.isOn = false;
        }
        else
        {
            tglVibOff.isOn = true;
            tglVibOn.isOn = false;
        }
        // Only the toggle whose index equals LANGID is turned on. For example, with LANGID 2 and
        // four toggles, toggle 2 is on and toggles 0, 1 and 3 are off. The listener for toggle i
        // is added only after its own isOn is set, so that assignment does not call
        // Action_Lang_Chaneg.
        for (int i = 0; i < LangToggle.Count; i++)
        {
            if (GameConstant.LANGID == i)
            {
                LangToggle[i].isOn = true;
            }
            else
            {
                LangToggle[i].isOn = false;
            }
            LangToggle[i].onValueChanged.AddListener((bool value) => { Action_Lang_Chaneg(); });
        }
        LocalizationController.Instance.ChangeLang();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// id picks the sub-panel: 0 shows the language panel, and any other value shows the vibration
    /// panel. The sound and vibration toggles are refreshed from the stored settings each time the
    /// menu opens.
    /// </summary>
    public void Action_Settings_Open(int id = 0)
    {
        SoundManager.Instance.PlayTapSound();
        if (SoundManager.Sounds)
        {
            tglSoundOn.isOn = true;
            tglSoundOff.isOn = false;
        }
        else
        {
            tglSoundOff.isOn = true;
            tglSoundOn.isOn = false;
        }

            if (id == 0)
            {
                langPanel.SetActive(true);
                vibPanel.SetActive(false);
            }
            else
            {
                langPanel.SetActive(false);
                vibPanel.SetActive(true);
            }

            if (GameConstant.VIBRATION)
            {
                tglVibOn.isOn = true;
                tglVibOff.isOn = false;
            }
            else
            {
                tglVibOff.isOn = true;
                tglVibOn.isOn = false;
            }
                SettingMenu.SetActive(true);
    }

    public void Action_Settings_Close()
    {
        SoundManager.Instance.PlayTapSound();
            SettingMenu.SetActive(false);
    }

    /// <summary>
    /// Only tglSoundOn decides the state. Whenever it is off, sound is muted.
    /// </summary>
    public void Action_Sounds_Change()
    {
        if (tglSoundOn.isOn)
        {
            SoundManager.Sounds = true;
            AudioListener.volume = 1;
        }
        else
        {
            SoundManager.Sounds = false;
            AudioListener.volume = 0;
        }
    }

    public void Action_Vibration_Change()
    {
        if (tglVibOn.isOn)
        {
            GameConstant.VIBRATION = true;
        }
        else
        {
            GameConstant.VIBRATION = false;
        }
    }

    /// <summary>
    /// The toggles are checked in order 0 to 3, and the first one that is on wins. If none is on,
    /// LANGID keeps its old value, but the language is still reapplied and sent to the server.
    /// Every language toggle calls this method on any change, so switching from one language to
    /// another can run it twice. LangToggle needs at least four entries when the earlier toggles
    /// are off.
    /// </summary>
    public void Action_Lang_Chaneg()
    {
        if (LangToggle[0].isOn)
        {
            GameConstant.LANGID = 0;
        }
        else if (LangToggle[1].isOn)
        {
            GameConstant.LANGID = 1;
        }
        else if (LangToggle[2].isOn)
        {
            GameConstant.LANGID = 2;
        }
        else if (LangToggle[3].isOn)
        {
            GameConstant.LANGID = 3;
        }

        LocalizationController.Instance.ChangeLang();
        // The coroutine is started by name, so renaming LangChangeProcess breaks this call without
        // any compile error.
        StartCoroutine("LangChangeProcess");

    }

    /// <summary>
    /// Shows the HUD while posting the language name for LANGID: 1 is hindi, 2 is marathi, 3 is
    /// gujarati, and any other value is english. The HUD is hidden after the reply whatever the
    /// status, and a reply that is not a JSON object counts as status 0.
    /// </summary>
    IEnumerator LangChangeProcess()
    {
        OBTATIAHud.Instance.ShowHud();
        WWWForm form = new WWWForm();

        form.AddField("token", GameConstant.AUTH_KEY);

        if (GameConstant.LANGID == 3)
        {
            form.AddField("language", "gujarati");
        }
        else if (GameConstant.LANGID == 2)
        {
            form.AddField("language", "marathi");
        }
        else if (GameConstant.LANGID == 1)
        {
            form.AddField("language", "hindi");
        }
        else
        {
            form.AddField("language", "english");
        }

        WWW www = new WWW("http://203.0.113.10:3001/update_language", form);

        yield return www;

        Debug.Log(www.text);

        Dictionary<string, object> dict = ANMiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;

        int status = dict != null ? System.Int32.Parse(dict["status"].ToString()) : 0;

        if (status == 1)
        {

        }

        OBTATIAHud.Instance.HudHide();
    }

    public void Action_Logout()
    {
        SoundManager.Instance.PlayTapSound();
        GameConstant.AUTH_KEY = string.Empty;
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }
        OBTATIAHud.Instance.ShowHud();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Only fills in and shows the dialog. The logout happens in Action_Deactivated_Ok.
    /// </summary>
    public void Action_ShowDeactivated(string msg)
    {
        txtDeactivatedText.text = msg;
        DeactivateMenu.SetActive(true);
    }

    public void Action_Deactivated_Ok()
    {
        SoundManager.Instance.PlayTapSound();
        GameConstant.AUTH_KEY = string.Empty;
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }
        OBTATIAHud.Instance.ShowHud();
        DeactivateMenu.SetActive(false);
        SceneManager.LoadScene(0);
    }
}
