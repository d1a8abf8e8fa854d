/*
 * Adapts a GoogleAnalyticsV3 component to the analytics interface. Starting a session also sets
 * the user id to the device identifier. Level outcomes become events whose category carries the
 * status, such as "Status Win", and whose action names the one-based level. A win also logs two
 * time events. User data is accepted but nothing is sent for it.
 */
using System;

public class MyGoogleAnalytics : MyBaseAnalytics, IAnalytics

{
    private GoogleAnalyticsV3 googleAnalitics;
    public MyGoogleAnalytics(GoogleAnalyticsV3 googleAnalitics)
    {
        this.googleAnalitics = googleAnalitics;
    }

    public void StartSession()
    {
        googleAnalitics.StartSession();
        // Uses the device's unique identifier as the user id, so every report from one device
        // shares that id.
        googleAnalitics.SetUserIDOverride(deviceId);
    }
    public void LogScreen(string name)
    {
        googleAnalitics.LogScreen(name);
    }
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        googleAnalitics.LogEvent(eventCategory, eventAction, eventLabel, value);
    }
    public void Dispose()
    {
        googleAnalitics.Dispose();
    }

    #region SubEvents
    public void WinLevel(int packId, int levelId, bool isDayMode, LevelResult result)
    {
        SendTimeDesignEvent(packId, levelId, isDayMode, result);
        SendProgressionEvent(packId, levelId, isDayMode, "Win");
    }

    public void FailLevel(int packId, int levelId, bool isDayMode, LevelResult result)
    {
        SendProgressionEvent(packId, levelId, isDayMode, "Fail");
    }

    public void ReloadLevel(int packId, int levelId, bool isDayMode, LevelResult result)
    {
        SendProgressionEvent(packId, levelId, isDayMode, "Reload");
    }

    public void StartLevel(int packId, int levelId, bool isDayMode)
    {
        SendProgressionEvent(packId, levelId, isDayMode, "Start");
    }

    public void User(int? year, int? minAge, int? maxAge, bool? gender, int? friends_count)
    {

    }


    private void SendTimeDesignEvent(
		int packId
		, int levelId
		, bool isDayMode
		, LevelResult result
		)
    {
        var progress = Progress.GetProgress(packId, levelId, isDayMode);

        // The cast to long is applied before dividing, so the division is integer: a time that
        // casts to 65 with 2 stars gives 65 / 3 = 21.
        googleAnalitics.LogEvent("Time", string.Format("Level {0}_{1}"
                          , _convertId(packId)
            , _convertId(levelId + 1)
            ), string.Empty, (long)result.LevelTime / (progress.StarCount + 1));

        // The total level time is logged under "TimeAll", with the same level action and an empty
        // label.
        googleAnalitics.LogEvent("TimeAll", string.Format("Level {0}_{1}"
	        , _convertId(packId)
	        , _convertId(levelId + 1)
	    ), string.Empty, (long)result.LevelTime);
    }
    private void SendProgressionEvent(
		int packId
		, int levelId
		, bool isDayMode
		, string status
		)
    {
        var progress = Progress.GetProgress(packId, levelId, isDayMode);
        // Pack 2, level 4 with status "Fail" logs category "Status Fail" and action "Level 02_05",
        // with an empty label and a value of 0.
        googleAnalitics.LogEvent("Status " + status, string.Format("Level {0}_{1}", _convertId(packId)
            , _convertId(levelId + 1)
		)
        , string.Empty, 0);
    }
    #endregion
}
