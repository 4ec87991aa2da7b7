// Stand-in for the Android notifications plug-in (Assets.SimpleAndroidNotifications): nothing is
// sent to a device; a scheduled notification is kept in a list that can be read, and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Heart
    }

    public class PendingNotification
    {
        public int id;
        public DateTime due;
        public string title;
    }

    public static class NotificationManager
    {
        public static readonly List<PendingNotification> pending = new List<PendingNotification>();
        static int last_id;

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon, bool silent)
        {
            PendingNotification notification = new PendingNotification { id = ++last_id, due = DateTime.Now + delay, title = title };
            pending.Add(notification);
            Debug.Log("Notification " + notification.id + " \"" + title + "\" in " + delay);
            return notification.id;
        }

        public static void CancelAll()
        {
            pending.Clear();
        }
    }
}
