// Stand-in for UM_NotificationController: local notifications held in a table and printed, not shown.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class UM_NotificationController : Singleton<UM_NotificationController>
{
    private int lastId;
    private readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        lastId++;
        scheduled[lastId] = title + ": " + message;
        Console.WriteLine("notification scheduled: " + lastId + " in " + seconds + "s: " + title + ": " + message);
        return lastId;
    }

    public void CancelAllLocalNotifications()
    {
        scheduled.Clear();
        Console.WriteLine("notifications cancelled");
    }
}
