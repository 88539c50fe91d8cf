/*
 * Runs one blackjack round against a dealer in a Unity UI, from the shuffle and the animated deal
 * through hit, stand and payout. Deal shuffles the deck and starts a chain of coroutines. Each
 * DOTween-moved placeholder card, on arriving, calls HitHumanCard or the dealer code, which adds
 * the real card from playCards at currentCard and picks the next animation. Hand scoring, the
 * dealer's drawing and GameOver's settlement work on the human and computer card lists. Gold and
 * bet live in GoldManager's static fields, and the result ends in GameConstant.SILVER. The static
 * gameStarted is shared with GoldManager, and the static IsRestart carries a restart request
 * across the scene reload done by Action_NewGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [Header("Classes")]
    public GoldManager goldManager;

    public SaveLoadManager saveLoadManager;
    public SoundHandlerNew soundManager;
    public UIManager uiManager;

    [Header("Card UI")]
    public GameObject cardPrefab;

    public Transform computerCardHolder;
    public Transform humanCardHolder;

    [Header("Bottom UI")]
    public Button dealButton;

    public Button hitButton;
    public Button standButton;
    public Button newGameButton;

    [Header("Variables")]
    public List<Card> cards;

    /// <summary>
    /// Deck in dealt order; currentCard indexes the next card to draw, and every draw advances it
    /// by one.
    /// </summary>
    [SerializeField] private List<Card> playCards;
    [SerializeField] private List<Card> computerCards;
    [SerializeField] private List<Card> humanCards;

    /// <summary>
    /// Static, so it outlives a scene reload; GoldManager reads it to lock the bet buttons. Deal
    /// sets it, and GameOver, NewGame and Pause clear it.
    /// </summary>
    public static bool gameStarted;

    private int currentCard;
    private bool humanTurn;
        private bool computerStanding;
    private bool humanStanding;
    /// <summary>
    /// Both hand values are recomputed from the card lists at each check, and GameOver(true)
    /// compares them as last computed.
    /// </summary>
    private int computerHandValue;
    private int humanHandValue;
    private bool humanWins;

    [SerializeField]
    GameObject pos;



    /// <summary>
    /// OnGUI reads this to enable Hit and Stand. It is set once the four opening cards are out and
    /// again after each dealer reply, and it is cleared while a player hit is animating.
    /// </summary>
    private bool IsHitStandEnabled = false;
    public GameObject Animcard;
    public float wight, hight;
    private float humcount;
    private bool humactive;
    /// <summary>
    /// Counts the dealer placeholders of the opening deal: the first runs ComputerTurn, later ones
    /// add a face-down card, and at two comactive switches player hits over to the one-card dealer
    /// reply.
    /// </summary>
    private float comcount;
    private bool comactive;
    private bool IsFirstComCard = true;

    private bool IsWaitcardplayer;
    public bool IsWaitcardcom;
    public Transform computerdummyholder, playerdummyholder;
    /// <summary>
    /// Horizontal offsets for the next dealer and player card. The opening deal sets each to 100
    /// after the first card, and each CardHummanAnimation or CardComputerAnimation adds 100. For
    /// example, player cards land at 0, 100, then 200.
    /// </summary>
    private float xc, x;
    [SerializeField]
    private bool IsHummane = false;
    [SerializeField]
    private bool IsAnimation = true;
    [SerializeField]
    private bool IsAIAnimation = true;

    //==========================================

    public static bool IsRestart;


    /// <summary>
    /// Resets round state at load, so Deal starts from empty hands; NewGame also plays a click, so
    /// soundManager must already be assigned.
    /// </summary>
    void Awake()
    {

        NewGame();
    }

    void Start()
    {
        // IsRestart is static and survives the reload triggered by Action_NewGame; it is cleared
        // here so that only that one load skips the main menu.
        if (IsRestart)
        {
            NewLoad();
            IsRestart = false;
        }
    }


    /// <summary>
    /// Runs on every GUI event, so Hit and Stand follow the flags without explicit updates; with no
    /// round running, both stay off whatever IsHitStandEnabled says.
    /// </summary>
    void OnGUI()
    {
        if (gameStarted)
        {
            if (IsHitStandEnabled)
            {
                hitButton.interactable = true;
                standButton.interactable = true;
            }
            else
            {
                hitButton.interactable = false;
                standButton.interactable = false;
            }

        }
        else
        {
            hitButton.interactable = false;
            standButton.interactable = false;

        }

    }

    /// <summary>
    /// Starts a round: it locks Deal and New Game, shuffles the deck and starts the opening deal.
    /// </summary>
    public void Deal()
    {
        soundManager.ClickSound();
        dealButton.interactable = false;
        newGameButton.interactable = false;
        // No copy is made: playCards and cards are the same list, so the shuffle below reorders
        // cards as well.
        playCards = cards;

        System.Random rng = new System.Random();
        // Forward Fisher–Yates shuffle: each position i swaps with a random index from 0 to i
        // inclusive, which gives every order the same chance. For three cards, i=1 swaps with 0 or
        // 1, then i=2 swaps with 0, 1 or 2.
        for (int i = 1; i < playCards.Count; i++)
        {
            int rand = rng.Next(i + 1);
            Card temp = playCards[i];
            playCards[i] = playCards[rand];
            playCards[rand] = temp;
        }
        // Only the first player card is started here. The rest of the opening deal chains from
        // each tween's callback in the order player, dealer face up, player, dealer face down.
        StartCoroutine("AnimationCard");
        humanTurn = true;
        gameStarted = true;
    }


    /// <summary>
    /// Moves a placeholder from the Animcard spot to offset x in the player's dummy holder over 0.5
    /// s, then puts the real card in the hand through HitHumanCard and removes the placeholder.
    /// </summary>
    private IEnumerator AnimationCard()
    {
        yield return new WaitForSeconds(0.3f);
        var movingCard = Instantiate(cardPrefab, Animcard.transform.position, Quaternion.identity);
        movingCard.GetComponent<RectTransform>().sizeDelta = new Vector2(140, 190);
        movingCard.transform.SetParent(playerdummyholder);
        movingCard.GetComponent<RectTransform>().DOLocalMove(new Vector3(x, 0, 0), 0.5f)
            .OnComplete(() =>
            {
                HitHumanCard();
                Destroy(movingCard);
                // humcount counts human cards dealt by the opening animation; after two,
                // HitHUmmancardAnimation accepts Hit presses.
                humcount += 1;
                if (humcount == 2)
                {
                    humactive = true;
                }

            });
    }
    /// <summary>
    /// Opening-deal dealer card, started from HitHumanCard for as long as comactive is unset.
    /// </summary>
    private IEnumerator AnimationCardCom()
    {
        yield return new WaitForSeconds(0.3f);
        var movingCard = Instantiate(cardPrefab, Animcard.transform.position, Quaternion.identity);
        movingCard.GetComponent<RectTransform>().sizeDelta = new Vector2(140, 190);
        movingCard.transform.SetParent(computerdummyholder);
        movingCard.GetComponent<RectTransform>().DOLocalMove(new Vector3(xc, 0, 0), 0.5f)
            .OnComplete(() =>
            {
                // Offset for the second player card, which is started below.
                x = 100;
                // The first dealer card runs ComputerTurn with an empty hand. That hand scores 0,
                // so ComputerTurn adds one face-up card. The second dealer card goes in face down.
                if (comcount == 0)
                {
                    ComputerTurn();

                }
                else
                {
                    HitComputerCard(false);
                }

                comcount += 1;
                Destroy(movingCard);
                // IsFirstComCard lets only the first dealer card trigger the second human card; it is
                // cleared right after.
                if (IsFirstComCard)
                {
                    StartCoroutine("AnimationCard");
                    xc = 100;
                }
                IsFirstComCard = false;
                // After two dealer cards the opening deal is over: player hits now go through
                // CardComputerAnimation, and Hit and Stand become usable.
                if (comcount == 2)
                {
                    comactive = true;
                    IsHitStandEnabled = true;
                    Debug.Log("End Card Flip");
                }

            });
    }
    /// <summary>
    /// One player hit. Hit and Stand stay off until the dealer's reply tween ends, and the
    /// placeholder lands one step to the right of the last card.
    /// </summary>
    private IEnumerator CardHummanAnimation()
    {
        IsHitStandEnabled = false;
        x += 100;
        yield return new WaitForSeconds(0.3f);
        var movingCard = Instantiate(cardPrefab, Animcard.transform.position, Quaternion.identity);
        movingCard.GetComponent<RectTransform>().sizeDelta = new Vector2(140, 190);
        movingCard.transform.SetParent(playerdummyholder);
        movingCard.GetComponent<RectTransform>().DOLocalMove(new Vector3(x, 0, 0), 0.5f)
            .OnComplete(() =>
            {
                HitHumanCard();
                Destroy(movingCard);
            });
    }
    /// <summary>
    /// Dealer reply to a player hit, started by HitHumanCard. A placeholder is always animated, but
    /// ComputerTurn decides whether a real card is added.
    /// </summary>
    private IEnumerator CardComputerAnimation()
    {
        xc += 100;
        yield return new WaitForSeconds(0.3f);
        var movingCard = Instantiate(cardPrefab, Animcard.transform.position, Quaternion.identity);
        movingCard.GetComponent<RectTransform>().sizeDelta = new Vector2(140, 190);
        movingCard.transform.SetParent(computerdummyholder);
        movingCard.GetComponent<RectTransform>().DOLocalMove(new Vector3(xc, 0, 0), 0.5f)
            .OnComplete(() =>
            {
                // ComputerTurn applies the dealer rule to the dealer's current hand: it draws at 16
                // or less and stands from 17.
                IsHitStandEnabled = true;
                ComputerTurn();
                Destroy(movingCard);
            });
    }



    /// <summary>
    /// Clears both card holders and hands and resets the round values. x, xc, humcount, comcount,
    /// humactive, comactive and IsFirstComCard are left as they are; they start fresh only when the
    /// scene is reloaded, as Action_NewGame does.
    /// </summary>
    public void NewGame()
    {
        soundManager.ClickSound();
        dealButton.interactable = true;
        newGameButton.interactable = false;

        foreach (Transform card in computerCardHolder)
        {
            Destroy(card.gameObject);
        }

        foreach (Transform card in humanCardHolder)
        {
            Destroy(card.gameObject);
        }

        playCards = new List<Card>();
        computerCards = new List<Card>();
        humanCards = new List<Card>();

        gameStarted = false;

        currentCard = 0;
        computerStanding = false;
        humanStanding = false;
        computerHandValue = 0;
        humanHandValue = 0;
        humanWins = false;

        // A bet of zero or less falls back to the minimum; GameOver leaves the bet at 0 when a
        // loss takes all the gold.
        if (GoldManager.currentBet <= 0)
        {
            GoldManager.currentBet = goldManager.minimumBet;
        }
    }



    /// <summary>
    /// Draws playCards[currentCard] into the dealer's hand; a face-down card keeps the prefab's
    /// sprite until GameOver reveals it.
    /// </summary>
    void HitComputerCard(bool faceUP)
    {
        soundManager.CardPlaceSound();
        GameObject card = Instantiate(cardPrefab);
        card.GetComponent<RectTransform>().sizeDelta = new Vector2(210, 285);

        // The position is set before parenting, and SetParent with false keeps it as the card's
        // local offset inside the holder.
        card.transform.position = new Vector3(card.transform.position.x + xc, 0f, 0f);
        card.transform.SetParent(computerCardHolder, false);

        if (faceUP)
        {
            card.GetComponent<Image>().sprite = playCards[currentCard].sprite;
        }

        computerCards.Add(playCards[currentCard]);
        currentCard++;
    }

    /// <summary>
    /// Hit button handler; it does nothing until the opening deal has given the player two cards.
    /// </summary>
    public void HitHUmmancardAnimation()
    {
        if (humactive)
        {
            StartCoroutine("CardHummanAnimation");
        }
    }



    /// <summary>
    /// Adds the next deck card face up to the player's hand, scores the hand and picks what
    /// follows. A bust ends the round; during the opening deal the next dealer card follows; after
    /// it, the dealer's reply follows.
    /// </summary>
    public void HitHumanCard()
    {
        soundManager.CardPlaceSound();
        GameObject card = Instantiate(cardPrefab);
        card.GetComponent<RectTransform>().sizeDelta = new Vector2(210, 285);

        card.transform.position = new Vector3(card.transform.position.x + x, 0f, 0f);
        card.transform.SetParent(humanCardHolder, false);

        card.GetComponent<Image>().sprite = playCards[currentCard].sprite;

        humanCards.Add(playCards[currentCard]);
        currentCard++;

        if (gameStarted)
        {
            humanHandValue = 0;
            int aces = 0;
            // Aces are counted apart, and the value fields of the other cards are summed; an ace's
            // own value field is not used.
            foreach (Card handCard in humanCards)
            {
                if (!handCard.isAce)
                {
                    humanHandValue += handCard.value;
                }
                else
                {
                    aces++;
                }
            }

            // At most one ace can count 11, since two would already make 22, and it counts 11 only
            // if the total stays at or under 21. Example: 7 with two aces gives 7 + 11 + 1 = 19.
            // With 9, 5 and an ace, 14 + 11 = 25, so every ace counts 1 and the hand is 15.
            if (aces > 0)
            {
                if (humanHandValue + 11 + (aces - 1) <= 21)
                {
                    humanHandValue = humanHandValue + 11 + (aces - 1);
                }
                else
                {
                    humanHandValue = humanHandValue + aces;
                }
            }

            // A bust settles at once with calculateWinner false, so the dealer's hand is never
            // compared.
            if (humanHandValue > 21)
            {
                humanWins = false;
                GameOver(false);
            }
            else if (comactive == true)
            {
                humanTurn = false;
                StartCoroutine("CardComputerAnimation");
            }
            else
            {
                StartCoroutine("AnimationCardCom");
            }
        }
    }

    /// <summary>
    /// Stand button handler: scores the player's hand the same way HitHumanCard does, then, with
    /// humanStanding set, lets ComputerTurn play out the dealer's hand.
    /// </summary>
    public void StandHuman()
    {
        Debug.Log("HitStandButton 1");
        soundManager.ClickSound();
        humanStanding = true;
        humanTurn = false;
        if (gameStarted)
        {
            humanHandValue = 0;
            int aces = 0;
            foreach (Card card in humanCards)
            {
                if (!card.isAce)
                {
                    humanHandValue += card.value;
                }
                else
                {
                    aces++;
                }
            }
            Debug.Log("HitStandButton 2");
            if (aces > 0)
            {
                if (humanHandValue + 11 + (aces - 1) <= 21)
                {
                    humanHandValue = humanHandValue + 11 + (aces - 1);
                }
                else
                {
                    humanHandValue = humanHandValue + aces;
                }
            }
            Debug.Log("HitStandButton 3");
            if (humanHandValue > 21)
            {
                humanWins = false;
                GameOver(false);
            }
            else
            {
                humanTurn = false;
                Debug.Log("ComputerTurn 1");
                ComputerTurn();
            }
        }
        Debug.Log("HitStandButton 4");

    }

    /// <summary>
    /// Scores the dealer's hand and takes one step of the dealer's play. The score is taken before
    /// any draw, so a card drawn here is judged only on the next call.
    /// </summary>
    private void ComputerTurn()
    {
        Debug.Log("ComputerTurn 2");
        computerHandValue = 0;
        int aces = 0;
        foreach (Card card in computerCards)
        {
            if (!card.isAce)
            {
                computerHandValue += card.value;
            }
            else
            {
                aces++;
            }
        }

        if (aces > 0)
        {
            if (computerHandValue + 11 + (aces - 1) <= 21)
            {
                computerHandValue = computerHandValue + 11 + (aces - 1);
            }
            else
            {
                computerHandValue = computerHandValue + aces;
            }
        }

        // Example: 10 and 6 make 16, so a card is drawn even if it will bust the hand; the bust is
        // found only when the hand is scored again.
        if (computerHandValue <= 16)
        {
            HitComputerCard(true);
        }
        else if (computerHandValue > 21)
        {
            // A dealer bust pays the player and returns, skipping the standing checks below.
            humanWins = true;
            GameOver(false);
            return;
        }
        else
        {
            computerStanding = true;
        }

        // If both stand, the hands are compared. If the player stands and the dealer still draws,
        // this recurses, so after Stand the dealer keeps drawing until it stands or busts.
        // Otherwise the player moves next.
        if (humanStanding && computerStanding)
        {
            GameOver(true);
        }
        else if (humanStanding == true && computerStanding == false) // computers turn
        {
            ComputerTurn();
        }
        else
        {
            humanTurn = true;
        }
    }

    /// <summary>
    /// Clearing gameStarted turns off Hit and Stand and lets GoldManager re-enable the bet buttons
    /// before ChangeUI(2).
    /// </summary>
    public void Pause()
    {
        soundManager.ClickSound();
        gameStarted = false;
        uiManager.ChangeUI(2);
    }

    public void UnPause()
    {
        soundManager.ClickSound();
        // A round runs from Deal, which locks Deal and New Game, until GameOver frees New Game.
        gameStarted = !dealButton.interactable && !newGameButton.interactable;
        uiManager.ChangeUI(1);
    }

   /// <summary>
   /// Both result coroutines wait half a second before UIManager.instant shows the result.
   /// </summary>
   IEnumerator Youlosegame()
    {
        yield return new WaitForSeconds(0.5f);
        UIManager.instant.Lose(true);
    }
    IEnumerator Youwingame()
    {
        yield return new WaitForSeconds(0.5f);
        UIManager.instant.Win(true);

    }



    /// <summary>
    /// Settles the round and reveals the dealer's cards. With calculateWinner false, gold is paid
    /// or charged on humanWins alone; with true, the two hand values are compared, and a tie leaves
    /// gold unchanged.
    /// </summary>
    private void GameOver(bool calculateWinner)
    {
        // Computer turns cards face - up.
        for (int i = 0; i < computerCardHolder.childCount; i++)
        {
            // Holder children are matched to computerCards by index, because HitComputerCard adds
            // one child per card in draw order.
            computerCardHolder.GetChild(i).GetComponent<Image>().sprite = computerCards[i].sprite;
        }

        gameStarted = false;

        if (!calculateWinner)
        {
            if (humanWins == true)
            {
                // A win adds bet times howMuchToMultiplyOnWin. The bet was never taken from gold,
                // so a multiplier of 1 gains exactly the bet.
                GoldManager.currentGold += (GoldManager.currentBet * goldManager.howMuchToMultiplyOnWin);
                Debug.Log("You win 1");
                StartCoroutine(Youwingame());
                GoldManager.winaamount += (GoldManager.currentBet * goldManager.howMuchToMultiplyOnWin);
                // Win(true) runs here on the UIManager of this same object, and again half a
                // second later from Youwingame through UIManager.instant.
                gameObject.GetComponent<UIManager>().Win(true);
            }
            else
            {
                GoldManager.currentGold -= GoldManager.currentBet;
                GoldManager.loseammount += GoldManager.currentBet;
                // The bet is cut to the remaining gold when it no longer fits. Example: with gold
                // 300 and bet 200, a loss leaves 100 gold and the bet drops to 100; from gold 500
                // it would leave 300 and keep the bet at 200.
                if (GoldManager.currentBet >= GoldManager.currentGold)
                {
                    GoldManager.currentBet = GoldManager.currentGold;
                }
                Debug.Log("You Loase 1");
               StartCoroutine(Youlosegame());
                gameObject.GetComponent<UIManager>().Lose(true);
            }
        }
        else
        {

            if (computerHandValue == humanHandValue)
            {
                Debug.Log("Tie Game");
                UIManager.instant.Tie(true);
            }
            else if (computerHandValue > humanHandValue)
            {
                GoldManager.currentGold -= GoldManager.currentBet;
                GoldManager.loseammount += GoldManager.currentBet;
                if (GoldManager.currentBet >= GoldManager.currentGold)
                {
                    GoldManager.currentBet = GoldManager.currentGold;
                }
                Debug.Log("You Loase 2");
                 StartCoroutine(Youlosegame());
                
            }
            else if (computerHandValue < humanHandValue)
            {
                GoldManager.currentGold += (GoldManager.currentBet * goldManager.howMuchToMultiplyOnWin);
                Debug.Log("You win 2");
                GoldManager.winaamount += (GoldManager.currentBet * goldManager.howMuchToMultiplyOnWin);
                StartCoroutine(Youwingame());
            }
        }

        // New Game is freed in every outcome, so UnPause no longer counts the round as running.
        newGameButton.interactable = true;

        // Gold at or below zero also triggers the same ChangeUI(3) call that
        // GoldManager.Action_CheckBalance makes.
        if (GoldManager.currentGold <= 0)
        {
            Debug.Log(GameConstant.SILVER);
            Debug.Log(GoldManager.currentGold);
            Debug.Log(GoldManager.finalresult);
            Debug.Log(GoldManager.loseammount);
            Debug.Log(GoldManager.winaamount);
            //GameOver
            uiManager.ChangeUI(3);
        }

       // The cast drops any fraction. With a 1.5 multiplier, winning a bet of 25 adds 37.5, so
       // gold of 1037.5 is stored in SILVER as 1037 while currentGold keeps the .5.
       GameConstant.SILVER = (int)GoldManager.currentGold;

    }

    /// <summary>
    /// Deals one player card per second from pos's position while IsAnimation is set. Once the hand
    /// holds two cards, it clears IsAnimation and sets IsHummane. The check follows the wait, so
    /// from an empty hand it stops after the second card's one-second wait.
    /// </summary>
    private IEnumerator CardAnimation(GameObject card)
    {
        while (IsAnimation)
        {
            var humanCard = Instantiate(card);
            humanCard.GetComponent<RectTransform>().transform.localPosition = pos.GetComponent<RectTransform>().transform.localPosition;
            humanCard.transform.SetParent(humanCardHolder, false);

            humanCard.GetComponent<Image>().sprite = playCards[currentCard].sprite;
            humanCards.Add(playCards[currentCard]);
            currentCard++;
            yield return new WaitForSeconds(1f);
        if(humanCards.Count >= 2)
        {
            IsAnimation = false;
            IsHummane = true;

        }
        }
    }


    /// <summary>
    /// Restarts by reloading the active scene, which rebuilds this object with fresh fields; the
    /// static IsRestart, set first, makes Start open the play screen.
    /// </summary>
    public void Action_NewGame(){
        IsRestart = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void NewLoad(){
        UIManager.instant.PlayScreenUI.SetActive(true);
        UIManager.instant.MainmenuUI.SetActive(false);
        Debug.Log("Restart Game");
    }
}
