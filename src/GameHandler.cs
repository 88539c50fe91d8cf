/*
 * Runs a high/low card betting table. The player moves chips to the table in the stake window, and
 * ClosebatAmountWindow turns the slider value into InPlayAmount. The per-round stake BatAmount is
 * then tuned with OnEndEdit, SetNewBat and BatReset. ClickUP and ClickDown draw a random card and
 * start FlipAnimation, which takes the stake, shows the result and pays double on a win, holding
 * InProcess while it runs. Each round also moves the shared GameConstant.SILVER total and the
 * loseammount and winaamount tallies, whose difference Apiupdate sends through APIFunc.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using OBTATIA;


/// <summary>
/// High and Low are the two guesses, and a Neutral card pays out whichever was guessed.
/// </summary>
public enum CardValue { High, Low, Neutral }
/// <summary>
/// One card: its face sprite and whether it counts as high, low or neutral.
/// </summary>
[System.Serializable]
public class Cardx
{
    public Sprite Sp;
    public CardValue cardvalue;
}
public class GameHandler : MonoBehaviour {
    /// <summary>
    /// Sum of every stake taken, across all rounds at this table.
    /// </summary>
    public float loseammount;
    /// <summary>
    /// Sum of every payout, which is twice the stake for each win.
    /// </summary>
    public float winaamount;
    public float finalresult;
    public GameObject CardsObj;
    public static GameHandler Instance;
    /// <summary>
    /// ClickUP and ClickDown index this list from 0 to 51, so it needs at least 52 entries.
    /// </summary>
    public List<Cardx> Cards;
    [HideInInspector]
    public List<Sprite> Sp;
    public Renderer PlayImage;
    public Sprite OffSprit;

    public Cardx Currentcard;
    public CardValue PlayerValue;
    public Button UP;
    public Button DOWN;
    public OBTATIAAnimationCurve As;

    public GameObject WinLossCanvas;
    public GameObject WinUI;
    public GameObject LossUI;
    public Text WinText;
    public Text LossText;

    /// <summary>
    /// Stake for one round, kept at or below InPlayAmount by the handlers that change it.
    /// </summary>
    public int BatAmount = 5;
    /// <summary>
    /// Chips on the table. It falls by the stake each round and rises by twice the stake on a win.
    /// </summary>
    public int InPlayAmount = 5;
    /// <summary>
    /// Chips brought to the table, set when the stake window closes. ActionLeaveGameYes subtracts
    /// it from the saved total.
    /// </summary>
    public int TempPlayAmount;
    public GameObject PlayAmountUI;
    public InputField InputBatamount;
    public Slider SliderBat;
    public Text MainAmount;
    public Text PlayAmountSelectMainAmount;
    public Text PlayAmountSelectamount;
    public Text InPlayAmountText;
    public CoinBunch BatCoins;
    public CoinBunch WinCoins;
    /// <summary>
    /// True while FlipAnimation runs, and Update skips Escape handling meanwhile.
    /// </summary>
    public bool InProcess = false;

    //calculate coin
    public int _1Knotes;
    public int _500Notes;
    public int _100Notes;
    public int _50Notes;
    public int _10Notes;
    public int _5Notes;
    /// <summary>
    /// Slots are filled by MakeCalculation with the largest denomination first, and spare slots are
    /// hidden.
    /// </summary>
    public List<Image> CoinImages;
    public Text AmountText;
    public Sprite _1KSp;
    public Sprite _500Sp;
    public Sprite _100Sp;
    public Sprite _50Sp;
    public Sprite _10Sp;
    public Sprite _5Sp;
    /// <summary>
    /// Result of the current round, read after the result banner has been cleared.
    /// </summary>
    bool WinStatus;

    public Text characterlimited;
    public GameObject InfoScreen; 
    public GameObject QuitGameUI; 
    public GameObject LeaveGameUI;
    public GameObject NotEnoughCoinScreen;

    void Start () {
        // Overwrites the saved chip count with GameConstant.SILVER, so the table starts from that
        // total and not from an earlier save.
        GameConstans.SetChips(GameConstant.SILVER);
        MainAmount.text = GameConstant.SILVER.ToString();
        PlayAmountSelectMainAmount.text = GameConstant.SILVER.ToString();
        OpenBatAmountWindow();
        Instance = this;
        Debug.Log("data_detact");

    }
    public void Apiupdate()
    {
        // Net for the session. For example, three 20-chip stakes with one win give 40 − 60 = −20,
        // and the value is sent whatever its sign.
        finalresult = winaamount - loseammount;
        if(finalresult > 0)
        {
            StartCoroutine(APIFunc.instant.UpdateBalance(finalresult));
        }
        else
        {
            StartCoroutine(APIFunc.instant.UpdateBalance(finalresult));
        }
    }
    // Update is called once per frame
    void Update () {
        // Escape is ignored while a round plays out.
        if (!InProcess)
        {
            if (Input.GetKeyDown(KeyCode.Escape)) 
            {
                // Escape closes the info or leave dialog first. With the no-coins screen or the
                // stake window open it does nothing, and otherwise it opens the quit dialog and
                // hides the cards.
                if(InfoScreen.activeSelf)
                {
                    InfoScreen.SetActive(false);
                }
                else if(LeaveGameUI.activeSelf)
                {
                    LeaveGameUI.SetActive(false);
                }
                else if(NotEnoughCoinScreen.activeSelf)
                {
                }
                else if(PlayAmountUI.activeSelf)
                {
                }
                else
                {
                    QuitGameUI.SetActive(true);
                    CardsObj.SetActive(false);
                }
            }
        }
    }
    public void SetCards()
    {
        // Cards and Sp are paired by index.
        for (int i = 0; i < Cards.Count; i++)
        {
            Cards[i].Sp = Sp[i];
        }

    }

    [ContextMenu("Calculate Coins")]
    public void MakeCalculation(int amount)
    {
        // Same greedy breakdown as CoinBunch.MakeCalculation, drawn into this handler's own
        // CoinImages. ClosebatAmountWindow calls it with the table amount, so 265 becomes 100,
        // 100, 50, 10 and 5.
        _1Knotes = _500Notes = _100Notes = _50Notes = _10Notes = _5Notes = 0;
        if (amount <= 15000)
        {
            _1Knotes = amount / 1000;
            amount -= _1Knotes * 1000;
        }
        if (amount >= 500)
        {
            _500Notes = amount / 500;
            amount -= _500Notes * 500;
        }
        if (amount >= 100)
        {
            _100Notes = amount / 100;
            amount -= _100Notes * 100;
        }
        if (amount >= 50)
        {
            _50Notes = amount / 50;
            amount -= _50Notes * 50;
        }
        if (amount >= 10)
        {
            _10Notes = amount / 10;
            amount -= _10Notes * 10;
        }
        if (amount >= 5)
        {
            _5Notes = amount / 5;
            amount -= _5Notes * 5;
        }

        for (int i = 0; i < CoinImages.Count; i++)
        {
            if (_1Knotes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _1KSp;
                _1Knotes--;
            }
            else if (_500Notes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _500Sp;
                _500Notes--;
            }
            else if (_100Notes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _100Sp;
                _100Notes--;
            }
            else if (_50Notes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _50Sp;
                _50Notes--;
            }
            else if (_10Notes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _10Sp;
                _10Notes--;
            }
            else if (_5Notes > 0)
            {
                CoinImages[i].enabled = true;
                CoinImages[i].sprite = _5Sp;
                _5Notes--;
            }
            else
            {
                CoinImages[i].enabled = false;
            }
        }
    }   
    public void ClickUP()
    {
        SoundManagerIK.Instance.PlayTapSound();
        // A stake larger than the chips on the table sends the player back to the stake window
        // instead of playing.
        if (BatAmount> InPlayAmount)
        {
            OpenBatAmountWindow();
        }
        else if (InPlayAmount > 0)
        {
            
                // Random.Range with ints excludes the upper bound, so the index runs from 0 to 51.
                Currentcard = Cards[Random.Range(0, 52)];
                // The card's sprite texture goes onto the card renderer's material before the flip
                // reveals it.
                PlayImage.GetComponent<Renderer>().material.mainTexture = Currentcard.Sp.texture;

                PlayerValue = CardValue.High;
                // The coroutine is started by its name string, so renaming FlipAnimation means
                // changing this string here and in ClickDown.
                StartCoroutine("FlipAnimation");
                // Shows the stake as notes and slides them to x 173.
                BatCoins.MakeCalculation(BatAmount);
                BatCoins.GetComponent<RectTransform>().DOLocalMoveX(173, 0.5f);
        }
        else
        {
            OpenBatAmountWindow();
        }
    }
    public void ClickDown()
    {
        SoundManagerIK.Instance.PlayTapSound();

        if (BatAmount > InPlayAmount)
        {
            OpenBatAmountWindow();
        }
        else if (InPlayAmount > 0)
        {

                Currentcard = Cards[Random.Range(0, 52)];
                PlayImage.GetComponent<Renderer>().material.mainTexture = Currentcard.Sp.texture;
                // Only the guess differs from ClickUP.
                PlayerValue = CardValue.Low;
                StartCoroutine("FlipAnimation");
                BatCoins.MakeCalculation(BatAmount);
                BatCoins.GetComponent<RectTransform>().DOLocalMoveX(173, 0.5f);
            
        }
        else
        {
            OpenBatAmountWindow();
        }
    }

    IEnumerator FlipAnimation()
    {
        // Locks both buttons and Escape until the end, so a second round cannot start while this
        // one's chips are still moving.
        InProcess = true;
        UP.interactable = false;
        DOWN.interactable = false;
        PlayImage.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.7f);
        PlayImage.transform.DOShakePosition(1, new Vector3(0.7f, 0, 0), 4, 90, false, true);
        // The stake leaves the table at once. With 100 on the table and a 20 stake, 80 remain, and
        // a win later adds 40, giving 120.
        InPlayAmount -= BatAmount;
        loseammount += BatAmount;
        GameConstant.SILVER -= BatAmount;
        InPlayAmountText.text = "$ " + InPlayAmount.ToString();
        yield return new WaitForSeconds(1f);
        WinLossCanvas.SetActive(true);
        // A matching guess wins, and a Neutral card wins for either guess.
        if (PlayerValue ==Currentcard.cardvalue)
        {
            WinUI.SetActive(true);
            WinText.text = "YOU WIN " + BatAmount.ToString() + " CHIPS";
            yield return new WaitForSeconds(0.1f);
            WinUI.transform.DOLocalMoveX(0, 0.5f);
            WinStatus = true;
        }
        else if (Currentcard.cardvalue == CardValue.Neutral)
        {
            WinUI.SetActive(true);
            WinText.text = "YOU WIN " + BatAmount.ToString() + " CHIPS";
            yield return new WaitForSeconds(0.1f);
            WinUI.transform.DOLocalMoveX(0, 0.5f);
            WinStatus = true;

        }
        else
        {
            // On a loss the stake notes vanish and snap back to x −230 without animating.
            BatCoins.gameObject.SetActive(false);
            BatCoins.GetComponent<RectTransform>().localPosition = new Vector3(-230, BatCoins.GetComponent<RectTransform>().localPosition.y, BatCoins.GetComponent<RectTransform>().localPosition.z);
            LossUI.SetActive(true);
            LossText.text = "YOU LOSS " + BatAmount.ToString() + " CHIPS";
            yield return new WaitForSeconds(0.1f); 
            LossUI.transform.DOLocalMoveX(0, 0.5f);
            WinStatus = false;
            Debug.Log("Lose");
        }
        yield return new WaitForSeconds(1.2f);
        // The banners slide off to the left, then are parked at x 1200 so the next one slides in
        // from the right.
        WinUI.transform.DOLocalMoveX(-1200, 0.5f);
        LossUI.transform.DOLocalMoveX(-1200, 0.5f);
        yield return new WaitForSeconds(0.5f);
        WinLossCanvas.SetActive(false);
        LossUI.SetActive(false);
        WinUI.SetActive(false);
        WinUI.transform.DOLocalMoveX(1200, 0.5f);
        LossUI.transform.DOLocalMoveX(1200, 0.5f);

        if(WinStatus)
        {
            
            // The payout is twice the stake, which returns the stake plus an equal win.
            InPlayAmount += (BatAmount * 2);
            winaamount += (BatAmount * 2);
            // When the table holds more than the running total, the main label shows the saved
            // chips minus the table amount.
            if (InPlayAmount > (GameConstant.SILVER))
            {
                TempPlayAmount = InPlayAmount;
                MainAmount.text = (GameConstans.GetChips() - TempPlayAmount).ToString();
                Debug.Log("Sub Win");
            }
            WinCoins.MakeCalculation(BatAmount);
            WinCoins.GetComponent<RectTransform>().DOLocalMoveY(-141, 0.5f);
            yield return new WaitForSeconds(0.6f);
            BatCoins.GetComponent<RectTransform>().DOLocalMoveX(-230, 0.5f);
            WinCoins.GetComponent<RectTransform>().DOLocalMoveX(-170, 0.5f);
            yield return new WaitForSeconds(0.5f);
            BatCoins.gameObject.SetActive(false);
            WinCoins.gameObject.SetActive(false);
            
            WinCoins.GetComponent<RectTransform>().localPosition = new Vector3(230, 350);
            InPlayAmountText.text = "$ " + InPlayAmount.ToString();
            // The running total gets the same double payout whose single stake was taken at the
            // start.
            GameConstant.SILVER += (BatAmount * 2);
            Debug.Log("Win");
        }
        else
        {
            // After a loss, a stake too big for what is left gets adjusted. If some chips remain
            // the stake is cut to them, so 30 on the table with a 20 stake leaves 10 and the stake
            // becomes 10. If none remain, the saved chips drop by the amount brought to the table
            // and the stake window reopens.
            if (BatAmount> InPlayAmount)
            {
                if (InPlayAmount == 0)
                {
                    GameConstans.SetChips(GameConstans.GetChips() - TempPlayAmount);
                    Debug.Log("In Play amount Is empty");
                    OpenBatAmountWindow();
                }
                else
                {
                    BatAmount = InPlayAmount;
                    InputBatamount.text = BatAmount.ToString();
                    Debug.Log("Lose");
                }
            }
        }


        // Turns the card back over, 180° about y, before the buttons unlock 1.7 seconds later.
        PlayImage.transform.DOLocalRotate(new Vector3(0, 180, 0), 0.7f);
        PlayImage.transform.DOShakePosition(0.7f, new Vector3(1, 0, 0), 4, 90, false, true);
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(0.7f);
        UP.interactable = DOWN.interactable =  true;
        InProcess = false;
        // Caps the stake field at the digit count of the table amount, so 120 allows 3 digits.
        InputBatamount.characterLimit = InPlayAmount.ToString().Length;
        Debug.Log("Alwasy End");

    }

    public void OpenBatAmountWindow()
    {
        // Hides the cards while the stake window or the no-coins screen is shown.
        CardsObj.SetActive(false);
        // GetChips reloads the saved count, which also refreshes GameConstans.Chips for the check
        // below.
        if(GameConstans.GetChips()<= 0)
        {
            NotEnoughCoinScreen.SetActive(true);
        }
        else
        {
            PlayAmountUI.SetActive(true);
            MainAmount.text = GameConstans.GetChips().ToString();
            PlayAmountSelectMainAmount.text = GameConstans.GetChips().ToString();
            // The slider starts at 5 and goes up to the saved chip count.
            SliderBat.minValue = 5;
            SliderBat.value = 5;
            PlayAmountSelectamount.text = "$ " + SliderBat.value.ToString();
            Debug.Log("Table Ammoun Finish");
            if (GameConstans.Chips > GameConstant.SILVER)
            {
                SliderBat.maxValue = GameConstans.GetChips();
                Debug.Log("if");
            }
            else
            {
                SliderBat.maxValue = GameConstans.GetChips();
                Debug.Log("else");
            }
        }
         
    }

    public void ClosebatAmountWindow()
    {
        // The field limit is the length of the characterlimited label's text minus two.
        InputBatamount.characterLimit = characterlimited.text.Length - 2;
         CardsObj.SetActive(true);

        SoundManagerIK.Instance.PlayTapSound();
        // Rounds down to a multiple of 5, as OnValueChanged shows it, for example 12 becomes 10.
        InPlayAmount = Mathf.FloorToInt((int)SliderBat.value / 5) * 5;
        // A stake left from earlier is cut to the new table amount.
        if (BatAmount > InPlayAmount)
        {
            BatAmount = InPlayAmount;
        }
        // Remembered so that leaving can return the table's remaining chips to the saved total.
        TempPlayAmount = InPlayAmount;
        // The main label shows what stays off the table.
        MainAmount.text = (GameConstant.SILVER - InPlayAmount).ToString();
        PlayAmountSelectMainAmount.text = GameConstant.SILVER.ToString();
        InPlayAmountText.text = InPlayAmount.ToString();
        PlayAmountUI.SetActive(false);
        InputBatamount.text = BatAmount.ToString();
        MakeCalculation(InPlayAmount);

    }

    public void OnValueChanged()
    {
        // Integer division floors the slider value to a multiple of 5, so 37 gives 35.
        InPlayAmount = Mathf.FloorToInt((int)SliderBat.value / 5) * 5;
        PlayAmountSelectamount.text = "$ " + InPlayAmount.ToString();
        
    }
    public void OnEndEdit(string s)
    {
        // The text is parsed with int.Parse, which throws on text that is not a whole number.
        if (InputBatamount.text != null && InputBatamount.text!=string.Empty)
        {
            int amount = int.Parse(InputBatamount.text);
            // amount / 5 is integer division, so 23 gives 4 and a result of 20. An entry of 3
            // gives 0, which the next check raises to 5.
            amount = Mathf.CeilToInt(amount / 5) * 5;
            // The stake is at least 5, the table's minimum, as BatReset and the slider keep it.
            if (amount < 5)
            {
                amount = 5;
            }
            // A stake above the table amount is cut to it.
            if (amount > InPlayAmount)
            {
                BatAmount = InPlayAmount;
                InputBatamount.text = BatAmount.ToString();
            }
            else
            {
                BatAmount = amount;
                InputBatamount.text = amount.ToString();
            }
        }
    }

    public void SetNewBat(int bat)
    {
        SoundManagerIK.Instance.PlayTapSound();
        // Adds the chip only if the new stake stays strictly below the table amount. With 100 on
        // the table, a stake of 50 plus 50 is refused.
        if (InPlayAmount > (bat + BatAmount))
        {
            BatAmount += bat;
        }
        else
        {
            BatAmount = BatAmount;

        }
        InputBatamount.text = BatAmount.ToString();
    }
    public void BatReset()
    {
        SoundManagerIK.Instance.PlayTapSound();
        // Back to the minimum stake of 5.
        BatAmount = 5;
        InputBatamount.text = BatAmount.ToString();
    }

    public void SetCoin()
    {
        MainAmount.text = GameConstant.SILVER.ToString();
    }

    public void Action_Open_Info()
    {
        SoundManagerIK.Instance.PlayTapSound();
        InfoScreen.SetActive(true);
    }
    public void Action_Close_Info()
    {
        SoundManagerIK.Instance.PlayTapSound();
        InfoScreen.SetActive(false);
    }
    public void Action_QuitYes()
    {
        SoundManagerIK.Instance.PlayTapSound();
        // Loads the scene at build index 1.
        SceneManager.LoadScene(1);
    }
    public void Action_QuitNo()
    {
        SoundManagerIK.Instance.PlayTapSound();
        QuitGameUI.SetActive(false);
        CardsObj.SetActive(true);
    }
    public void ActionGiveUp()
    {
        SoundManagerIK.Instance.PlayTapSound();
        LeaveGameUI.SetActive(true);
        CardsObj.SetActive(false);
    }
    /// <summary>
    /// Saved chips = chips before the table − amount taken to the table + amount left on it. The
    /// net is then reported.
    /// </summary>
    public void ActionLeaveGameYes()
    {
        SoundManagerIK.Instance.PlayTapSound();
        int chipsAmount;
        chipsAmount = GameConstans.GetChips();
        chipsAmount -= TempPlayAmount;
        chipsAmount += InPlayAmount;
        GameConstans.SetChips(chipsAmount);
        // Reports the session's net after the chips are saved.
        Apiupdate();
    }
    public void ActionLeaveGameNo()
    {
        SoundManagerIK.Instance.PlayTapSound();
        LeaveGameUI.SetActive(false);
        CardsObj.SetActive(true);
    }

    public void Action_ShopOpen()
    {
        // Reports the net without changing the saved chip count.
        Apiupdate();
        Debug.Log("Back To Menu");
    }

    public void Action_Share()
    {
        SoundManagerIK.Instance.PlayTapSound();
        StartCoroutine(PostScreenshot());
    }

    IEnumerator PostScreenshot()
    {
        // Waits until the frame has finished rendering, so ReadPixels copies the completed screen.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        // Frees the texture once it has been read.
        Destroy(tex);

    }
}
