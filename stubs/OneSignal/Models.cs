// Stand-in for the OneSignal 2.x notification and state classes handed to the app's handlers and observers.
using System.Collections.Generic;

public class OSNotificationPayload
{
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

    public DisplayType displayType;
    public OSNotificationPayload payload;
}

public class OSNotificationAction
{
    public string actionID;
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
    public OSNotificationPermission status;
}

public class OSPermissionStateChanges
{
    public OSPermissionState to;
}

public class OSSubscriptionState
{
    public string userId;
    public bool subscribed;
}

public class OSSubscriptionStateChanges
{
    public OSSubscriptionState to;
}

public class OSPermissionSubscriptionState
{
    public OSSubscriptionState subscriptionStatus;
}
