/*
 * Implements the analytics interface on top of GA.API design events. Every level event sends two
 * progression events that carry the same status and level in different path orders, and a win also
 * sends two time events first. Levels are reported one-based and zero-padded, so pack 3, level 0
 * reads "03_01". Session start and dispose do nothing here.
 */
using UnityEngine;
using System;

public class MyGameAnalytics : MyBaseAnalytics, IAnalytics
{
	public void StartSession(){}
	public void Dispose(){}

    public void LogScreen(string name)
    {
        GA.API.Design.NewEvent("Screen:" + name);
    }	

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        GA.API.Design.NewEvent(eventCategory + ":" + eventAction + ":" + eventLabel, value);
    }

    #region GA_Event
    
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
		var _gender = GA_User.Gender.Unknown;
		// true maps to male and false to female; a null gender stays Unknown.
		if(gender.HasValue) _gender = (gender.Value) ? GA_User.Gender.male : GA_User.Gender.female;
		GA.API.User.NewUser(_gender, year, friends_count);
	}

	private static void SendTimeDesignEvent(
		int packId
		, int levelId
		, bool isDayMode
		, LevelResult result
		)
	{
		var progress = Progress.GetProgress(packId, levelId, isDayMode);

		// Time per star is the level time divided by StarCount + 1, and the + 1 keeps the divisor
		// above zero when there are no stars. Example: a time of 60 with 2 stars gives 20.
		GA.API.Design.NewEvent(
			string.Format("TimeForStar:Level {0}_{1}"
			              , _convertId(packId)
			              , _convertId(levelId + 1)
		              ), result.LevelTime / (progress.StarCount + 1));

		GA.API.Design.NewEvent(
			string.Format("TimeForAll:Level {0}_{1}"
		                      , _convertId(packId)
		                      , _convertId(levelId + 1)
	                      ), result.LevelTime);
	}

	private static void SendProgressionEvent(
		int packId
		, int levelId
		, bool isDayMode
		, string status
		)
	{
		var progress = Progress.GetProgress(packId, levelId, isDayMode);
		// For pack 3, level 0 and status "Win" this sends "States1:Win:Level 03_01".
		GA.API.Design.NewEvent(string.Format("States1:{0}:Level {1}_{2}", status
												   , _convertId(packId)
		                                  		   ,_convertId(levelId + 1)
												 ));

		// The format arguments are reordered, so the same call sends "States2:Level 03_01:Win".
		GA.API.Design.NewEvent(string.Format("States2:Level {1}_{2}:{0}", status
												   , _convertId(packId)
		                                  		   ,_convertId(levelId + 1)
												 ));
	}
	#endregion
}
