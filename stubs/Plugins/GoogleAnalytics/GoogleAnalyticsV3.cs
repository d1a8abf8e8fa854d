// Stand-in for Google Analytics for Unity (GoogleAnalyticsV3 component): keeps and prints the hits it is given.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public bool SessionStarted { get; private set; }
    public string UserId { get; private set; }
    public readonly List<string> Hits = new List<string>();

    public void StartSession() { SessionStarted = true; Hit("session start"); }
    public void SetUserIDOverride(string userId) { UserId = userId; Hit("user id " + userId); }
    public void LogScreen(string title) { Hit("screen " + title); }
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Hit(string.Format("event {0}/{1}/{2} = {3}", eventCategory, eventAction, eventLabel, value));
    }
    public void Dispose() { SessionStarted = false; Hit("dispose"); }

    void Hit(string hit)
    {
        Hits.Add(hit);
        Debug.Log("GoogleAnalytics " + hit);
    }
}
