/*
 * Replaces any pending local notifications with a single one built from Title and Message when the
 * component starts. Debug builds use a short 120 delay so the notification can be checked quickly.
 */
using SA.iOS.UnityEx;
using UnityEngine;



public class LocalNotifications : MonoBehaviour {


    public string Title = string.Empty;
    public string Message = string.Empty;
    public int FireTimeInDays = 7;

	void Start () {

        int NotificationTime;
        if(UnityEngine.Debug.isDebugBuild)
        {
            NotificationTime = 120;
        }
        else
        {
            // 86400 per day times FireTimeInDays, so the default 7 gives 604800.
            NotificationTime = (60 * 60 * 24) * FireTimeInDays;
        }
        SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
        SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(Title, Message, NotificationTime);
    }
	
	
}
