/*
 * Runs the table client for a three-card betting game: it joins a room over a SocketIO socket,
 * keeps the server's table snapshot in rootobjects, and mirrors it onto per-seat UIPlayer views
 * indexed by server seat position. Server events arrive through handlers registered in Start,
 * while local buttons call Action_ methods that change the same shared fields (PotAmount,
 * UserAmount, MoveAmount, MySeat and the turn and seat flags) and emit socket events. A hand runs
 * from variation choice, through CardGiveAnimation dealing and MyTurnTimer-timed turns, to
 * OnplayerWon payouts. Coroutines started by name are stopped elsewhere with that same string.
 */
using DG.Tweening;
using SocketIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ANMiniJSON;
using System.Linq;
using UnityEngine.EventSystems;

namespace NodeWork
{
    public class TeenPatiNode : MonoBehaviour
    {
        /// <summary>
        /// Static handle set in OnEnable and cleared in OnDisable. The join timeout and join-fail
        /// code read ISJoined and the join-failed UI through it rather than through this, so it
        /// must be set before CalltoServer starts.
        /// </summary>
        public static TeenPatiNode Instance;
         
        /// <summary>
        /// Card face sprites indexed directly by the integer card values the server sends in
        /// users[].cards, cardsAfterChange, hand history entries and side-show reveals, so the list
        /// order must match the server's card numbering.
        /// </summary>
        public List<UnityEngine.Sprite> UICards;
        public float EndAmount;
        /// <summary>
        /// Client-side running total of the main pot. Every move and all-in adds to it, SidePotLate
        /// may move it all into a side pot, CardGiveAnimation reloads it from potCurrent, and
        /// OnplayerWon sets it to zero.
        /// </summary>
        public float PotAmount;

        public Button SeenButton;
        public Button SideShowButton;
        public Button ShowButton;
        public Button PackButton;
        public Button BatPlusButton;
        public Button BatMinusButton;
        public Button ChalButton;
        public Button BlindButton;


        public Text ChalText;
        public Text BlindText;

        public GameObject MyTurnPanel;
        public GameObject OtherTurnPanel;
        public GameObject AllInPanel;

        public Toggle TglShowMycards;
        public Toggle TglAutoBlind;
        public Toggle TglAutoChal;
        public Toggle TglAutoShow;
        public Toggle TglAutoPack;
        public Button BtnAllin;
        public Button BtnAllinShow;

        /// <summary>
        /// Handle of the one active MyTurnTimer coroutine. Each new turn stops the previous handle
        /// before storing a fresh one, so only one turn ring fills at a time.
        /// </summary>
        private Coroutine TurnTimer;
        /// <summary>
        /// Handle of the dealing coroutine, kept so OnplayerWon can stop the dealing animation when
        /// a round ends before all cards are out.
        /// </summary>
        private Coroutine CardDistribution;
        public List<Coroutine> TurnAniamtionList;

        public GameObject SideShowRequestScreen;
        public Text SideShowPlayerName;
        public Text SideShowIndicater;
        public GameObject UserFrontCard;

        /// <summary>
        /// Tint applied to the local player's visible cards once they pack or go all in; UIReset
        /// and UIStandupReset put UnPackColor back.
        /// </summary>
        public Color PackColor;
        public Color UnPackColor;

        /// <summary>
        /// Seat views indexed by server seat position, the same index used for rootobjects.users
        /// and SeatButtons. SetPlayerOnStart fills it in server order for spectators; SetPlayerSeat
        /// refills it from OwnPlayer and rotates it around the local seat.
        /// </summary>
        public List<UIPlayer> GamePlayersUI;

        /// <summary>
        /// Seat views used once the local player is seated; after SetPlayerSeat's rotation the
        /// local seat index points at the first entry of this list.
        /// </summary>
        public List<UIPlayer> OwnPlayer;
        public List<UIPlayer> GamePlayersUI5;
        public GameObject Player5Root;

        /// <summary>
        /// Empty-seat buttons aligned by index with GamePlayersUI; each click calls
        /// Action_SeatMeHere with its own seat index, and EnableStandup and DisableStandup change
        /// their opacity and clickability together.
        /// </summary>
        public List<Button> SeatButtons;
        public List<Button> SeatButtons5;

        public List<Texture2D> UserSprite;
        public Sprite InviteSprite;

        public Text PlayersText;
        public GameObject GameInfotext;
        public GameObject LeftJointext;

        public GameObject ProLimitUI;
        public GameObject OutOfAmountUI;
        /// <summary>
        /// Sum of reloads accepted since it was last reset; reset at join and at each deal and
        /// shown as a running total in onreloadRes.
        /// </summary>
        public int ReloadAmount;

        public GameObject JoinFaliedUI;
        public Text txtJoinfalied;

        /// <summary>
        /// True while the local player must act. It decides whether MyTurnTimer packs on expiry,
        /// whether Action_Seen re-prices the move, and whether first-turn setup happens in
        /// CardGiveAnimation.
        /// </summary>
        public bool ISMyTurn;
        /// <summary>
        /// Local seat position taken from rootobjects.myPosition; it is the index into
        /// rootobjects.users and GamePlayersUI for every local action.
        /// </summary>
        public int MySeat;

        /// <summary>
        /// Latest full table snapshot, replaced by joinResult, startGame and seatSuccess; between
        /// those events the handlers patch its users entries in place, and those patches are lost
        /// at the next full replacement.
        /// </summary>
        public RootObject rootobjects;
        /// <summary>
        /// Current stake from the server. A blind move costs StakeAmount and a seen move (chaal)
        /// costs twice that before any raise.
        /// </summary>
        public int StakeAmount;
        /// <summary>
        /// Amount the next local move will send. It starts from StakeAmount, is doubled by seeing
        /// and by BatPlus, and is halved by Batminus and by Show when a raise is pending.
        /// </summary>
        public int MoveAmount;
        /// <summary>
        /// Whether the server currently allows a side show; copied onto the side-show button at the
        /// start of a seen player's turn.
        /// </summary>
        public bool isSideShowAvailableStatus;
        public bool isShowEnabled;
        public WinnerList RoundWinners;

        /// <summary>
        /// Blind moves made this round. Action_Blind increments it, startGame resets it, and when
        /// it equals rootobjects.maxBlind the next turn forces Action_Seen.
        /// </summary>
        public int MyBlindTurnCounter;

        public Text UserAmountText;
        /// <summary>
        /// Local balance as shown in UserAmountText. It is changed locally on each move, win,
        /// purchase and paid feature rather than reread from the server after each event.
        /// </summary>
        public int UserAmount;
        public Text LocalPlayerName;
        public Text GameTypeText;
        public SocketIOComponent socketIO;


        public Text Info;
        /// <summary>
        /// Set once joinResult or seatSuccess arrives; ServerNotConnectHandle reads it ten seconds
        /// after the join request to decide whether to report a timeout.
        /// </summary>
        public bool ISJoined;

        public GameObject HukamCard;

        public TABLETYPE CurrentTableType;

        public GameObject DealerCut;
        /// <summary>
        /// Consecutive turn timeouts. Any manual move sets it back to 0, and when MyTurnTimer
        /// raises it to 3 the player is shown a removal notice and leaves the table.
        /// </summary>
        public int TimeOutQuit;
        /// <summary>
        /// True while the pending move has been doubled with BatPlus. Chal and blind messages add
        /// the word double, and Action_Show halves MoveAmount back before sending.
        /// </summary>
        public bool MeDoubleBat;

        #region Side Pot Feature
        [Header("Side Pot Feature")]
        public GameObject ChipWallet;
        public List<GameObject> SidePots;
        public List<Transform> SidePotsAnimPos;

        /// <summary>
        /// Amount held by each side pot, by SidePots index; OnplayerWon reads the first three
        /// entries, so the list needs at least three.
        /// </summary>
        public List<float> SidePotAmounts;
        public GameObject PlayNowMenu;
        public GameObject GroupGameMenu;
        public GameObject BtnExchange;
        public GameObject BtnVarInfo;
        #endregion


        /// <summary>
        /// True from the first dealing step until the round ends. SidePotLate, OnAllTogglesReset
        /// and CardGiveAnimation check it to stop when a win arrived while they were waiting.
        /// </summary>
        public bool GameIsStarted = false;
        /// <summary>
        /// True once seated and neither standing up nor sitting out; turn handling, the info panel
        /// and the paid features return early without it.
        /// </summary>
        public bool IamInGame = false;
        public int CurrentTurn;
        public Color VariationTableColor;
        public Color NormalTableColor;
        public int OrignalChipWallete;

        /// <summary>
        /// Seats that went all in during the current hand. CardGiveAnimation clears it, the all-in
        /// handlers add to it, and OnplayerWon uses it to decide which hands to reveal.
        /// </summary>
        public List<int> AllInPlayers;

        /// <summary>
        /// Set when the local player sends a side show or receives a request, so OnsideShowResult
        /// phrases the outcome as "You won" or "You lost"; cleared after each result.
        /// </summary>
        bool SideShowEnabled = false;
        /// <summary>
        /// Set by the first successful seat. Reconnection messaging and background-time tracking
        /// stay quiet until it is true.
        /// </summary>
        public bool IamSeatedOnce = false;
        public GameObject ChipWallteUI;

        [Header(" TOPUP UI")]
        public GameObject TopUpUI;
        public Slider sliderTopUp;
        public Text txtMinBuyin;
        public Text txtAvailableChips;
        public Text txtTopinfo;
        public InputField inpBuyin;

        /// <summary>
        /// True while CardGiveAnimation deals and for one second after; seating, standing up,
        /// sitting out and sitting in all return early meanwhile.
        /// </summary>
        public bool ISCardDealing;

        public Text PotAmountText;
        public Image PotAmountImage;
        public GameObject BatChipsWallet;


        public Color TimerNormalColor;
        public Color TimerEndColor;

        public RawImage DemoImage;

        [Header("Game Info")]
        public GameObject TableInfo;

        public Text txtGameType;
        public Text txtBootamount;
        public Text txtmaxblindlimit;
        public Text txtMaxChalLimit;
        public Text txtMaxPotAmount;
        public Text txtGiftbuyinfo;

        [Header("Player Info")]
        public GameObject PlayerInfo;

        public Text txtPlayername;
        public Text txtPlayerID;
        public Text txttotalwon;
        public Text txtgameplayeed;
        public Text txtlevel;
        public Text txtUserBalance;
        public Text txtWinLoss;
        public Text txtBlindPer;

        public Text txtEmojiLeft;
        public Text txtDealerChangeLeft;
        public Text txtKeyExpireDate;
        public Text txtDeckChangeLeft;
        public Text txttipDealer;

        public GameObject OwnProfileUI;
        public RawImage imgProfileimage;

        /// <summary>
        /// Seat whose info panel was opened last; SendEmojiMethod uses it as the emoji target, so
        /// the panel must be opened before an emoji is sent.
        /// </summary>
        public int CurrentInfoID;

        public GameObject SideMenu;
        public Transform SideMenubar;
        /// <summary>
        /// Chips held when the player stood up, UserAmount plus chip wallet. In group play it
        /// replaces LevelScreen.userBuyin as the buy-in for the next seat request when it is above
        /// 0.
        /// </summary>
        int StandUpValue = 0;

        /// <summary>
        /// Hands dealt while the local player is sitting out; OnplayerWon stands the player up when
        /// it reaches 3.
        /// </summary>
        public int SeatOutCount;
        public bool IamSeatOut;
        public GameObject SeatInUI;

        bool sidemenustate;
        public GameObject MessageUI;
        public GameObject Messagebox;
        public Button MessageButton;
        public Transform MessageboxParent;
        public InputField InpCustMsg;

        public GameObject MessageHisParent;
        public GameObject ChatMyPrefab;
        public GameObject ChatOtherPrefab;
        public List<ChatHistory> MessageHistory;

        [Header("Voice Message")]
        [Space(10)]
        public UnityEngine.AudioClip RecAudio;
        public AudioClip Converted;
        public Text txtSeconds;
        public GameObject VoiceMesssageUI;
        public Image BtnStartRecording;
        public Button BtnStopRecording;
        public Button btnSendRecording;
        public Button btnDeleteRecording;
        public Sprite SpSoundGray;
        public Sprite SpSoundGreen;
        public Sprite SPSoundRed;


        public GameObject EmojiScreen;
        public List<Button> EmojiButtons;
        public List<Sprite> EmojiSprites;

        public List<Toggle> toggletype;


        public GameObject VariationSelectionUI;
        public string[] tabletypes;

        [HideInInspector]
        public string table_id;

        public bool FirstTimeVar;
        public Text txtVariationSelectiontime;

        /// <summary>
        /// True while a variation is being chosen by the local dealer or by someone else;
        /// Action_SeatMeHere and Action_StandUp do nothing meanwhile.
        /// </summary>
        public bool ISSelectiongVariation;

        [Space(10)]
        [Header("Server Left")]
        public GameObject ServerLeftUI;
        public Text txtServerLeftMsg;

        #region Group Game Elements

        [Space(10)]
        [Header("Group Game Elements")]
        [Space(10)]
        public List<Sprite> ChipsSprites;
        public List<Image> ChipsImage;
        public List<Texture2D> ParticleSprites;

        public Material ParticleMaterial;
        #endregion


        #region Hand Reviwer
        [Header("Hand Reviwer")]
        public GameObject HandHistoryUI;
        public GameObject SinglesHandUI;
        public GameObject HandDetailsUI;

        public List<SingleHand> UserVisibleHands;
        public List<SingleHand> handDetailList;
        public GameObject BtnHandHistory;


        public SingleHand myhands;
        public Sprite Backcard;
        public Image handJokerCard;


        public Text txtHandType;

        /// <summary>
        /// Winner lists of the last five hands, index-aligned with mycards so history[i] and
        /// mycards[i] describe the same hand.
        /// </summary>
        public List<List<HandRank>> history = new List<List<HandRank>>();
        public List<MYCARDS> mycards = new List<MYCARDS>();

        #endregion

        #region Activites

        /// <summary>
        /// Time.fixedTime when the app lost focus; OnApplicationFocus subtracts it on return to
        /// measure the time spent in the background.
        /// </summary>
        public float ExitTime;
        public Button TipButton;
        /// <summary>
        /// Debounce flag for the dealer tip button, held for 1.5 seconds by DelearTIpanimation.
        /// </summary>
        bool ISDelearAnimStarted = false;
        public GameObject DelearChangeUI;
        public List<DelearPrices> delearprices;
        public List<DlearUI> dlearUIs;

        #endregion

        #region DeckChange
        [Header("Deck Change")]
        public List<Sprite> CardBackSprites;
        public List<Image> BackCardList;
        public Button DeckButton;
        #endregion

        #region BuyChips
        [Header("Buy Chips")]
        public GameObject GoldShopUI;
        public Text txtShopChips;
        public Text txtBuyChipsInfo;
        public GameObject SitoutOption;
        public GameObject StandupOption;
        public Button SitInButton;
        #endregion

        /// <summary>
        /// Seat positions of the current side-show pair, -1 when none is pending; set by
        /// OnsideShowRequest and reset at startGame.
        /// </summary>
        int sideshowsender = -1;
        int sideshowreceiver = -1;

        /// <summary>
        /// Lays out the table for a spectator. Seat views and seat buttons are rebuilt from
        /// rootobjects.users in server order; occupied seats get name, chips and avatar, empty ones
        /// the invite image and a visible seat button. comefrom 0 also starts the seat countdown,
        /// while StandupProcess passes 1 so returning to spectating does not restart it.
        /// </summary>
        public void SetPlayerOnStart(int comefrom = 0)
        {
            GamePlayersUI5[0].CardResetPos();
            EmojiManagment.Instance.PositionRest();
            // Both lists are cleared and refilled together so that SeatButtons[i] and
            // GamePlayersUI[i] keep referring to the same seat i.
            SeatButtons.Clear();
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].gameObject.SetActive(false);
            }
            GamePlayersUI.Clear();
            Player5Root.SetActive(false);
            // The lists are refilled from the five-seat layout, one entry per users element, so
            // users.Count must not exceed the five-seat lists.
            if (rootobjects.maxPlayers == 5)
            {
                Player5Root.SetActive(true);
                for (int i = 0; i < rootobjects.users.Count; i++)
                {
                    SeatButtons.Add(SeatButtons5[i]);
                    GamePlayersUI.Add(GamePlayersUI5[i]);
                }
            }
            for (int i = 0; i < rootobjects.users.Count; i++)
            {
                if (rootobjects.users[i].isAvailable)
                {
                    GamePlayersUI[i].gameObject.SetActive(true);
                    GamePlayersUI[i].CoinImage.SetActive(true);
                    SeatButtons[i].gameObject.SetActive(false);
                    GamePlayersUI[i].PlayerName.text = rootobjects.users[i].name;
                    GamePlayersUI[i].AmountText.text = rootobjects.users[i].chips.ConvertToIndian();
                    GamePlayersUI[i].PlayerStatus = rootobjects.users[i].isAvailable;

                    // Without a picture URL the avatar comes from UserSprite by profile_icon, with
                    // -1 mapped to index 0; otherwise the picture is downloaded in the background
                    // by LoadImageToSprite.
                    if (rootobjects.users[i].profile_pic == string.Empty)
                    {

                        int id = rootobjects.users[i].profile_icon;
                        if (id == -1)
                        {
                            GamePlayersUI[i].UserImage.texture = UserSprite[0];
                        }
                        else
                        {
                            GamePlayersUI[i].UserImage.texture = UserSprite[id];
                        }
                    }
                    else
                    {
                        StartCoroutine(LoadImageToSprite(GamePlayersUI[i].UserImage, rootobjects.users[i].profile_pic, i));
                    }
                }
                else
                {
                    GamePlayersUI[i].UserImage.texture = InviteSprite.texture;

                    GamePlayersUI[i].gameObject.SetActive(false);
                    GamePlayersUI[i].CoinImage.SetActive(false);
                    SeatButtons[i].gameObject.SetActive(true);
                }
                // Clears per-round leftovers (win text, turn ring fill and animation, revealed
                // cards) so a freshly laid-out seat never shows a previous hand.
                GamePlayersUI[i].txtWinAmount.text = string.Empty;
                GamePlayersUI[i].TurnImage.fillAmount = 0;
                GamePlayersUI[i].TurnImage.GetComponent<Animator>().enabled = false;
                GamePlayersUI[i].VisibalCards[0].gameObject.SetActive(false);
                GamePlayersUI[i].VisibalCards[1].gameObject.SetActive(false);
                GamePlayersUI[i].VisibalCards[2].gameObject.SetActive(false);

                // The loop variable is copied because the lambda captures a variable, not a value;
                // without the copy every listener would see the loop's final index. Clearing
                // listeners first keeps repeated layouts from stacking clicks.
                int j = i;
                SeatButtons[i].onClick.RemoveAllListeners();
                SeatButtons[i].onClick.AddListener(() => Action_SeatMeHere(j));

                if (i != MySeat)// join only if not playing Game
                {

                }
            }
            // Applies in-progress hand states such as pack, seen or blind when the table is joined
            // mid-hand.
            PlayerUISetUpOnJoin();
            if (comefrom == 0)
            {
                StartCoroutine("SeatTimeCounter");
            }
        }

        /// <summary>
        /// Gives the spectator sixteen one-second ticks, shown as 15 down to 0, to pick a seat;
        /// when it runs out the seat buttons are hidden and Action_Back leaves the table. It is
        /// started by name so Action_SeatMeHere, ResetOnBack and Action_Back can stop it with the
        /// same string.
        /// </summary>
        IEnumerator SeatTimeCounter()
        {
            GameInfotext.gameObject.SetActive(true);
            for (int i = 15; i >= 0; i--)
            {
                yield return new WaitForSeconds(1);
                // The first text appears after the first one-second wait, so the countdown starts
                // its display at 15.
                GameInfotext.GetComponentInChildren<Text>().text = "Please take your seat in " + i.ToString() + " seconds";
            }
            for (int i = 0; i < SeatButtons.Count; i++)
            {
                SeatButtons[i].gameObject.SetActive(false);
            }
            Action_Back();
            GameInfotext.gameObject.SetActive(false);
            StopCoroutine("SeatTimeCounter");
        }

        /// <summary>
        /// Rebuilds the table after the local player is seated. Balance, chip wallet and variation
        /// info are refreshed, then the seat views are refilled from OwnPlayer and rotated so the
        /// local seat uses the first OwnPlayer view while indices stay server positions. Avatar
        /// taps, gift buttons and seat buttons are then rebound to those indices.
        /// </summary>
        public void SetPlayerSeat()
        {
            // Must run before the rotation below, which uses MySeat as the number of places to
            // rotate.
            MySeat = rootobjects.myPosition;
            GamePlayersUI5[0].CardResetPos();
            EmojiManagment.Instance.SetEmojis(MySeat);
            if (TurnTimer != null)
            {
                StopCoroutine(TurnTimer);
            }
            UserAmount = rootobjects.users[MySeat].chips;
            UserAmountText.transform.parent.gameObject.SetActive(true);
            UserAmountText.text = UserAmount.ConvertToIndian();
            BtnHandHistory.SetActive(true);
            // A non-zero wallet is shown and remembered in OrignalChipWallete; a zero wallet
            // leaves the widget in whatever state it was.
            if (rootobjects.users[MySeat].chipWallet != 0)
            {
                ChipWallet.SetActive(true);
                ChipWallet.GetComponentInChildren<Text>().text = rootobjects.users[MySeat].chipWallet.ConvertToIndian();
                OrignalChipWallete = rootobjects.users[MySeat].chipWallet;
            }
            if (rootobjects.subType.ToString() == "variations")
            {
                BtnVarInfo.SetActive(true);
            }
            else
            {
                BtnVarInfo.SetActive(false);
            }

            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].gameObject.SetActive(false);
            }
            GamePlayersUI.Clear();
            Player5Root.SetActive(false);
            if (rootobjects.maxPlayers == 5)
            {
                Player5Root.SetActive(true);

                for (int i = 0; i < rootobjects.users.Count; i++)
                {
                    GamePlayersUI.Add(OwnPlayer[i]);
                }
            }

            // Rotates the list right by MySeat places, moving the last view to the front each
            // pass. Example with views a,b,c,d,e and MySeat 2: e,a,b,c,d then d,e,a,b,c, so index
            // 2 now holds a, the first OwnPlayer view.
            for (int i = 0; i < MySeat; i++)
            {
                UIPlayer tempui = GamePlayersUI[GamePlayersUI.Count - 1];
                GamePlayersUI.RemoveAt(GamePlayersUI.Count - 1);
                GamePlayersUI.Insert(0, tempui);
            }

            // Every view is reset before filling so a seat emptied since the last layout does not
            // keep its old name or cards.
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].SetEmpty();
            }
            for (int i = 0; i < rootobjects.users.Count; i++)
            {
                int id;
                if (rootobjects.users[i].isAvailable)
                {
                    GamePlayersUI[i].gameObject.SetActive(true);
                    GamePlayersUI[i].PlayerName.text = rootobjects.users[i].name;
                    // Placeholder avatar by seat index, replaced just below by the icon or the
                    // downloaded picture.
                    GamePlayersUI[i].UserImage.texture = UserSprite[i];

                    if (rootobjects.users[i].profile_pic == string.Empty)
                    {

                        id = rootobjects.users[i].profile_icon;
                        if (id == -1)
                        {
                            GamePlayersUI[i].UserImage.texture = UserSprite[0];
                        }
                        else
                        {
                            GamePlayersUI[i].UserImage.texture = UserSprite[id];
                        }
                    }
                    else
                    {
                        StartCoroutine(LoadImageToSprite(GamePlayersUI[i].UserImage, rootobjects.users[i].profile_pic, i));
                    }
                    GamePlayersUI[i].CoinImage.SetActive(true);
                    // Players who joined after dealing show as waiting until the next hand.
                    if (rootobjects.users[i].status == "waiting")
                    {
                        GamePlayersUI[i].Waiting();
                    }

                }
                else
                {
                    GamePlayersUI[i].UserImage.texture = InviteSprite.texture;
                    GamePlayersUI[i].gameObject.SetActive(true);
                    GamePlayersUI[i].CoinImage.SetActive(false);
                    GamePlayersUI[i].SetEmpty();
                }
                GamePlayersUI[i].PlayerStatus = rootobjects.users[i].isAvailable;
                GamePlayersUI[i].txtWinAmount.text = string.Empty;
                GamePlayersUI[i].TurnImage.fillAmount = 0;
                GamePlayersUI[i].TurnImage.GetComponent<Animator>().enabled = false;
                GamePlayersUI[i].VisibalCards[0].gameObject.SetActive(false);
                GamePlayersUI[i].VisibalCards[1].gameObject.SetActive(false);
                GamePlayersUI[i].VisibalCards[2].gameObject.SetActive(false);

                int j = i;
                // Tapping an avatar opens that seat's info panel; the trigger list is cleared
                // first so re-seating keeps a single entry.
                EventTrigger.Entry entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.PointerClick;
                entry.callback.AddListener((eventData) => { Action_PlayerInfoOpen(j); });

                GamePlayersUI[i].UserImage.GetComponent<EventTrigger>().triggers.Clear();
                GamePlayersUI[i].UserImage.GetComponent<EventTrigger>().triggers.Add(entry);
                GamePlayersUI[i].GiftButton.onClick.AddListener(() => Action_SendGift(j));

                SeatButtons[i].onClick.RemoveAllListeners();
                SeatButtons[i].onClick.AddListener(() => Action_SeatMeHere(j));

                if (i != MySeat)// join only if not playing Game
                {

                }
            }
            MessageButton.interactable = true;
            PlayerUISetUpOnJoin();
        }

        void Awake()
        {

        }

        /// <summary>
        /// Publishes this component as Instance each time it is enabled, which happens before
        /// Start, so anything reaching the table through Instance finds it from the first frame.
        /// </summary>
        void OnEnable()
        {
            TeenPatiNode.Instance = this;
        }



        /// <summary>
        /// Chooses the public or group menus, connects the socket and registers every server event
        /// handler before any request goes out. After one second CalltoServer waits two more
        /// seconds and sends joinRequest, so all handlers are in place before a reply can arrive.
        /// Preset messages and emoji buttons are set up last.
        /// </summary>
        IEnumerator Start()
        {
            if (LevelScreen.ISRandomJoin)
            {
                PlayNowMenu.SetActive(true);
                GroupGameMenu.SetActive(false);
                Debug.Log("Play Now");
            }
            else
            {
                PlayNowMenu.SetActive(false);
                GroupGameMenu.SetActive(true);
                // In group play the exchange button is hidden only when the selected group is the
                // player's own group.
                if (LevelScreen.SelectedGroupID == GameConstant.GROUPID.ToString())
                {
                    Debug.Log("My Group");
                    BtnExchange.SetActive(false);
                }
                else
                {
                    Debug.Log("other Group");
                    BtnExchange.SetActive(true);
                }
            }
            PotAmountText.text = string.Empty;

            LocalPlayerName.text = GameConstant.USERNAME;

            OBTATIAHud.Instance.ShowHud(string.Empty);
            socketIO.Connect();
            StartCoroutine("Connection_CheckingProcess");
            socketIO.On("connect_success", OnConnect);
            socketIO.On("disconnect", Ondisconnect);
            socketIO.On("connect_failed", Onconnect_failed);

            socketIO.On("joinFail", OnjoinFail);

            // Chip sprites and particle texture are switched only for group tables.
            if (!LevelScreen.ISRandomJoin)
            {
                SetChipsImages();
            }
            socketIO.On("authFailed", OnauthFailed);
            socketIO.On("startCounter", OnstartCounter);
            socketIO.On("startGame", OnstartGame);
            socketIO.On("gameStartSoon", OngameStartSoon);
            socketIO.On("newPlayer", OnnewPlayer);
            socketIO.On("playerLeft", OnplayerLeft);
            socketIO.On("sideShowStatus", OnsideShowStatus);
            socketIO.On("playerPacked", OnplayerPacked);
            socketIO.On("youPacked", OnyouPacked);
            socketIO.On("youWon", OnyouWon);
            socketIO.On("playerWon", OnplayerWon);
            socketIO.On("joinResult", OnjoinResult);
            socketIO.On("JoinError", OnjoinError);
            socketIO.On("playerSeen", OnplayerSeen);
            socketIO.On("makeYourMove", OnmakeYourMove);

            socketIO.On("makeFirstMove", OnmakeFirstMove);
            socketIO.On("playerMove", OnplayerMove);
            socketIO.On("all_in", Onall_in);
            socketIO.On("all_in_group", Onall_in_group);
            socketIO.On("sideShowRequest", OnsideShowRequest);
            socketIO.On("sideShowResult", OnsideShowResult);
            socketIO.On("potFull", OnpotFull);
            socketIO.On("showEnable", onshowEnable);
            socketIO.On("startGameAbort", onstartGameAbort);

            socketIO.On("messageReceived", onmessageReceived);
            socketIO.On("preStart", onpreStart);
            socketIO.On("preRestart", onpreRestart);

            socketIO.On("reloadRes", onreloadRes);

            socketIO.On("resumeFailed", onresumeFailed);

            socketIO.On("variationSelected", OnvariationSelected);

            socketIO.On("seatFailed", onseatFailed);
            socketIO.On("seatSuccess", onseatSuccess);
            socketIO.On("youTimeout", onyouTimeout);
            socketIO.On("youAreOutOfChips", onyouAreOutOfChips);

            socketIO.On("leftBecauseOnlyPlayer", OnleftBecauseOnlyPlayer);
            socketIO.On("otherReload", OnotherReload);

            socketIO.On("playerShowCards", OnplayerShowCards);

            socketIO.On("playerSitout", OnplayerSitout);
            socketIO.On("playerSitin", OnplayerSitin);
            socketIO.On("seatOutRemove", OnseatOutRemove);

            socketIO.On("emoji_response", Onemoji_response);
            socketIO.On("emoji_received", Onemoji_received);

            socketIO.On("tip_response", Ontip_response);
            socketIO.On("tip_received", Ontip_received);

            socketIO.On("change_deck_response", Onchange_deck_response);
            socketIO.On("deck_changed", Ondeck_changed);

            socketIO.On("change_dealer_response", Onchange_dealer_response);
            socketIO.On("dealer_changed", Ondealer_changed);

            socketIO.On("buyChipResponse", OnbuyChipResponse);
            socketIO.On("userBoughtChips", OnuserBoughtChips);


            yield return new WaitForSeconds(1);


            StartCoroutine("CalltoServer");
            // The plain connect event also fires on reconnects; once the player has been seated it
            // calls CheckInternet.Instance.ShowOther(1) and, when a snapshot exists, shows a
            // toast.
            socketIO.On("connect", (SocketIOEvent obj) =>
            {
                Debug.Log("Connect Second");
                if (IamSeatedOnce)
                {
                    CheckInternet.Instance.ShowOther(1);
                    if (rootobjects.users != null)
                    {
                        AndroidToast.ShowToastNotification("Internet lost");
                    }
                }
            });
            StartCoroutine("GetPredefineMessages");

            SetEmojiOnStart();


        }

        /// <summary>
        /// Authentication was refused: the join-failed panel opens with a fixed message and the hud
        /// is hidden.
        /// </summary>
        void OnauthFailed(SocketIOEvent obj)
        {
            Debug.Log("OnauthFailed");
            Info.text += "OnauthFailed----";
            JoinFaliedUI.SetActive(true);
            txtJoinfalied.text = "authFailed";
            OBTATIAHud.Instance.HudHide();
        }

        /// <summary>
        /// Hides the join/leave banner and clears its text when the start counter begins.
        /// </summary>
        void OnstartCounter(SocketIOEvent obj)
        {
            LeftJointext.SetActive(false);
            LeftJointext.GetComponentInChildren<Text>().text = string.Empty;
            Debug.Log("OnstartCounter");
            Info.text += "\n OnstartCounter----";
        }

        /// <summary>
        /// Accepts a full snapshot for a new hand unless a hand is already running. It resets
        /// per-hand side-show state, the blind counter and the move buttons, maps subType onto
        /// CurrentTableType and sets the table label text and colour.
        /// </summary>
        void OnstartGame(SocketIOEvent obj)
        {
            OBTATIAHud.Instance.HudHide();
            if (GameIsStarted)
            {
                Debug.Log("OnstartGame Ignored");
                return;
            }
            Debug.Log("OnstartGame");
            Info.text += ("OnstartGame-----");
            Debug.Log(obj.data.ToString());
            // Replaces the whole snapshot, so local per-seat patches made since the last snapshot
            // are discarded here.
            rootobjects = JsonUtility.FromJson<RootObject>(obj.data.ToString());

            // Card backs follow rootobjects.deckIcon from this new snapshot.
            AllBackChange();
            if (IamInGame)
            {
                // Shows the server chips plus bootAmount; CardGiveAnimation later subtracts
                // stakeAmount from UserAmount when the cards are dealt.
                UserAmount = rootobjects.users[MySeat].chips + rootobjects.bootAmount;
                UserAmountText.text = UserAmount.ConvertToIndian();
            }
            if (rootobjects.users[MySeat].chipWallet != 0)
            {
                ChipWallet.SetActive(true);
                ChipWallet.GetComponentInChildren<Text>().text = rootobjects.users[MySeat].chipWallet.ConvertToIndian();
                OrignalChipWallete = rootobjects.users[MySeat].chipWallet;
            }
            isShowEnabled = false;
            isSideShowAvailableStatus = false;
            sideshowsender = -1;
            sideshowreceiver = -1;
            MyBlindTurnCounter = 0;
            SideShowButton.interactable = false;
            BlindButton.gameObject.SetActive(false);
            ChalButton.gameObject.SetActive(false);
            SeenButton.gameObject.SetActive(false);
            UserFrontCard.SetActive(false);
            // Stopped by name because GameStartCountDown, when started, is started by name; the
            // string overload of StopCoroutine only reaches coroutines started that way.
            StopCoroutine("GameStartCountDown");
            GameInfotext.GetComponentInChildren<Text>().text = "Game has started";
            GameInfotext.SetActive(true);



            // Maps the server subType string onto TABLETYPE. The server spells one variation
            // "muflish" while the enum member is muflis, and a subType matching none of these
            // leaves CurrentTableType as it was.
            if (rootobjects.subType.ToString() == "royal")
            {
                CurrentTableType = TABLETYPE.royal;
            }
            else if (rootobjects.subType.ToString() == "muflish")
            {
                CurrentTableType = TABLETYPE.muflis;
            }
            else if (rootobjects.subType.ToString() == "lowest_joker")
            {
                CurrentTableType = TABLETYPE.lowest_joker;
            }
            else if (rootobjects.subType.ToString() == "highest_joker")
            {
                CurrentTableType = TABLETYPE.highest_joker;
            }
            else if (rootobjects.subType.ToString() == "hukam")
            {
                CurrentTableType = TABLETYPE.hukam;
            }
            else if (rootobjects.subType.ToString() == "faceoff")
            {
                CurrentTableType = TABLETYPE.faceoff;
            }
            else if (rootobjects.subType.ToString() == "privatetable")
            {
                CurrentTableType = TABLETYPE.privatetable;
            }
            else if (rootobjects.subType.ToString() == "ak47")
            {
                CurrentTableType = TABLETYPE.ak47;
            }
            else if (rootobjects.subType.ToString() == "classic")
            {
                CurrentTableType = TABLETYPE.classic;
            }
            else if (rootobjects.subType.ToString() == "joker")
            {
                CurrentTableType = TABLETYPE.joker;
            }
            else if (rootobjects.subType.ToString() == "variations")
            {
                CurrentTableType = TABLETYPE.variations;
            }
            txtBootamount.text = rootobjects.bootAmount.ToString();
            // Only normal, joker, muflis and faceoff have their own label; every other type, royal
            // or ak47 for example, reads "Variation" in the normal colour.
            if (CurrentTableType == TABLETYPE.normal)
            {
                GameTypeText.color = NormalTableColor;
                GameTypeText.text = "Normal";
            }
            else if (CurrentTableType == TABLETYPE.joker)
            {
                GameTypeText.text = "JOKER";
                GameTypeText.color = VariationTableColor;
            }
            else if (CurrentTableType == TABLETYPE.muflis)
            {
                GameTypeText.text = "MUFLIS";
                GameTypeText.color = VariationTableColor;
            }
            else if (CurrentTableType == TABLETYPE.faceoff)
            {
                GameTypeText.text = "FACEOFF";
                GameTypeText.color = VariationTableColor;
            }
            else
            {
                GameTypeText.text = "Variation";
                GameTypeText.color = NormalTableColor;
            }
        }

        /// <summary>
        /// Handles the notice that a hand is starting or already running. When started is true the
        /// current pot is shown, then each playing seat is repainted from the stored snapshot
        /// states.
        /// </summary>
        void OngameStartSoon(SocketIOEvent obj)
        {
            Debug.Log("OngameStartSoon" + obj.data.ToString());
            OBTATIAHud.Instance.HudHide();
            Info.text += ("OngameStartSoon-----");
            // Field values are read through JsonToString, which returns the text between the first
            // two double quotes of the serialized value.
            bool started = bool.Parse(JsonToString(obj.data.GetField("started").ToString(), "\""));

            if (started)
            {
                PotAmount = int.Parse(JsonToString(obj.data.GetField("potCurrent").ToString(), "\""));
                PotAmountText.text = PotAmount.ConvertToIndian();
            }
            else
            {
                PotAmountText.text = string.Empty;
            }

            for (int i = 0; i < rootobjects.users.Count; i++)
            {
                // Only available seats with status playing are repainted, and the state checks run
                // in the order pack, seen, blind, then sitout.
                if (rootobjects.users[i].isAvailable && rootobjects.users[i].status == "playing")
                {
                    if (rootobjects.users[i].state == "pack")
                    {
                        GamePlayersUI[i].Packed();
                    }
                    else if (rootobjects.users[i].state == "seen")
                    {
                        GamePlayersUI[i].Seen();
                        GamePlayersUI[i].SetDistributed();
                    }
                    else if (rootobjects.users[i].state == "blind")
                    {
                        GamePlayersUI[i].SetDistributed();
                        GamePlayersUI[i].Blind(0);
                    }
                    else if (rootobjects.users[i].sitout)
                    {
                        GamePlayersUI[i].SitOut();
                    }
                }
            }
        }

        /// <summary>
        /// Same repaint as OngameStartSoon but gated on rootobjects.gameStatus, and a playing seat
        /// with none of the listed states is shown as waiting.
        /// </summary>
        void PlayerUISetUpOnJoin()
        {

            if (rootobjects.gameStatus)
            {
                for (int i = 0; i < rootobjects.users.Count; i++)
                {
                    if (rootobjects.users[i].isAvailable && rootobjects.users[i].status == "playing")
                    {
                        if (rootobjects.users[i].state == "pack")
                        {
                            GamePlayersUI[i].Packed();
                        }
                        else if (rootobjects.users[i].state == "seen")
                        {
                            GamePlayersUI[i].Seen();
                            GamePlayersUI[i].SetDistributed();
                        }
                        else if (rootobjects.users[i].state == "blind")
                        {
                            GamePlayersUI[i].SetDistributed();
                            GamePlayersUI[i].Blind(0);
                        }
                        else if (rootobjects.users[i].sitout)
                        {
                            GamePlayersUI[i].SitOut();
                        }
                        else
                        {
                            GamePlayersUI[i].Waiting();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Marks the seat occupied in the snapshot as a waiting player with state none, hides its
        /// seat button and shows the avatar. The "joined the table" banner is shown only when the
        /// new player is someone else.
        /// </summary>
        void OnnewPlayer(SocketIOEvent obj)
        {
            Debug.Log("OnnewPlayer" + obj.data.ToString());
            int position = int.Parse(obj.data.GetField("position").ToString());
            SeatButtons[position].gameObject.SetActive(false);
            GamePlayersUI[position].gameObject.SetActive(true);
            rootobjects.users[position].isAvailable = true;
            rootobjects.users[position].state = "none";
            rootobjects.users[position].status = "waiting";
            rootobjects.users[position].name = JsonToString(obj.data.GetField("name").ToString(), "\"");

            if (MySeat != position)
            {
                LeftJointext.GetComponentInChildren<Text>().text = rootobjects.users[position].name + " joined the table";
                LeftJointext.SetActive(true);
            }

            GamePlayersUI[position].PlayerStatus = true;
            GamePlayersUI[position].PlayerName.text = JsonToString(obj.data.GetField("name").ToString(), "\"");
            GamePlayersUI[position].Waiting();
            Info.text += "newPlayer-----";

            string image_id;

            image_id = JsonToString(obj.data.GetField("profile_pic").ToString(), "\"");
            // An empty picture field falls back to profile_icon, with -1 mapped to the first
            // sprite; otherwise the picture is downloaded.
            if (image_id == string.Empty || image_id == null)
            {
                int id = int.Parse(obj.data.GetField("profile_icon").ToString());
                if (id == -1)
                {
                    id = 0;
                }
                GamePlayersUI[position].UserImage.texture = UserSprite[id];
            }
            else
            {
                StartCoroutine(LoadImageToSprite(GamePlayersUI[position].UserImage, image_id, position));
            }

        }

        /// <summary>
        /// Frees the seat in the snapshot (not available, state pack, empty status) so later
        /// dealing and round-end loops skip it, then shows the Left state and hides its revealed
        /// cards.
        /// </summary>
        void OnplayerLeft(SocketIOEvent obj)
        {
            Debug.Log("playerLeft " + obj.data.ToString());
            int position = int.Parse(JsonToString(obj.data.GetField("position").ToString(), "\""));
            rootobjects.users[position].isAvailable = false;
            rootobjects.users[position].state = "pack";
            rootobjects.users[position].status = string.Empty;
            GamePlayersUI[position].Left();
            GamePlayersUI[position].CardResetPos();
            GamePlayersUI[position].PlayerStatus = false;
            Info.text += " playerLeft----- At " + position;

            for (int i = 0; i < 3; i++)
            {
                int k = rootobjects.users[position].cards[i];
                GamePlayersUI[position].VisibalCards[i].gameObject.SetActive(false);
            }
            if (!IamSeatOut && !IamInGame)
            {
            }
        }

        /// <summary>
        /// For another seat, clears it like a departure but keeps status waiting. For the local
        /// seat the snapshot is left alone and the removal notice is shown.
        /// </summary>
        void OnseatOutRemove(SocketIOEvent obj)
        {
            Debug.Log("seatOutRemove " + obj.data.ToString());
            int position = int.Parse(obj.data.GetField("position").ToString());
            if (position != MySeat)
            {
                rootobjects.users[position].isAvailable = false;
                rootobjects.users[position].state = "pack";
                rootobjects.users[position].status = "waiting";
                GamePlayersUI[position].Left();
                GamePlayersUI[position].CardResetPos();
                Info.text += " seatOut Removed----- At " + position;

                for (int i = 0; i < 3; i++)
                {
                    int k = rootobjects.users[position].cards[i];
                    GamePlayersUI[position].VisibalCards[i].gameObject.SetActive(false);
                }
            }
            else
            {
                ServerLeftUI.SetActive(true);
                txtServerLeftMsg.text = "Removed from table due to sitting out for more than 2 hands.";
            }
        }

        /// <summary>
        /// Stores whether side show is allowed and applies it to the button at once; OnmakeYourMove
        /// and CardGiveAnimation copy it again at the start of a seen player's turn.
        /// </summary>
        void OnsideShowStatus(SocketIOEvent obj)
        {
            Debug.Log("OnsideShowStatus" + obj.data.ToString());
            isSideShowAvailableStatus = bool.Parse(obj.data.GetField("status").ToString());

            SideShowButton.interactable = isSideShowAvailableStatus;
            Debug.Log("OnsideShowStatus");
            Info.text += ("OnsideShowStatus-----");
        }

        /// <summary>
        /// reason "timeout" shows the TimeOut state and any other reason the Packed state. For the
        /// local seat the own cards are tinted with PackColor and every auto toggle is cleared and
        /// hidden.
        /// </summary>
        void OnplayerPacked(SocketIOEvent obj)
        {
            Debug.Log("OnplayerPacked" + obj.data.ToString());
            SoundManager.Instance.Pack();
            int position = int.Parse(obj.data.GetField("position").ToString());
            rootobjects.users[position].state = "pack";
            if (JsonToString(obj.data.GetField("reason").ToString(), "\"") == "timeout")
            {
                GamePlayersUI[position].TimeOut();
            }
            else
            {
                GamePlayersUI[position].Packed();
            }
            GamePlayersUI[position].ResetBatPos();
            GamePlayersUI[position].CardResetPos();
            if (position == MySeat)
            {
                for (int i = 0; i < 3; i++)
                {
                    GamePlayersUI[MySeat].VisibalCards[i].color = PackColor;
                }
                OffAllToggles();
            }
        }

        /// <summary>
        /// Stops the turn ring and closes the off-turn panel once the server confirms the local
        /// pack.
        /// </summary>
        void OnyouPacked(SocketIOEvent obj)
        {
            if (TurnTimer != null)
            {
                StopCoroutine(TurnTimer);
            }
            OtherTurnPanel.SetActive(false);
            Debug.Log("OnyouPacked " + obj.data.ToString());
            Info.text += ("OnyouPacked-----");
        }

        void OnyouWon(SocketIOEvent obj)
        {
            Debug.Log("OnyouWon");
            Info.text += ("OnyouWon-----");
        }

        /// <summary>
        /// Ends the round. It stops dealing and the turn timer, records the local hand in history,
        /// writes the win message, reveals hands by the rules below, starts win, dealer-cut and
        /// chip-wallet animations and turns the local cards face up. DisableStandup runs 1.5
        /// seconds later, and three sat-out hands trigger Action_StandUp.
        /// </summary>
        void OnplayerWon(SocketIOEvent obj)
        {
            SoundManager.Instance.CardGiveOff();
            SoundManager.Instance.TimerSoundoff();
            Debug.Log("OnplayerWon" + obj.data.ToString());
            if (CardDistribution != null)
            {
                StopCoroutine(CardDistribution);
            }
            OffAllToggles();
            TglShowMycards.gameObject.SetActive(false);
            GameIsStarted = false;
            AllInPanel.SetActive(false);
            if (TurnTimer != null)
            {
                StopCoroutine(TurnTimer);
            }
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].TurnImage.fillAmount = 0;
                GamePlayersUI[i].TurnImage.GetComponent<Animator>().enabled = false;
            }

            // Winner entries carry position, amount, animation_amount and winBy, plus hand_ranks
            // for history.
            RoundWinners = JsonUtility.FromJson<WinnerList>(obj.data.ToString());


            // Three zero card values mark a seat that was not dealt in; EmptyUser writes exactly
            // that when the player stands up.
            if (rootobjects.users[MySeat].cards[0] == 0 && rootobjects.users[MySeat].cards[1] == 0 && rootobjects.users[MySeat].cards[2] == 0)
            {
                Debug.Log("I am not in game");
            }
            else
            {

                if (IamInGame && !IamSeatOut)
                {

                    // Keeps at most five hands: with five stored, the oldest entry is dropped from
                    // both lists together so history[i] and mycards[i] still match.
                    if (history.Count == 5)
                    {
                        history.RemoveAt(0);
                        mycards.RemoveAt(0);
                    }
                    history.Add(RoundWinners.hand_ranks);

                    MYCARDS myHand = new MYCARDS();

                    myHand.card0 = rootobjects.users[MySeat].cards[0];
                    myHand.card1 = rootobjects.users[MySeat].cards[1];
                    myHand.card2 = rootobjects.users[MySeat].cards[2];
                    myHand.HandType = rootobjects.subType;

                    // The joker card is stored only on joker tables and only when the server sent
                    // at least one hukam value.
                    if (rootobjects.hukam.Count > 0 && CurrentTableType == TABLETYPE.joker)
                    {
                        myHand.JokerCard = rootobjects.hukam[0];
                    }

                    mycards.Add(myHand);

                }

            }
            SeenButton.gameObject.SetActive(false);
            MyTurnPanel.SetActive(false);
            int DealerCutAmount = 0;
            // With more than one entry, the entry at position 10 is treated as the dealer's cut
            // and taken out of the winners; its amount is animated by DealerCutAnimation below.
            if (RoundWinners.winners.Count > 1) // remove dealer 
            {
                for (int k = 0; k < RoundWinners.winners.Count; k++)
                {
                    if (RoundWinners.winners[k].position == 10)
                    {
                        DealerCutAmount = RoundWinners.winners[k].amount;
                        RoundWinners.winners.RemoveAt(k);
                    }
                }
            }
            int winBy = 0;
            // Several winners are joined into one sentence, each part ending with a comma and
            // space, and the final two characters are removed afterwards. Example with two winners
            // by pair: "A won the game with Pair, B won the game with Pair".
            if (RoundWinners.winners.Count > 1)
            {
                string winType = string.Empty;
                string WinUsers = string.Empty;
                for (int i = 0; i < RoundWinners.winners.Count; i++)
                {
                    winBy = RoundWinners.winners[i].winBy;

                    // winBy codes: 0 opponents packed, 1 high card (low card on muflis tables), 2
                    // pair, 3 color, 4 sequence, 5 pure sequence, 6 trail; an unlisted code leaves
                    // winType as it was.
                    if (winBy == 0)
                    {
                        winType = " " + "while other player pack".TranslateifAvailable();
                    }
                    else if (winBy == 1 && CurrentTableType != TABLETYPE.muflis)
                    {
                        winType = " " + "with high card".TranslateifAvailable();
                    }
                    else if (winBy == 1 && CurrentTableType == TABLETYPE.muflis)
                    {
                        winType = " " + "with low card".TranslateifAvailable();
                    }
                    else if (winBy == 2)
                    {
                        winType = " " + "with Pair".TranslateifAvailable();
                    }
                    else if (winBy == 3)
                    {
                        winType = " " + "with Color".TranslateifAvailable();
                    }
                    else if (winBy == 4)
                    {
                        winType = " " + "with Sequence".TranslateifAvailable();
                    }
                    else if (winBy == 5)
                    {
                        winType = " " + "with Pure Sequence".TranslateifAvailable();
                    }
                    else if (winBy == 6)
                    {
                        winType = " " + "with Trail".TranslateifAvailable();
                    }
                    int position = RoundWinners.winners[i].position;
                    WinUsers = WinUsers + ((rootobjects.users[position].name).ToString() + " " + "won the game".TranslateifAvailable() + winType + ", ");
                    // totalBusiness grows by animation_amount and feeds the "total won" figure in
                    // the info panel.
                    rootobjects.users[position].totalBusiness += RoundWinners.winners[i].animation_amount;
                }

                WinUsers = WinUsers.Remove(WinUsers.Length - 2);

                GameInfotext.gameObject.GetComponentInChildren<Text>().text = WinUsers;
            }
            else
            {
                // A single winner is read from the first entry; the local player's win gets "You
                // won the game" instead of a name.
                int position = RoundWinners.winners[0].position;
                winBy = RoundWinners.winners[0].winBy;
                string winType = string.Empty;
                if (winBy == 0)
                {
                    winType = " " + "while other player pack".TranslateifAvailable() + " ";
                }
                else if (winBy == 1 && CurrentTableType != TABLETYPE.muflis)
                {
                    winType = " " + "with high card".TranslateifAvailable() + " ";
                }
                else if (winBy == 1 && CurrentTableType == TABLETYPE.muflis)
                {
                    winType = " " + "with low card".TranslateifAvailable() + " ";
                }
                else if (winBy == 2)
                {
                    winType = " " + "with pair".TranslateifAvailable() + " ";
                }
                else if (winBy == 3)
                {
                    winType = " " + "with color".TranslateifAvailable() + " ";
                }
                else if (winBy == 4)
                {
                    winType = " " + "with sequence".TranslateifAvailable() + " ";
                }
                else if (winBy == 5)
                {
                    winType = " " + "with pure sequence".TranslateifAvailable() + " ";
                }
                else if (winBy == 6)
                {
                    winType = " " + "with trail".TranslateifAvailable() + " ";
                }

                if (position == MySeat)
                {
                    GameInfotext.gameObject.GetComponentInChildren<Text>().text = " " + "You won the game".TranslateifAvailable() + winType;
                }
                else
                {
                    GameInfotext.gameObject.GetComponentInChildren<Text>().text = rootobjects.users[position].name + " " + "won the game".TranslateifAvailable() + winType;
                }
                rootobjects.users[position].totalBusiness += RoundWinners.winners[0].animation_amount;
            }
            // A single winner by packing means there was no showdown. Only seats that chose to
            // show their cards, or that are still in the hand while the local player is seated,
            // playing and not sitting out, are revealed.
            if (RoundWinners.winners.Count == 1 && winBy == 0)
            {
                Debug.Log("Showing On Pack");
                for (int i = 0; i < rootobjects.users.Count; i++)
                {
                    GamePlayersUI[i].CardResetPos();

                    // With all-in players present the local player's own pack state is not
                    // checked, so a packed local player still sees the remaining hands; without
                    // all-ins it is.
                    if (AllInPlayers.Count > 0)
                    {
                        if (rootobjects.users[i].showMyCards ||
                       (GamePlayersUI[i].PlayerStatus
                        && rootobjects.users[i].isAvailable
                        && rootobjects.users[i].status == "playing"
                        && rootobjects.users[i].state != "pack"
                        && !rootobjects.users[i].sitout
                        && rootobjects.users[MySeat].status != "waiting"
                        && !rootobjects.users[MySeat].sitout
                        && IamSeatedOnce))
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                int k = rootobjects.users[i].cards[j];
                                GamePlayersUI[i].VisibalCards[j].sprite = UICards[k];
                                GamePlayersUI[i].VisibalCards[j].gameObject.SetActive(true);
                            }
                            GamePlayersUI[i].VisbalCardParent.transform.DOScale(Vector3.one, 0.5f);
                        }
                    }
                    else
                    {
                        if (rootobjects.users[i].showMyCards ||
                     (GamePlayersUI[i].PlayerStatus
                        && rootobjects.users[i].isAvailable
                        && rootobjects.users[i].status == "playing"
                        && rootobjects.users[i].state != "pack"
                        && !rootobjects.users[i].sitout
                        && rootobjects.users[MySeat].state != "pack"
                        && rootobjects.users[MySeat].status != "waiting"
                        && !rootobjects.users[MySeat].sitout
                        && IamSeatedOnce))
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                int k = rootobjects.users[i].cards[j];
                                GamePlayersUI[i].VisibalCards[j].sprite = UICards[k];
                                GamePlayersUI[i].VisibalCards[j].gameObject.SetActive(true);
                            }
                            GamePlayersUI[i].VisbalCardParent.transform.DOScale(Vector3.one, 0.5f);
                        }

                    }
                }

                // In this branch every seat in AllInPlayers is revealed regardless of the checks
                // above.
                for (int i = 0; i < AllInPlayers.Count; i++)
                {
                    int pos = AllInPlayers[i];

                    GamePlayersUI[pos].CardResetPos();

                    for (int j = 0; j < 3; j++)
                    {
                        int k = rootobjects.users[pos].cards[j];
                        GamePlayersUI[pos].VisibalCards[j].sprite = UICards[k];
                        GamePlayersUI[pos].VisibalCards[j].gameObject.SetActive(true);
                    }
                    GamePlayersUI[pos].VisbalCardParent.transform.DOScale(Vector3.one, 0.5f);
                }

            }
            else
            {
                // Showdown: each seat still in the hand, or packed but sharing its cards through
                // showMyCards, is revealed if it is available, playing and not sitting out.
                for (int i = 0; i < rootobjects.users.Count; i++)
                {
                    GamePlayersUI[i].CardResetPos();

                    if ((rootobjects.users[i].showMyCards && rootobjects.users[i].state == "pack") || rootobjects.users[i].state != "pack")
                    {
                        if (GamePlayersUI[i].PlayerStatus
                            && rootobjects.users[i].isAvailable
                            && rootobjects.users[i].status == "playing"
                            && !rootobjects.users[i].sitout)
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                int k = rootobjects.users[i].cards[j];
                                GamePlayersUI[i].VisibalCards[j].sprite = UICards[k];
                                GamePlayersUI[i].VisibalCards[j].gameObject.SetActive(true);
                            }
                            GamePlayersUI[i].VisbalCardParent.transform.DOScale(Vector3.one, 0.5f);
                        }

                    }
                }
            }

            // Only winners with a positive amount get the win ring and Win state, but gamesWon and
            // gamesCompleted rise for every listed winner.
            bool isME = false;
            for (int i = 0; i < RoundWinners.winners.Count; i++)
            {
                if (RoundWinners.winners[i].position == MySeat)
                {
                    isME = true;
                }
                int position = RoundWinners.winners[i].position;
                int amount = RoundWinners.winners[i].amount;

                if (amount > 0)
                {
                    GamePlayersUI[position].WinRing.gameObject.SetActive(true);
                    GamePlayersUI[position].Win();
                }
                rootobjects.users[position].gamesWon++;
                rootobjects.users[position].gamesCompleted++;

            }
            if (isME)
            {
                SoundManager.Instance.YouWin();
            }
            else
            {
                SoundManager.Instance.OtherWin();
            }

            GameInfotext.gameObject.SetActive(true);

            SeenButton.gameObject.SetActive(false);
            MyTurnPanel.SetActive(false);
            // Per-winner balance changes happen inside WinAniamtion; these totals are summed
            // alongside.
            int ActualAmount = 0;
            int FinalUserAmount = UserAmount;
            for (int i = 0; i < RoundWinners.winners.Count; i++)
            {
                StartCoroutine(WinAniamtion(RoundWinners.winners[i].position, RoundWinners.winners[i].amount,RoundWinners.winners[i].animation_amount));
                ActualAmount += RoundWinners.winners[i].amount;
                if (RoundWinners.winners[i].position == MySeat)
                {
                    FinalUserAmount += RoundWinners.winners[i].amount;

                    // In group play a local winner whose chip wallet is below maxMove gets the
                    // wallet refilled by the difference. Example: maxMove 500 and wallet 320
                    // animate 180 back into the wallet.
                    if (!LevelScreen.ISRandomJoin && rootobjects.users[MySeat].chipWallet < rootobjects.maxMove)
                    {
                        StartCoroutine(ChipWalletBackAnimation(rootobjects.maxMove - rootobjects.users[MySeat].chipWallet));
                    }
                }
            }
            // Visible side pots slide to the pot centre and hide after 0.3 seconds.
            for (int i = 0; i < SidePots.Count; i++)
            {
                if (SidePots[i].activeSelf)
                {
                    SidePots[i].transform.DOLocalMove(new Vector3(0, 26.2f, 0), 0.3f);
                    LateOnOff(SidePots[i], 0.3f, false);
                }
            }
            float PotWonAmount = PotAmount + SidePotAmounts[0] + SidePotAmounts[1] + SidePotAmounts[2];
            // The main pot restarts at zero; CardGiveAnimation sets it again from potCurrent at
            // the next deal.
            PotAmount = 0;
            if (DealerCutAmount > 0)
            {
                StartCoroutine(DealerCutAnimation(DealerCutAmount));
            }
            // A seated, playing local player sees the own hand face up: a hidden front card flips
            // once, and one already shown with "show my cards" on flips open and back.
            if (rootobjects.users[MySeat].status == "playing" && !rootobjects.users[MySeat].sitout)
            {
                Debug.Log(" CurrentTableType " + CurrentTableType.ToString());
                for (int j = 0; j < 3; j++)
                {
                    int k = rootobjects.users[MySeat].cards[j];
                    GamePlayersUI[MySeat].VisibalCards[j].sprite = UICards[k];
                    GamePlayersUI[MySeat].VisibalCards[j].gameObject.SetActive(true);
                }
                GamePlayersUI[MySeat].CardResetPos();
                if (!UserFrontCard.activeSelf)
                {
                    UserFrontCard.SetActive(true);
                    UserFrontCard.transform.DOLocalRotate(new Vector3(0, 0, -180), 0.2f);
                }
                else
                {
                    if (TglShowMycards.isOn)
                    {
                        UserFrontCard.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f).OnComplete(() =>
                         {
                             UserFrontCard.transform.DOLocalRotate(new Vector3(0, 0, -180), 0.2f);
                         });
                    }
                }
            }

            TglShowMycards.gameObject.SetActive(false);
            OffAllToggles();
            // The toggles are cleared a second time here after the reveal and animation setup.
            StopCoroutine(TurnTimer);
            // Standing controls are disabled after 1.5 seconds; onstartGameAbort cancels this
            // pending call if the next hand is aborted.
            Invoke("DisableStandup", 1.5f);
            // SeatOutCount is raised by CardGiveAnimation once per hand dealt while sitting out;
            // on the third such hand the player is stood up.
            if (SeatOutCount >= 3)
            {
                Action_StandUp();
                SeatOutCount = 0;
            }
        }

        /// <summary>
        /// Reveals one seat's hand. For ak47, hukam, highest_joker, lowest_joker and joker tables
        /// the cardsAfterChange values are shown and a slot whose card differs from the dealt one
        /// gets a punch-scale tween; other tables show the dealt cards.
        /// </summary>
        void ExceptWon(int id)
        {
            if (CurrentTableType == TABLETYPE.ak47 || CurrentTableType == TABLETYPE.hukam || CurrentTableType == TABLETYPE.highest_joker || CurrentTableType == TABLETYPE.lowest_joker || CurrentTableType == TABLETYPE.joker)
            {
                for (int i = 0; i < 3; i++)
                {
                    int k = rootobjects.users[id].cardsAfterChange[i];
                    GamePlayersUI[id].VisibalCards[i].sprite = UICards[k];
                    GamePlayersUI[id].VisibalCards[i].gameObject.SetActive(true);
                    if (rootobjects.users[id].cards[i] != rootobjects.users[id].cardsAfterChange[i])
                    {
                        GamePlayersUI[MySeat].VisibalCards[i].transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 1.0f, 2, 1);
                    }
                }
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    int k = rootobjects.users[id].cards[j];
                    GamePlayersUI[id].VisibalCards[j].sprite = UICards[k];
                    GamePlayersUI[id].VisibalCards[j].gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// First reply to joinRequest. It marks the join as done, which ServerNotConnectHandle
        /// checks, stores the snapshot, lays the table out for spectating, sets the table type and
        /// label, and shows the hukam card on hukam and joker tables.
        /// </summary>
        void OnjoinResult(SocketIOEvent obj)
        {
            Debug.Log("OnjoinResult:-  " + obj.data.ToString());

            // Timeout and reload counters restart for this table.
            TimeOutQuit = 0;
            ReloadAmount = 0;
            ISJoined = true;
            rootobjects = JsonUtility.FromJson<RootObject>(obj.data.ToString());
            Info.text += ("OnjoinSuccess-----");
            // Joining mid-hand keeps GameIsStarted in step with the server so a new startGame is
            // ignored until this hand ends.
            GameIsStarted = rootobjects.gameStatus;
            EnableStandup();
            PotAmountText.text = string.Empty;
            UserAmountText.text = string.Empty;
            OBTATIAHud.Instance.HudHide();

            SetPlayerOnStart();
            txtBootamount.text = rootobjects.bootAmount.ToString();

            JoinFaliedUI.SetActive(false);

            if (rootobjects.subType.ToString() == "royal")
            {
                CurrentTableType = TABLETYPE.royal;
            }
            else if (rootobjects.subType.ToString() == "muflish")
            {
                CurrentTableType = TABLETYPE.muflis;
            }
            else if (rootobjects.subType.ToString() == "lowest_joker")
            {
                CurrentTableType = TABLETYPE.lowest_joker;
            }
            else if (rootobjects.subType.ToString() == "highest_joker")
            {
                CurrentTableType = TABLETYPE.highest_joker;
            }
            else if (rootobjects.subType.ToString() == "hukam")
            {
                CurrentTableType = TABLETYPE.hukam;
            }
            else if (rootobjects.subType.ToString() == "faceoff")
            {
                CurrentTableType = TABLETYPE.faceoff;
            }
            else if (rootobjects.subType.ToString() == "privatetable")
            {
                CurrentTableType = TABLETYPE.privatetable;
            }
            else if (rootobjects.subType.ToString() == "ak47")
            {
                CurrentTableType = TABLETYPE.ak47;
            }
            else if (rootobjects.subType.ToString() == "classic")
            {
                CurrentTableType = TABLETYPE.classic;
            }
            else if (rootobjects.subType.ToString() == "joker")
            {
                CurrentTableType = TABLETYPE.joker;
            }
            else if (rootobjects.subType.ToString() == "variations")
            {
                CurrentTableType = TABLETYPE.variations;
            }

            if (CurrentTableType == TABLETYPE.normal)
            {
                GameTypeText.color = NormalTableColor;
                GameTypeText.text = "Normal";
            }
            else if (CurrentTableType == TABLETYPE.joker)
            {
                GameTypeText.text = "JOKER";
                GameTypeText.color = VariationTableColor;
            }
            else if (CurrentTableType == TABLETYPE.muflis)
            {
                GameTypeText.color = VariationTableColor;
                GameTypeText.text = "MUFLIS";
            }
            else if (CurrentTableType == TABLETYPE.faceoff)
            {
                GameTypeText.color = VariationTableColor;
                GameTypeText.text = "FACEOFF";
            }
            else
            {
                GameTypeText.color = NormalTableColor;
                GameTypeText.text = "Variation";
            }

            if (CurrentTableType == TABLETYPE.hukam || CurrentTableType == TABLETYPE.joker)
            {
                HukamCard.SetActive(true);
                HukamCard.transform.localPosition = new Vector3(0, 120, 0);
                HukamCard.transform.eulerAngles = Vector3.zero;
                HukamCard.transform.localScale = Vector3.one;
                // Label rule: 2 to 10 show as numbers, 11, 12 and 13 as J, Q and K, 35 as A; any
                // other value leaves the label text unchanged.
                int hukamvalue = rootobjects.hukam[0];
                if (hukamvalue >= 2 && hukamvalue <= 10)
                {
                    HukamCard.GetComponentInChildren<Text>().text = hukamvalue.ToString();
                }
                else if (hukamvalue == 11)
                {
                    HukamCard.GetComponentInChildren<Text>().text = "J";
                }
                else if (hukamvalue == 12)
                {
                    HukamCard.GetComponentInChildren<Text>().text = "Q";
                }
                else if (hukamvalue == 13)
                {
                    HukamCard.GetComponentInChildren<Text>().text = "K";
                }
                else if (hukamvalue == 35)
                {
                    HukamCard.GetComponentInChildren<Text>().text = "A";
                }
            }
            Debug.Log("Join Table Ontime");


        }

        /// <summary>
        /// The join timeout is stopped by name so it cannot overwrite the server's error text ten
        /// seconds later.
        /// </summary>
        void OnjoinError(SocketIOEvent obj)
        {
            StopCoroutine("ServerNotConnectHandle");
            Debug.Log("OnjoinError " + obj.data.ToString());
            JoinFaliedUI.SetActive(true);
            txtJoinfalied.text = JsonToString(obj.data.GetField("message").ToString(), "\"");
            OBTATIAHud.Instance.HudHideFailed();
        }





        /// <summary>
        /// Marks the seat as seen in the snapshot, which later turns read to price that player's
        /// moves as chaal.
        /// </summary>
        void OnplayerSeen(SocketIOEvent obj)
        {
            Debug.Log("OnplayerSeen");
            Info.text += ("OnplayerSeen-----" + obj.data.GetField("position") + " * ");
            int position = int.Parse(obj.data.GetField("position").ToString());
            rootobjects.users[position].state = "seen";
            GamePlayersUI[position].Seen();
        }

        /// <summary>
        /// Starts the turn ring for the seat to act. Then, only for a local player who is in game
        /// and not sitting out, it prices the move, sets the raise button, switches to the all-in
        /// panel when the move is unaffordable, fires at most one armed auto action, or opens the
        /// turn panel.
        /// </summary>
        void OnmakeYourMove(SocketIOEvent obj)
        {
            Debug.Log("OnmakeYourMove " + obj.data.ToString());
            AllInPanel.SetActive(false);

            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].TurnImage.fillAmount = 0;
                GamePlayersUI[i].TurnImage.GetComponent<Animator>().enabled = false;
            }

            // The stake may change between turns, so every turn re-reads it before pricing.
            StakeAmount = int.Parse((obj.data.GetField("stakeAmount").ToString()));
            int position = int.Parse(obj.data.GetField("position").ToString());

            CurrentTurn = position;
            if (TurnTimer != null)
            {
                StopCoroutine(TurnTimer);
            }
            // The 15 passed here is replaced inside MyTurnTimer by rootobjects.actiontime.
            TurnTimer = StartCoroutine(MyTurnTimer(15, GamePlayersUI[position].TurnImage));

            // Spectators and sat-out players only get the ring.
            if (!IamInGame || IamSeatOut || rootobjects.users[MySeat].sitout)
            {
                return;
            }

            if (MySeat == position)
            {
                SoundManager.Instance.YourTurn();
                MeDoubleBat = false;
                // Reaching maxBlind forces a seen first; because the snapshot then reads seen, the
                // branch below prices this turn as a chaal.
                if (MyBlindTurnCounter == rootobjects.maxBlind)
                {
                    Action_Seen();
                    MyBlindTurnCounter = 0;
                }
                ISMyTurn = true;
                // Example with StakeAmount 100 and maxMove 1000: seen gives MoveAmount 200 and a
                // usable raise button if the balance is at least 200; blind gives 100 with the
                // same raise rule.
                if (rootobjects.users[MySeat].state == "seen")
                {
                    MoveAmount = StakeAmount * 2;
                    ChalText.text = MoveAmount.ConvertToIndian();
                    ChalButton.gameObject.SetActive(true);
                    BlindButton.gameObject.SetActive(false);
                    BatMinusButton.interactable = false;
                    if (rootobjects.maxMove > StakeAmount * 2 && UserAmount >= StakeAmount * 2)
                    {
                        BatPlusButton.interactable = true;
                    }
                    else
                    {
                        BatPlusButton.interactable = false;
                    }
                    SideShowButton.interactable = isSideShowAvailableStatus;
                }
                else
                {
                    MoveAmount = StakeAmount;
                    BlindText.text = MoveAmount.ConvertToIndian();
                    BlindButton.gameObject.SetActive(true);
                    BatMinusButton.interactable = false;
                    if (rootobjects.maxMove > StakeAmount * 2 && UserAmount >= StakeAmount * 2)
                    {
                        BatPlusButton.interactable = true;
                    }
                    else
                    {
                        BatPlusButton.interactable = false;
                    }
                }
                // When the move costs more than the balance, only the all-in panel is offered;
                // with show enabled its button reads SHOW, otherwise ALL IN, and the amount is
                // printed only in group play.
                if (MoveAmount > UserAmount)
                {
                    OutOfAmountUI.transform.DOScale(Vector3.one, 0.5f);
                    if (isShowEnabled)
                    {
                        BtnAllinShow.gameObject.SetActive(true);
                        BtnAllin.gameObject.SetActive(false);
                        if (!LevelScreen.ISRandomJoin)
                            BtnAllinShow.transform.GetComponentInChildren<Text>().text = "SHOW" + "\n" + MoveAmount.ToString();
                    }
                    else
                    {
                        BtnAllinShow.gameObject.SetActive(false);
                        BtnAllin.gameObject.SetActive(true);
                        if (!LevelScreen.ISRandomJoin)
                            BtnAllin.transform.GetComponentInChildren<Text>().text = "ALL IN" + "\n" + MoveAmount.ToString();
                    }
                    AllInPanel.SetActive(true);
                    MyTurnPanel.SetActive(false);
                    OtherTurnPanel.SetActive(false);
                }
                else
                {
                    // Armed auto actions are checked in the order chaal (only when seen), blind,
                    // pack, show (only when show is enabled). The first match is switched off and
                    // invoked after 0.7 seconds, so each toggle fires once; if toggles are on but
                    // none applies, the turn panel opens.
                    if (TglAutoChal.isOn || TglAutoBlind.isOn || TglAutoShow.isOn || TglAutoPack.isOn)
                    {
                        if (rootobjects.users[MySeat].state == "seen" && TglAutoChal.isOn)
                        {
                            Debug.Log("Auto Chal");
                            Invoke("Action_Chal", 0.7f);
                            TglAutoChal.isOn = false;
                        }
                        else if (TglAutoBlind.isOn)
                        {
                            Debug.Log("Auto Blind");
                            Invoke("Action_Blind", 0.7f);
                            TglAutoBlind.isOn = false;
                        }
                        else if (TglAutoPack.isOn)
                        {
                            Debug.Log("Auto Pack");
                            TglAutoPack.isOn = false;
                            Invoke("Action_Pack", 0.7f);

                        }
                        else if (TglAutoShow.isOn && isShowEnabled)
                        {
                            Debug.Log("Auto Show");
                            TglAutoShow.isOn = false;
                            Invoke("Action_Show", 0.7f);

                        }
                        else
                        {
                            MyTurnPanel.SetActive(true);
                        }

                        // Returning here skips the Show and Side show setup below, leaving those
                        // buttons as they were.
                        return;
                    }
                    OffAllToggles();
                    MyTurnPanel.SetActive(true);
                }

                if (isShowEnabled)
                {
                    ShowButton.gameObject.SetActive(true);
                    SideShowButton.gameObject.SetActive(false);
                }
                else
                {
                    ShowButton.gameObject.SetActive(false);
                    SideShowButton.gameObject.SetActive(true);
                }
            }
            else
            {
                // On another player's turn, a local player still in the hand gets the auto toggles
                // matching their seen or blind state.
                if (IamInGame && rootobjects.users[MySeat].state != "pack" && rootobjects.users[MySeat].state != "allin" && rootobjects.users[MySeat].status == "playing")
                {
                    OnAllTogglesReset();
                }
            }
        }
        /// <summary>
        /// Starts a hand: UIReset clears the previous round while CardGiveAnimation deals from the
        /// first mover around the table; the dealing handle is kept so a quick win can stop it.
        /// </summary>
        void OnmakeFirstMove(SocketIOEvent obj)
        {
            AllInPanel.SetActive(false);
            Debug.Log("OnmakeFirstMove " + obj.data.ToString());

            StakeAmount = int.Parse((obj.data.GetField("stakeAmount").ToString()));
            int position = int.Parse(obj.data.GetField("position").ToString());
            int Dealer = int.Parse(obj.data.GetField("dealer").ToString());

            StartCoroutine("UIReset");

            CardDistribution = StartCoroutine(CardGiveAnimation(position, Dealer));
        }

        /// <summary>
        /// Applies another seat's move. It adds moveAmount to the pot, closes any pending side-show
        /// prompt, stops the running ring, and for a positive amount deducts the seat's chips,
        /// animates the bet and writes a blind, chaal or show message.
        /// </summary>
        void OnplayerMove(SocketIOEvent obj)
        {
            Debug.Log("OnplayerMove " + obj.data.ToString());
            int chipsToTable = int.Parse((obj.data.GetField("moveAmount").ToString()));
            int position = int.Parse(obj.data.GetField("position").ToString());
            PotAmount += chipsToTable;
            bool IsDouble = bool.Parse(obj.data.GetField("double").ToString());
            GamePlayersUI[position].AmountText.text = chipsToTable.ConvertToIndian();
            string mymove = JsonToString(obj.data.GetField("state").ToString(), "\"");
            if (SideShowRequestScreen.activeSelf)
            {
                SideShowRequestScreen.SetActive(false);
                StopCoroutine("SideShowTimeOut");
            }
            Debug.Log("IsDoubleMove" + IsDouble);
            // A doubled move clears auto chaal, auto blind and auto show; auto pack stays armed.
            if (IsDouble)
            {
                TglAutoChal.isOn = false;
                TglAutoBlind.isOn = false;
                TglAutoShow.isOn = false;
            }
            if (TurnTimer != null)
            {
                StopCoroutine(TurnTimer);
            }

            if (chipsToTable > 0)
            {
                string moveText = string.Empty;
                StartCoroutine(BattingAniamtion(position, chipsToTable));
                rootobjects.users[position].chips -= chipsToTable;
                GamePlayersUI[position].AmountText.text = rootobjects.users[position].chips.ConvertToIndian();
                string reason = JsonToString(obj.data.GetField("reason").ToString(), "\"");
                // reason "show" takes priority over state, so a show is reported as a show even
                // when the state is blind.
                if (reason != "show")
                {
                    string doublestring = " ";
                    if (IsDouble)
                    {
                        doublestring = " double ";
                    }
                    if (mymove == "blind")
                    {
                        moveText = rootobjects.users[position].name + " played" + doublestring + "blind of " + (chipsToTable).ConvertToIndian();
                        GamePlayersUI[position].Blind(chipsToTable);
                    }
                    else
                    {
                        moveText = rootobjects.users[position].name + " played" + doublestring + "chaal of " + (chipsToTable).ConvertToIndian();
                        GamePlayersUI[position].Chal(chipsToTable);
                    }
                }
                else
                {
                    moveText = rootobjects.users[position].name + " asked for show";
                    GamePlayersUI[position].Show(chipsToTable);
                }
                GameInfotext.SetActive(true);
                GameInfotext.GetComponentInChildren<Text>().text = moveText;
            }
        }

        /// <summary>
        /// Public-table all in: the seat's chips go to zero and both the player's bet and the
        /// dealer's bet enter the pot. Example: pot 1,000 with playerBet 300 and dealerBet 300
        /// becomes 1,600.
        /// </summary>
        void Onall_in(SocketIOEvent obj)
        {
            Debug.Log("Onall_in " + obj.data.ToString());
            string Playername = JsonToString(obj.data.GetField("name").ToString(), "\"");

            int position = int.Parse(obj.data.GetField("position").ToString());
            int playerBet = int.Parse(obj.data.GetField("playerBet").ToString());
            int DealeBet = int.Parse(obj.data.GetField("dealerBet").ToString());
            rootobjects.users[position].chips = 0;
            GameInfotext.SetActive(true);
            if (position == MySeat)
            {
                UserAmount = 0;
                UserAmountText.text = "0";
                GameInfotext.GetComponentInChildren<Text>().text = "You went all in";
            }
            else
            {
                GamePlayersUI[position].AmountText.text = "0";
                GameInfotext.GetComponentInChildren<Text>().text = Playername + " went All in";
            }
            PotAmount = PotAmount + playerBet + DealeBet;
            StartCoroutine(BattingAniamtion(position, playerBet));
            StartCoroutine(DealerToPotAnimation(DealeBet));
            GamePlayersUI[position].Allin(playerBet);

            // Recorded for the round-end reveal; SidePotLate then decides whether the pot splits
            // into a side pot.
            AllInPlayers.Add(position);
            StartCoroutine(SidePotLate());
        }

        /// <summary>
        /// Group all in: playerBet comes from table chips and chipWalletBet from the chip wallet,
        /// and both go into the pot as one animated bet. Example: playerBet 200 and chipWalletBet
        /// 300 add 500 to the pot and lower the wallet by 300.
        /// </summary>
        void Onall_in_group(SocketIOEvent obj)
        {
            string Playername = JsonToString(obj.data.GetField("name").ToString(), "\"");

            int position = int.Parse(obj.data.GetField("position").ToString());
            int playerBet = int.Parse(obj.data.GetField("playerBet").ToString());
            int ChipWalletBet = int.Parse(obj.data.GetField("chipWalletBet").ToString());
            rootobjects.users[position].chipWallet -= ChipWalletBet;
            rootobjects.users[position].chips = 0;
            PotAmount = PotAmount + playerBet + ChipWalletBet;
            GameInfotext.SetActive(true);
            if (position == MySeat)
            {
                UserAmount = 0;
                UserAmountText.text = "0";
                ChipWallet.GetComponentInChildren<Text>().text = rootobjects.users[MySeat].chipWallet.ConvertToIndian();
                StartCoroutine(BattingAniamtion(position, playerBet + ChipWalletBet));
                GameInfotext.GetComponentInChildren<Text>().text = "You went All in";
            }
            else
            {

                GameInfotext.GetComponentInChildren<Text>().text = Playername + " went All in";
                StartCoroutine(BattingAniamtion(position, playerBet + ChipWalletBet));
                GamePlayersUI[position].AmountText.text = "0";
            }
            GamePlayersUI[position].Allin(playerBet + ChipWalletBet);

            AllInPlayers.Add(position);
            StartCoroutine(SidePotLate());
        }

        /// <summary>
        /// After 0.8 seconds, and only while the round is running, checks the first hidden side
        /// pot: if the main pot exceeds rootobjects.potCurrent, the whole main pot moves into it
        /// and the main pot restarts at zero. Only that first hidden slot is considered. Example:
        /// PotAmount 2,400 with potCurrent 1,000 and slot 0 hidden puts 2,400 into side pot 0.
        /// </summary>
        IEnumerator SidePotLate()
        {
            yield return new WaitForSeconds(0.8f);

            if (!GameIsStarted)
            {
                yield break;
            }
            for (int i = 0; i < SidePots.Count; i++)
            {
                if (!SidePots[i].activeSelf)
                {
                    if (PotAmount > rootobjects.potCurrent)
                    {
                        SidePots[i].SetActive(true);
                        SidePots[i].GetComponentInChildren<Text>().text = PotAmount.ConvertToIndian();
                        SidePots[i].transform.DOMove(SidePotsAnimPos[i].position, 0.5f);
                        SidePotAmounts[i] = PotAmount;
                        PotAmount = 0;
                        PotAmountText.text = "0000";
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Pauses the turn ring while a side show is pending. The receiver gets the prompt with a
        /// ten-second countdown, both seats get a ring, and the banner text depends on whether the
        /// local player is the sender, the receiver or an onlooker.
        /// </summary>
        void OnsideShowRequest(SocketIOEvent obj)
        {

            StopCoroutine(TurnTimer);
            SoundManager.Instance.TimerSoundoff();

            sideshowsender = int.Parse(obj.data.GetField("sender").ToString());
            sideshowreceiver = int.Parse(obj.data.GetField("receiver").ToString());
            if (sideshowreceiver == MySeat)
            {
                SideShowEnabled = true;
                SideShowPlayerName.text = rootobjects.users[sideshowsender].name;
                SideShowRequestScreen.gameObject.SetActive(true);
                StartCoroutine("SideShowTimeOut");

            }
            GamePlayersUI[sideshowsender].SideShowRing.gameObject.SetActive(true);
            GamePlayersUI[sideshowreceiver].SideShowRing.gameObject.SetActive(true);
            if (MySeat == sideshowsender)
            {
                GameInfotext.GetComponentInChildren<Text>().text = "Sideshow request sent to " + rootobjects.users[sideshowreceiver].name;
                GameInfotext.SetActive(true);
            }
            else if (MySeat != sideshowreceiver)
            {
                GameInfotext.GetComponentInChildren<Text>().text = rootobjects.users[sideshowsender].name + " sent sideshow request to " + rootobjects.users[sideshowreceiver].name;
                GameInfotext.SetActive(true);
            }

        }

        /// <summary>
        /// response 1 means accepted: the sender and the receiver each see the other's cards, while
        /// onlookers only learn who won. position -1 means cancelled, and any other answer names
        /// the player who rejected it. Rings and the prompt are closed first in every case.
        /// </summary>
        void OnsideShowResult(SocketIOEvent obj)
        {
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].SideShowRing.gameObject.SetActive(false);
            }
            if (SideShowRequestScreen.activeSelf)
            {
                SideShowRequestScreen.gameObject.SetActive(false);
                StopCoroutine("SideShowTimeOut");
            }
            Debug.Log("Side Show result " + obj.data.ToString());
            int position = int.Parse(JsonToString(obj.data.GetField("position").ToString(), "\""));
            int resp = int.Parse(JsonToString(obj.data.GetField("response").ToString(), "\""));
            if (resp == 1)
            {
                Debug.Log(" call in result");
                if (MySeat == sideshowreceiver)
                {
                    GamePlayersUI[sideshowsender].CardResetPos();
                    for (int j = 0; j < 3; j++)
                    {
                        int card = rootobjects.users[sideshowsender].cards[j];
                        GamePlayersUI[sideshowsender].VisibalCards[j].sprite = UICards[card];
                        GamePlayersUI[sideshowsender].VisibalCards[j].gameObject.SetActive(true);
                    }
                    GamePlayersUI[sideshowsender].VisbalCardParent.transform.DOScale(Vector3.one, 0.5f);
                }
                if (MySeat == sideshowsender)
                {
                    GamePlayersUI[sideshowreceiver].CardResetPos();
                    for (int j = 0; j < 3; j++)
                    {
                        int card = rootobjects.users[sideshowreceiver].cards[j];
                        GamePlayersUI[sideshowreceiver].VisibalCards[j].sprite = UICards[card];
                        GamePlayersUI[sideshowreceiver].VisibalCards[j].gameObject.SetActive(true);
                    }
                    GamePlayersUI[sideshowreceiver].VisbalCardParent.transform.DOScale(Vector3.one, 0.5f);
                }
                // SideShowEnabled is true only for the local sender or receiver, so only they get
                // the first-person wording; losing also clears their auto toggles.
                if (SideShowEnabled)
                {
                    if (position == MySeat)
                    {
                        GameInfotext.GetComponentInChildren<Text>().text = "You won the sideshow";
                    }
                    else
                    {
                        GameInfotext.GetComponentInChildren<Text>().text = "You lost the sideshow";
                        OffAllToggles();
                    }
                }
                else
                {
                    GameInfotext.GetComponentInChildren<Text>().text = rootobjects.users[position].name + " won the sideshow";
                }
                GamePlayersUI[position].SideShowWin.gameObject.SetActive(true);
                LateOnOff(GamePlayersUI[position].SideShowWin.gameObject, 3, false);

            }
            else if (position == -1)
            {
                GameInfotext.GetComponentInChildren<Text>().text = " Sideshow canceled";
            }
            else
            {
                GameInfotext.GetComponentInChildren<Text>().text = rootobjects.users[position].name + " rejected the sideshow";
            }
            SideShowEnabled = false;
            GameInfotext.SetActive(true);
        }

        /// <summary>
        /// Plays the limit sound and scales in the pot-limit notice; CardGiveAnimation and UIReset
        /// scale it back to zero.
        /// </summary>
        void OnpotFull(SocketIOEvent obj)
        {
            SoundManager.Instance.ProLimit();
            ProLimitUI.transform.DOScale(Vector3.one, 0.1f);
        }


        /// <summary>
        /// Switches the round to show mode: the show button replaces side show and auto show
        /// becomes available, and later turns read isShowEnabled to keep it that way.
        /// </summary>
        void onshowEnable(SocketIOEvent obj)
        {
            Debug.Log("onshowEnable");
            isShowEnabled = true;
            SideShowButton.gameObject.SetActive(false);
            ShowButton.gameObject.SetActive(isShowEnabled);
            TglAutoShow.gameObject.SetActive(isShowEnabled);

            if (IamInGame)
            {
            }
        }


        /// <summary>
        /// Returns to waiting after an aborted start: stops the start countdown, clears the table
        /// and ends any variation block. It cancels the pending DisableStandup from the last round
        /// end and enables standing now and again after 1.6 seconds, later than that 1.5-second
        /// call.
        /// </summary>
        void onstartGameAbort(SocketIOEvent obj)
        {
            Debug.Log("onstartGameAbort");
            StopCoroutine("GameStartCountDown");
            GameInfotext.gameObject.SetActive(true);
            GameInfotext.GetComponentInChildren<Text>().text = "Please wait for other players to join";
            StartCoroutine("UIReset");
            GameInfotext.gameObject.SetActive(true);
            ISSelectiongVariation = false;
            CancelInvoke("DisableStandup");
            EnableStandup();
            Invoke("EnableStandup", 1.6f);
        }

        /// <summary>
        /// Text shows as a seven-second bubble over the sender's seat; a voice message carries a
        /// URL that PlayVoiceMessage downloads and plays.
        /// </summary>
        void onmessageReceived(SocketIOEvent obj)
        {
            Debug.Log("onmessageReceived " + obj.data.ToString());
            int position = int.Parse(obj.data.GetField("position").ToString());
            string messagetype = JsonToString(obj.data.GetField("message_type").ToString(), "\"");
            if (messagetype == "text")
            {
                string messages = JsonToString(obj.data.GetField("message").ToString(), "\"");
                if (messagetype == "text")
                {
                    StartCoroutine(ShowMessageFor(position, messages));
                }
            }
            else if (messagetype == "voice")
            {
                string voiceUrl = JsonToString(obj.data.GetField("message").ToString(), "\"");
                Debug.Log("Voice message Recived " + voiceUrl);
                StartCoroutine(PlayVoiceMessage(voiceUrl, position));
            }
        }

        /// <summary>
        /// Variation choice before a first hand: the dealer, if in game, gets the selection UI;
        /// everyone else sees who is choosing and is blocked from seating by
        /// OtherSelectVariationTimer. FirstTimeVar true makes SelectVariation send setVariation.
        /// </summary>
        void onpreStart(SocketIOEvent obj)
        {
            tabletypes = System.Enum.GetNames(typeof(TABLETYPE));
            DisableStandup();
            StartCoroutine("UIReset");
            FirstTimeVar = true;
            Debug.Log("onpreStart :-" + obj.data.ToString());
            int dealer = int.Parse(obj.data.GetField("dealer").ToString());
            table_id = JsonToString(obj.data.GetField("table_id").ToString(), "\"");
            if (dealer == MySeat)
            {
                if (IamInGame)
                {
                    OpenVarSelectionUI();
                }
            }
            else
            {
                ISSelectiongVariation = true;
                StartCoroutine("OtherSelectVariationTimer");
                GameInfotext.GetComponentInChildren<Text>().text = (rootobjects.users[dealer].name + " " + "is selecting variation".TranslateifAvailable());
                GameInfotext.SetActive(true);
            }
        }
        /// <summary>
        /// Same flow as onpreStart but clears FirstTimeVar, so the dealer's choice is sent as
        /// setVariationRestart.
        /// </summary>
        void onpreRestart(SocketIOEvent obj)
        {
            tabletypes = System.Enum.GetNames(typeof(TABLETYPE));
            DisableStandup();
            StartCoroutine("UIReset");
            FirstTimeVar = false;
            Debug.Log("onpreRestart :-" + obj.data.ToString());
            int dealer = int.Parse(obj.data.GetField("dealer").ToString());
            table_id = JsonToString(obj.data.GetField("table_id").ToString(), "\"");
            if (dealer == MySeat)
            {
                if (IamInGame)
                {
                    OpenVarSelectionUI();
                }
            }
            else
            {
                ISSelectiongVariation = true;
                StartCoroutine("OtherSelectVariationTimer");
                GameInfotext.GetComponentInChildren<Text>().text = (rootobjects.users[dealer].name + " " + "is selecting variation".TranslateifAvailable());
                GameInfotext.SetActive(true);
            }

        }

        /// <summary>
        /// ReloadAmount sums accepted reloads since its last reset at join or deal, so the banner
        /// shows the running total: reloads of 500 then 300 read 800. Each accepted amount also
        /// leaves LevelScreen.MyChipsintable, which caps the top-up slider.
        /// </summary>
        void onreloadRes(SocketIOEvent obj)
        {
            Debug.Log("onreloadRes " + obj.data.ToString());
            int status = int.Parse(obj.data.GetField("status").ToString());

            TopUpUI.SetActive(false);
            OBTATIAHud.Instance.HudHide();
            if (status == 1)
            {
                ReloadAmount += int.Parse(obj.data.GetField("reloadChips").ToString());

                LevelScreen.MyChipsintable -= int.Parse(obj.data.GetField("reloadChips").ToString());
                LeftJointext.GetComponentInChildren<Text>().text = "You reloaded for " + ReloadAmount.ConvertToIndian();
                LeftJointext.SetActive(true);
                LateOnOff(LeftJointext, 4, false);
            }
            else
            {
                LeftJointext.GetComponentInChildren<Text>().text = JsonToString(obj.data.GetField("message").ToString(), "\"");
                LeftJointext.SetActive(true);
                LateOnOff(LeftJointext, 4, false);
            }

        }

        void onresumeFailed(SocketIOEvent obj)
        {
            Debug.Log("onresumeFailed");
        }

        /// <summary>
        /// The server's "muflish" is shown as muflis; other names are shown as sent.
        /// </summary>
        void OnvariationSelected(SocketIOEvent obj)
        {
            if (JsonToString(obj.data.GetField("variation").ToString(), "\"") == "muflish")
            {
                GameInfotext.GetComponentInChildren<Text>().text = "Game type muflis is selected";
            }
            else
            {
                GameInfotext.GetComponentInChildren<Text>().text = "Game type " + JsonToString(obj.data.GetField("variation").ToString(), "\"") + " is selected";
            }
            GameInfotext.SetActive(true);
        }



        /// <summary>
        /// status 1 restarts the seat countdown so the spectator can try another seat; other
        /// statuses show the server error instead.
        /// </summary>
        void onseatFailed(SocketIOEvent obj)
        {
            Debug.Log("onseatFailed" + obj.data.ToString());
            int status = int.Parse(obj.data.GetField("status").ToString());

            if (status == 1)
            {
                StartCoroutine("SeatTimeCounter");
            }
            else
            {
                JoinFaliedUI.SetActive(true);
                txtJoinfalied.text = JsonToString(obj.data.GetField("error").ToString(), "\"");
            }

            OBTATIAHud.Instance.HudHideFailed();
        }

        /// <summary>
        /// Seat confirmed: every seat button hides, the player is marked seated and in game, the
        /// returned snapshot replaces the old one and SetPlayerSeat rebuilds the layout around the
        /// local seat. The table info panel then opens and the tip and deck buttons appear.
        /// </summary>
        void onseatSuccess(SocketIOEvent obj)
        {
            for (int i = 0; i < SeatButtons.Count; i++)
            {
                SeatButtons[i].gameObject.SetActive(false);
            }
            IamSeatedOnce = true;
            IamInGame = true;
            Debug.Log("onseatSuccess:- " + obj.data.ToString());
            rootobjects = JsonUtility.FromJson<RootObject>(obj.data.ToString());
            Info.text += ("onseatSuccess-----");

            GameInfotext.SetActive(false);
            SetPlayerSeat();
            OBTATIAHud.Instance.HudHide();
            txtBootamount.text = rootobjects.bootAmount.ToString();


            Action_Info_Open();
            ISJoined = true;
            IamSeatOut = false;
            TipButton.gameObject.SetActive(true);
            DeckButton.gameObject.SetActive(true);

            EmojiManagment.Instance.ActivateDelaer(rootobjects.dealerIcon);
        }

        /// <summary>
        /// These removal notices share ServerLeftUI; its close button leads to Action_Back through
        /// Action_ServerLeftClose.
        /// </summary>
        void onyouTimeout(SocketIOEvent obj)
        {
            Debug.Log("onyouTimeout");
            ServerLeftUI.SetActive(true);
            txtServerLeftMsg.text = JsonToString(obj.data.GetField("message").ToString(), "\"");
        }
        void OnleftBecauseOnlyPlayer(SocketIOEvent obj)
        {
            Debug.Log("OnleftBecauseOnlyPlayer");
            ServerLeftUI.SetActive(true);
            txtServerLeftMsg.text = JsonToString(obj.data.GetField("message").ToString(), "\"");
        }
        void onyouAreOutOfChips(SocketIOEvent obj)
        {
            Debug.Log("onyouAreOutOfChips");
            AllInPanel.SetActive(false);
            MyTurnPanel.SetActive(false);
            OtherTurnPanel.SetActive(false);
            ServerLeftUI.SetActive(true);
            txtServerLeftMsg.text = JsonToString(obj.data.GetField("message").ToString(), "\"");
        }

        /// <summary>
        /// Shows another player's reload for seven seconds.
        /// </summary>
        void OnotherReload(SocketIOEvent obj)
        {
            Debug.Log("OnotherReload " + obj.data.ToString());

            int position = int.Parse(obj.data.GetField("position").ToString());
            int amount = int.Parse(obj.data.GetField("amount").ToString());
            LeftJointext.GetComponentInChildren<Text>().text = rootobjects.users[position].name + " reloaded for " + amount.ConvertToIndian();
            LeftJointext.SetActive(true);
            LateOnOff(LeftJointext, 7, false);
        }

        void OnConnect(SocketIOEvent obj)
        {
            Debug.Log("OnConnect:-XXXXXX" + obj.data.ToString());
            OBTATIAHud.Instance.HudHide();
            if (rootobjects.users != null)
            {
            }
        }

        /// <summary>
        /// Only a player seated in a running hand gets the CheckInternet call; sitting out selects
        /// ShowOther(0) instead of Show.
        /// </summary>
        void Ondisconnect(SocketIOEvent obj)
        {
            Debug.Log("Ondisconnect");
            if (IamInGame && GameIsStarted)
            {
                if (IamSeatOut)
                {
                    CheckInternet.Instance.ShowOther(0);
                }
                else
                {
                    CheckInternet.Instance.Show();
                }
            }
        }

        void Onconnect_failed(SocketIOEvent obj)
        {
            Debug.Log("Onconnect_failed");
        }
        void Onerror(SocketIOEvent obj)
        {
            Debug.Log("Onerror" + obj.data.ToString());
        }

        /// <summary>
        /// Same stop of the join timeout as OnjoinError, with the failure text shown through
        /// Instance.
        /// </summary>
        void OnjoinFail(SocketIOEvent obj)
        {

            OBTATIAHud.Instance.HudHide();
            StopCoroutine("ServerNotConnectHandle");
            Instance.JoinFaliedUI.SetActive(true);
            Instance.txtJoinfalied.text = JsonToString(obj.data.GetField("message").ToString(), "\"");
            OBTATIAHud.Instance.HudHide();
            Debug.Log("OnjoinFail");
        }

        /// <summary>
        /// Stores a seat's show-my-cards choice; OnplayerWon reads it to reveal hands that would
        /// otherwise stay hidden.
        /// </summary>
        void OnplayerShowCards(SocketIOEvent obj)
        {
            Debug.Log("OnplayerShowCards " + obj.data.ToString());
            int position = int.Parse(obj.data.GetField("position").ToString());
            bool status = bool.Parse(obj.data.GetField("shoMyCards").ToString());
            rootobjects.users[position].showMyCards = status;
        }


        /// <summary>
        /// The position arrives quoted, so JsonToString strips the quotes before parsing.
        /// </summary>
        public void OnplayerSitout(SocketIOEvent obj)
        {
            Debug.Log("OnplayerSitout " + obj.data.ToString());
            int position = int.Parse(JsonToString(obj.data.GetField("position").ToString(), "\""));
            rootobjects.users[position].sitout = true;
            GamePlayersUI[position].SitOut();

            LeftJointext.GetComponentInChildren<Text>().text = rootobjects.users[position].name + " is sitout";
            LeftJointext.SetActive(true);
            LateOnOff(LeftJointext, 4, false);
        }
        public void OnplayerSitin(SocketIOEvent obj)
        {
            Debug.Log("OnplayerSitin " + obj.data.ToString());
            int position = int.Parse(obj.data.GetField("position").ToString());
            GamePlayersUI[position].Ideal();
            GamePlayersUI[position].Waiting();
            LeftJointext.GetComponentInChildren<Text>().text = rootobjects.users[position].name + " is sit in";
            LeftJointext.SetActive(true);
            LateOnOff(LeftJointext, 4, false);
        }



        void Onemoji_response(SocketIOEvent obj)
        {
            Debug.Log("Onemoji_response " + obj.data.ToString());
            int status = int.Parse(JsonToString(obj.data.GetField("status").ToString(), "\""));
            string type = JsonToString(obj.data.GetField("type").ToString(), "\"");
            string msg = JsonToString(obj.data.GetField("message").ToString(), "\"");

        }
        /// <summary>
        /// In public play an emoji costs the sender bootAmount, so the sender's snapshot chips and
        /// label drop by that much; the local sender's UserAmount was already reduced in
        /// Action_Animated_Emoji.
        /// </summary>
        void Onemoji_received(SocketIOEvent obj)
        {
            Debug.Log("Onemoji_received " + obj.data.ToString());
            int sender = int.Parse(obj.data.GetField("from").ToString());
            int receiver = int.Parse(obj.data.GetField("to").ToString());
            int emoji = int.Parse(obj.data.GetField("emoji").ToString());
            EmojiManagment.Instance.DoEmojiAnimate(sender, receiver, emoji);

            if (LevelScreen.ISRandomJoin)
            {
                rootobjects.users[sender].chips -= rootobjects.bootAmount;
                GamePlayersUI[sender].AmountText.text = rootobjects.users[sender].chips.ConvertToIndian();
            }

        }

        void Ontip_response(SocketIOEvent obj)
        {
            Debug.Log("Ontip_response :- " + obj.data.ToString());
        }
        /// <summary>
        /// Same public-play charge as an emoji: the tipping seat loses bootAmount from its snapshot
        /// chips.
        /// </summary>
        void Ontip_received(SocketIOEvent obj)
        {
            Debug.Log("Ontip_received :- " + obj.data.ToString());
            int sender = int.Parse(obj.data.GetField("from").ToString());
            EmojiManagment.Instance.DoDelearAniamtion(sender);
            if (LevelScreen.ISRandomJoin)
            {
                Debug.Log("Boot " + rootobjects.bootAmount);
                rootobjects.users[sender].chips -= rootobjects.bootAmount;
                GamePlayersUI[sender].AmountText.text = rootobjects.users[sender].chips.ConvertToIndian();
            }
        }

        void Onchange_deck_response(SocketIOEvent obj)
        {
            Debug.Log("Onchange_deck_response :- " + obj.data.ToString());
        }
        /// <summary>
        /// Another player changed the deck: the deck button animates to the new back and a banner
        /// names the player.
        /// </summary>
        void Ondeck_changed(SocketIOEvent obj)
        {
            int sender = int.Parse(obj.data.GetField("by").ToString());
            Debug.Log("Ondeck_changed :- " + obj.data.ToString());
            int deck = int.Parse(obj.data.GetField("deck").ToString());
            StartCoroutine(Deck_change_Anim(deck));

            LeftJointext.GetComponentInChildren<Text>().text = rootobjects.users[sender].name + " has changed deck";
            LeftJointext.SetActive(true);
            LateOnOff(LeftJointext, 4, false);
        }

        /// <summary>
        /// Slides the deck button up, swaps its back sprite after 0.5 seconds and slides it back
        /// down. deckIcon is stored so the next AllBackChange, at startGame or dealing, uses the
        /// new backs.
        /// </summary>
        IEnumerator Deck_change_Anim(int deck)
        {
            DeckButton.transform.DOLocalMoveY(250, 0.5f);
            yield return new WaitForSeconds(0.5f);
            rootobjects.deckIcon = deck;
            DeckButton.image.sprite = CardBackSprites[deck];
            DeckButton.transform.DOLocalMoveY(182.3f, 0.5f);
        }

        void Onchange_dealer_response(SocketIOEvent obj)
        {
            Debug.Log("Onchange_dealer_response :- " + obj.data.ToString());
        }

        /// <summary>
        /// Stores the new dealer icon in the snapshot and applies it through EmojiManagment.
        /// </summary>
        void Ondealer_changed(SocketIOEvent obj)
        {
            Debug.Log("Ondealer_changed :- " + obj.data.ToString());
            int sender = int.Parse(obj.data.GetField("by").ToString());
            int dealer = int.Parse(obj.data.GetField("dealer").ToString());
            rootobjects.dealerIcon = dealer;
            EmojiManagment.Instance.ActivateDelaer(dealer);
            LeftJointext.GetComponentInChildren<Text>().text = rootobjects.users[sender].name + " has changed dealer";
            LeftJointext.SetActive(true);
            LateOnOff(LeftJointext, 4, false);
        }

        /// <summary>
        /// On success the diamonds spent come off the local diamond count and the bought chips are
        /// added to the balance and the shop label; the server message is shown either way.
        /// </summary>
        void OnbuyChipResponse(SocketIOEvent obj)
        {
            Debug.Log("OnbuyChipResponse " + obj.data.ToString());
            int status = int.Parse(obj.data.GetField("status").ToString());
            if (status == 1)
            {
                int chips = int.Parse(JsonToString(obj.data.GetField("chips").ToString(), "\""));
                int diamond = int.Parse(JsonToString(obj.data.GetField("diamond").ToString(), "\""));
                string msg = JsonToString(obj.data.GetField("message").ToString(), "\"");
                GameConstant.DIAMOND -= diamond;
                UserAmount += chips;
                UserAmountText.text = UserAmount.ConvertToIndian();
                txtShopChips.text = UserAmount.ConvertToIndian();
            }
            txtBuyChipsInfo.text = JsonToString(obj.data.GetField("message").ToString(), "\"");
        }

        /// <summary>
        /// Another seat bought chips: its snapshot chips and label rise by that amount.
        /// </summary>
        void OnuserBoughtChips(SocketIOEvent obj)
        {
            Debug.Log("OnuserBoughtChips " + obj.data.ToString());
            int position = int.Parse(obj.data.GetField("position").ToString());
            int chips = int.Parse(JsonToString(obj.data.GetField("chips").ToString(), "\""));
            int diamond = int.Parse(JsonToString(obj.data.GetField("diamond").ToString(), "\""));
            rootobjects.users[position].chips += chips;
            GamePlayersUI[position].AmountText.text = rootobjects.users[position].chips.ConvertToIndian();
            LeftJointext.GetComponentInChildren<Text>().text = rootobjects.users[position].name + " reloaded for " + chips.ConvertToIndian();
            LeftJointext.SetActive(true);
            LateOnOff(LeftJointext, 7, false);
        }

        #region BasicRegion


        /// <summary>
        /// Waits ten one-second steps and does nothing else; Start launches it by name right after
        /// connecting.
        /// </summary>
        IEnumerator Connection_CheckingProcess()
        {
            for (int i = 0; i < 10; i++)
            {
                yield return new WaitForSeconds(1);
            }
        }

        public void Action_Rejoin()
        {
        }

        /// <summary>
        /// After two more seconds sends joinRequest with the auth token and table type; group play
        /// adds the room code and buy-in. ISJoined is cleared just before so ServerNotConnectHandle
        /// can tell whether joinResult arrived.
        /// </summary>
        IEnumerator CalltoServer()
        {
            yield return new WaitForSeconds(2);
            Debug.Log("Send message to the server");
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["token"] = GameConstant.AUTH_KEY;

            if (LevelScreen.ISRandomJoin)
            {
                data["type"] = LevelScreen.LEVELTABLETYPE.ToString();
                data["mainType"] = "public";
            }
            else
            {
                data["type"] = LevelScreen.LEVELTABLETYPE.ToString();
                data["mainType"] = "group";
                data["roomCode"] = LevelScreen.PrivateTableID;
                data["buyin"] = LevelScreen.userBuyin.ToString();
            }
            Instance.ISJoined = false;
            socketIO.Emit("joinRequest", new JSONObject(data));
            StartCoroutine("ServerNotConnectHandle");
        }

        /// <summary>
        /// Ten seconds after the request, shows "Connection Time Out" unless joinResult has set
        /// ISJoined; joinError and joinFail stop it by name first.
        /// </summary>
        IEnumerator ServerNotConnectHandle()
        {
            yield return new WaitForSeconds(10);
            if (!Instance.ISJoined)
            {
                Instance.JoinFaliedUI.SetActive(true);
                Instance.txtJoinfalied.text = "Connection Time Out".TranslateifAvailable();
                OBTATIAHud.Instance.HudHide();
            }

        }

        public void CloseNotConnected()
        {
            StopCoroutine("ServerNotConnectHandle");
        }

        /// <summary>
        /// Opening the wallet panel also turns off the wallet's attention animation.
        /// </summary>
        public void Action_ChipWallateClick()
        {
            SoundManager.Instance.PlayTapSound();

            ChipWallet.GetComponent<Animator>().SetBool("StartAnimation", false);
            ChipWallteUI.SetActive(true);
        }

        public void Action_ChipWalletClose()
        {
            SoundManager.Instance.PlayBackSound();
            ChipWallteUI.SetActive(false);
        }

        /// <summary>
        /// Requests a seat; ignored during variation choice or dealing. Stops the turn ring and the
        /// seat countdown, then emits seat with room, position and token. Group play adds the room
        /// code and a buy-in: StandUpValue after a stand-up, otherwise LevelScreen.userBuyin.
        /// </summary>
        public void Action_SeatMeHere(int SeatPos)
        {
            if (ISSelectiongVariation)
            {
                return;
            }
            if (ISCardDealing)
            {
                return;
            }
            if (TurnTimer != null)
            {
                StopCoroutine(TurnTimer);
            }
            Debug.Log("SeatPos:- " + SeatPos);
            SoundManager.Instance.PlayTapSound();
            OBTATIAHud.Instance.ShowHud("Check for seat availability");
            StopCoroutine("SeatTimeCounter");
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["room"] = rootobjects.room;
            data["position"] = SeatPos.ToString();
            data["token"] = GameConstant.AUTH_KEY;
            if (LevelScreen.ISRandomJoin)
            {
                data["mainType"] = "public";
            }
            else
            {
                data["mainType"] = "group";
                data["roomCode"] = LevelScreen.PrivateTableID;
                if (StandUpValue > 0)
                {
                    data["buyin"] = StandUpValue.ToString();
                }
                else
                {
                    data["buyin"] = LevelScreen.userBuyin.ToString();
                }
            }
            socketIO.Emit("seat", new JSONObject(data));
        }

        /// <summary>
        /// Packs locally at once (Packed state, greyed cards, state pack, panels closed) and emits
        /// pack with the current pot value; TimeOutQuit resets because this is a manual move.
        /// </summary>
        public void Action_Pack() // Press Pack Button
        {
            SoundManager.Instance.TimerSoundoff();
            SoundManager.Instance.Pack();
            GamePlayersUI[MySeat].Packed();
            AllInPanel.SetActive(false);
            OutOfAmountUI.transform.localScale = Vector3.zero;
            TimeOutQuit = 0;
            ISMyTurn = false;
            StopCoroutine(TurnTimer);
            SeenButton.gameObject.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                GamePlayersUI[MySeat].VisibalCards[i].color = PackColor;
            }
            rootobjects.users[MySeat].state = "pack";
            MyTurnPanel.SetActive(false);
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["outOfPosition"] = false.ToString().ToLower();
            data["potValue"] = PotAmount.ToString();
            socketIO.Emit("pack", new JSONObject(data));
            OtherTurnPanel.SetActive(false);

        }

        /// <summary>
        /// Called by MyTurnTimer on expiry: the same local packing as Action_Pack but with the
        /// TimeOut state, potValue 0 and reason timeout, and TimeOutQuit is left for the caller to
        /// count.
        /// </summary>
        public void TimeOutPack()
        {
            SoundManager.Instance.TimerSoundoff();
            SoundManager.Instance.Pack();
            GamePlayersUI[MySeat].TimeOut();
            ISMyTurn = false;
            StopCoroutine(TurnTimer);
            SeenButton.gameObject.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                GamePlayersUI[MySeat].VisibalCards[i].color = PackColor;
            }
            MyTurnPanel.SetActive(false);
            rootobjects.users[MySeat].state = "pack";

            Dictionary<string, string> data = new Dictionary<string, string>();
            data["outOfPosition"] = false.ToString().ToLower();
            data["potValue"] = "0";
            data["reason"] = "timeout";
            socketIO.Emit("pack", new JSONObject(data));

            OtherTurnPanel.SetActive(false);
        }

        /// <summary>
        /// Leaves the table from the out-of-amount panel and closes that panel.
        /// </summary>
        public void Action_LeftDueToBalance()
        {
            Action_Back();
            OutOfAmountUI.transform.localScale = Vector3.zero;
            OtherTurnPanel.SetActive(false);
        }


        /// <summary>
        /// All-in choice when the move is unaffordable: the seat is marked allin rather than pack,
        /// and the pack event carries outOfPosition true with the current pot value.
        /// </summary>
        public void Action_PackDueBalance() //Out of amount 
        {
            SoundManager.Instance.TimerSoundoff();

            GamePlayersUI[MySeat].Allin(MoveAmount);
            AllInPanel.SetActive(false);
            OutOfAmountUI.transform.localScale = Vector3.zero;

            ISMyTurn = false;
            for (int i = 0; i < 3; i++)
            {
                GamePlayersUI[MySeat].VisibalCards[i].color = PackColor;
            }
            rootobjects.users[MySeat].state = "allin";

            Dictionary<string, string> data = new Dictionary<string, string>();
            data["outOfPosition"] = true.ToString().ToLower();
            data["potValue"] = PotAmount.ToString();
            socketIO.Emit("pack", new JSONObject(data));
            OtherTurnPanel.SetActive(false);
        }


        /// <summary>
        /// Reveals the local hand and re-prices the pending move. On the local turn in public play
        /// it doubles MoveAmount when the balance covers the doubled amount and otherwise refuses
        /// before emitting seen; in group play it doubles unless MoveAmount already equals twice
        /// the stake, and offers the all-in panel when unaffordable. Off turn it only swaps auto
        /// blind for auto chaal.
        /// </summary>
        public void Action_Seen()
        {

            if (ISMyTurn)
            {
                if (LevelScreen.ISRandomJoin)
                {
                    // Public example with StakeAmount 100: a plain blind of 100 becomes a chaal of
                    // 200 when the balance is at least 200, and a raised blind of 200 becomes 400
                    // when the balance is at least 400.
                    if (MoveAmount == StakeAmount * 2)
                    {
                        if (MeDoubleBat)
                        {
                            BatPlusButton.interactable = false;

                        }
                        else
                        {
                            BatPlusButton.interactable = true;
                        }
                        if (UserAmount >= MoveAmount * 2)
                        {
                            MoveAmount *= 2;
                            ChalText.text = MoveAmount.ToString();
                            BlindButton.gameObject.SetActive(false);
                            ChalButton.gameObject.SetActive(true);
                        }
                        else
                        {
                            // Returning here skips the seen event, so the hand stays blind and the
                            // turn continues at the old price.
                            GameInfotext.GetComponentInChildren<Text>().text = "You can't see cards because chaal amount is higher then your chip balance";
                            GameInfotext.SetActive(true);
                            return;
                        }
                        BatMinusButton.interactable = false;
                        ChalText.text = MoveAmount.ToString();
                        BlindButton.gameObject.SetActive(false);
                        ChalButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        if (UserAmount >= MoveAmount * 2)
                        {
                            MoveAmount *= 2;
                            ChalText.text = MoveAmount.ToString();
                            BlindButton.gameObject.SetActive(false);
                            ChalButton.gameObject.SetActive(true);
                        }
                        else
                        {
                            GameInfotext.GetComponentInChildren<Text>().text = "You can't see cards because chaal amount is higher then your chip balance";
                            GameInfotext.SetActive(true);
                            return;
                        }
                    }
                }
                else
                {

                    // Group example with StakeAmount 100: a raised blind already at 200 stays 200
                    // and the raise button reopens when 400 is affordable; a plain 100 doubles to
                    // 200.
                    if (MoveAmount == StakeAmount * 2)
                    {
                        if (MeDoubleBat)
                        {
                            BatPlusButton.interactable = false;

                        }
                        else
                        {
                            BatPlusButton.interactable = true;
                        }
                        MeDoubleBat = false;
                        if (UserAmount >= MoveAmount * 2)
                        {
                            BatPlusButton.interactable = true;
                            BatMinusButton.interactable = false;
                        }
                        else
                        {
                            BatPlusButton.interactable = false;
                            BatMinusButton.interactable = false;
                        }
                        ChalText.text = MoveAmount.ToString();
                        BlindButton.gameObject.SetActive(false);
                        ChalButton.gameObject.SetActive(true);
                        if (MoveAmount > UserAmount)
                        {
                            OutOfAmountUI.transform.DOScale(Vector3.one, 0.5f);

                            if (isShowEnabled)
                            {
                                BtnAllinShow.gameObject.SetActive(true);
                                BtnAllin.gameObject.SetActive(false);
                                if (!LevelScreen.ISRandomJoin)
                                    BtnAllinShow.transform.GetComponentInChildren<Text>().text = "SHOW" + "\n" + MoveAmount.ConvertToIndian();
                            }
                            else
                            {
                                BtnAllinShow.gameObject.SetActive(false);
                                BtnAllin.gameObject.SetActive(true);
                                if (!LevelScreen.ISRandomJoin)
                                    BtnAllin.transform.GetComponentInChildren<Text>().text = "ALL IN" + "\n" + MoveAmount.ConvertToIndian();
                            }
                            AllInPanel.SetActive(true);
                            MyTurnPanel.SetActive(false);
                            OtherTurnPanel.SetActive(false);
                        }

                        BatMinusButton.interactable = false;
                        ChalText.text = MoveAmount.ToString();
                        BlindButton.gameObject.SetActive(false);
                        ChalButton.gameObject.SetActive(true);
                    }
                    else
                    {

                        MoveAmount *= 2;
                        ChalText.text = MoveAmount.ToString();
                        BlindButton.gameObject.SetActive(false);
                        ChalButton.gameObject.SetActive(true);
                        if (MoveAmount > UserAmount)
                        {
                            OutOfAmountUI.transform.DOScale(Vector3.one, 0.5f);
                            if (isShowEnabled)
                            {
                                BtnAllinShow.gameObject.SetActive(true);
                                BtnAllin.gameObject.SetActive(false);
                                if (!LevelScreen.ISRandomJoin)
                                    BtnAllinShow.transform.GetComponentInChildren<Text>().text = "SHOW" + "\n" + MoveAmount.ConvertToIndian();
                            }
                            else
                            {
                                BtnAllinShow.gameObject.SetActive(false);
                                BtnAllin.gameObject.SetActive(true);
                                if (!LevelScreen.ISRandomJoin)
                                    BtnAllin.transform.GetComponentInChildren<Text>().text = "ALL IN" + "\n" + MoveAmount.ConvertToIndian();
                            }
                            AllInPanel.SetActive(true);
                            MyTurnPanel.SetActive(false);
                            OtherTurnPanel.SetActive(false);
                        }
                    }
                }
            }
            else// Auto see and show
            {
                TglAutoChal.gameObject.SetActive(true);
                TglAutoChal.isOn = false;
                TglAutoBlind.isOn = false;
                TglAutoBlind.gameObject.SetActive(false);
            }



            // Reached on every path that did not return early; the seen event and the card reveal
            // happen whether or not it is the local turn.
            TimeOutQuit = 0;
            socketIO.Emit("seen");
            GamePlayersUI[MySeat].Seen();

            SeenButton.gameObject.SetActive(false);

            rootobjects.users[MySeat].state = "seen";
            // Card positions are reset before each face is set so the revealed cards sit in their
            // slots.
            for (int i = 0; i < 3; i++)
            {
                GamePlayersUI[MySeat].CardResetPos();
                int k = rootobjects.users[MySeat].cards[i];
                GamePlayersUI[MySeat].VisibalCards[i].gameObject.SetActive(true);
                GamePlayersUI[MySeat].VisibalCards[i].sprite = UICards[k];
            }
            UserFrontCard.SetActive(true);
            UserFrontCard.transform.DOLocalRotate(new Vector3(0, 0, -180), 0.2f);
        }


        /// <summary>
        /// Sends the current MoveAmount as a chaal, then applies it locally (pot, seat chips,
        /// balance, message) without waiting for the server; auto toggles reappear 0.1 seconds
        /// later through OnAllTogglesReset.
        /// </summary>
        public void Action_Chal() // MyTurn Panel Pressed Chal
        {
            SoundManager.Instance.TimerSoundoff();
            TimeOutQuit = 0;
            ISMyTurn = false;
            StopCoroutine(TurnTimer);
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["moveAmount"] = MoveAmount.ToString();
            data["position"] = MySeat.ToString();
            socketIO.Emit("myMove", new JSONObject(data));

            MyTurnPanel.SetActive(false);
            PotAmount += MoveAmount;
            StartCoroutine(BattingAniamtion(MySeat, MoveAmount));
            rootobjects.users[MySeat].chips -= MoveAmount;

            // The seat label shows the plain number here while most other labels use
            // ConvertToIndian.
            GamePlayersUI[MySeat].AmountText.text = rootobjects.users[MySeat].chips.ToString();
            GameInfotext.SetActive(true);
            string doublestring = " ";
            if (MeDoubleBat)
            {
                doublestring = " double ";
            }
            GameInfotext.GetComponentInChildren<Text>().text = "You played" + doublestring + "chaal of " + MoveAmount.ToString();
            GameInfotext.SetActive(true);

            GamePlayersUI[MySeat].Chal(MoveAmount);
            UserAmount -= MoveAmount;
            UserAmountText.text = UserAmount.ConvertToIndian();
            Invoke("OnAllTogglesReset", 0.1f);
        }

        /// <summary>
        /// Same flow as Action_Chal for a blind move, and it counts towards MyBlindTurnCounter,
        /// which forces a seen once it reaches maxBlind.
        /// </summary>
        public void Action_Blind() // MYTurn Panel Press Blind
        {
            SoundManager.Instance.TimerSoundoff();
            TimeOutQuit = 0;
            StopCoroutine(TurnTimer);
            MyBlindTurnCounter++;
            ISMyTurn = false;
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["moveAmount"] = MoveAmount.ToString();
            data["position"] = MySeat.ToString();
            socketIO.Emit("myMove", new JSONObject(data));

            MyTurnPanel.SetActive(false);
            PotAmount += MoveAmount;
            StartCoroutine(BattingAniamtion(MySeat, MoveAmount));
            rootobjects.users[MySeat].chips -= MoveAmount;
            GamePlayersUI[MySeat].AmountText.text = rootobjects.users[MySeat].chips.ToString();
            GameInfotext.SetActive(true);
            string doublestring = " ";
            if (MeDoubleBat)
            {
                doublestring = " double ";
            }
            GameInfotext.GetComponentInChildren<Text>().text = "You played" + doublestring + "blind of " + MoveAmount.ToString();
            GamePlayersUI[MySeat].Blind(MoveAmount);
            UserAmount -= MoveAmount;
            UserAmountText.text = UserAmount.ConvertToIndian();
            Invoke("OnAllTogglesReset", 0.1f);
        }

        /// <summary>
        /// Pays MoveAmount like a chaal and emits sideShow; SideShowEnabled makes the later result
        /// read from the local player's side. Auto toggles return after 0.5 seconds.
        /// </summary>
        public void Action_SideShow() // Press side show Button
        {
            SoundManager.Instance.TimerSoundoff();
            SideShowEnabled = true;
            StopCoroutine(TurnTimer);
            TimeOutQuit = 0;
            ISMyTurn = false;
            PotAmount += MoveAmount;
            StartCoroutine(BattingAniamtion(MySeat, MoveAmount));
            rootobjects.users[MySeat].chips -= MoveAmount;
            GamePlayersUI[MySeat].AmountText.text = rootobjects.users[MySeat].chips.ToString();
            GamePlayersUI[MySeat].Chal(MoveAmount);
            MyTurnPanel.SetActive(false);
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["moveAmount"] = MoveAmount.ToString();
            data["position"] = MySeat.ToString();
            socketIO.Emit("sideShow", new JSONObject(data));
            UserAmount -= MoveAmount;
            UserAmountText.text = UserAmount.ConvertToIndian();
            Invoke("OnAllTogglesReset", 0.5f);

        }



        /// <summary>
        /// response is sent as the C# bool text "True" together with the sender seat stored by
        /// OnsideShowRequest; the prompt timer is stopped by name first.
        /// </summary>
        public void Action_SideShow_Accept()
        {
            StopCoroutine("SideShowTimeOut");
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].SideShowRing.gameObject.SetActive(false);
            }
            SideShowRequestScreen.SetActive(false);
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["response"] = true.ToString();
            data["position"] = MySeat.ToString();
            data["sender"] = sideshowsender.ToString();
            socketIO.Emit("sideShowResponse", new JSONObject(data));
        }



        /// <summary>
        /// Sends "False" as the response; SideShowTimeOut also ends here when the prompt runs out.
        /// </summary>
        public void Action_SideShow_Cancel()
        {
            StopCoroutine("SideShowTimeOut");
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].SideShowRing.gameObject.SetActive(false);
            }
            SideShowRequestScreen.SetActive(false);
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["response"] = false.ToString();
            data["position"] = MySeat.ToString();
            data["sender"] = sideshowsender.ToString();
            socketIO.Emit("sideShowResponse", new JSONObject(data));
        }

        /// <summary>
        /// Doubles the pending move only when the balance covers the doubled amount, then allows
        /// one undo through Batminus. Example: 200 becomes 400 with a balance of at least 400; with
        /// 350 nothing changes.
        /// </summary>
        public void Action_BatPlus()
        {
            if (UserAmount >= MoveAmount * 2)
            {
                MoveAmount *= 2;
                if (rootobjects.users[MySeat].state == "seen")
                {
                    ChalText.text = MoveAmount.ToString();
                }
                else
                {
                    BlindText.text = MoveAmount.ToString();
                }
                BatPlusButton.interactable = false;
                BatMinusButton.interactable = true;
                MeDoubleBat = true;
            }

        }

        /// <summary>
        /// Halves the pending move with integer division and re-enables raising; 400 becomes 200.
        /// </summary>
        public void Action_Batminus()
        {

            MoveAmount /= 2;
            if (rootobjects.users[MySeat].state == "seen")
            {
                ChalText.text = MoveAmount.ToString();
            }
            else
            {
                BlindText.text = MoveAmount.ToString();
            }
            MeDoubleBat = false;
            BatMinusButton.interactable = false;
            BatPlusButton.interactable = true;
        }

        /// <summary>
        /// Asks for a show. A pending raise is undone first, so a doubled 400 is sent as 200; the
        /// amount is then paid locally like a chaal and every auto toggle is cleared.
        /// </summary>
        public void Action_Show()
        {

            Debug.Log("You called for show");
            Dictionary<string, string> data = new Dictionary<string, string>();
            if (MeDoubleBat)
            {
                MoveAmount /= 2;
                MeDoubleBat = false;
            }
            GamePlayersUI[MySeat].Show(MoveAmount);
            data["moveAmount"] = MoveAmount.ToString();
            data["position"] = MySeat.ToString();
            socketIO.Emit("show", new JSONObject(data));
            ISMyTurn = false;
            StopCoroutine(TurnTimer);
            SoundManager.Instance.TimerSoundoff();
            PotAmount += MoveAmount;
            StartCoroutine(BattingAniamtion(MySeat, MoveAmount));
            rootobjects.users[MySeat].chips -= MoveAmount;
            GamePlayersUI[MySeat].AmountText.text = rootobjects.users[MySeat].chips.ConvertToIndian();


            UserAmount -= MoveAmount;
            UserAmountText.text = UserAmount.ConvertToIndian();
            MyTurnPanel.SetActive(false);
            SeenButton.gameObject.SetActive(false);
            OtherTurnPanel.SetActive(false);
            OffAllToggles();
        }
        public void Action_Settings()
        {
            SettingsManager.Instance.Action_Settings_Open(0);
        }
        #endregion

        #region Turns Panel
        /// <summary>
        /// Clears and hides every auto-action toggle and the off-turn panel; called whenever the
        /// local player leaves the betting or the round ends.
        /// </summary>
        void OffAllToggles()
        {
            TglAutoChal.isOn = false;
            TglAutoShow.isOn = false;
            TglAutoPack.isOn = false;
            TglAutoBlind.isOn = false;
            TglAutoChal.gameObject.SetActive(false);
            TglAutoShow.gameObject.SetActive(false);
            TglAutoPack.gameObject.SetActive(false);
            TglAutoBlind.gameObject.SetActive(false);
            OtherTurnPanel.SetActive(false);
        }
        /// <summary>
        /// Shows the off-turn panel with the toggles that fit the local state: auto chaal when
        /// seen, auto blind otherwise, auto show only when show is enabled, auto pack in both
        /// cases. It returns once the round is over, so a delayed Invoke landing after a win leaves
        /// the panel closed.
        /// </summary>
        void OnAllTogglesReset()
        {
            if (!GameIsStarted)
            {
                return;
            }
            OtherTurnPanel.SetActive(true);
            TglAutoShow.gameObject.SetActive(isShowEnabled);
            if (rootobjects.users[MySeat].state == "seen")
            {
                TglAutoChal.gameObject.SetActive(true);
                TglAutoBlind.gameObject.SetActive(false);
            }
            else
            {
                TglAutoBlind.gameObject.SetActive(true);
                TglAutoChal.gameObject.SetActive(false);
            }
            TglAutoPack.gameObject.SetActive(true);
        }


        /// <summary>
        /// Sends the toggle state as lowercase "true" or "false"; each seat's choice is stored
        /// through playerShowCards and read at the round-end reveal.
        /// </summary>
        public void ShowMyCardsChange(bool b)
        {

            SoundManager.Instance.PlayTapSound();
            Dictionary<string, string> data = new Dictionary<string, string>();
            if (UserFrontCard.activeSelf)
            {
                Debug.Log("Call Flip");
            }
            data["show"] = TglShowMycards.isOn.ToString().ToLower();
            socketIO.Emit("showMyCards", new JSONObject(data));
        }
        #endregion

        #region TopUp

        /// <summary>
        /// Closes the side menu and fetches the reloadable chip count before opening the top-up
        /// panel.
        /// </summary>
        public void Action_TopOpen()
        {
            Action_Menu_Close();
            StartCoroutine("GetMyChipsInTable");
        }

        /// <summary>
        /// Posts the token and room to the room-details endpoint; on status 1 myChips becomes the
        /// chips available for reload. The panel then opens with a slider from 0 to that amount, or
        /// with a message and no slider when it is 0 or less.
        /// </summary>
        IEnumerator GetMyChipsInTable()
        {
            OBTATIAHud.Instance.ShowHud();
            WWWForm form = new WWWForm();
            form.AddField("token", GameConstant.AUTH_KEY);
            Debug.Log("LevelScreen.myOpenRoomID " + LevelScreen.myOpenRoomID);
            form.AddField("room", LevelScreen.myOpenRoomID);

            var www = new WWW("http://203.0.113.10:3001/get_room_details", form);
            yield return www;
            Debug.Log(www.text);
            if (www.text != null && www.text != string.Empty)
            {
                Debug.Log("My Table List " + www.text);
                var JSON = Json.Deserialize(www.text) as Dictionary<string, object>;
                int status = int.Parse(JSON["status"].ToString());
                if (status == 1)
                {
                    Dictionary<string, object> dashboard = (Dictionary<string, object>)JSON["roomData"];
                    LevelScreen.MyChipsintable = int.Parse(dashboard["myChips"].ToString());
                    Debug.Log("MyChipsintable:- " + LevelScreen.MyChipsintable);
                }
            }
            OBTATIAHud.Instance.HudHide();
            txtTopinfo.text = string.Empty;
            sliderTopUp.value = 0;
            inpBuyin.text = "0";
            TopUpUI.SetActive(true);
            if (LevelScreen.MyChipsintable > 0)
            {
                sliderTopUp.gameObject.SetActive(true);
                sliderTopUp.minValue = 0;
                sliderTopUp.maxValue = LevelScreen.MyChipsintable;
            }
            else
            {
                sliderTopUp.gameObject.SetActive(false);
                txtTopinfo.text = "you don't have enough chips";
            }
            txtAvailableChips.text = LevelScreen.MyChipsintable.ConvertToIndian();
        }

        public void Action_TopUpClose()
        {
            SoundManager.Instance.PlayBackSound();
            TopUpUI.SetActive(false);
        }

        /// <summary>
        /// int.Parse needs inpBuyin to hold a whole number; a positive amount is sent as
        /// reloadRequest and the result arrives in onreloadRes.
        /// </summary>
        public void Action_TopUp() // Top Up Menu
        {
            SoundManager.Instance.PlayTapSound();
            if (int.Parse(inpBuyin.text) > 0)
            {
                Dictionary<string, string> data = new Dictionary<string, string>();
                data["token"] = GameConstant.AUTH_KEY;
                data["room"] = rootobjects.room;
                data["amount"] = inpBuyin.text;
                socketIO.Emit("reloadRequest", new JSONObject(data));
                OBTATIAHud.Instance.ShowHud("Please Wait, top up chips");
            }
            else
            {
                txtTopinfo.text = "Check top up amount";
            }
        }

        /// <summary>
        /// The parameter is not read; the input field mirrors the slider value.
        /// </summary>
        public void TopUpChange(int s)
        {
            inpBuyin.text = sliderTopUp.value.ToString();
        }
        #endregion


        #region IEnumerators

        /// <summary>
        /// Deals a hand: resets per-hand state and side pots, posts each playing seat's stake,
        /// animates three rounds of cards from the first mover around the table, reveals the hukam
        /// card, then sets up the first turn, seen button, show-my-cards toggle and turn ring.
        /// ISCardDealing blocks seat changes until one second after dealing.
        /// </summary>
        IEnumerator CardGiveAnimation(int FirstcardHolder = 1, int Dealer = 0)
        {

            // Hidden leftovers from the previous hand: pot-limit notice, all-in list and side
            // pots.
            ProLimitUI.transform.localScale = Vector3.zero;
            AllInPlayers.Clear();
            CurrentTurn = FirstcardHolder;

            for (int i = 0; i < SidePots.Count; i++)
            {
                if (SidePots[i].activeSelf)
                {
                    SidePots[i].SetActive(false);
                }
            }
            if (VariationSelectionUI.activeSelf)
            {
                VariationSelectionUI.SetActive(false);
                StopCoroutine("VariatonTimer");
                StopCoroutine("OtherSelectVariationTimer");
            }
            ReloadAmount = 0;
            MeDoubleBat = false;
            // Each hand starts pricing from the snapshot's stakeAmount with no raise pending.
            MoveAmount = rootobjects.stakeAmount;
            StakeAmount = rootobjects.stakeAmount;
            AllBackChange();
            if (MySeat == FirstcardHolder && IamInGame && !IamSeatOut)
            {
                ISMyTurn = true;
            }
            // The pot starts from the server's potCurrent rather than the previous client total.
            PotAmount = rootobjects.potCurrent;

            yield return new WaitForSeconds(0.25f);
            // Set after the first wait, so a playerWon that lands during dealing clears it and the
            // check further down stops setup.
            GameIsStarted = true;
            ISCardDealing = true;
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                if (i == Dealer)
                {
                    GamePlayersUI[i].DealerImage.SetActive(true);
                }
                else
                {
                    GamePlayersUI[i].DealerImage.SetActive(false);
                }
            }
            if (!IamSeatOut)
            {
                // The local balance drops by the stake unless sitting out.
                UserAmount -= rootobjects.stakeAmount;

                UserAmountText.text = UserAmount.ConvertToIndian();
            }

            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                if (GamePlayersUI[i].PlayerStatus && rootobjects.users[i].status == "playing" && !rootobjects.users[i].sitout)
                {
                    StartCoroutine(BattingAniamtion(i, rootobjects.stakeAmount));
                    if (GamePlayersUI[i].PlayerStatus)
                    {
                        GamePlayersUI[i].AmountText.text = rootobjects.users[i].chips.ConvertToIndian();
                        GamePlayersUI[i].CoinImage.SetActive(true);
                    }
                }
            }

            yield return new WaitForSeconds(0.25f);

            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                if (!GamePlayersUI[i].PlayerStatus)
                {
                    GamePlayersUI[i].AmountText.text = string.Empty;
                }
            }

            SoundManager.Instance.CardGiveOn();
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < GamePlayersUI.Count; j++)
                {
                    if (GamePlayersUI[j].PlayerStatus)
                    {
                        GamePlayersUI[j].Cards[i].gameObject.SetActive(true);
                    }
                }
            }

            // Deal order per card round runs from FirstcardHolder to the last seat, then from seat
            // 0 up to FirstcardHolder minus one; with five seats and first holder 3 the order is
            // 3, 4, 0, 1, 2. Each dealt card waits 0.11 seconds, and seats not playing have that
            // card hidden.
            for (int i = 0; i < 3; i++)
            {
                for (int j = FirstcardHolder; j < GamePlayersUI.Count; j++)
                {

                    if (GamePlayersUI[j].PlayerStatus && rootobjects.users[j].status == "playing" && !rootobjects.users[j].sitout)
                    {
                        GamePlayersUI[j].Cards[i].transform.DOMove(GamePlayersUI[j].EndTransform[i].transform.position, 0.1f);
                        GamePlayersUI[j].Cards[i].transform.DORotate(GamePlayersUI[j].EndTransform[i].transform.eulerAngles, 0.1f);
                        GamePlayersUI[j].Cards[i].transform.DOScale(GamePlayersUI[j].EndTransform[i].transform.localScale, 0.1f);
                        yield return new WaitForSeconds(0.11f);
                    }
                    else
                    {
                        GamePlayersUI[j].Cards[i].gameObject.SetActive(false);
                    }
                }
                for (int j = 0; j < FirstcardHolder; j++)
                {
                    if (GamePlayersUI[j].PlayerStatus && rootobjects.users[j].status == "playing" && !rootobjects.users[j].sitout)
                    {
                        GamePlayersUI[j].Cards[i].transform.DOMove(GamePlayersUI[j].EndTransform[i].transform.position, 0.1f);
                        GamePlayersUI[j].Cards[i].transform.DORotate(GamePlayersUI[j].EndTransform[i].transform.eulerAngles, 0.1f);
                        GamePlayersUI[j].Cards[i].transform.DOScale(GamePlayersUI[j].EndTransform[i].transform.localScale, 0.1f);
                        yield return new WaitForSeconds(0.11f);
                    }
                    else
                    {
                        GamePlayersUI[j].Cards[i].gameObject.SetActive(false);
                    }
                }
            }
            SoundManager.Instance.CardGiveOff();

            if (CurrentTableType == TABLETYPE.hukam || CurrentTableType == TABLETYPE.joker)
            {
                // The hukam card starts small with a blank label, moves, rotates and scales into
                // place over 0.25 seconds, and only then gets its value using the same label rule
                // as OnjoinResult.
                HukamCard.GetComponent<RectTransform>().localPosition = new Vector3(0, 185.3f, 0);
                HukamCard.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                HukamCard.SetActive(true);
                HukamCard.GetComponentInChildren<Text>().text = string.Empty;
                HukamCard.transform.DOLocalMove(new Vector3(0, 120, 0), 0.25f);
                HukamCard.transform.DORotate(new Vector3(0, 0, 0), 0.25f);
                HukamCard.transform.DOScale(Vector3.one, 0.25f);
                yield return new WaitForSeconds(0.25f);
                int hukamvalue = rootobjects.hukam[0];
                if (hukamvalue >= 2 && hukamvalue <= 10)
                {
                    HukamCard.GetComponentInChildren<Text>().text = hukamvalue.ToString();
                }
                else if (hukamvalue == 11)
                {
                    HukamCard.GetComponentInChildren<Text>().text = "J";
                }
                else if (hukamvalue == 12)
                {
                    HukamCard.GetComponentInChildren<Text>().text = "Q";
                }
                else if (hukamvalue == 13)
                {
                    HukamCard.GetComponentInChildren<Text>().text = "K";
                }
                else if (hukamvalue == 35)
                {
                    HukamCard.GetComponentInChildren<Text>().text = "A";
                }
            }

            // If a win arrived while dealing, OnplayerWon has already cleared GameIsStarted, so
            // setup stops here and standing is re-enabled.
            if (!GameIsStarted)
            {
                Debug.Log("Quick Won");
                EnableStandup();
                yield break;
            }

            // Every occupied seat starts as blind; waiting and sit-out seats are then overwritten
            // with their own states.
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                if (GamePlayersUI[i].PlayerStatus)
                {
                    GamePlayersUI[i].Blind(0);
                }
                if (rootobjects.users[i].status == "waiting")
                {
                    GamePlayersUI[i].Waiting();
                }
                if (rootobjects.users[i].sitout && rootobjects.users[i].isAvailable)
                {
                    GamePlayersUI[i].SitOut();
                }
            }

            // For First Turn
            if (MySeat == FirstcardHolder && IamInGame && !IamSeatOut)
            {
                if (GameConstant.VIBRATION)
                {
                }
                SoundManager.Instance.YourTurn();
                ISMyTurn = true;
                if (rootobjects.users[MySeat].state == "seen")
                {
                    MoveAmount = StakeAmount * 2;
                    ChalText.text = MoveAmount.ConvertToIndian();
                    ChalButton.gameObject.SetActive(true);
                    BlindButton.gameObject.SetActive(false);
                    BatMinusButton.interactable = false;
                    // On the first turn the raise is enabled whenever maxMove exceeds twice the
                    // stake.
                    if (rootobjects.maxMove > StakeAmount * 2)
                    {
                        BatPlusButton.interactable = true;
                    }
                    else
                    {
                        BatPlusButton.interactable = false;
                    }
                    SideShowButton.interactable = isSideShowAvailableStatus;
                }
                else
                {
                    MoveAmount = StakeAmount;
                    BlindText.text = MoveAmount.ConvertToIndian();
                    BlindButton.gameObject.SetActive(true);
                    BatMinusButton.interactable = false;

                    if (rootobjects.maxMove > StakeAmount * 2)
                    {
                        BatPlusButton.interactable = true;
                    }
                    else
                    {
                        BatPlusButton.interactable = false;
                    }
                }
                if (MoveAmount > UserAmount)
                {
                    OutOfAmountUI.transform.DOScale(Vector3.one, 0.5f);
                    if (isShowEnabled)
                    {
                        BtnAllinShow.gameObject.SetActive(true);
                        BtnAllin.gameObject.SetActive(false);
                        if (!LevelScreen.ISRandomJoin)
                            BtnAllinShow.transform.GetComponentInChildren<Text>().text = "SHOW" + "\n" + MoveAmount.ConvertToIndian();
                    }
                    else
                    {
                        BtnAllinShow.gameObject.SetActive(false);
                        BtnAllin.gameObject.SetActive(true);
                        if (!LevelScreen.ISRandomJoin)
                            BtnAllin.transform.GetComponentInChildren<Text>().text = "ALL IN" + "\n" + MoveAmount.ConvertToIndian();
                    }
                    AllInPanel.SetActive(true);
                    MyTurnPanel.SetActive(false);
                    OtherTurnPanel.SetActive(false);
                }
                else
                {
                    MyTurnPanel.SetActive(true);
                }

                OffAllToggles();
            }
            else if (IamInGame && !rootobjects.users[MySeat].sitout && rootobjects.users[MySeat].status == "playing" && !ISMyTurn)
            {
                OtherTurnPanel.SetActive(true);
                TglAutoChal.isOn = false;
                TglAutoShow.isOn = false;
                TglAutoPack.isOn = false;
                TglAutoBlind.isOn = false;
                TglAutoChal.gameObject.SetActive(false);
                TglAutoShow.gameObject.SetActive(false);
                TglAutoPack.gameObject.SetActive(true);
                TglAutoBlind.gameObject.SetActive(true);
            }

            // Counts hands dealt while sitting out; OnplayerWon stands the player up at 3.
            if (IamSeatOut && rootobjects.users[MySeat].sitout)
            {
                SeatOutCount++;
            }
            if (IamInGame && !IamSeatOut && !rootobjects.users[MySeat].sitout && rootobjects.users[MySeat].status == "playing")
            {
                SeenButton.gameObject.SetActive(true);

                TglShowMycards.gameObject.SetActive(true);
                TglShowMycards.isOn = rootobjects.users[MySeat].showMyCards;
            }
            // The first mover's ring starts only if that seat is still in the hand and no
            // makeYourMove has already moved CurrentTurn on.
            if (rootobjects.users[FirstcardHolder].state != "pack" && CurrentTurn == FirstcardHolder)
            {
                if (TurnTimer != null)
                {
                    StopCoroutine(TurnTimer);
                }
                TurnTimer = StartCoroutine(MyTurnTimer(15, GamePlayersUI[FirstcardHolder].TurnImage));
            }


            if (isShowEnabled)
            {
                ShowButton.gameObject.SetActive(true);
                SideShowButton.gameObject.SetActive(false);
                if (!ISMyTurn)
                {
                    TglAutoShow.gameObject.SetActive(true);
                }
            }
            else
            {
                ShowButton.gameObject.SetActive(false);
                SideShowButton.gameObject.SetActive(true);
            }
            // Seat changes stay blocked for one more second after dealing, and the variation block
            // ends here too.
            yield return new WaitForSeconds(1);
            ISCardDealing = false;
            ISSelectiongVariation = false;
            EnableStandup();
        }
        /// <summary>
        /// Counts the prompt from 10 to 0, one second per step, then declines automatically; it is
        /// started and stopped by name.
        /// </summary>
        IEnumerator SideShowTimeOut()
        {
            SideShowIndicater.text = "10";
            for (int i = 0; i <= 10; i++)
            {
                SideShowIndicater.text = (10 - i).ToString();
                yield return new WaitForSeconds(1);
            }
            Action_SideShow_Cancel();
        }
        /// <summary>
        /// Counts 7 down to 1 at 1.5-second steps and hides the message one second after the last.
        /// </summary>
        IEnumerator GameStartCountDown()
        {
            GameInfotext.gameObject.SetActive(true);
            for (int i = 7; i > 0; i--)
            {
                yield return new WaitForSeconds(1.5f);
                GameInfotext.GetComponentInChildren<Text>().text = "Game will start in " + i.ToString() + " seconds";
                if (i < 3)
                {

                }
            }
            yield return new WaitForSeconds(1);
            GameInfotext.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows a bet chip with the amount and slides it to the pot over 0.5 seconds. At 0.15
        /// seconds the pot label updates: the running pot during a round or when spectating, 0 for
        /// a seated player after the round ended. The chip hides and returns at 0.6 seconds.
        /// </summary>
        IEnumerator BattingAniamtion(int id, int amount)
        {
            SoundManager.Instance.ChipsToTable();
            UIPlayer uiplayer = GamePlayersUI[id];
            uiplayer.BatAmount.GetComponentInChildren<Text>().text = amount.ConvertToIndian();
            uiplayer.BatAmount.SetActive(true);
            uiplayer.BatAmount.transform.DOLocalMove(new Vector3(3, 24, 0), 0.5f);
            yield return new WaitForSeconds(0.15f);
            if (GameIsStarted)
            {
                PotAmountText.text = PotAmount.ConvertToIndian();
            }
            else if (!IamInGame)
            {
                PotAmountText.text = PotAmount.ConvertToIndian();
                Debug.Log("One");
            }
            else
            {
                Debug.Log("Two");
                PotAmountText.text = "0";
            }
            yield return new WaitForSeconds(0.45f);
            uiplayer.BatAmount.SetActive(false);
            uiplayer.ResetBatPos();
        }

        /// <summary>
        /// Credits a winner: an empty seat only has its label cleared. Otherwise the amount is
        /// added to the snapshot chips and, for the local seat, to UserAmount; after 0.3 seconds
        /// the pot label reads 0 and Win2 plays, and after 0.5 more the labels update, blank if the
        /// seat emptied meanwhile.
        /// </summary>
        IEnumerator WinAniamtion(int id, int amount,int aniamtion_amount)
        {
            MyTurnPanel.SetActive(false);
            if (!rootobjects.users[id].isAvailable)
            {
                GamePlayersUI[id].AmountText.text = string.Empty;
                yield break;
            }
            rootobjects.users[id].chips += amount;
            if (id == MySeat)
            {
                UserAmount += amount;
            }
            yield return new WaitForSeconds(0.3f);
            SoundManager.Instance.ChipsToTable();
            PotAmountText.text = "0";
            GamePlayersUI[id].Win2(aniamtion_amount);
            yield return new WaitForSeconds(0.5f);
            if (!rootobjects.users[id].isAvailable || !GamePlayersUI[id].PlayerStatus)
            {

                GamePlayersUI[id].AmountText.text = string.Empty;
            }
            else
            {
                GamePlayersUI[id].AmountText.text = rootobjects.users[id].chips.ConvertToIndian();
            }
            if (id == MySeat)
            {
                UserAmountText.text = UserAmount.ConvertToIndian();
            }
        }
        /// <summary>
        /// Waits 0.85 seconds, shows the dealer's cut rising from the pot over one second, then
        /// hides it and puts it back at the pot position.
        /// </summary>
        IEnumerator DealerCutAnimation(int amount)
        {
            yield return new WaitForSeconds(0.85f);
            Debug.Log("DealerCut " + amount);
            DealerCut.GetComponentInChildren<Text>().text = amount.ConvertToIndian();
            DealerCut.SetActive(true);
            DealerCut.transform.DOLocalMove(new Vector3(3, 200, 0), 1f);
            yield return new WaitForSeconds(1.1f);
            DealerCut.SetActive(false);
            DealerCut.transform.localPosition = new Vector3(3, 24, 0);
        }

        /// <summary>
        /// Shows the dealer's all-in bet falling from the top into the pot over 0.75 seconds, then
        /// hides it.
        /// </summary>
        IEnumerator DealerToPotAnimation(int amount)
        {
            Debug.Log("DealerPart " + amount);
            DealerCut.GetComponentInChildren<Text>().text = amount.ConvertToIndian();
            DealerCut.transform.localPosition = new Vector3(3, 200, 0);
            DealerCut.transform.DOLocalMove(new Vector3(3, 24, 0), 0.75f);
            DealerCut.SetActive(true);
            yield return new WaitForSeconds(0.76f);
            DealerCut.SetActive(false);
        }
        /// <summary>
        /// Fill ratio is PotAmount over the pot limit; 1,500 of a 6,000 limit fills a quarter of
        /// the bar.
        /// </summary>
        public void SetPotImage()
        {
            PotAmountImage.fillAmount = (PotAmount / rootobjects.potValue);
        }

        /// <summary>
        /// Animates a wallet chip to the pot over one second and puts the chip back where it
        /// started.
        /// </summary>
        IEnumerator ChipsWalletAniamtion(int chips)
        {
            Vector3 Pos = BatChipsWallet.transform.localPosition;
            BatChipsWallet.SetActive(true);
            BatChipsWallet.GetComponentInChildren<Text>().text = chips.ConvertToIndian();
            BatChipsWallet.transform.DOLocalMove(new Vector3(3, 24, 0), 1f);
            yield return new WaitForSeconds(1);
            BatChipsWallet.SetActive(false);
            BatChipsWallet.transform.localPosition = Pos;
        }

        /// <summary>
        /// The wallet value rises immediately but the label only after the 1.8-second animation
        /// from pot to wallet, so both agree when it ends.
        /// </summary>
        IEnumerator ChipWalletBackAnimation(int chips)
        {
            rootobjects.users[MySeat].chipWallet += chips;

            yield return new WaitForSeconds(0.8f);
            Vector3 Pos = BatChipsWallet.transform.localPosition;
            BatChipsWallet.transform.localPosition = new Vector3(3, 24, 0);
            BatChipsWallet.SetActive(true);
            BatChipsWallet.GetComponentInChildren<Text>().text = chips.ConvertToIndian();
            BatChipsWallet.transform.DOLocalMove(Pos, 1f);
            yield return new WaitForSeconds(1);
            ChipWallet.GetComponentInChildren<Text>().text = rootobjects.users[MySeat].chipWallet.ConvertToIndian();
            BatChipsWallet.SetActive(false);
            BatChipsWallet.transform.localPosition = Pos;
        }


        /// <summary>
        /// Fills the turn ring over rootobjects.actiontime seconds, whatever value is passed in,
        /// using elapsed over total per frame. If the local player is still to act when it fills,
        /// it packs by timeout and counts the timeout; a third consecutive timeout shows the
        /// removal notice and leaves after 1.5 seconds.
        /// </summary>
        IEnumerator MyTurnTimer(float seconds, Image img, bool FirstOne = false)
        {
            if (FirstOne)
            {
                yield return new WaitForSeconds(1.5f);
            }
            seconds = rootobjects.actiontime;
            float elapsedTime = 0;
            while (elapsedTime <= seconds)
            {

                img.fillAmount = elapsedTime / seconds;
                elapsedTime += Time.deltaTime;
                // The ring turns TimerEndColor in the last five seconds. Example with actiontime
                // 15: at 9 seconds elapsed 6 remain and it stays normal; at 10.5 seconds 4.5
                // remain and it turns.
                if ((seconds - elapsedTime) <= 5)
                {
                    img.color = TimerEndColor;
                }
                else
                {
                    img.color = TimerNormalColor;
                }
                // The timer sound plays only on the local turn, in the last ten seconds, while in
                // game and while the extra audio source is idle.
                if (ISMyTurn && ((seconds - elapsedTime) <= 10) && SoundManager.Instance.ADSExtra.isPlaying == false && IamInGame)
                {
                    SoundManager.Instance.TimerSoundOn();
                }
                yield return null;
            }
            // The ring's Animator runs once time is up, for every seat's ring.
            img.GetComponent<Animator>().enabled = true;
            if (ISMyTurn)
            {
                SoundManager.Instance.TimerSoundoff();
                Debug.Log("Auto Pack");
                TimeOutPack();
                TimeOutQuit++;
                if (TimeOutQuit == 3)
                {
                    ServerLeftUI.SetActive(true);
                    txtServerLeftMsg.text = "You have been removed from the table for not making any moves for 3 hands".TranslateifAvailable();
                    Invoke("Action_Back", 1.5f);
                    TimeOutQuit = 0;
                }
            }
            if (TurnTimer != null)
            {
                StopCoroutine(TurnTimer);
            }
        }

        /// <summary>
        /// Stops and forgets every coroutine stored in TurnAniamtionList.
        /// </summary>
        public void StopTurnAllCourtine()
        {
            for (int i = 0; i < TurnAniamtionList.Count; i++)
            {
                StopCoroutine(TurnAniamtionList[i]);

            }
            TurnAniamtionList.Clear();
        }


        /// <summary>
        /// Same clean-up as UIReset but leaves the hukam card alone and waits 0.3 seconds; used
        /// when standing up mid-hand.
        /// </summary>
        IEnumerator UIStandupReset()
        {
            GameInfotext.SetActive(false);
            yield return new WaitForSeconds(0.3f);
            OutOfAmountUI.transform.localScale = Vector3.zero;
            SeenButton.gameObject.SetActive(false);
            AllInPanel.SetActive(false);
            GamePlayersUI5[0].CardResetPos();
            ProLimitUI.transform.localScale = Vector3.zero;
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].CardResetPos();
                for (int j = 0; j < 3; j++)
                {
                    GamePlayersUI[i].VisibalCards[j].gameObject.SetActive(false);
                }
                GamePlayersUI[i].PlayerGameStatus.text = string.Empty;
                GamePlayersUI[i].txtWinAmount.text = string.Empty;
                if (rootobjects.users[i].sitout && rootobjects.users[i].isAvailable)
                {
                    GamePlayersUI[i].SitOut();
                }
                else
                {
                    GamePlayersUI[i].Ideal();
                }
                GamePlayersUI[i].BatAmount.SetActive(false);
                GamePlayersUI[i].ResetBatPos();
            }
            if (MySeat != -1)
            {
                for (int j = 0; j < 3; j++)
                {
                    GamePlayersUI[MySeat].VisibalCards[j].color = UnPackColor;
                }
            }
            yield return null;
        }
        /// <summary>
        /// After half a second clears every seat's cards, status text, win text and bet chip,
        /// returns the hukam card to its small hidden start pose and restores the local card tint;
        /// sat-out seats keep their SitOut state.
        /// </summary>
        IEnumerator UIReset()
        {
            GameInfotext.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            OutOfAmountUI.transform.localScale = Vector3.zero;
            SeenButton.gameObject.SetActive(false);
            HukamCard.GetComponentInChildren<Text>().text = string.Empty;
            HukamCard.SetActive(false);
            HukamCard.GetComponent<RectTransform>().localPosition = new Vector3(0, 185.3f, 0);
            HukamCard.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            AllInPanel.SetActive(false);
            GamePlayersUI5[0].CardResetPos();
            ProLimitUI.transform.localScale = Vector3.zero;
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].CardResetPos();
                for (int j = 0; j < 3; j++)
                {
                    GamePlayersUI[i].VisibalCards[j].gameObject.SetActive(false);
                }
                GamePlayersUI[i].PlayerGameStatus.text = string.Empty;
                GamePlayersUI[i].txtWinAmount.text = string.Empty;
                if (rootobjects.users[i].sitout && rootobjects.users[i].isAvailable)
                {
                    GamePlayersUI[i].SitOut();
                }
                else
                {
                    GamePlayersUI[i].Ideal();
                }
                GamePlayersUI[i].BatAmount.SetActive(false);
                GamePlayersUI[i].ResetBatPos();
            }
            if (MySeat != -1)
            {
                for (int j = 0; j < 3; j++)
                {
                    GamePlayersUI[MySeat].VisibalCards[j].color = UnPackColor;
                }
            }
            yield return null;
        }

        /// <summary>
        /// Returns the text between the first and second separator, which strips the surrounding
        /// quotes from a serialized JSON string: "\"abc\"" splits into "", "abc", "" and yields
        /// abc. The input must contain at least one separator, or there is no second token and the
        /// index fails.
        /// </summary>
        string JsonToString(string target, string separator = "\"")
        {
            string[] tokens = Regex.Split(target, separator);
            return tokens[1];
        }
        /// <summary>
        /// Shows the default avatar, downloads the picture, and applies it round-cropped only if
        /// seat id is still occupied; an emptied seat gets the invite image and a failed download
        /// leaves the default.
        /// </summary>
        IEnumerator LoadImageToSprite(RawImage img, string url, int id = 0)
        {
            GamePlayersUI[id].UserImage.texture = UserSprite[0];
            WWW www = new WWW(url);
            yield return www;
            try
            {
                if (www.error == null)
                {
                    if (GamePlayersUI[id].PlayerStatus)
                    {
                        GamePlayersUI[id].UserImage.texture = www.texture.RoundCrop();
                    }
                    else
                    {
                        GamePlayersUI[id].UserImage.texture = InviteSprite.texture;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Leaves the room without changing scene: emits leftRoom, clears seats and panels, and
        /// starts UIReset by name.
        /// </summary>
        void ResetOnBack()
        {
            GameIsStarted = false;
            ISJoined = false;
            SoundManager.Instance.TimerSoundoff();
            StopCoroutine("SeatTimeCounter");


            MessageUI.SetActive(false);

            Action_Menu_Close();
            socketIO.Emit("leftRoom");
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].CardResetPos();
                GamePlayersUI[i].Left();
            }
            StartCoroutine("UIReset");
            GamePlayersUI[MySeat].Waiting();
            SeenButton.gameObject.SetActive(false);
            BlindButton.gameObject.SetActive(false);
            ChalButton.gameObject.SetActive(false);
            UserFrontCard.SetActive(false);
            MyTurnPanel.SetActive(false);
        }

        /// <summary>
        /// Leaves the table: shows the hud, stops the timer, sounds and seat countdown, emits
        /// leftRoom, clears seats and move buttons, then loads scene index 2.
        /// </summary>
        public void Action_Back()
        {
            OBTATIAHud.Instance.ShowHud();
            GameIsStarted = false;
            ISJoined = false;
            if (TurnTimer != null)
            {
                StopCoroutine(TurnTimer);
            }
            SoundManager.Instance.TimerSoundoff();
            SoundManager.Instance.CardGiveOff();
            StopCoroutine("SeatTimeCounter");


            socketIO.Emit("leftRoom");
            for (int i = 0; i < GamePlayersUI.Count; i++)
            {
                GamePlayersUI[i].CardResetPos();
                GamePlayersUI[i].Left();
            }
            SeenButton.gameObject.SetActive(false);
            BlindButton.gameObject.SetActive(false);
            ChalButton.gameObject.SetActive(false);
            UserFrontCard.SetActive(false);
            MyTurnPanel.SetActive(false);
            SceneManager.LoadScene(2);
        }

        /// <summary>
        /// Closes the join-failure panel and returns to scene index 2.
        /// </summary>
        public void Action_Join_Falied_Close()
        {
            SoundManager.Instance.PlayTapSound();
            OBTATIAHud.Instance.ShowHud();
            JoinFaliedUI.SetActive(false);
            SceneManager.LoadScene(2);
        }

        /// <summary>
        /// When the component is disabled while connected, tells the server the player left and
        /// disconnects, then drops the static Instance.
        /// </summary>
        public void OnDisable()
        {
            if (socketIO.IsConnected)
            {
                socketIO.Emit("leftRoom");
                socketIO.Emit("disconnect");
            }
            TeenPatiNode.Instance = null;
        }

        #endregion

        #region Button Function
        /// <summary>
        /// subType classic or normal reads as Normal; every other subType reads as Variation. The
        /// limits come from the current snapshot.
        /// </summary>
        public void Action_Info_Open()
        {
            SoundManager.Instance.PlayTapSound();

            SideMenubar.gameObject.SetActive(false);

            if (rootobjects.subType == "classic" || rootobjects.subType == "normal")
            {
                txtGameType.text = "Normal".TranslateifAvailable();
            }
            else
            {
                txtGameType.text = "Variation".TranslateifAvailable();
            }


            txtBootamount.text = (rootobjects.bootAmount).ConvertToIndian();
            txtmaxblindlimit.text = (rootobjects.maxBlind).ConvertToIndian();
            txtMaxChalLimit.text = (rootobjects.maxMove).ConvertToIndian();
            txtMaxPotAmount.text = (rootobjects.potValue).ConvertToIndian();
            TableInfo.SetActive(true);
        }
        public void Action_Info_Close()
        {
            SoundManager.Instance.PlayTapSound();
            TableInfo.SetActive(false);
        }

        public void Action_Open_Myinfo()
        {
            Debug.Log("open my info" + MySeat);
            Action_PlayerInfoOpen(MySeat);
        }

        /// <summary>
        /// Opens the info panel for a seat and records it as the emoji target; only a player in
        /// game and not sitting out can open it. The local seat also shows remaining emoji, dealer,
        /// deck and tip allowances and the key expiry.
        /// </summary>
        public void Action_PlayerInfoOpen(int playerid)
        {
            if (!IamInGame||IamSeatOut)
            {
                return;
            }
            if (LevelScreen.ISRandomJoin)
            {
                // The cost note differs: public play charges boot chips per emoji, group play
                // shows a note only when no free emojis are left.
                txtGiftbuyinfo.text = "Each emoji cost 1X boot chips".TranslateifAvailable();
            }
            else
            {
                if (GameConstant.EMOJIS > 0)
                {
                    txtGiftbuyinfo.text = string.Empty;
                }
                else
                {
                    txtGiftbuyinfo.text = "Each emoji costs 1 diamond, or else purchase key".TranslateifAvailable();
                }
            }

            CurrentInfoID = playerid;
            if (playerid == MySeat)
            {
                txtEmojiLeft.text = GameConstant.EMOJIS.ToString();
                txtDealerChangeLeft.text = GameConstant.DEALER.ToString() + " times".TranslateifAvailable();
                if (GameConstant.KEY != null && GameConstant.KEY != string.Empty)
                {
                    // GameConstant.KEY is parsed as a millisecond timestamp;
                    // UnixTimestampToDateTime converts it for the dd/MM/yyyy label.
                    txtKeyExpireDate.text = UnixTimestampToDateTime(long.Parse(GameConstant.KEY)).ToString("dd/MM/yyyy");
                }
                else
                {
                    txtKeyExpireDate.text = "N/A";
                }

                txtDeckChangeLeft.text = GameConstant.DECK.ToString() + " times".TranslateifAvailable();
                txttipDealer.text = GameConstant.TIPDEALER.ToString() + " times".TranslateifAvailable();
                OwnProfileUI.SetActive(true);
            }
            else
            {
                OwnProfileUI.SetActive(false);
            }
            if (rootobjects.users[playerid].isAvailable)
            {
                SoundManager.Instance.PlayTapSound();
                // A non-negative total shows with a plus sign in green, a negative one in red as
                // given.
                if (rootobjects.users[playerid].totalBusiness >= 0)
                {
                    txttotalwon.text = "+" + rootobjects.users[playerid].totalBusiness.ConvertToIndian();
                    txttotalwon.color = Color.green;
                }
                else
                {
                    txttotalwon.text = rootobjects.users[playerid].totalBusiness.ConvertToIndian();
                    txttotalwon.color = Color.red;
                }
                txtWinLoss.text = rootobjects.users[playerid].gamesWon.ToString() +"/"+ rootobjects.users[playerid].gamesCompleted.ToString();
                txtPlayername.text = rootobjects.users[playerid].name;
                txtPlayerID.text = "ID".TranslateifAvailable() + ": " + rootobjects.users[playerid].numeric_id;
                txtgameplayeed.text = rootobjects.users[playerid].gamesWon + " / " + rootobjects.users[playerid].gamesCompleted;
                imgProfileimage.texture = UserSprite[playerid];
                Debug.Log("User Blind " + rootobjects.users[playerid].blind_move + " Seen_Move " + rootobjects.users[playerid].seen_move);
                if (rootobjects.users[playerid].blind_move == 0)
                {
                    txtBlindPer.text = "0%";
                }
                else
                {
                    // Blind share of moves: blind over blind plus seen, times 100, to two
                    // decimals. Example: 3 blind and 1 seen read 75.00%.
                    float blindPercent = (float)rootobjects.users[playerid].blind_move / ((float)rootobjects.users[playerid].blind_move + (float)rootobjects.users[playerid].seen_move) * 100;
                    txtBlindPer.text = blindPercent.ToString("n2") + "%";
                }


                if (rootobjects.users[playerid].profile_pic == string.Empty)
                {

                    int id = rootobjects.users[playerid].profile_icon;
                    if (id == -1)
                    {
                        imgProfileimage.texture = UserSprite[0];
                    }
                    else
                    {
                        imgProfileimage.texture = UserSprite[id];
                    }
                }
                else
                {
                    // A downloaded picture is reused from the seat view rather than fetched again.
                    imgProfileimage.texture = GamePlayersUI[playerid].UserImage.texture;
                }
                PlayerInfo.SetActive(true);
            }
        }

        public void Action_PlayerInfoClose()
        {
            SoundManager.Instance.PlayTapSound();
            PlayerInfo.SetActive(false);
        }

        public void Action_Menu_Open()
        {
            SoundManager.Instance.PlayTapSound();
            SideMenubar.gameObject.SetActive(true);
        }
        public void Action_Menu_Close()
        {
            SoundManager.Instance.PlayBackSound();
            SideMenubar.gameObject.SetActive(false);
        }



        /// <summary>
        /// Leaves the seat but keeps watching. It is ignored during variation choice or dealing,
        /// and for a player neither in game nor sitting out. It saves balance plus wallet as the
        /// next buy-in, emits leftRoom with stand true, empties the seat in the snapshot, hides
        /// player controls and lays the table out for spectating after 1.5 seconds.
        /// </summary>
        public void Action_StandUp() // StandUp
        {
            if (ISSelectiongVariation)
            {
                return;
            }
            if (ISCardDealing)
            {
                return;
            }
            SoundManager.Instance.PlayTapSound();
            SoundManager.Instance.CardGiveOff();
            if (!IamSeatOut)
            {
                if (ISCardDealing || !IamInGame)
                {
                    return;
                }
            }
            SideMenubar.gameObject.SetActive(false);
            if (socketIO.IsConnected)
            {
                StandUpValue = UserAmount + rootobjects.users[MySeat].chipWallet;
                Debug.Log("Stand");
                Dictionary<string, string> data = new Dictionary<string, string>();
                data["stand"] = true.ToString().ToLower();
                socketIO.Emit("leftRoom", new JSONObject(data));
                EmptyUser(MySeat);
                IamInGame = false;

                StartCoroutine("StandupProcess");
                MessageButton.interactable = false;
                OffAllToggles();
                SeenButton.gameObject.SetActive(false);
                MyTurnPanel.SetActive(false);
                UserFrontCard.SetActive(false);
                TglShowMycards.gameObject.SetActive(false);
                UserAmountText.transform.parent.gameObject.SetActive(false);
                SeatInUI.SetActive(false);
                BtnHandHistory.SetActive(false);
                SoundManager.Instance.CardGiveOff();
                TipButton.gameObject.SetActive(false);
                DeckButton.gameObject.SetActive(false);
                ISMyTurn = false;
                SoundManager.Instance.TimerSoundoff();
            }
            else
            {
                Debug.Log("Not Stand");
            }
        }

        /// <summary>
        /// Resets a seat in the snapshot to empty; zeroed cards are what OnplayerWon reads as "not
        /// dealt in", and cleared counters empty the info panel.
        /// </summary>
        public void EmptyUser(int Position)
        {

            rootobjects.users[Position].state = string.Empty;
            rootobjects.users[Position].data_id = string.Empty;
            rootobjects.users[Position].name = string.Empty;
            rootobjects.users[Position].profile_icon = -1;
            rootobjects.users[Position].profile_pic = string.Empty;
            rootobjects.users[Position].chips = 0;
            rootobjects.users[Position].sideShow = false;
            rootobjects.users[Position].status = "waiting";
            rootobjects.users[Position].invested = 0;
            rootobjects.users[Position].privacy = false;
            rootobjects.users[Position].won = 0;
            rootobjects.users[Position].host = false;
            rootobjects.users[Position].isAvailable = false;
            rootobjects.users[Position].cards[0] = 0;
            rootobjects.users[Position].cards[1] = 0;
            rootobjects.users[Position].cards[2] = 0;
            rootobjects.users[Position].privacy = true;
            rootobjects.users[Position].showMyCards = false;
            rootobjects.users[Position].totalBusiness = 0;
            rootobjects.users[Position].gamesCompleted = 0;
            rootobjects.users[Position].gamesWon = 0;
        }

        /// <summary>
        /// Stops the turn ring, clears the hand without touching the hukam card, then after 1.5
        /// seconds lays the table out for spectating without restarting the seat countdown.
        /// </summary>
        IEnumerator StandupProcess()
        {
            if (TurnTimer != null)
            {
                StopCoroutine(TurnTimer);
            }
            StartCoroutine("UIStandupReset");
            yield return new WaitForSeconds(1.5f);
            SetPlayerOnStart(1);
        }


        /// <summary>
        /// Sits out without leaving: emits leftRoom with sitout true, marks the seat sitout
        /// locally, cancels any pending turn, shows the sit-in UI and restarts SeatOutCount at 0.
        /// </summary>
        public void Action_SeatOut()
        {
            SoundManager.Instance.Pack();
            if (ISCardDealing)
            {
                return;
            }
            if (ISSelectiongVariation)
            {
                return;
            }
            if (!IamInGame)
            {
                return;
            }
            SideMenubar.gameObject.SetActive(false);
            if (ISMyTurn)
            {
                StopCoroutine(TurnTimer);
                UserFrontCard.SetActive(false);
                ISMyTurn = false;
                SoundManager.Instance.TimerSoundoff();
                if (TurnTimer != null)
                {
                    StopCoroutine(TurnTimer);
                }
            }
            ISMyTurn = false;
            SoundManager.Instance.TimerSoundoff();
            rootobjects.users[MySeat].sitout = true;
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["sitout"] = true.ToString().ToLower();
            socketIO.Emit("leftRoom", new JSONObject(data));
            GamePlayersUI[MySeat].SitOut();
            IamInGame = false;


            MessageButton.interactable = false;
            OffAllToggles();
            GamePlayersUI[MySeat].CardResetPos();
            SeenButton.gameObject.SetActive(false);
            MyTurnPanel.SetActive(false);
            UserFrontCard.SetActive(false);
            TglShowMycards.gameObject.SetActive(false);
            SeatInUI.SetActive(true);
            IamSeatOut = true;
            SeatOutCount = 0;
            TipButton.gameObject.SetActive(false);
            DeckButton.gameObject.SetActive(false);
            SoundManager.Instance.CardGiveOff();
        }

        /// <summary>
        /// Emits sitin and restores in-game status; the seat shows waiting until the next hand is
        /// dealt.
        /// </summary>
        public void Action_SeatIn()
        {
            if (ISCardDealing)
            {
                return;
            }
            SoundManager.Instance.PlayTapSound();
            Debug.Log("sitin");
            socketIO.Emit("sitin");
            SeatInUI.SetActive(false);
            IamInGame = true;
            IamSeatOut = false;
            MessageButton.interactable = true;
            TipButton.gameObject.SetActive(true);
            DeckButton.gameObject.SetActive(true);
            GamePlayersUI[MySeat].Waiting();
        }
        public void Action_Settings_Open()
        {
            SoundManager.Instance.PlayTapSound();
            SettingsManager.Instance.Action_Settings_Open(1);
            SideMenubar.gameObject.SetActive(false);
        }
        public void Action_Counter()
        {
            SoundManager.Instance.PlayTapSound();
            SideMenubar.gameObject.SetActive(false);
        }
        /// <summary>
        /// Switching tables loads scene index 0.
        /// </summary>
        public void Action_SwitchTable()
        {
            SoundManager.Instance.PlayTapSound();
            SceneManager.LoadScene(0);
        }
        public void Action_Help()
        {
            SoundManager.Instance.PlayTapSound();

        }

        #endregion

        #region Messages

        public void Action_MesssageBoxOpen()
        {
            MessageUI.SetActive(true);
            SoundManager.Instance.PlayTapSound();
        }

        public void Action_MesssageBoxClose()
        {
            MessageUI.SetActive(false);
            SoundManager.Instance.PlayTapSound();
        }

        /// <summary>
        /// Downloads the preset chat messages and builds one button per message; each button sends
        /// its text through Action_SendMessage.
        /// </summary>
        IEnumerator GetPredefineMessages()
        {
            WWWForm form = new WWWForm();

            var www = new WWW("http://203.0.113.10:3001/get_messages");
            yield return www;
            Debug.Log(www.text);
            if (www.text != null && www.text != string.Empty)
            {
                MessageData data = JsonUtility.FromJson<MessageData>(www.text);
                if (data.status == 1)
                {
                    for (int i = 0; i < data.message_data.Count; i++)
                    {
                        GameObject messageButton = Instantiate(Messagebox);
                        messageButton.transform.SetParent(MessageboxParent);
                        messageButton.transform.SetAsLastSibling();
                        messageButton.transform.localScale = Vector3.one;
                        messageButton.SetActive(true);
                        messageButton.transform.GetComponentInChildren<Text>().text = data.message_data[i];
                        // The text is copied into a loop-local so each button's listener keeps its
                        // own message.
                        string message = data.message_data[i];
                        messageButton.GetComponent<Button>().onClick.AddListener(() => Action_SendMessage(message));
                    }
                }
            }
        }
        /// <summary>
        /// Public play charges bootAmount when affordable; group play spends a free emoji first,
        /// then one diamond, and otherwise shows a purchase toast.
        /// </summary>
        public void Action_Animated_Emoji(int index)
        {
            SoundManager.Instance.PlayTapSound();
            PlayerInfo.SetActive(false);
            if (LevelScreen.ISRandomJoin)
            {
                if (UserAmount >= rootobjects.bootAmount)
                {
                    SendEmojiMethod(index);
                    UserAmount -= rootobjects.bootAmount;
                    UserAmountText.text = UserAmount.ConvertToIndian();
                }
            }
            else
            {
                if (GameConstant.EMOJIS > 0)
                {
                    SendEmojiMethod(index);
                    GameConstant.EMOJIS--;
                }
                else if (GameConstant.DIAMOND > 0)
                {
                    SendEmojiMethod(index);
                    GameConstant.DIAMOND--;
                }
                else
                {
                    AndroidToast.ShowToastNotification("To use this feature kindly purchase key");
                    Debug.Log("To use this feature kindly purchase key");
                }

            }
        }

        /// <summary>
        /// Plays the emoji locally from the local seat to CurrentInfoID and sends it with the local
        /// data_id.
        /// </summary>
        private void SendEmojiMethod(int index)
        {
            EmojiManagment.Instance.DoEmojiAnimate(MySeat, CurrentInfoID, index);
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["token"] = GameConstant.AUTH_KEY;
            data["to"] = (CurrentInfoID).ToString();
            data["myId"] = rootobjects.users[MySeat].data_id;
            data["emojiId"] = (index).ToString();
            socketIO.Emit("send_emoji", new JSONObject(data));
        }

        /// <summary>
        /// Sends a preset text and shows it over the local seat straight away.
        /// </summary>
        public void Action_SendMessage(string s)
        {
            SoundManager.Instance.PlayTapSound();
            Debug.Log(s);
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["token"] = GameConstant.AUTH_KEY;
            data["message"] = s;
            data["message_type"] = "text";
            socketIO.Emit("sendMessage", new JSONObject(data));

            MessageUI.SetActive(false);
            SoundManager.Instance.PlayTapSound();
            StartCoroutine(ShowMessageFor(MySeat, s));
        }

        /// <summary>
        /// An empty field is ignored; otherwise the text is sent and shown over the local seat,
        /// then the field is cleared.
        /// </summary>
        public void Action_Custme_Message(string s)
        {
            if ((InpCustMsg.text != string.Empty) && (InpCustMsg.text != null))
            {
                Dictionary<string, string> data = new Dictionary<string, string>();
                data["token"] = GameConstant.AUTH_KEY;
                data["message"] = InpCustMsg.text;
                data["message_type"] = "text";
                socketIO.Emit("sendMessage", new JSONObject(data));
                StartCoroutine(ShowMessageFor(MySeat, InpCustMsg.text));
                InpCustMsg.text = string.Empty;
                MessageUI.SetActive(false);
                SoundManager.Instance.PlayTapSound();
            }
        }


        /// <summary>
        /// Shows a speech bubble over a seat for seven seconds.
        /// </summary>
        IEnumerator ShowMessageFor(int id, string msg)
        {
            GamePlayersUI[id].MesaggeBox.GetComponentInChildren<Text>().text = msg;
            GamePlayersUI[id].MesaggeBox.SetActive(true);
            yield return new WaitForSeconds(7);
            GamePlayersUI[id].MesaggeBox.SetActive(false);
        }
        /// <summary>
        /// "you" uses the own-message row; any other sender gets the other row with the sender's
        /// name.
        /// </summary>
        public void AddChat(string sender, string msg)
        {
            if (sender == "you")
            {
                GameObject chatRow = Instantiate(ChatMyPrefab);
                chatRow.transform.SetParent(MessageHisParent.transform);
                chatRow.transform.localScale = Vector3.one;
                chatRow.SetActive(true);
                chatRow.GetComponentInChildren<Text>().text = msg;
            }
            else
            {
                GameObject chatRow = Instantiate(ChatOtherPrefab);
                chatRow.transform.SetParent(MessageHisParent.transform);
                chatRow.transform.localScale = Vector3.one;
                chatRow.SetActive(true);
                ChatComponent chat = chatRow.GetComponent<ChatComponent>();
                chat.txtname.text = sender;
                chat.txtmsg.text = msg;
            }
        }

        #region Voice 
        /// <summary>
        /// Opens the recorder in its idle state: grey icon, no send or delete buttons.
        /// </summary>
        public void Action_Open_VoiceMsg()
        {
            VoiceMesssageUI.SetActive(true);
            BtnStartRecording.sprite = SpSoundGray;
            btnSendRecording.gameObject.SetActive(false);
            btnDeleteRecording.gameObject.SetActive(false);
            txtSeconds.text = "Click to record".TranslateifAvailable();
        }

        /// <summary>
        /// Records from the default microphone into a looping 8-second clip at 44,100 Hz;
        /// SoundRecordingProcess ends it after 7 seconds if StopRecord has not.
        /// </summary>
        public void StartRecord()
        {

            RecAudio = null;
            RecAudio = Microphone.Start(null, true, 8, 44100);
            BtnStartRecording.sprite = SPSoundRed;
            txtSeconds.text = "00:00";
            StartCoroutine("SoundRecordingProcess");
        }

        /// <summary>
        /// Ends recording early and offers send and delete.
        /// </summary>
        public void StopRecord()
        {
            StopCoroutine("SoundRecordingProcess");
            Microphone.End(null);
            BtnStartRecording.sprite = SpSoundGreen;
            btnSendRecording.gameObject.SetActive(true);
            btnDeleteRecording.gameObject.SetActive(true);
        }

        /// <summary>
        /// Stops recording and uploads only a clip with non-zero length, then closes the voice and
        /// message panels.
        /// </summary>
        public void Action_Send_Record()
        {
            txtSeconds.text = "Click to record".TranslateifAvailable();
            StopCoroutine("SoundRecordingProcess");
            Microphone.End(null);
            if (RecAudio.length > 0)
            {
                StartCoroutine(SendRecord());
            }
            BtnStartRecording.sprite = SpSoundGray;
            btnSendRecording.gameObject.SetActive(false);
            btnDeleteRecording.gameObject.SetActive(false);
            VoiceMesssageUI.SetActive(false);

            MessageUI.SetActive(false);

        }

        /// <summary>
        /// Discards the clip and closes both panels.
        /// </summary>
        public void Action_Delete_Record()
        {
            RecAudio = null;
            txtSeconds.text = "Click to record".TranslateifAvailable();
            BtnStartRecording.sprite = SpSoundGray;
            btnSendRecording.gameObject.SetActive(false);
            btnDeleteRecording.gameObject.SetActive(false);
            VoiceMesssageUI.SetActive(false);
            MessageUI.SetActive(false);
        }

        /// <summary>
        /// Shows elapsed seconds 00:00 to 00:06 at one-second steps, then ends the microphone and
        /// offers send and delete.
        /// </summary>
        IEnumerator SoundRecordingProcess()
        {
            for (int i = 0; i < 7; i++)
            {
                if (i == 10)
                {
                    txtSeconds.text = "00:" + (i);
                }
                else
                {
                    txtSeconds.text = "00:0" + (i);
                }
                yield return new WaitForSeconds(1);
            }
            Microphone.End(null);
            BtnStartRecording.sprite = SpSoundGreen;
            btnSendRecording.gameObject.SetActive(true);
            btnDeleteRecording.gameObject.SetActive(true);
        }

        /// <summary>
        /// Plays the recording on the local seat, encodes it as WAV through WavUtility and uploads
        /// it; a non-empty response body is sent as a voice message. A received voice message
        /// carries a URL that PlayVoiceMessage downloads. The icon stays for half the clip length.
        /// </summary>
        IEnumerator SendRecord()
        {
            GamePlayersUI[MySeat].VoiceMessageIcon.SetActive(true);
            GamePlayersUI[MySeat].ASVoice.clip = RecAudio;
            GamePlayersUI[MySeat].ASVoice.Play();
            yield return new WaitForSeconds(RecAudio.length / 2);
            GamePlayersUI[MySeat].VoiceMessageIcon.SetActive(false);
            string savepath;
            byte[] asdata = WavUtility.FromAudioClip(RecAudio, out savepath, true, "recordings");
            WWWForm form = new WWWForm();
            form.AddBinaryData("audio", asdata, "auido.wav", "audio/wav");

            var www = new WWW("http://203.0.113.10:3001/test", form);
            yield return www;
            Debug.Log(www.text);
            if (www.text != null && www.text != string.Empty)
            {
                Dictionary<string, string> data = new Dictionary<string, string>();
                data["token"] = GameConstant.AUTH_KEY;
                data["message"] = www.text;
                data["message_type"] = "voice";
                BtnStopRecording.gameObject.SetActive(false);
                socketIO.Emit("sendMessage", new JSONObject(data));
            }
        }

        /// <summary>
        /// Downloads a voice message and plays it on the sender's seat, skipping it when the local
        /// player is out of the game and the sender's seat is empty; a clip already playing there
        /// is not restarted. The icon stays for half the clip length.
        /// </summary>
        IEnumerator PlayVoiceMessage(string url, int pos)
        {
            Debug.Log("call audio");
            WWW www = new WWW(url);
            yield return www;
            if (!IamInGame && !rootobjects.users[pos].isAvailable)
            {
                yield break;
            }
            GamePlayersUI[pos].VoiceMessageIcon.SetActive(true);
            AudioClip myClip = www.GetAudioClip();
            GamePlayersUI[pos].ASVoice.clip = myClip;
            if (!GamePlayersUI[pos].ASVoice.isPlaying)
            {
                GamePlayersUI[pos].ASVoice.Play();
            }
            yield return new WaitForSeconds(myClip.length / 2);
            GamePlayersUI[pos].VoiceMessageIcon.SetActive(false);
        }

        #endregion
        #region Emoji

        /// <summary>
        /// Gives each emoji button its sprite and a listener bound to its own index through the
        /// loop-local copy.
        /// </summary>
        private void SetEmojiOnStart()
        {
            for (int i = 0; i < EmojiButtons.Count; i++)
            {
                int j = i;
                EmojiButtons[i].transform.GetChild(0).GetComponentInChildren<Image>().sprite = EmojiSprites[i];
                EmojiButtons[i].onClick.RemoveAllListeners();
                EmojiButtons[i].onClick.AddListener(() => Action_SendEmoji(j));
            }
        }


        public void Action_EmojiOpen()
        {
            SoundManager.Instance.PlayTapSound();
            EmojiScreen.SetActive(true);

        }

        /// <summary>
        /// Closes the emoji screen and logs the choice.
        /// </summary>
        public void Action_SendEmoji(int emojiid)
        {
            SoundManager.Instance.PlayTapSound();
            EmojiScreen.SetActive(false);
            Debug.Log("SendEmoji " + emojiid);
        }

        public void Action_EmojiClose()
        {
            SoundManager.Instance.PlayTapSound();
            EmojiScreen.SetActive(false);
        }
        #endregion

        #region Variation Selection

        /// <summary>
        /// Preselects the first option, joker, and starts the countdown that submits automatically.
        /// </summary>
        public void OpenVarSelectionUI()
        {
            ISSelectiongVariation = true;
            StartCoroutine("VariatonTimer");
            toggletype[0].isOn = true;
            toggletype[1].isOn = false;
            toggletype[2].isOn = false;
            txtVariationSelectiontime.text = string.Empty;
            VariationSelectionUI.SetActive(true);

        }
        /// <summary>
        /// Maps toggles 0, 1 and 2 to joker, muflish and faceoff, with joker when none is on. The
        /// first choice after preStart is sent as setVariation, later ones as setVariationRestart.
        /// </summary>
        public void SelectVariation()
        {
            string tabletype = "joker";
            if (toggletype[0].isOn)
            {
                tabletype = "joker";
            }
            else if (toggletype[1].isOn)
            {
                tabletype = "muflish";
            }
            else if (toggletype[2].isOn)
            {
                tabletype = "faceoff";
            }
            Debug.Log("Table Selection" + tabletype);

            VariationSelectionUI.SetActive(false);
            StopCoroutine("VariatonTimer");
            ISSelectiongVariation = false;
            if (FirstTimeVar)
            {
                Dictionary<string, string> data = new Dictionary<string, string>();
                data["table_id"] = table_id;
                data["type"] = tabletype;
                socketIO.Emit("setVariation", new JSONObject(data));
                FirstTimeVar = false;
            }
            else
            {
                Dictionary<string, string> data = new Dictionary<string, string>();
                data["table_id"] = table_id;
                data["type"] = tabletype;
                socketIO.Emit("setVariationRestart", new JSONObject(data));
            }
        }

        /// <summary>
        /// Holds ISSelectiongVariation for twelve seconds while another player chooses, then
        /// releases it.
        /// </summary>
        IEnumerator OtherSelectVariationTimer()
        {
            ISSelectiongVariation = true;
            for (int Counter = 0; Counter < 10; Counter++)
            {
                yield return new WaitForSeconds(1);
            }
            yield return new WaitForSeconds(2);
            ISSelectiongVariation = false;
            yield return new WaitForSeconds(2);
        }

        /// <summary>
        /// Ticks eleven times a second apart, showing 10 down to 0, then submits the current
        /// selection; the block lifts two seconds later.
        /// </summary>
        IEnumerator VariatonTimer()
        {
            ISSelectiongVariation = true;
            for (int Counter = 0; Counter <= 10; Counter++)
            {
                yield return new WaitForSeconds(1);
                txtVariationSelectiontime.text = "Select variation in".TranslateifAvailable() + " " + (10 - Counter) + " seconds";
            }
            SelectVariation();
            yield return new WaitForSeconds(2);
            ISSelectiongVariation = false;
            yield return new WaitForSeconds(2);
        }
        #endregion
        #endregion


        public void Action_SendGift(int sendto)
        {
            Debug.Log("Send Gift to " + sendto);
        }


        /// <summary>
        /// Treats the input as milliseconds since the Unix epoch and drops the sub-second part:
        /// 90,500 becomes 90 seconds after the epoch, in UTC.
        /// </summary>
        public DateTime UnixTimestampToDateTime(long unixTime)
        {
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            long unixTimeStampInTicks = (unixTime / 1000) * TimeSpan.TicksPerSecond;
            return new DateTime(unixStart.Ticks + unixTimeStampInTicks, System.DateTimeKind.Utc);
        }

        /// <summary>
        /// Sets a GameObject's active state after a delay; used to hide banners and side pots.
        /// </summary>
        private void LateOnOff(GameObject g, float sec, bool b)
        {
            StartCoroutine(lateonoff(g, sec, b));
        }

        IEnumerator lateonoff(GameObject g, float sec, bool b)
        {
            yield return new WaitForSeconds(sec);
            g.SetActive(b);
        }

        public void Action_ServerLeftClose()
        {
            SoundManager.Instance.PlayTapSound();
            Action_Back();
        }

        /// <summary>
        /// LevelScreen.ChipsImageID selects both the chip sprite for every chip image and the
        /// particle texture.
        /// </summary>
        private void SetChipsImages()
        {
            for (int i = 0; i < ChipsImage.Count; i++)
            {
                ChipsImage[i].sprite = ChipsSprites[LevelScreen.ChipsImageID];

            }
            ParticleMaterial.mainTexture = ParticleSprites[LevelScreen.ChipsImageID];
        }

        #region Hand Reviwer


        /// <summary>
        /// Fills one slot per stored hand and hides the rest of the five; labels count from the
        /// newest. Example: with three hands, slots 2, 1 and 0 are labelled 1, 2 and 3.
        /// </summary>
        public void Action_Show_Hand_History()
        {
            SoundManager.Instance.PlayTapSound();
            int i = 0;
            for (; i < mycards.Count; i++)
            {

                UserVisibleHands[i].Parent.SetActive(true);
                UserVisibleHands[i].Cards[0].sprite = UICards[mycards[i].card0];
                UserVisibleHands[i].Cards[1].sprite = UICards[mycards[i].card1];
                UserVisibleHands[i].Cards[2].sprite = UICards[mycards[i].card2];
            }
            for (; i < 5; i++)
            {
                UserVisibleHands[i].Parent.SetActive(false);
            }
            int j = 1;

            for (int k = 4; k >= 0; k--)
            {
                if (UserVisibleHands[k].Parent.activeSelf)
                {
                    UserVisibleHands[k].txtno.text = j.ToString();
                    j++;
                }
            }
            HandHistoryUI.SetActive(true);
            SinglesHandUI.SetActive(true);
        }

        public void Action_Close_Hand_History()
        {
            SoundManager.Instance.PlayBackSound();
            HandHistoryUI.SetActive(false);
            SinglesHandUI.SetActive(false);
        }

        /// <summary>
        /// Shows one stored hand: the local cards from mycards[id] and one row per entry of
        /// history[id]. Rows with a positive amount show the win type and a green plus amount;
        /// others show the amount in red as given. Cards are face up only for entries flagged show,
        /// and only when the first entry's winBy is not 0, the pack win.
        /// </summary>
        public void Action_ShowHandDetails(int id)
        {
            myhands.Cards[0].sprite = UICards[mycards[id].card0];
            myhands.Cards[1].sprite = UICards[mycards[id].card1];
            myhands.Cards[2].sprite = UICards[mycards[id].card2];
            Debug.Log("History " + id);
            int roundWinBy = history[id][0].winBy;
            int i = 0;
            for (; i < history[id].Count; i++)
            {
                handDetailList[i].Parent.SetActive(true);

                if (history[id][i].amount > 0)
                {

                    handDetailList[i].txtwinby.text = history[id][i].winBy.ToString();
                    if (history[id][i].amount > 0)
                    {
                        handDetailList[i].txtWinamount.color = Color.green;
                        handDetailList[i].txtWinamount.text = "+" + history[id][i].amount.ConvertToIndian();
                    }
                    else
                    {
                        handDetailList[i].txtWinamount.color = Color.red;
                        handDetailList[i].txtWinamount.text = "-" + history[id][i].amount.ConvertToIndian();
                    }
                    handDetailList[i].txtPlayerName.text = history[id][i].name.ToString();
                    handDetailList[i].txtwinby.text = GetWinType(history[id][i].winBy).TranslateifAvailable();
                }
                else
                {
                    handDetailList[i].txtwinby.text = string.Empty;
                    if (history[id][i].amount > 0)
                    {
                        handDetailList[i].txtWinamount.color = Color.green;
                        handDetailList[i].txtWinamount.text = "+" + history[id][i].amount.ConvertToIndian();
                    }
                    else
                    {
                        handDetailList[i].txtWinamount.color = Color.red;
                        handDetailList[i].txtWinamount.text = history[id][i].amount.ConvertToIndian();
                    }
                    handDetailList[i].txtPlayerName.text = history[id][i].name.ToString();
                }
                if (history[id][i].show && roundWinBy != 0)
                {
                    handDetailList[i].Cards[0].sprite = UICards[history[id][i].cards[0]];
                    handDetailList[i].Cards[1].sprite = UICards[history[id][i].cards[1]];
                    handDetailList[i].Cards[2].sprite = UICards[history[id][i].cards[2]];
                }
                else
                {
                    handDetailList[i].Cards[0].sprite = Backcard;
                    handDetailList[i].Cards[1].sprite = Backcard;
                    handDetailList[i].Cards[2].sprite = Backcard;
                }

            }
            for (; i < 5; i++)
            {
                handDetailList[i].Parent.SetActive(false);
            }
            HandDetailsUI.SetActive(true);
        }

        public void Action_handetails_back()
        {
            SoundManager.Instance.PlayBackSound();
            HandDetailsUI.SetActive(false);
        }

        #endregion

        /// <summary>
        /// Measures time in the background with Time.fixedTime. In group play a return after more
        /// than 40 seconds calls CheckInternet.Instance.ShowOther(0), and a player sitting out also
        /// gets the removal notice 9.5 seconds later.
        /// </summary>
        void OnApplicationFocus(bool hasFocus)
        {
            if (!IamSeatedOnce)
            {
                return;
            }
            if (!hasFocus)
            {
                ExitTime = Time.fixedTime;
            }
            else
            {

                if (!LevelScreen.ISRandomJoin)
                {
                    float time = Time.fixedTime - ExitTime;
                    if (time > 40)
                    {
                        if (IamSeatOut)
                        {
                            CheckInternet.Instance.ShowOther(0);
                            LateOnOff(ServerLeftUI, 9.5f, true);
                            txtServerLeftMsg.text = "Removed from table due to sit out and staying in background for too long";
                        }
                        else
                        {
                            CheckInternet.Instance.ShowOther(0);
                        }
                    }
                }
                ExitTime = 0;
            }
            Debug.Log("Connect " + socketIO.socket.IsAlive);
        }

        #region Delear
        /// <summary>
        /// Debounced by ISDelearAnimStarted for 1.5 seconds. Public play charges bootAmount; group
        /// play uses a free tip, then two diamonds, else a toast. The debounce starts even when the
        /// player is not in game.
        /// </summary>
        public void Action_GiveDelerTip()
        {
            SoundManager.Instance.PlayTapSound();
            if (!ISDelearAnimStarted)
            {
                StartCoroutine(DelearTIpanimation());
                if (!IamInGame || IamSeatOut)
                {
                    return;
                }
                if (LevelScreen.ISRandomJoin)
                {
                    UserAmount -= rootobjects.bootAmount;
                    UserAmountText.text = UserAmount.ConvertToIndian();
                    SendDelearTip();
                }
                else
                {
                    if (GameConstant.TIPDEALER > 0)
                    {
                        GameConstant.TIPDEALER--;
                        SendDelearTip();
                    }
                    else if (GameConstant.DIAMOND >= 2)
                    {
                        GameConstant.DIAMOND -= 2;
                        SendDelearTip();
                    }
                    else
                    {
                        AndroidToast.ShowToastNotification("To use this feature kindly purchase key or diamonds");
                        Debug.Log("To use this feature kindly purchase key or diamonds");
                    }

                }
            }
        }

        IEnumerator DelearTIpanimation()
        {
            ISDelearAnimStarted = true;
            yield return new WaitForSeconds(1.5f);
            ISDelearAnimStarted = false;
        }

        /// <summary>
        /// Plays the tip animation locally and sends the tip with the local data_id.
        /// </summary>
        private void SendDelearTip()
        {
            EmojiManagment.Instance.DoDelearAniamtion(MySeat);
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["token"] = GameConstant.AUTH_KEY;
            data["myId"] = rootobjects.users[MySeat].data_id;
            socketIO.Emit("sendTip", new JSONObject(data));
        }


        /// <summary>
        /// Prices every dealer option: chips in public play; in group play blank while free changes
        /// remain, else the diamond price.
        /// </summary>
        public void Action_DelearOpen()
        {
            SoundManager.Instance.PlayTapSound();
            if (!IamInGame || IamSeatOut)
            {
                return;
            }
            if (LevelScreen.ISRandomJoin)
            {
                for (int i = 0; i < dlearUIs.Count; i++)
                {
                    dlearUIs[i].txtName.text = delearprices[i].DlearName;
                    dlearUIs[i].Diamond.SetActive(false);
                    dlearUIs[i].Chips.SetActive(true);
                    dlearUIs[i].txtPrice.text = delearprices[i].ChipsPrice.ToString();
                }
            }
            else
            {
                for (int i = 0; i < dlearUIs.Count; i++)
                {
                    dlearUIs[i].txtName.text = delearprices[i].DlearName;
                    if (GameConstant.DEALER > 0)
                    {
                        dlearUIs[i].Diamond.SetActive(false);
                        dlearUIs[i].Chips.SetActive(false);
                        dlearUIs[i].txtPrice.text = string.Empty;
                    }
                    else
                    {
                        dlearUIs[i].Diamond.SetActive(true);
                        dlearUIs[i].Chips.SetActive(false);
                        dlearUIs[i].txtPrice.text = delearprices[i].DiamondPrice.ToString();
                    }
                }
            }
            DelearChangeUI.SetActive(true);
        }

        public void Action_DelearClose()
        {
            SoundManager.Instance.PlayBackSound();
            DelearChangeUI.SetActive(false);
        }

        /// <summary>
        /// Public play requires the chip price; group play uses a free change, then the diamond
        /// price, else a toast.
        /// </summary>
        public void Action_DelearChange(int delearid)
        {
            SoundManager.Instance.PlayTapSound();
            if (LevelScreen.ISRandomJoin)
            {
                Debug.Log("idd");
                if (UserAmount >= delearprices[delearid].ChipsPrice)
                {
                    UserAmount -= delearprices[delearid].ChipsPrice;
                    UserAmountText.text = UserAmount.ConvertToIndian();
                    SendDelearChange(delearid);
                }
            }
            else
            {
                if (GameConstant.DEALER > 0)
                {
                    GameConstant.DEALER--;
                    SendDelearChange(delearid);
                }
                else if (GameConstant.DIAMOND >= delearprices[delearid].DiamondPrice)
                {
                    GameConstant.DIAMOND -= delearprices[delearid].DiamondPrice;
                    SendDelearChange(delearid);
                }
                else
                {
                    AndroidToast.ShowToastNotification("To use this feature kindly purchase key");
                    Debug.Log("To use this feature kindly purchase key");
                }
            }
        }



        /// <summary>
        /// Applies the new dealer locally before sending, shows the banner and closes the dealer
        /// panel.
        /// </summary>
        void SendDelearChange(int DId)
        {
            EmojiManagment.Instance.ActivateDelaer(DId);
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["token"] = GameConstant.AUTH_KEY;
            data["myId"] = rootobjects.users[MySeat].data_id;
            data["dealer"] = DId.ToString();
            socketIO.Emit("change_dealer", new JSONObject(data));
            LeftJointext.GetComponentInChildren<Text>().text = "You have changed dealer";
            LeftJointext.SetActive(true);
            LateOnOff(LeftJointext, 4, false);
            DelearChangeUI.SetActive(false);
        }

        #endregion

        /// <summary>
        /// Same winBy codes as the round-end message, returned as untranslated keys; unlisted codes
        /// give an empty string.
        /// </summary>
        private string GetWinType(int winid)
        {
            string winType = string.Empty;
            if (winid == 0)
            {
                winType = "other player pack";
            }
            else if (winid == 1 && CurrentTableType != TABLETYPE.muflis)
            {
                winType = "High Card";
            }
            else if (winid == 1 && CurrentTableType == TABLETYPE.muflis)
            {
                winType = "Low Card";
            }
            else if (winid == 2)
            {
                winType = "Pair";
            }
            else if (winid == 3)
            {
                winType = "Color";
            }
            else if (winid == 4)
            {
                winType = "Sequence";
            }
            else if (winid == 5)
            {
                winType = "Pure Sequence";
            }
            else if (winid == 6)
            {
                winType = "Trail";
            }
            return winType;
        }

        #region DeckChange

        /// <summary>
        /// Public play costs ten times bootAmount when affordable; otherwise a free deck change is
        /// used, then five diamonds, else a toast. Example: bootAmount 50 costs 500 chips.
        /// </summary>
        public void Action_DeckChange()
        {
            SoundManager.Instance.PlayTapSound();
            if (!IamInGame || IamSeatOut)
            {
                return;
            }
            if (LevelScreen.ISRandomJoin && UserAmount >= (10 * rootobjects.bootAmount))
            {
                UserAmount -= (10 * rootobjects.bootAmount);
                UserAmountText.text = UserAmount.ConvertToIndian();
                SendDeckChange();
            }
            else if (GameConstant.DECK > 0)
            {
                GameConstant.DECK--;
                SendDeckChange();

            }
            else if (GameConstant.DIAMOND >= 5)
            {
                GameConstant.DIAMOND -= 5;
                SendDeckChange();

            }
            else
            {
                AndroidToast.ShowToastNotification("To use this feature kindly purchase key");
                Debug.Log("to use this feature kindly purchase key");
            }
        }

        /// <summary>
        /// The chosen deck index is both sent and animated locally, so the sender's deck button
        /// updates without waiting on a server event.
        /// </summary>
        private void SendDeckChange()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data["token"] = GameConstant.AUTH_KEY;
            data["myId"] = rootobjects.users[MySeat].data_id;
            int deck = GetRandoms.GetRandomExpact(0, 5, rootobjects.deckIcon);
            data["deck"] = (deck).ToString();
            socketIO.Emit("change_deck", new JSONObject(data));
            LeftJointext.GetComponentInChildren<Text>().text = "You have changed Deck";
            LeftJointext.SetActive(true);
            LateOnOff(LeftJointext, 4, false);

            StartCoroutine(Deck_change_Anim(deck));
        }
        #endregion

        /// <summary>
        /// Points Backcard and every listed back image at the sprite for rootobjects.deckIcon; the
        /// hand history uses Backcard for hidden cards.
        /// </summary>
        private void AllBackChange()
        {
            Backcard = CardBackSprites[rootobjects.deckIcon];
            for (int i = 0; i < BackCardList.Count; i++)
            {
                BackCardList[i].sprite = Backcard;
            }
        }

        #region BuyChips

        /// <summary>
        /// Opens the shop with the current balance and a blank status line.
        /// </summary>
        public void Action_Gold_Shop_Open()
        {
            txtShopChips.text = UserAmount.ConvertToIndian();
            txtBuyChipsInfo.text = string.Empty;
            SoundManager.Instance.PlayTapSound();
            GoldShopUI.SetActive(true);
        }
        public void Action_Gold_Shop_Close()
        {
            SoundManager.Instance.PlayBackSound();
            GoldShopUI.SetActive(false);
        }


        /// <summary>
        /// id is the diamond price: 10, 15, 20 and 25 buy 1,000, 2,000, 3,000 and 4,000 chips. The
        /// request is sent only when the player has at least that many diamonds, and the result
        /// arrives in OnbuyChipResponse.
        /// </summary>
        public void Action_Buy_Gold(int id)
        {
            SoundManager.Instance.PlayTapSound();
            if (id <= GameConstant.DIAMOND)
            {
                int chipsamount = 0;
                if (id == 10)
                {
                    chipsamount = 1000;
                }
                else if (id == 15)
                {
                    chipsamount = 2000;
                }
                else if (id == 20)
                {
                    chipsamount = 3000;
                }
                else if (id == 25)
                {
                    chipsamount = 4000;
                }
                Dictionary<string, string> data = new Dictionary<string, string>();
                data["token"] = GameConstant.AUTH_KEY;
                data["diamond"] = (id).ToString();
                data["chips"] = chipsamount.ToString();
                socketIO.Emit("buyChips", new JSONObject(data));
            }
            else
            {
                txtBuyChipsInfo.text = "You don't have enough diamonds".TranslateifAvailable();
            }
        }

        /// <summary>
        /// Makes the sit-in button usable, hides the sit-out and stand-up options, and restores
        /// full opacity and clicks on every seat button.
        /// </summary>
        public void EnableStandup()
        {
            SitInButton.interactable = true;
            SitoutOption.SetActive(false);
            StandupOption.SetActive(false);
            for (int i = 0; i < SeatButtons.Count; i++)
            {
                Color temp = SeatButtons[i].image.color;
                temp.a = 1;
                SeatButtons[i].image.color = temp;
                SeatButtons[i].interactable = true;
            }
        }

        /// <summary>
        /// Opposite of EnableStandup: seat buttons drop to 25% opacity and stop accepting clicks,
        /// and the sit-out and stand-up options appear.
        /// </summary>
        public void DisableStandup()
        {

            SitInButton.interactable = false;
            SitoutOption.SetActive(true);
            StandupOption.SetActive(true);
            for (int i = 0; i < SeatButtons.Count; i++)
            {
                Color temp = SeatButtons[i].image.color;
                SeatButtons[i].interactable = false;
                temp.a = 0.25f;
                SeatButtons[i].image.color = temp;
            }
        }

        /// <summary>
        /// Same sit-in and option toggling as EnableStandup, leaving the seat buttons as they are.
        /// </summary>
        public void StandUP_Feature_on()
        {
            SitInButton.interactable = true;
            SitoutOption.SetActive(false);
            StandupOption.SetActive(false);
        }

        /// <summary>
        /// Same sit-in and option toggling as DisableStandup, leaving the seat buttons as they are.
        /// </summary>
        public void SatndUP_Feature_off()
        {
            SitInButton.interactable = false;
            SitoutOption.SetActive(true);
            StandupOption.SetActive(true);
        }
        #endregion
    }
}
