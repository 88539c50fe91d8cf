/*
 * Runs the screens for turning wallet money into chips and chips back into money. Opening the
 * money screen fetches conversion rates from the server, stores them in
 * GameConstant.MoneyConeversationData and fills up to six rate rows per direction. An add or sell
 * button passes a row index, which is checked against the local balance before a form post. When
 * the server answers status 1, its returned totals overwrite GameConstant.CHIPS and
 * GameConstant.WALLET. A HUD covers each request and hides with a success or failure look.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WalletManage : MonoBehaviour
{
   
    private static WalletManage instance;
    /// <summary>
    /// Awake keeps the first instance across scene loads and destroys any later copy.
    /// </summary>
    public static WalletManage Instance;
    public GameObject MoneyManagmentScreen;
    public GameObject ChipsManagmentScreen;
    public GameObject AddChipsScreen;
    public GameObject SellChipsScreen;
    public GameObject WithDrawalScreen;

    /// <summary>
    /// The UI rows for each rate. SetValues indexes up to six entries per list, so each list needs
    /// six rows.
    /// </summary>
    public List<MoneyToChips> moneytochips;
    public List<ChipsToMoney> chipstomoney;

    
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void Action_MoneyManagment_Open()
    {
        SoundManager.Instance.PlayTapSound();
        MoneyManagmentScreen.SetActive(true);
        StartCoroutine(GetMoneyConversion());
    }

    public void Action_MoneyManagment_Close()
    {
        SoundManager.Instance.PlayTapSound();
        MoneyManagmentScreen.SetActive(false);
    }

    public void Action_ChipsManagment_Open()
    {
        SoundManager.Instance.PlayTapSound();
        ChipsManagmentScreen.SetActive(true);
    }

    public void Action_ChipsManagment_Close()
    {
        SoundManager.Instance.PlayTapSound();
        ChipsManagmentScreen.SetActive(false);
    }

    public void Action_AddChipsOpen()
    {
        SoundManager.Instance.PlayTapSound();
        AddChipsScreen.SetActive(true);
        ChipsManagmentScreen.SetActive(false);
    }

    public void Action_AddChipsClose()
    {
        SoundManager.Instance.PlayTapSound();
        ChipsManagmentScreen.SetActive(true);
        AddChipsScreen.SetActive(false);
    }

    public void Action_AddChips(int Id)
    {
        SoundManager.Instance.PlayTapSound();
        // Id is a row index into the fetched rates, which GetMoneyConversion must have stored
        // first. When the local wallet is short, nothing happens and no message is shown.
        if (GameConstant.WALLET >= GameConstant.MoneyConeversationData.moneyToChips[Id].money)
        {
            StartCoroutine(MoneyToChipsProcess(Id));
        }
    }

    public void Action_SellChips(int Id)
    {
        SoundManager.Instance.PlayTapSound();
        // Same as adding chips but checks the local chip balance against the chosen rate's chip
        // amount.
        if (GameConstant.CHIPS >= GameConstant.MoneyConeversationData.chipsToMoney[Id].chips)
        {
            StartCoroutine(ChipsToMoneyProcess(Id));
        }        
    }

    public void Action_SellChipsOpen()
    {
        SoundManager.Instance.PlayTapSound();
        SellChipsScreen.SetActive(true);
        ChipsManagmentScreen.SetActive(false);
    }

    public void Action_SellChipsClose()
    {
        SoundManager.Instance.PlayTapSound();
        ChipsManagmentScreen.SetActive(true);
        SellChipsScreen.SetActive(false);
    }

    public void SetValues()
    {
        if (GameConstant.MoneyConeversationData != null)
        {
            // i carries over from each fill loop into the hide loop, so rows beyond the server's
            // rates are hidden. For example, four chipsToMoney rates show rows 0–3 and hide rows 4
            // and 5; more than six rates would index past the six rows.
            int i = 0;
            for (i = 0; i < GameConstant.MoneyConeversationData.chipsToMoney.Count; i++)
            {
                chipstomoney[i].Chips.transform.parent.gameObject.SetActive(true);
                chipstomoney[i].Chips.text = GameConstant.MoneyConeversationData.chipsToMoney[i].chips.ToString();
                chipstomoney[i].Money.text = "₹ " + GameConstant.MoneyConeversationData.chipsToMoney[i].money.ToString();
            }
            for (; i < 6; i++)
            {
                chipstomoney[i].Chips.transform.parent.gameObject.SetActive(false);
            }
            for (i = 0; i < GameConstant.MoneyConeversationData.moneyToChips.Count; i++)
            {
                moneytochips[i].Chips.transform.parent.gameObject.SetActive(true);
                moneytochips[i].Chips.text = GameConstant.MoneyConeversationData.moneyToChips[i].chips.ToString();
                moneytochips[i].Money.text = "₹ " + GameConstant.MoneyConeversationData.moneyToChips[i].money.ToString();
            }
            for (; i < 6; i++)
            {
                moneytochips[i].Chips.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    // The conversion rates (MoneyClasses.MoneyManage) for buying and selling chips, shown in the rate rows.
    IEnumerator GetMoneyConversion()
    {
        OBTATIAHud.Instance.ShowHud();
        WWWForm form = new WWWForm();
        form.AddField("token", GameConstant.AUTH_KEY);

        WWW www = new WWW("http://203.0.113.10:3001/money_conversion", form);
        yield return www;
        // Here status is compared as the string "1", while the conversion replies compare an int.
        // On failure the previously stored rates remain.
        MoneyClasses.MoneyManage moneymanage = JsonUtility.FromJson<MoneyClasses.MoneyManage>(www.text);
        if (moneymanage.status == "1")
        {
            GameConstant.MoneyConeversationData = moneymanage.dataconversation;
            SetValues();
            OBTATIAHud.Instance.HudHide();
        }
        else
        {
            OBTATIAHud.Instance.HudHideFailed();
        }
    }

    IEnumerator MoneyToChipsProcess(int id)
    {
        OBTATIAHud.Instance.ShowHud();
        WWWForm form = new WWWForm();
        form.AddField("token", GameConstant.AUTH_KEY);
        // The post sends the chosen rate's money amount, not the row index. The server's totals
        // replace the local values rather than being added to them.
        form.AddField("money", GameConstant.MoneyConeversationData.moneyToChips[id].money);

        WWW www = new WWW("http://203.0.113.10:3001/money_to_chips", form);
        yield return www;
        MoneyClasses.ConvertedMoneyToChips converted = JsonUtility.FromJson<MoneyClasses.ConvertedMoneyToChips>(www.text);
        if (converted.status == 1)
        {
            GameConstant.CHIPS = converted.datamoneytochips.chips;
            GameConstant.WALLET = converted.datamoneytochips.money;
            OBTATIAHud.Instance.HudHideSuccess();
        }
        else
        {
            OBTATIAHud.Instance.HudHideFailed();
        }
        yield return null;
    }

    IEnumerator ChipsToMoneyProcess(int id)
    {
        OBTATIAHud.Instance.ShowHud();
        WWWForm form = new WWWForm();
        form.AddField("token", GameConstant.AUTH_KEY);
        // The post sends the rate's chip amount, and both balances are then replaced with the
        // server's returned totals.
        form.AddField("chips", GameConstant.MoneyConeversationData.chipsToMoney[id].chips);

        WWW www = new WWW("http://203.0.113.10:3001/chips_to_money", form);
        yield return www;
        MoneyClasses.ConvertedChipsToMoney converted = JsonUtility.FromJson<MoneyClasses.ConvertedChipsToMoney>(www.text);
        if (converted.status == 1)
        {
            GameConstant.CHIPS = converted.datachipstomoney.chips;
            GameConstant.WALLET = converted.datachipstomoney.money;
            OBTATIAHud.Instance.HudHideSuccess();
        }
        else
        {
            OBTATIAHud.Instance.HudHideFailed();
        }
        yield return null;
    }
}

/// <summary>
/// Widgets for one rate row; the parent of Chips is the row object that SetValues shows or hides.
/// </summary>
[System.Serializable]
public class ChipsToMoney
{
    public Text Chips;
    public Text Money;

}

[System.Serializable]
public class MoneyToChips
{
    public Text Money;
    public Text Chips;
}
