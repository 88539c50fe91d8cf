/*
 * Holds the player's gold and current bet in static fields that GameManager and SaveLoadManager
 * also use, shows them on each GUI event and adjusts the bet within limits. Gold starts from
 * GameConstant.SILVER. The bet buttons lock while GameManager.gameStarted is set. GetUpdateBalance
 * sends winnings minus losses to APIFunc.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldManager : MonoBehaviour
{
    public static GoldManager Instant;
    [Header("Classes")]
    public SoundHandlerNew soundManager;

    [Header("UI")]
    public Text currentBetText;
    public Text currentGoldText;
    public Button[] betButtons;

    [Header("Variables")]
    public int startingGold;
    public int minimumBet;
    public float howMuchToMultiplyOnWin;
    public static float currentGold;
    public static float currentBet;

    public static float loseammount;
    public static float winaamount;
    public static float finalresult;
    public GameObject Gameplayui;
    public UIManager _uimanager;
    public bool IsdeletKey = false;

    void Awake()
    {
        currentGold = GameConstant.SILVER;
        currentBet = minimumBet;
    }
    // Start is called before the first frame update
    void Start()
    {

        // Instant is assigned in Start, so it is not yet set during any Awake.
        Instant = this;
    }

    public void GetUpdateBalance()
    {
        // Example: 150 won and 200 lost sends -50; both branches make the same call.
        finalresult = winaamount - loseammount;
        if (finalresult > 0)
        {
            StartCoroutine(APIFunc.instant.UpdateBalance(finalresult));
        }
        else
        {
            StartCoroutine(APIFunc.instant.UpdateBalance(finalresult));
        }
    }

    public void Action_CheckBalance()
    {
        // Only while the gameplay UI is active: a bet at or above all remaining gold leads to
        // ChangeUI(3).
        if (Gameplayui.activeSelf && currentBet >= currentGold)
        {
            _uimanager.ChangeUI(3);
        }

    }
    void OnGUI()
    {
        currentBetText.text = "Bet: " + currentBet + " Silver";
        currentGoldText.text = currentGold.ToString();


        if (GameManager.gameStarted)
        {
            foreach (Button betButton in betButtons)
            {
                betButton.interactable = false;
            }
        }
        if (!GameManager.gameStarted)
        {
            foreach (Button betButton in betButtons)
            {
                betButton.interactable = true;
            }
        }
    }

    public void AddGoldToBet(int amount)
    {
        soundManager.ClickSound();
        // A raise is all or nothing: with gold 100 and bet 90, adding 25 would give 115, so the
        // bet stays 90.
        if (currentBet + amount <= currentGold)
        {
            currentBet += amount;
        }
    }

    public void RemoveGoldFromBet(int amount)
    {
        soundManager.ClickSound();

        // Lowering works the same way: with minimum 10 and bet 20, removing 25 is refused rather
        // than clamped to 10.
        if (currentBet - amount >= 0 && currentBet - amount >= minimumBet)
        {
            currentBet -= amount;
        }
    }

}
