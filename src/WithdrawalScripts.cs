/*
 * Collects a bank withdrawal request with document images and posts it to the server.
 * DocimentUploadClick remembers a slot and opens the native gallery for the platform. The picked
 * image arrives through the UM_Camera OnImagePicked event, which is subscribed while enabled, and
 * is stored in docs with a success flag. WithDrawal_Click checks that every field is filled, that
 * the wallet covers the amount and that every document is flagged, then starts the upload
 * coroutine. On a non-zero status that coroutine subtracts the amount from the local wallet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using SA.Common.Pattern;

public class WithdrawalScripts : MonoBehaviour
{
    public static WithdrawalScripts Instance;
    public InputField AccName;
    public InputField BankName;
    public InputField AccountNo;
    public InputField IfscCode;
    public InputField BranchCode;
    public InputField Amount;

    public List<Texture2D> docs;
    public List<Image> UploadInfo;//Use for success and faile kinfo
    public Sprite SucessSpirt;
    public Sprite FailedSprite;
    /// <summary>
    /// The slot picked by the last DocimentUploadClick. OnImagePicked writes into this same index
    /// of docs, UploadInfo and DocUploadStatus, so those lists need matching lengths.
    /// </summary>
    public int UploadIndex;

    public List<bool> DocUploadStatus;

    public Text txtWithDrwalInfo;
    public GameObject WithdrawalScreen;
    // Start is called before the first frame update
    void Start()
    {
        // Instance is set in Start, so it stays null until this object's first frame.
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Action_Withdrawal_Open()
    {
        SoundManager.Instance.PlayTapSound();
        WithdrawalScreen.SetActive(true);
    }

    public void Action_Withdrawal_Close()
    {
        SoundManager.Instance.PlayTapSound();
        WithdrawalScreen.SetActive(false);
    }

    public void DocimentUploadClick(int upload)
    {
        UploadIndex = upload;
        GetImageFromGallery();
    }

    public void WithDrawal_Click()
    {        
        if (!string.IsNullOrEmpty(Amount.text) && !string.IsNullOrEmpty(BankName.text) && !string.IsNullOrEmpty(AccName.text)
                && !string.IsNullOrEmpty(AccountNo.text) && !string.IsNullOrEmpty(IfscCode.text) && !string.IsNullOrEmpty(BranchCode.text))
        {
            // float.Parse throws FormatException on text such as "12a"; empty text has already
            // been rejected above.
            if (GameConstant.WALLET >= float.Parse(Amount.text))
            {

            }
            else
            {
                Debug.Log("Amount is not sufficient");
                txtWithDrwalInfo.text = "Amount is not sufficient";
                return;
            }
            // The loop stops at the first missing document, so IsUploaded ends true only when
            // every entry is true. With an empty docs list it stays false and the request is
            // refused.
            bool IsUploaded = false;
            for (int uploadIndex = 0; uploadIndex < docs.Count; uploadIndex++)
            {
                IsUploaded = DocUploadStatus[uploadIndex];
                if (!IsUploaded)
                {
                    break;
                }
            }
            if (IsUploaded)
            {
                // Because it is started by name, StopCoroutine("WithDrwalProcess") can stop it.
                StartCoroutine("WithDrwalProcess");
            }
            else
            {
                txtWithDrwalInfo.text = "Documents is not selected";
            }
        }
        else
        {
            Debug.Log("Filed is empty");
            txtWithDrwalInfo.text = "Please fill all the filled";
        }        
    }

    IEnumerator WithDrwalProcess()
    {        
        OBTATIAHud.Instance.ShowHud();
        WWWForm form = new WWWForm();
        form.AddField("token", GameConstant.AUTH_KEY);
        form.AddField("amount", ""+Amount.text);
        form.AddField("bank_name", BankName.text);
        form.AddField("acc_name", AccName.text);        
        form.AddField("acc_number", ""+AccountNo.text);
        form.AddField("ifsc_code", IfscCode.text);
        form.AddField("branch_code", BranchCode.text);
        // Only docs[0] and docs[1] are sent, so at least two textures are needed, and EncodeToPNG
        // needs each texture to be readable.
        form.AddBinaryData("doc1",docs[0].EncodeToPNG(),"image0.png", "image/png");
        form.AddBinaryData("doc2",docs[1].EncodeToPNG(),"image1.png", "image/png");
        WWW www = new WWW("http://203.0.113.10:3001/add_withdrawal_request", form);
        yield return www;
        // A network error ends the coroutine before parsing, leaving the wallet and info text
        // unchanged.
        if (www.error != null)
        {
            OBTATIAHud.Instance.HudHideFailed();
            yield break;
        }
        LoginClasses.WebServiceBack withdrawalback = JsonUtility.FromJson<LoginClasses.WebServiceBack>(www.text);        
        Debug.Log(www.text);
        OBTATIAHud.Instance.HudHide();
        // Status 0 only shows the server message. Any other status also subtracts the entered
        // amount from the local wallet, for example 1000 − 250 leaves 750.
        if (withdrawalback.status == 0)
        {            
            txtWithDrwalInfo.text = withdrawalback.message.ToString();            
        }
        else
        {
            GameConstant.WALLET = GameConstant.WALLET - float.Parse(Amount.text); //upate wallet amount
            txtWithDrwalInfo.text = withdrawalback.message.ToString();
        }
        yield return new WaitForSeconds(1);        
    }


    private string JsonToString(string target, string s = "\"")
    {
        // Returns the piece between the first and second delimiter: with the default quote, a"b"c
        // gives b. With no delimiter present, words has one element and this throws
        // IndexOutOfRangeException.
        string[] words = System.Text.RegularExpressions.Regex.Split(target, s);
        return words[1];
    }

    public void GetImageFromGallery()
    {
        // Platforms other than Android and iOS open no picker, so no image ever arrives.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Singleton<AndroidCamera>.Instance.GetImageFromGallery();
                break;
            case RuntimePlatform.IPhonePlayer:
                Singleton<IOSCamera>.Instance.PickImage(ISN_ImageSource.Library);
                break;
        }
    }


    private void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable keeps the handler from firing on a
        // disabled object and from being added twice.
        Singleton<UM_Camera>.Instance.OnImagePicked += OnImagePicked;
    }

    private void OnDisable()
    {
        if (Singleton<UM_Camera>.Instance != null)
        {
            Singleton<UM_Camera>.Instance.OnImagePicked -= OnImagePicked;
        }
    }

    void OnImagePicked(UM_ImagePickResult result)
    {
        // A failed pick shows the failed mark but leaves the earlier docs entry and
        // DocUploadStatus flag alone, so an earlier successful pick for that slot still counts.
        if (result.IsSucceeded)
        {
            UploadInfo[UploadIndex].gameObject.SetActive(true);
            UploadInfo[UploadIndex].sprite = SucessSpirt;
            docs[UploadIndex] = result.image;
            DocUploadStatus[UploadIndex] = true;
        }
        else
        {
            UploadInfo[UploadIndex].gameObject.SetActive(true);
            UploadInfo[UploadIndex].sprite = FailedSprite;
        }
    }    
}
