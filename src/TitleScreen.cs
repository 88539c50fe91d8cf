/*
 * Drives a title menu: it shows the silver balance, applies the saved sound setting, counts
 * launches, rotates a circle and routes buttons to other scenes, a store page and dialogs. Sound
 * state lives in SoundManager.Sounds and PlayerPrefs, and taps play through
 * SoundManagerIK.Instance. Instance points at this object only while it is enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleScreen : MonoBehaviour
{
    public UnityEngine.UI.Text CoinText;
    public Transform Circle;
    public static TitleScreen Instance;


    public GameObject QuitGameUI;
    public GameObject DailyUI;
    public Button SoundButton;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public GameObject MoreUI;
    //==========================================================
    #region GameInit

    IEnumerator Start()
    {
        CoinText.text = GameConstant.SILVER.ToString();
        yield return new WaitForSeconds(1);

        if (SoundManager.Sounds)
        {
            SoundButton.image.sprite = SoundOn;
            // AudioListener.volume is global, so this setting mutes or unmutes all audio, not just
            // this menu.
            AudioListener.volume = 1;
             SoundManagerIK.Instance.BG.Play();
        }
        else
        {
            SoundButton.image.sprite = SoundOff;
            AudioListener.volume = 0;
        }

        // GameCount cycles through 1, 2, 0 across runs of this Start: a stored 2 resets to 0, and
        // any other value goes up by one, starting from 0 when no key is stored.
        int gameCount = PlayerPrefs.GetInt("GameCount", 0);

        if (gameCount == 2)
        {
            PlayerPrefs.SetInt("GameCount", 0);
            PlayerPrefs.Save();
        }
        else
        {
            gameCount++;
            PlayerPrefs.SetInt("GameCount", gameCount);
            PlayerPrefs.Save();
        }
    }

    public void Action_QuitYes()
    {
        QuitGameUI.SetActive(false);
        Application.Quit();
    }
    public void Action_QuitNo()
    {
        QuitGameUI.SetActive(false);
    }
    #endregion GameInit
    //==========================================================
    #region BehaviourCallbacks
    void OnEnable()
    {
        // OnDisable clears Instance, so it is null while this menu is inactive.
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

    void Update()
    {
        // Turns the circle 15 degrees per second about the z axis, whatever the frame rate.
        Circle.Rotate(Vector3.forward * Time.deltaTime * 15f);
        // Escape, which Unity also reports for the Android back key, returns to MasterMenu.
        if(Input.GetKeyDown(KeyCode.Escape)){
            SceneManager.LoadScene("MasterMenu");
        }
    }
    #endregion BehaviourCallbacks
    //==========================================================
    #region Actions
    public void Action_BackButton()
    {
        SceneManager.LoadScene("MasterMenu");
    }
    public void Action_Play()
    {
        SceneManager.LoadScene("Playarea7UP");
    }
    public void Action_Shop()
    {
        SoundManagerIK.Instance.PlayTapSound();
    }



    public void SetCoins()
    {
        CoinText.text = GameConstant.SILVER.ToString();
    }

    public void GetBouns()
    {
        SoundManagerIK.Instance.PlayTapSound();
        DailyUI.SetActive(false);
        // Adds a flat 300 to the current silver and sends it to the server as a balance change, so
        // the next silver sync keeps it; then SetCoins refreshes the label from the new value.
        GameConstant.SILVER += 300;
        StartCoroutine(APIFunc.instant.UpdateBalance(300));

        SetCoins();
    }
    public void Action_ShowLeaderBoard(){
        SoundManagerIK.Instance.PlayTapSound();
    }
    public void Action_Share()
    {
        SoundManagerIK.Instance.PlayTapSound();
        StartCoroutine(PostScreenshot());
    }

    private IEnumerator PostScreenshot()
    {
        //! Wait for frame to finish drawing
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        // ReadPixels copies the full screen from the current render target into the texture, and
        // Apply uploads the result.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
    }

    public void Action_Sound()
    {
        // Flips the sound setting and saves 1 or 0 under the Sound key, so the choice persists
        // beyond SoundManager.Sounds.
        if (!SoundManager.Sounds)
        {
            SoundButton.image.sprite = SoundOn;
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("Sound", 1);
            SoundManager.Sounds = true;
        }
        else
        {
            SoundButton.image.sprite = SoundOff;
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("Sound", 0);
            SoundManager.Sounds = false;
        }

       PlayerPrefs.Save();
       // The tap plays after the volume change, so it is heard only when sound is turned on.
       SoundManagerIK.Instance.PlayTapSound();
    }

    #endregion
    public void Action_Rate_Yes(){
        SoundManagerIK.Instance.PlayTapSound();
         // The Rate and More actions both open the same store page.
         Application.OpenURL("https://play.google.com/store/apps/details?id=com.solvevel.up7down7");
    }
    public void Action_Rate_No(){
        SoundManagerIK.Instance.PlayTapSound();
    }

    public void Action_More(){
        SoundManagerIK.Instance.PlayTapSound();
        MoreUI.SetActive(true);
    }
    public void Action_More_Yes(){
        SoundManagerIK.Instance.PlayTapSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.solvevel.up7down7");
        MoreUI.SetActive(false);
    }
    public void Action_More_No(){
        SoundManagerIK.Instance.PlayTapSound();
        MoreUI.SetActive(false);
    }
}
