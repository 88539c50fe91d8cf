/*
 * Drives the on-screen view of one table seat through Inspector-assigned widgets. Status methods
 * such as Packed, Chal, Blind, Seen and Allin swap the badge sprite on UpImage and write a status
 * label, while SetEmpty, Left and Ideal clear the seat to different degrees. Card transforms move
 * between one shared start point (CardStrtPos) and one EndTransform slot per card. Start records
 * resting positions, and the DOTween coroutines, Ideal and Left return the animated objects to
 * those positions, so Start must have run before any of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using NodeWork;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UIPlayer : MonoBehaviour
{
	public Image TurnImage;

	public RawImage UserImage;

	public List<RectTransform> Cards;

    public bool PlayerStatus;

	public Text PlayerName;

	public Text AmountText;

	public Text PlayerGameStatus;

	public Text KickText;

	public GameObject BatAmount;

	public Transform BatAmountStatPos;

    public List<Image> VisibalCards;

    public GameObject VisbalCardParent;

    public Image SideShowRing;

    public Image SideShowWin;

    public Image WinRing;

    public GameObject PackImage;

    public Sprite InviteSpirte;

    public GameObject DealerImage;

    public GameObject CoinImage;

    public int ServerID;

    public GameObject MesaggeBox;

    public Button GiftButton;

    /// <summary>
    /// Snapshot of a transform's world position, euler rotation and local scale, filled by
    /// Save_Start_Position.
    /// </summary>
    [Serializable]
    public class TransformX
    {
        public Vector3 Pos;

        public Vector3 Rot;

        public Vector3 Scale;
    }

    /// <summary>
    /// Holds one target slot per card, indexed by card index in SetDistributed and the test
    /// helpers, so it needs at least as many entries as Cards.
    /// </summary>
    public List<GameObject> EndTransform;

    /// <summary>
    /// Save_Start_Position fills this list with one entry per card.
    /// </summary>
    public List<TransformX> StartTrans;

    public Transform CardStrtPos;

    public Color TimerNormalColor;

    public Color TimerEndColor;

    public GameObject VoiceMessageIcon;

    public AudioSource ASVoice;

    [Header("New Elemets")]
    public Image UpImage;

    public Sprite UpPack;
    public Sprite UpBlind;
    public Sprite UpChal;
    public Sprite UpTimeout;
    public Sprite UpWait;
    public Sprite UpSeen;
    public Sprite UpAllin;

    [Header("UI Aniamtions")]
    public Vector3 WinStartPos;
    public Vector3 TimeOutStatrPos;
    public Vector3 PackStartPos;
    public GameObject AniPack;
    public GameObject AniTimeout;
    public GameObject AniWin;
    public Text txtWinAmount;

    public ParticleSystem WinParticle;


    [ContextMenu("Save Start Position")]
    public void Save_Start_Position()
    {
        // Clearing first keeps repeated context-menu runs from appending duplicates; every entry
        // gets the same CardStrtPos pose because all cards start stacked at that one point.
        StartTrans.Clear();

        for(int i = 0; i < Cards.Count; i++)
        {
            TransformX startTransform = new TransformX();
            startTransform.Pos = CardStrtPos.position;
            startTransform.Rot = CardStrtPos.eulerAngles;
            startTransform.Scale = CardStrtPos.localScale;
            StartTrans.Add(startTransform);
        }
    }

    void OnAwake()
	{
    }

    void Start()
    {
        // These are recorded once, at first Start, so later resets return objects to where the
        // scene placed them rather than wherever a tween left them.
        TimeOutStatrPos = AniTimeout.transform.position;
        PackStartPos = AniPack.transform.position;
        WinStartPos = txtWinAmount.transform.position;
    }

	void OnEnable()
	{
        // Every enable returns the seat to the empty look: the invite picture, blank texts, an
        // emptied timer ring, the animation objects scaled to zero so they are invisible, and
        // hidden rings and pack overlay.
        UserImage.texture = InviteSpirte.texture;
        UpImage.enabled = false;
        AmountText.text = String.Empty;
        PlayerGameStatus.text = String.Empty;
        PlayerName.text = String.Empty;
        TurnImage.color = TimerNormalColor;
        TurnImage.fillAmount = 0;
        AniPack.transform.localScale = Vector3.zero;
        AniWin.transform.localScale = Vector3.zero;
        AniTimeout.transform.localScale = Vector3.zero;
        PackImage.SetActive(false);
        WinRing.gameObject.SetActive(false);
        SideShowRing.gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update()
	{
	}

    public void ResetBatPos()
    {
        // This copies a localPosition, so it only lines up if BatAmount and BatAmountStatPos share
        // the same parent space.
        BatAmount.transform.localPosition = BatAmountStatPos.localPosition;
    }

    public void PottoMyAnaimation(int amount)
    {
    }

	public void AllReset()
	{
	}

	public void SetEmpty()
	{
        // This is a fuller reset than OnEnable. It also clears PlayerStatus, hides the gift
        // button, bet chip, message box and win text, and hides the cards through CardResetPos.
        UserImage.texture = InviteSpirte.texture;
        PlayerStatus = false;
        WinRing.gameObject.SetActive(false);
        TurnImage.fillAmount = 0;
        SideShowRing.gameObject.SetActive(false);
        AmountText.text = String.Empty;
        PlayerName.text = String.Empty;
        PlayerGameStatus.text = String.Empty;
        GiftButton.gameObject.SetActive(false);
        TurnImage.color = TimerNormalColor;
        TurnImage.fillAmount = 0;
        CardResetPos();
        AniWin.transform.localScale = Vector3.zero;
        AniPack.transform.localScale = Vector3.zero;
        AniTimeout.transform.localScale = Vector3.zero;
        PackImage.SetActive(false);
        UpImage.enabled = false;
        txtWinAmount.text = string.Empty;
        BatAmount.SetActive(false);
        MesaggeBox.SetActive(false);
    }

    public void SetPacked()
	{
        // Shows the pack overlay and clears the timer and amount, but unlike Packed it leaves the
        // badge, status text and cards as they are.
        WinRing.gameObject.SetActive(false);
        SideShowRing.gameObject.SetActive(false);
        TurnImage.fillAmount = 0;
        PackImage.SetActive(true);
        AmountText.text = String.Empty;
        TurnImage.color = TimerNormalColor;
        TurnImage.fillAmount = 0;
        BatAmount.SetActive(false);
    }

	public void CardResetPos()
	{
		// Each card is hidden and snapped to CardStrtPos. Rotation is set to zero rather than to
		// CardStrtPos's rotation, which is the one TestStartSet applies.
		for (int i = 0; i < Cards.Count; i++)
		{
            Cards[i].gameObject.SetActive(false);
			Cards[i].position = CardStrtPos.position;
			Cards[i].eulerAngles = Vector3.zero;
			Cards[i].localScale = CardStrtPos.localScale;
		}
	}

    public void SetDistributed()
    {
        // Places each card instantly in its slot and shows it, with no deal tween. If EndTransform
        // has fewer entries than Cards, the indexer throws ArgumentOutOfRangeException.
        for (int i = 0; i < Cards.Count; i++)
        {
            Cards[i].position = EndTransform[i].transform.position;
            Cards[i].eulerAngles = EndTransform[i].transform.eulerAngles;
            Cards[i].localScale = EndTransform[i].transform.localScale;
            Cards[i].gameObject.SetActive(true);
        }
    }

    [ContextMenu("TestEndSet")]
    public void TestEndSet()
    {
        // These editor helpers move the cards but do not change whether they are shown, and they
        // log each index.
        for (int i = 0; i < Cards.Count; i++)
        {
            Debug.Log(i);
            Cards[i].position = EndTransform[i].transform.position;
            Cards[i].eulerAngles = EndTransform[i].transform.eulerAngles;
            Cards[i].localScale = EndTransform[i].transform.localScale;
        }
    }

    [ContextMenu("TestStartSet")]
    public void TestStartSet()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            Debug.Log(i);
            Cards[i].position = CardStrtPos.position;
            Cards[i].eulerAngles = CardStrtPos.eulerAngles;
            Cards[i].localScale = CardStrtPos.localScale;
        }
    }

    [ContextMenu("Check gameObject Transfom")]
    public void CheckTransform()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            Debug.Log(i);
            Cards[i].position = EndTransform[i].transform.position;
            Cards[i].eulerAngles = EndTransform[i].transform.eulerAngles;
            Cards[i].localScale = EndTransform[i].transform.localScale;
        }
    }

    public void Packed()
	{
        UpImage.enabled = true;
        UpImage.sprite = UpPack;
        PlayerGameStatus.text = "Packed";
        
        WinRing.gameObject.SetActive(false);
        SideShowRing.gameObject.SetActive(false);
        TurnImage.fillAmount = 0;
        TurnImage.color = TimerNormalColor;
        TurnImage.fillAmount = 0;
        
        // activeSelf checks only this object's own flag, so the overlay is skipped for a seat
        // switched off itself; the cards are then hidden and the bet chip is removed either way.
        if(gameObject.activeSelf)
		{
            PackImage.SetActive(true);
        }

        CardResetPos();
        BatAmount.SetActive(false);

    }

	public void Chal(int amount = 0)
	{
        UpImage.enabled = true;
        UpImage.sprite = UpChal;
        // The amount is appended only when it is positive, so 0 or a negative value gives just the
        // word. For example, Chal(50) shows "Chaal 50" and Chal() shows "Chaal"; the other status
        // methods use the same rule.
        if (amount > 0)
        {
            PlayerGameStatus.text = "Chaal " + amount.ToString();
        }
        else
        {
            PlayerGameStatus.text = "Chaal";
        }
    }

    public void Show(int amount = 0)
    {
        UpImage.enabled = true;
        // This reuses the UpChal badge sprite, so Show differs from Chal only in its label.
        UpImage.sprite = UpChal;
        if (amount > 0)
        {
            PlayerGameStatus.text = "Show " + amount.ToString();
        }
        else
        {
            PlayerGameStatus.text = "Show" ;
        }
    }

    public void TimeOut()
	{
        // Sets the badge and pack overlay but leaves the cards, timer and bet chip untouched.
        UpImage.enabled = true;
        UpImage.sprite = UpTimeout;
        PlayerGameStatus.text = "Timeout";
        PackImage.SetActive(true);
    }

	public void Waiting()
	{
        UpImage.enabled = true;
        UpImage.sprite = UpWait;
        PlayerGameStatus.text = "Waiting";
        // Waiting also clears any leftover win amount text, unlike the other status methods.
        txtWinAmount.text = string.Empty;
    }

    public void Ideal()
	{
        // This is the neutral state between rounds: badge, rings and overlays are hidden, the
        // visible-card group and animation objects are scaled to zero, and the win text moves back
        // to WinStartPos. Avatar, name, amount and card positions are kept.
        UpImage.enabled = false;
        WinRing.gameObject.SetActive(false);
        TurnImage.fillAmount = 0;
        SideShowRing.gameObject.SetActive(false);
        AniPack.transform.localScale = Vector3.zero;
        AniWin.transform.localScale = Vector3.zero;
        AniTimeout.transform.localScale = Vector3.zero;
        VisbalCardParent.transform.localScale = Vector3.zero;
        PackImage.SetActive(false);
        txtWinAmount.text = string.Empty;
        txtWinAmount.transform.position = WinStartPos;
        BatAmount.SetActive(false);
        PlayerGameStatus.text = String.Empty;
    }

	public void Blind(int amount = 0)
	{
        UpImage.enabled = true;
        // Blind is the only status method that shows CoinImage, and Left is the only method here
        // that hides it again.
        CoinImage.SetActive(true);
        UpImage.sprite = UpBlind;
        if (amount > 0)
        {
            PlayerGameStatus.text = "Blind " + amount.ToString();
        }
        else
        {
            PlayerGameStatus.text = "Blind";
        }
    }

    public void Allin(int amount = 0)
    {
        UpImage.enabled = true;
        UpImage.sprite = UpAllin;
        if (amount > 0)
        {
            PlayerGameStatus.text = "All in " + amount.ToString();
        }
        else
        {
            PlayerGameStatus.text = "All in";
        }
    }

    public void KickOut()
	{
        // Only the kick label changes; the badge and status text stay as they were.
        KickText.text = "Kicked out";
    }

	public void Seen()
	{
        UpImage.enabled = true;
        UpImage.sprite = UpSeen;
        PlayerGameStatus.text = "Seen";
    }

	public void SitOut()
	{
        UpImage.enabled = true;
        WinRing.gameObject.SetActive(false);
        TurnImage.fillAmount = 0;
        UpImage.sprite = UpWait;
        PlayerGameStatus.text = "Sit out";
        // Hides the cards but keeps the avatar and name, unlike Left.
        CardResetPos();
    }

    public void Left()
    {
        // This clears the seat like SetEmpty and also hides the dealer and coin markers. It does
        // not touch the gift button, message box or card positions.
        UpImage.enabled = false;
        UserImage.texture = InviteSpirte.texture;
        PlayerGameStatus.text = String.Empty;
        AmountText.text = String.Empty;
        PlayerName.text = String.Empty;
        CoinImage.SetActive(false);
        PlayerStatus = false;
        WinRing.gameObject.SetActive(false);
        DealerImage.gameObject.SetActive(false);
        PackImage.gameObject.SetActive(false);
        WinRing.gameObject.SetActive(false);
        TurnImage.fillAmount = 0;
        txtWinAmount.text = string.Empty;
        txtWinAmount.transform.position = WinStartPos;
        AmountText.text = String.Empty;
        BatAmount.SetActive(false);
    }

    public void Win()
    {
    }

    //------------------------------Animaiton------------------------------//

    IEnumerator TimeOutAnimatioin()
    {
        
        // DOScale and DOLocalMoveY start one-second tweens and return at once, so the wait counts
        // from their start. The object grows from zero to double size and rises 80 local units,
        // for example from y 100 to 180. It stays two seconds after the tween ends, then is hidden
        // and moved back.
        AniTimeout.transform.DOScale(new Vector3(2,2,2), 1);
        float posy = AniTimeout.transform.localPosition.y;
        posy = posy + 80;
        AniTimeout.transform.DOLocalMoveY(posy, 1, false);
  
        yield return new WaitForSeconds(3);
        AniTimeout.transform.localScale = Vector3.zero;
        AniTimeout.transform.position = TimeOutStatrPos;
    }

    IEnumerator PackAnimatioin()
    {

        // This is the same rise-and-hide sequence as the timeout animation, applied to the pack
        // label.
        AniPack.transform.DOScale(new Vector3(2, 2, 2), 1);
        float posy = AniPack.transform.localPosition.y;
        posy = posy + 80;
        AniPack.transform.DOLocalMoveY(posy, 1, false);
        yield return new WaitForSeconds(3);
        AniPack.transform.localScale = Vector3.zero;
        AniPack.transform.position = PackStartPos;
    }

    IEnumerator WinAnimatioin()
    {
        // The same sequence again for the win label, reset to WinStartPos, which is the win text's
        // recorded position.
        AniWin.transform.DOScale(new Vector3(2, 2, 2), 1);
        float posy = AniWin.transform.localPosition.y;
        posy = posy + 80;
        AniWin.transform.DOLocalMoveY(posy, 1, false);
        yield return new WaitForSeconds(3);
        AniWin.transform.localScale = Vector3.zero;
        AniWin.transform.position = WinStartPos;
    }

    public void Win2(int amount)
    {
        // StartCoroutine needs this GameObject to be active, otherwise the text animation does not
        // run.
        WinParticle.Play();
        StartCoroutine(WinAniamtion2(amount));
    }

    IEnumerator WinAniamtion2(int amount)
    {
        // A "+" prefix is added only for positive amounts, so a negative amount shows its own
        // formatted text. The text rises 30 local units over one second, is cleared five seconds
        // after the start and returns to WinStartPos, while its 1.5 scale is left as set.
        txtWinAmount.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        if (amount > 0)
        {
            txtWinAmount.text = "+" + amount.ConvertToIndian();
        }
        else
        {
            txtWinAmount.text = amount.ConvertToIndian();
        }
        float posy = txtWinAmount.transform.localPosition.y;
        posy = posy + 30;
        txtWinAmount.transform.DOLocalMoveY(posy, 1, false);
        yield return new WaitForSeconds(5);
        txtWinAmount.text = string.Empty;
        txtWinAmount.transform.position = WinStartPos;
    }
}
