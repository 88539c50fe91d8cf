/*
 * Keeps one persistent object that posts the auth token to a remote server to read or change the
 * player's silver balance, showing a HUD while each request is pending. Awake keeps the first
 * instance across scene loads and destroys later copies. Every scene load starts GetBalance, which
 * copies the returned silver into GameConstant.SILVER. UpdateBalance sends an amount rounded to an
 * int and, when the reply's status is 1, picks the next scene from the active scene's name and
 * game flags. Both coroutines hide the HUD with a failure call on a network error and a normal
 * call otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using System;


/// <summary>
/// Reply shape for the balance read; GetBalance parses the server text into it and uses silver.
/// </summary>
[Serializable]
public class GetBalanceAccount

{
    public int status { get; set; }
    public string message { get; set; }
    public int silver;
}

/// <summary>
/// Reply shape for the balance update; UpdateBalance acts only when status is 1 and may copy silver
/// into GameConstant.SILVER.
/// </summary>
[Serializable]
public class UpdateBalanceGet 
{
    public int status;
    public string message { get; set; }
    public int silver;
}

public class APIFunc : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake, so other scripts reach the balance calls through it.
    /// </summary>
    public static APIFunc instant;
    public GetBalanceAccount balance;
    public UpdateBalanceGet updatebalance;

    void Awake()
    {
        // DontDestroyOnLoad keeps the first instance alive across scenes, so a duplicate that
        // arrives with a reloaded scene destroys itself.
        if (instant == null)
        {
            instant = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instant != this)
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Runs after each scene load on the surviving instance, so the balance is fetched again
    /// whenever any scene loads, including the loads UpdateBalance starts.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {

        StartCoroutine("GetBalance");
    }


    public IEnumerator GetBalance()

    {

        Debug.Log("Stuck in");

        WWWForm post = new WWWForm();
        post.AddField("token", GameConstant.AUTH_KEY);



        // The request is sent when the WWW is built; yielding on it suspends the coroutine until a
        // reply or an error arrives.
        WWW www = new WWW("http://203.0.113.10:3001/get_silver", post);
        OBTATIAHud.Instance.ShowHud();
        Debug.Log("Stuck 2");
        yield return www;
        Debug.Log("Stuck 1");


        // On failure SILVER keeps its previous value.
        if (www.error != null)
        {
            Debug.LogError("API Not Working");
            OBTATIAHud.Instance.HudHideFailed();
        }
        else
        {
            balance = JsonUtility.FromJson<GetBalanceAccount>(www.text);
            GameConstant.SILVER = balance.silver;
            OBTATIAHud.Instance.HudHide();
            Debug.Log(www.text);
        }
    }

    public IEnumerator UpdateBalance(float amount)
    {


        WWWForm post = new WWWForm();
        post.AddField("token", GameConstant.AUTH_KEY);
        // Convert.ToInt32 rounds to nearest with ties to even, so 2.5 sends 2 and 3.5 sends 4.
        post.AddField("silver", Convert.ToInt32(amount));

        WWW www = new WWW("http://203.0.113.10:3001/update_silver", post);
        OBTATIAHud.Instance.ShowHud();
        yield return www;


        if (www.error != null)
        {
            Debug.LogError("API Not Working");
            OBTATIAHud.Instance.HudHideFailed();
        }
        else
        {
            updatebalance = JsonUtility.FromJson<UpdateBalanceGet>(www.text);
            Debug.Log(www.text);

            // Any other status leaves the scene unchanged and only hides the HUD.
            if (updatebalance.status == 1)
            {
                var activeScene = SceneManager.GetActiveScene();
                // Playarea7UP copies the new balance before returning to its title scene.
                if (activeScene.name == "Playarea7UP")
                {
                    GameConstant.SILVER = updatebalance.silver;
                    SceneManager.LoadScene("Title7UP");

                    Debug.Log("7Up7Down");

                }
                else if (SceneManager.GetActiveScene().name == "BlackJack")
                {
                    // BlackJack reloads itself without setting SILVER; the reload's
                    // OnLevelWasLoaded fetches the balance again.
                    SceneManager.LoadScene(activeScene.name);

                    Debug.Log("Blackjack");
                }

                else if (SceneManager.GetActiveScene().name == "FortuneWheel")
                {

                    SceneManager.LoadScene("MasterMenu");
                    Debug.Log("Fortunewheel");

                }

                else if (SceneManager.GetActiveScene().name == "Slot"&&BackToBack.instant.isbackmenu)
                {

                    // The Slot tests run in order (back to menu, then game over, then refresh), so
                    // when several flags are set the earliest one decides the scene.
                    SceneManager.LoadScene("MasterMenu");
                    Debug.Log("Slot");

                }
                else if (SceneManager.GetActiveScene().name == "Slot" && MxSlotMachine.instant.m_isGameOver)
                {

                    Debug.Log("Quit");
                    SceneManager.LoadScene("LevelScreen");

                }

                else if (SceneManager.GetActiveScene().name == "Slot" && BackToBack.instant.isrefrash)
                {
                    GameConstant.SILVER = updatebalance.silver;

                    Debug.Log("Refrash");
                    SceneManager.LoadScene("Slot");

                    

                }


            }
            // Hides the HUD for every parsed reply, whether or not a scene change was chosen.
            OBTATIAHud.Instance.HudHide();
        }

    }


}
