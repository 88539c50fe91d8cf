/*
 * Wraps a billing client as a persistent singleton that connects once, starts purchases and
 * restores, and keeps a remove-ads flag in PlayerPrefs. OnEnable attaches the handlers to the
 * client's purchase, connection and restore events, and OnDisable detaches them. A successful
 * purchase is consumed before the result is passed to OnPurchasesComplete listeners. A successful
 * restore can set the remove-ads flag before the result reaches OnRestoreComplete listeners.
 */
using UnityEngine;

public class InAppManager : MonoBehaviour {

    private static InAppManager instance;

    public static InAppManager Instance
    {
        get
        {
            // On first access this creates a GameObject that carries the component and survives
            // scene loads, so later calls return the same object.
            if (instance == null)
            {
                GameObject go = new GameObject("InAppManager");
                instance = go.AddComponent<InAppManager>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

 
    /// <summary>
    /// These start with an empty delegate, so raising them works even when nobody has subscribed.
    /// </summary>
    public event System.Action<UM_PurchaseResult> OnPurchasesComplete = delegate {};
    public event System.Action<UM_BaseResult> OnRestoreComplete = delegate {};

    private System.Action OnPurchaseSuccsess = delegate { };

    /// <summary>
    /// Static, so the Connect guard in Init holds across every instance for the life of the
    /// process.
    /// </summary>
    public static bool Isinit;

    public static bool IsAdRemoved;

    /// <summary>
    /// OnRestoreFinished checks only entry 0 of this list.
    /// </summary>
    public string[] InappPrdoducts = { "diamond70", "diamond350", "diamond700", "diamond1400", "diamond3500" };

    void Awake()
    {
       // GetInt returns 0 for a missing key, so the flag starts false until a restore stores 1.
       if(PlayerPrefs.GetInt("IsAdRemoved")==0)
        {
            IsAdRemoved = false;
        }
       else
        {
            IsAdRemoved = true;
        }
        Debug.Log(" IsAdRemoved :-" + IsAdRemoved);

    }
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the client from calling into a
    /// disabled or destroyed manager.
    /// </summary>
    void OnEnable()
    {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnConnectFinished;
        UM_InAppPurchaseManager.Client.OnRestoreFinished += OnRestoreFinished;
    }

    void OnDisable()
    {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnConnectFinished;
        UM_InAppPurchaseManager.Client.OnRestoreFinished -= OnRestoreFinished;
    }


    public void Init()
    {
        // Isinit is set right after Connect is called, not when the connection result arrives, so
        // a second Init never reconnects.
        if (Isinit == true)
            return;
        UM_InAppPurchaseManager.Client.Connect();
        Isinit = true; 
        Debug.Log("Init From APP Purchse");

    } 

    public void Purchase(string productid)
    {
        Debug.Log(productid);
               UM_InAppPurchaseManager.Client.Purchase(productid);
    }

    //call back
    void OnConnectFinished(UM_BillingConnectionResult result)
    {
        if(result.isSuccess) 
        {
            Debug.Log("Billing init Success");
        }
        else
        {
            Debug.Log("Billing init Failed");
        }
    }

    void OnRestoreFinished(UM_BaseResult result)
    {
        if(result.IsSucceeded)
        {
            // Only a successful restore in which product 0 is owned stores 1 under "IsAdRemoved"
            // and saves it, so the flag survives restarts.
            if (UM_InAppPurchaseManager.Client.IsProductPurchased(InappPrdoducts[0]))
            {
                PlayerPrefs.SetInt("IsAdRemoved", 1);
                PlayerPrefs.Save();
                IsAdRemoved = true;
            }
        }
        // Listeners get the result whether the restore succeeded or failed.
        if (OnRestoreComplete != null)
        {
            OnRestoreComplete(result);
        }
    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        if (result.isSuccess)
        {
            Debug.Log(" purchase Success and Added");
            // Only successful purchases are consumed through the client.
            UM_InAppPurchaseManager.Client.Consume(result.product);
        }
        // Listeners get both successful and failed results, after any consume call.
        if (OnPurchasesComplete != null)
        {
            Debug.Log("Call");
            OnPurchasesComplete(result);
        }
    }

    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        if(result.isSuccess) 
        {
            Debug.Log("Connected");
        } 
        else
        {
            Debug.Log("Failed to connect");
        }
    }

    void Start()
    {
       

        foreach (string p in InappPrdoducts)
        {
        }
    }

    public void RestorePurchase()
    {
        UM_InAppPurchaseManager.Client.RestorePurchases();
    }

    public void PurchaseScucess(UM_PurchaseResult productid)
    {
        if (productid.isSuccess)
        {
            Debug.Log("Inapp Scucess And Added");
        }
        else
        {
            Debug.Log("Inapp Failed While Purchase");
        }
    }
}
