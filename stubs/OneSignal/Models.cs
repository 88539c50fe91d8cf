// Stand-in for the OneSignal 2.x notification and state classes handed to the app's handlers and observers.
using System.Collections.Generic;

public class OSNotificationPayload
{
    public string notificationID;
    public string title;
    public string body;
    public Dictionary<string, object> additionalData;
}

public class OSNotification
{
    public enum DisplayType
    {
        None,
        InAppAlert,
        Notification
    }

    public bool isAppInFocus;
    public bool shown;
    public DisplayType displayType;
    public OSNotificationPayload payload;
}

public class OSNotificationAction
{
    public enum ActionType
    {
        Opened,
        ActionTaken
    }

    public string actionID;
    public ActionType type;
}

public class OSNotificationOpenedResult
{
    public OSNotificationAction action;
    public OSNotification notification;
}

public enum OSNotificationPermission
{
    NotDetermined,
    Denied,
    Authorized
}

public class OSPermissionState
{
    public bool hasPrompted;
    public OSNotificationPermission status;
}

public class OSPermissionStateChanges
{
    public OSPermissionState to;
    public OSPermissionState from;
}

public class OSSubscriptionState
{
    public bool userSubscriptionSetting;
    public string userId;
    public string pushToken;
    public bool subscribed;
}

public class OSSubscriptionStateChanges
{
    public OSSubscriptionState to;
    public OSSubscriptionState from;
}

public class OSPermissionSubscriptionState
{
    public OSPermissionState permissionStatus;
    public OSSubscriptionState subscriptionStatus;
}
