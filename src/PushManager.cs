/*
 * Sets up push notifications and answers chip and group-join requests sent through notification
 * buttons. Awake keeps one instance alive across scenes. Start initializes the push SDK with
 * handlers for received and opened notifications and stores the device's push user ID in
 * GameConstant.PUSHID. When the user presses allow or deny on a notification, the static open
 * handler reads the method and IDs from the notification's additional data. It then starts a
 * coroutine on Instance that posts the answer, together with the auth key, to the server.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PushManager : MonoBehaviour
{
    private static PushManager instance;
    public static PushManager Instance;

    /// <summary>
    /// Set by the notification handlers to a text describing the latest event, and reset to null in
    /// Start.
    /// </summary>
    private static string extraMessage = null;

    public Text pushdata;

    public string pushid;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }

        // This runs on every Awake, including for a duplicate that is being destroyed, because
        // Destroy takes effect only at the end of the frame.
        ToastMessage.Instance.Init();

    }

    public string GetPushID()
    {
        // Asks the SDK on each call instead of using the value cached in GameConstant.PUSHID.
        var pushState = OneSignal.GetPermissionSubscriptionState();
        return pushState.subscriptionStatus.userId;
    }

    // Use this for initialization
    void Start()
    {
        extraMessage = null;
        OneSignal.SetLogLevel(OneSignal.LOG_LEVEL.VERBOSE, OneSignal.LOG_LEVEL.NONE);
        OneSignal.UnityBuilder initBuilder = OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID",null);
        initBuilder.HandleNotificationReceived(HandleNotificationReceived);
        initBuilder.HandleNotificationOpened(HandleNotificationOpened);
        initBuilder.EndInit();

        // Notifications that arrive while the app is in focus are shown as system notifications.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;

        OneSignal.permissionObserver += OneSignal_permissionObserver;

        OneSignal.subscriptionObserver += OneSignal_subscriptionObserver;


        var pushState = OneSignal.GetPermissionSubscriptionState();
        Debug.Log("pushState.subscriptionStatus.subscribed : " + pushState.subscriptionStatus.subscribed);
        Debug.Log("pushState.subscriptionStatus.userId : " + pushState.subscriptionStatus.userId);

        // The ID is read only once here. The subscription observer only logs later changes and
        // does not update GameConstant.PUSHID.
        GameConstant.PUSHID = pushState.subscriptionStatus.userId;
    }

    private void OneSignal_subscriptionObserver(OSSubscriptionStateChanges stateChanges)
    {
        Debug.Log("stateChanges: " + stateChanges);
        Debug.Log("stateChanges.to.userId: " + stateChanges.to.userId);
        Debug.Log("stateChanges.to.subscribed: " + stateChanges.to.subscribed);
    }

    private void OneSignal_permissionObserver(OSPermissionStateChanges stateChanges)
    {
        Debug.Log("stateChanges.to.status: " + stateChanges.to.status);
    }

    // Gets called when the player opens the notification.
    public static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
        
        OSNotificationPayload payload = result.notification.payload;
        
        string messageBody = payload.body;
        string actionID = result.action.actionID;
        print("GameControllerExample:HandleNotificationOpened: " + messageBody);
        // When an action ID is present, this text is replaced below with the button and data
        // details.
        extraMessage = "Notification opened with text: " + messageBody;
        var additionalData = payload.additionalData;

        if (additionalData == null)
        {
            Debug.Log("[HandleNotificationOpened] Additional Data == null");
        }
        else
        {
            Debug.Log("[HandleNotificationOpened] message " + messageBody + ", additionalData: " + OneSignalPush.MiniJSON.Json.Serialize(additionalData));
            
        }

        if (actionID != null)
        {
            // actionSelected equals the id on the button the user pressed.
            // actionSelected will equal "__DEFAULT__" when the notification itself was tapped when buttons were present.
            extraMessage = "Pressed ButtonId: " + actionID + "  Data " + OneSignalPush.MiniJSON.Json.Serialize(additionalData);
            // Only the chipsrequest and joinrequest methods are handled, and only for the button
            // IDs allow and deny. Any other method or button, including a tap on the notification
            // itself, does nothing. A payload without a "method" key fails at the dictionary
            // lookup.
            if(additionalData != null)
            {

                if (additionalData["method"].ToString() == "chipsrequest")
                {
                    if (actionID == "allow")
                    {
                        // The handler is static, so it uses Instance to start the request
                        // coroutine on the live component.
                        Instance.chipsrequest(additionalData["req_id"].ToString(), true);
                    }else if (actionID == "deny")
                    {
                        Instance.chipsrequest(additionalData["req_id"].ToString(), false);
                    }
                }else if (additionalData["method"].ToString() == "joinrequest")
                {
                    if (actionID == "allow")
                    {
                        Instance.joinrequest(additionalData["user_id"].ToString(), true);
                    }
                    else if (actionID == "deny")
                    {
                        Instance.joinrequest(additionalData["user_id"].ToString(), false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The coroutine runs on this component, so it stops if the object is disabled or destroyed
    /// before the reply arrives.
    /// </summary>
    public void chipsrequest(string req_id, bool state)
    {
        StartCoroutine(ChipRequestResponseProcess(req_id, state));
    }

    IEnumerator ChipRequestResponseProcess(string req_id, bool state)
    {
        WWWForm form = new WWWForm();

        form.AddField("token", GameConstant.AUTH_KEY);

        form.AddField("req_id", req_id);

        // bool.ToString gives "True" or "False", and lowering it sends "true" or "false".
        form.AddField("response", state.ToString().ToLower());

        WWW www = new WWW("http://203.0.113.10:3001/request_chip_response", form);

        yield return www;

        // An empty reply ends the coroutine with no toast. A reply that is not a JSON object also
        // ends it, at the null check below.
        if (www.text != null && www.text != string.Empty)
        {
            Debug.Log(www.text);
            Dictionary<string, object> dict = ANMiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
            if (dict == null)
            {
                yield break;
            }
            // Both status branches show the server's message as a toast, so the user sees it on
            // success and on failure. A missing "status" or "message" key, or a non-numeric
            // status, throws here.
            int status = System.Int32.Parse(dict["status"].ToString());
            if (status == 1)
            {
                AndroidToast.ShowToastNotification(dict["message"].ToString());
            }
            else
            {
                AndroidToast.ShowToastNotification(dict["message"].ToString());
            }

        }
    }

    public void joinrequest(string userid, bool state)
    {
        StartCoroutine(GroupJoinProcess(userid, state));
    }


    IEnumerator GroupJoinProcess(string userid, bool state)
    {
        WWWForm form = new WWWForm();

        form.AddField("token", GameConstant.AUTH_KEY);

        // The group code comes from the shared GameConstant.GROUPID and not from the notification.
        // The answer therefore goes to whichever group is current when the button is pressed.
        form.AddField("groupCode", GameConstant.GROUPID);

        form.AddField("user", userid);

        form.AddField("response", state.ToString().ToLower());

        WWW www = new WWW("http://203.0.113.10:3001/join_response", form);

        yield return www;

        if (www.text != null && www.text != string.Empty)
        {
            Debug.Log(www.text);
            Dictionary<string, object> dict = ANMiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
            // A reply that is not a JSON object counts as status 0. A status of 1 triggers no
            // further action.
            int status = dict != null ? System.Int32.Parse(dict["status"].ToString()) : 0;
            if (status == 1)
            {
            }
        }
    }

    /// <summary>
    /// Runs when a notification arrives. It only logs the notification and records its text, and
    /// does not act on the additional data.
    /// </summary>
    static void HandleNotificationReceived(OSNotification notification)
    {
        OSNotificationPayload payload = notification.payload;
        string messageBody = payload.body;
        print("GameControllerExample:HandleNotificationReceived: " + messageBody);
        print("displayType: " + notification.displayType);

        extraMessage = "Notification received with text: " + messageBody;

        var additionalData = payload.additionalData;
        if (additionalData == null)
        {
            Debug.Log("[HandleNotificationReceived] Additional Data == null");
        }
        else
        {
            
                Debug.Log("[HandleNotificationReceived] message " + messageBody + ", additionalData: " + OneSignalPush.MiniJSON.Json.Serialize(additionalData));
           
        }
    }

}
