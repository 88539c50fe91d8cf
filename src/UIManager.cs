/*
 * Toggles result panels, swaps menu screens and handles the back and quit actions for a game
 * scene. Awake stores every new instance in the static instant, so the latest one wins. Most exit
 * paths zero GoldManager's static lose, win and final-result amounts, and leaving the play screen
 * or the no-money panel first asks GoldManager to update the balance. canUseBackButton is cleared
 * while the quit warning shows and is set again on cancel or a menu change.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class UIManager : MonoBehaviour {
	
	public static UIManager instant;
	[Header ("Classes")]
	public GameManager gameManager;
	public SaveLoadManager saveLoadManager;
	public SoundHandlerNew soundManager;
	[Header ("UI")]
	public List<GameObject> uiObjects;
	public GameObject quitGameObject;
	private int currentMenu;
	private bool canUseBackButton;
 
    public GameObject[] NewUI;
    public GameObject PlayScreenUI;
    public GameObject MainmenuUI;

	[Header("Variables")]
	public string rateURL;
	public GameObject nomoney;
 
    /// <summary>
    /// NewUI slots 0 and 1 are shared by all three results, while 2 is win, 3 is lose and 4 is tie,
    /// so NewUI needs at least five entries.
    /// </summary>
    public GameObject Win(bool isactive){

        NewUI[0].SetActive(isactive);
        NewUI[1].SetActive(isactive);
        NewUI[2].SetActive(isactive);
        return gameObject;
    }
    public GameObject Lose(bool isactive)
    {
        NewUI[0].SetActive(isactive);
        NewUI[1].SetActive(isactive);
        NewUI[3].SetActive(isactive);
        return gameObject;
    }
    public GameObject Tie(bool isactive)
    {
        NewUI[0].SetActive(isactive);
        NewUI[1].SetActive(isactive);
        NewUI[4].SetActive(isactive);
        return gameObject;
    }
	void Awake(){
		instant = this;
	}

	void Start(){
		canUseBackButton = true;
	}


    void Update() {
        // Escape on the play screen returns to the main menu without the balance update that
        // Action_BackButton performs.
        if (Input.GetKeyDown(KeyCode.Escape))

        {
            if (PlayScreenUI.activeSelf)
            {
                MainmenuUI.SetActive(true);
                PlayScreenUI.SetActive(false);
            }
        }
    }

    public void Action_BackButton()

    {
        // From the play screen the balance is pushed and the scene stays; anywhere else the
        // amounts are zeroed and MasterMenu loads.
        if (PlayScreenUI.activeSelf)
        {
            GoldManager.Instant.GetUpdateBalance();
            GoldManager.loseammount = 0;
            GoldManager.winaamount = 0;
            GoldManager.finalresult = 0;
            Debug.Log("Back");
        }
        else
        {
            GoldManager.loseammount = 0;
            GoldManager.winaamount = 0;
            GoldManager.finalresult = 0;
            SceneManager.LoadScene("MasterMenu");
        }
    }
	public void ChangeUI(int value)
    {
        // With the no-money panel open, the balance update and reset happen before the menu
        // switch.
        if (nomoney.activeSelf)
        {
            GoldManager.Instant.GetUpdateBalance();

            GoldManager.loseammount = 0;
            GoldManager.winaamount = 0;
            GoldManager.finalresult = 0;
        }


        soundManager.ClickSound ();
		currentMenu = value;
		// Every panel is hidden first, so only uiObjects[value] ends up visible; a value outside
		// the list throws.
		foreach (GameObject uiObject in uiObjects){
			uiObject.SetActive (false);
		}
		uiObjects [value].SetActive (true);
		canUseBackButton = true;
		}
	public void AllMenuDeActive(){
		Tie (false);
		Lose (false);
		Win (false);
	}

	/// <summary>
	/// The amounts are zeroed on each call, even when Escape is not pressed.
	/// </summary>
	void AndroidBackButton() {
        GoldManager.loseammount = 0;
        GoldManager.winaamount = 0;
        GoldManager.finalresult = 0;



        if (canUseBackButton == true) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				soundManager.ClickSound ();
				// Menu 0 shows the quit warning, 1 pauses, 2 unpauses and 3 returns to menu 0.
				if (currentMenu == 0)
					QuitWarning ();
				else if (currentMenu == 1)
					gameManager.Pause ();
				else if (currentMenu == 2)
					gameManager.UnPause ();
				else if (currentMenu == 3)
					ChangeUI (0);
			}
		}
	}

	public void RateUrl () {
		soundManager.ClickSound ();
		Application.OpenURL (rateURL);
	}

	/// <summary>
	/// Clearing canUseBackButton makes AndroidBackButton ignore Escape until CancelQuitWarning or
	/// ChangeUI sets it again.
	/// </summary>
	public void QuitWarning () {
		soundManager.ClickSound ();
		canUseBackButton = false;
		quitGameObject.SetActive (true);
	}
	
	public void CancelQuitWarning () {
		soundManager.ClickSound ();
		canUseBackButton = true;
		quitGameObject.SetActive (false);
	}
	
	/// <summary>
	/// Loads LevelScreen after zeroing the amounts, rather than closing the application.
	/// </summary>
	public void Quit () {
        GoldManager.loseammount = 0;
        GoldManager.winaamount = 0;
        GoldManager.finalresult = 0;

        soundManager.ClickSound ();
		SceneManager.LoadScene("LevelScreen");
	}
}
