// Stand-in for Android Native (Stan's Assets): SA_Singleton and AndroidNotificationManager local notifications,
// kept and printed, not delivered.
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> where T : class, new()
{
    static T _instance;
    public static T instance { get { return _instance ?? (_instance = new T()); } }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    int lastId;
    public readonly List<(int id, string title, string message, int seconds)> Scheduled = new List<(int, string, string, int)>();

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        int id = ++lastId;
        Scheduled.Add((id, title, message, seconds));
        Debug.Log(string.Format("AndroidNotificationManager: notification {0} \"{1}\" ({2}) in {3} s", id, title, message, seconds));
        return id;
    }

    public void CancelAllLocalNotifications()
    {
        Debug.Log("AndroidNotificationManager: cancelled " + Scheduled.Count + " notification(s)");
        Scheduled.Clear();
    }
}
