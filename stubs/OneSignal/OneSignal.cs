// Stand-in for the OneSignal 2.x push SDK: init builder, handlers and subscription state; OpenNotification(json) plays an opened push.
using System;
using System.Collections.Generic;

public class OneSignal
{
    public enum LOG_LEVEL
    {
        NONE,
        VERBOSE
    }

    public enum OSInFocusDisplayOption
    {
        None,
        InAppAlert,
        Notification
    }

    public delegate void NotificationReceived(OSNotification notification);

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public delegate void PermissionObservable(OSPermissionStateChanges stateChanges);

    public delegate void SubscriptionObservable(OSSubscriptionStateChanges stateChanges);

    public class UnityBuilder
    {
        public string appID;
        public NotificationReceived notificationReceivedDelegate;
        public NotificationOpened notificationOpenedDelegate;

        public UnityBuilder HandleNotificationReceived(NotificationReceived inNotificationReceivedDelegate)
        {
            notificationReceivedDelegate = inNotificationReceivedDelegate;
            return this;
        }

        public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
        {
            notificationOpenedDelegate = inNotificationOpenedDelegate;
            return this;
        }

        public void EndInit()
        {
            builder = this;
            Console.WriteLine("push: init " + appID + " user " + PushUserId);
            // A push opened before init (the app was started from it) reaches the handler now.
            List<string> pending = new List<string>(pendingOpened);
            pendingOpened.Clear();
            foreach (string json in pending)
            {
                OpenNotification(json);
            }
        }
    }

    private const string PushUserId = "push-user-0001";
    private static UnityBuilder builder;
    private static readonly List<string> pendingOpened = new List<string>();

    public static OSInFocusDisplayOption inFocusDisplayType = OSInFocusDisplayOption.InAppAlert;

    /// <summary>
    /// Neither observer event is ever raised in this stub, whereas the OneSignal SDK raises them
    /// when permission or subscription state changes.
    /// </summary>
    public static event PermissionObservable permissionObserver;

    public static event SubscriptionObservable subscriptionObserver;

    public static void SetLogLevel(LOG_LEVEL inLogLevel, LOG_LEVEL inVisualLevel)
    {
        Console.WriteLine("push: log level " + inLogLevel + " visual " + inVisualLevel);
    }

    public static UnityBuilder StartInit(string appID, string googleProjectNumber = null)
    {
        return new UnityBuilder { appID = appID };
    }

    // The device has granted push and is registered under a fixed stand-in user id.
    public static OSPermissionSubscriptionState GetPermissionSubscriptionState()
    {
        return new OSPermissionSubscriptionState
        {
            subscriptionStatus = new OSSubscriptionState
            {
                userId = PushUserId,
                subscribed = true
            }
        };
    }

    // Hook: the user opens a notification whose payload is json: keys "body", "additionalData" (object),
    // "actionID" (the pressed button), "received" (true: it also arrived while the app was in focus).
    public static void OpenNotification(string json)
    {
        if (builder == null || builder.notificationOpenedDelegate == null)
        {
            Console.WriteLine("push: held until init " + json);
            pendingOpened.Add(json);
            return;
        }
        Console.WriteLine("push: opened " + json);
        var data = OneSignalPush.MiniJSON.Json.Deserialize(json) as Dictionary<string, object>
            ?? new Dictionary<string, object>();
        // Only a literal boolean true counts; a missing key or a string "true" treats the push as
        // opened from outside the app, so it is shown as a system Notification and the received
        // handler is skipped.
        bool received = data.ContainsKey("received") && true.Equals(data["received"]);
        var notification = new OSNotification
        {
            displayType = received ? (OSNotification.DisplayType)inFocusDisplayType : OSNotification.DisplayType.Notification,
            payload = new OSNotificationPayload
            {
                body = Text(data, "body"),
                additionalData = data.ContainsKey("additionalData") ? data["additionalData"] as Dictionary<string, object> : null
            }
        };
        if (received && builder.notificationReceivedDelegate != null)
        {
            builder.notificationReceivedDelegate(notification);
        }
        string actionID = Text(data, "actionID");
        builder.notificationOpenedDelegate(new OSNotificationOpenedResult
        {
            notification = notification,
            action = new OSNotificationAction
            {
                actionID = actionID
            }
        });
    }

    private static string Text(Dictionary<string, object> data, string key)
    {
        return data.ContainsKey(key) && data[key] != null ? data[key].ToString() : null;
    }
}
