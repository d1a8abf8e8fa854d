/*
 * Sends game events to Unity Analytics as custom events. Each level outcome becomes a time event
 * keyed by pack and level, plus a progression event whose name starts with Play. Screens become UI
 * events, and profile data sets the user's gender and birth year. LogEvent and Dispose do nothing.
 */
using UnityEngine;

using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;
using System;

public class MyUnityAnalytics : MyBaseAnalytics, IAnalytics
{
    public MyUnityAnalytics() { }
    
    public void StartSession()
    {
        UnityAnalytics.StartSDK(GameInfo.UnityAnalyticsId);        
    }

    public void LogScreen(string name)
    {
        string eventName = "UI";

        var eventData = new Dictionary<string, object>();
        eventData.Add("Screen", name);

        UnityAnalytics.CustomEvent(eventName, eventData);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        //do nothing
    }

    public void Dispose()
    {
        //do nothing
    }

    /// <summary>
    /// Only wins send the per-star time; fails and reloads send just the total time.
    /// </summary>
    public void WinLevel(int packId, int levelId, bool isDayMode, LevelResult result)
    {
        SendTimeDesignEvent(packId, levelId, isDayMode, result, "TimeWin");
        SendAllTimeDesignEvent(packId, levelId, isDayMode, result, "AllTimeWin");
        SendProgressionEvent(packId, levelId, isDayMode, "Win");
    }

    public void FailLevel(int packId, int levelId, bool isDayMode, LevelResult result)
    {
        SendAllTimeDesignEvent(packId, levelId, isDayMode, result, "AllTimeFail");
        SendProgressionEvent(packId, levelId, isDayMode, "Fail");
    }

    public void ReloadLevel(int packId, int levelId, bool isDayMode, LevelResult result)
    {
        SendAllTimeDesignEvent(packId, levelId, isDayMode, result, "AllTimeReload");
        SendProgressionEvent(packId, levelId, isDayMode, "Reload");
    }

    public void StartLevel(int packId, int levelId, bool isDayMode)
    {
        SendProgressionEvent(packId, levelId, isDayMode, "Start");
    }

    /// <summary>
    /// Only gender and year reach Unity Analytics; the age range and friend count are not sent.
    /// Gender is always set, as Unknown when it is null.
    /// </summary>
    public void User(int? year, int? minAge, int? maxAge, bool? gender, int? friends_count)
    {
        Gender g = Gender.Unknown;
        if(gender != null)
        {
            g = gender == true ? Gender.Male : Gender.Female;
        }
        UnityAnalytics.SetUserGender(g);

        if(year != null)
            UnityAnalytics.SetUserBirthYear(year.Value);
    }

    private void SendTimeDesignEvent(int packId, int levelId, bool isDayMode, LevelResult result, string status)
    {
        var eventName = status;
        var eventData = new Dictionary<string, object>();
        // The time is divided by StarCount + 1, so a time of 90 with 2 stars sends 30. The +1
        // keeps zero stars from dividing by zero.
        eventData.Add(string.Format("level {0}_{1}", _convertId(packId), _convertId(levelId + 1)), result.LevelTime / (result.StarCount + 1));
        UnityAnalytics.CustomEvent(eventName, eventData);
    }

    private void SendAllTimeDesignEvent(int packId, int levelId, bool isDayMode, LevelResult result, string status)
    {
        var eventName = status;
        var eventData = new Dictionary<string, object>();
        eventData.Add(string.Format("level {0}_{1}", _convertId(packId), _convertId(levelId + 1)), result.LevelTime);
        UnityAnalytics.CustomEvent(eventName, eventData);
    }

    private void SendProgressionEvent(int packId, int levelId, bool isDayMode,string status)
    {
        var progress = Progress.GetProgress(packId, levelId, isDayMode);

        // The status gives event names such as PlayWin, PlayFail, PlayReload and PlayStart.
        var eventName = "Play" + status;
        var eventData = new Dictionary<string, object>();
        // The level key is the converted pack id with the converted levelId + 1, the same pair the
        // time events use in their key.
        eventData.Add("level", string.Format("{0}_{1}", _convertId(packId), _convertId(levelId + 1)));
        UnityAnalytics.CustomEvent(eventName, eventData);        
    }
}
