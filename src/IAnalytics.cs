/*
 * Declares an analytics backend contract covering session start, screen and event logging, level
 * lifecycle reports, user details and disposal.
 */
using Facebook.MiniJSON;
using UnityEngine;


public interface IAnalytics
{

	void StartSession();
	void LogScreen(string name);
	void LogEvent(string eventCategory, string eventAction, string eventLabel, long value);
	void Dispose();
	
	void WinLevel(int packId, int levelId, bool isDayMode, LevelResult result);
	void FailLevel(int packId, int levelId, bool isDayMode, LevelResult result);
	void ReloadLevel(int packId, int levelId, bool isDayMode, LevelResult result);
	void StartLevel(int packId, int levelId, bool isDayMode);
	/// <summary>
	/// Every user field is nullable, so a caller can pass null for any value it lacks.
	/// </summary>
	void User(int? year, int? minAge, int? maxAge, bool? gender, int? friends_count);
}
