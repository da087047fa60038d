// Stand-in for the plug-in that schedules the phone's local notifications (no phone here):
// it keeps the schedule, one notification an id, and writes each to Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public enum NotificationExecuteMode { Inexact }

    public static readonly SortedDictionary<int, (long delay, string message)> scheduled = new SortedDictionary<int, (long delay, string message)>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor,
        bool sound, bool vibrate, bool lights, NotificationExecuteMode executeMode)
    {
        scheduled[id] = (delay, message);
        Debug.Log("Notification " + id + " in " + delay + " s, at " + DateTime.Now.AddSeconds(delay).ToString("yyyy-MM-dd HH:mm") + ": " + title + message);
    }

    public static void CancelAllNotifications()
    {
        scheduled.Clear();
        Debug.Log("Notifications cancelled");
    }
}
