/*
 * Forwards game, UI and Facebook events to three analytics back ends. Awake builds the back-end
 * array, starts a session on each, subscribes the static handlers and reports the current Facebook
 * user at once. Each handler logs a debug line through Response and then calls the matching method
 * on every back end, in array order. OnDestroy disposes the back ends and removes the same
 * handlers. The array and the handlers are static, so they are shared by every instance of this
 * component.
 */
using UnityEngine;

public class Analytics : MonoBehaviour
{
    private static bool isDebug = true;
    /// <summary>
    /// Starts empty, so the handler loops do nothing until Awake fills the array.
    /// </summary>
    private static IAnalytics[] UsingAnalytics = new IAnalytics[0];
    /// <summary>
    /// Write-only: an assignment is logged with a coloured prefix, but only while isDebug is true.
    /// </summary>
    protected static string Response { set { if (isDebug) Debug.Log("<b><color=yellow>ANALYTICS</color></b>." + value); } }

    private void Awake()
    {
        // Events reach the back ends in this order. The Google back end wraps the
        // GoogleAnalyticsV3 component on this same GameObject.
        UsingAnalytics = new IAnalytics[]{ 
            new MyGoogleAnalytics(GetComponent<GoogleAnalyticsV3>()),
            new MyGameAnalytics(),
            new MyUnityAnalytics()
        };

        //Инициализируем все аналитики, что встречаются в UsingAnalytics
        StartAnalytics();

        //Добавляем действия на все возможные случаи
        GameController.FailLevelAction += FailLevel;
        GameController.WinLevelAction += WinLevel;
        GameController.ForceReloadLevelAction += ReloadLevel;
        GameController.StartLevelAction += StartLevel;
        UIController.ScreenStateAction += LogScreen;
        FacebookManager.FBUserAction += FBUserHandler;
        // Reports a user who is already known before this subscription; the handler ignores a null
        // user.
        FBUserHandler(FacebookManager.User);
    }

    private void OnDestroy()
    {
        //Dispose all Analytics from UsingAnalytics
        DisposeAnalytics();

        //Убираем действия с выпавших случаев
        GameController.FailLevelAction -= FailLevel;
        GameController.WinLevelAction -= WinLevel;
        GameController.ForceReloadLevelAction -= ReloadLevel;
        GameController.StartLevelAction -= StartLevel;
        UIController.ScreenStateAction -= LogScreen;
        FacebookManager.FBUserAction -= FBUserHandler;
    }

    /// <summary>
    /// Инициализация всех аналитик, что встречаются в UsingAnalytics
    /// </summary>
    private static void StartAnalytics()
    {
        foreach (var Class in UsingAnalytics)
            Class.StartSession();
    }

    /// <summary>
    /// Dispose all Analytics from UsingAnalytics
    /// </summary>
    private static void DisposeAnalytics()
    {
        foreach (var Class in UsingAnalytics)
            Class.Dispose();
    }

    private static void FBUserHandler(FBUser user)
    {
        if (user == null) return;
        Response = "User " + user.Name;
        // Only the birth year is sent, and null when there is no birthday; a birthday in 1990
        // sends 1990.
        foreach (var Class in UsingAnalytics)
            Class.User(user.Birth_day.HasValue ? (int?)user.Birth_day.Value.Year : null, user.Age_Range_Min, user.Age_Range_Max, user.Gender, user.Friends_count);
    }

    private static void WinLevel(int packId, int levelId, bool isDayMode, LevelResult result)
    {
        Response = string.Format("Win(pack : {0}, level : {1})", packId, levelId);
        foreach (var Class in UsingAnalytics)
            Class.WinLevel(packId, levelId, isDayMode, result);
    }

    private static void FailLevel(int packId, int levelId, bool isDayMode, LevelResult result)
    {
        Response = string.Format("Fail(pack : {0}, level : {1})", packId, levelId);
        foreach (var Class in UsingAnalytics)
            Class.FailLevel(packId, levelId, isDayMode, result);
    }

    private static void ReloadLevel(int packId, int levelId, bool isDayMode, LevelResult result)
    {
        Response = string.Format("Reload(pack : {0}, level : {1})", packId, levelId);
        foreach (var Class in UsingAnalytics)
            Class.ReloadLevel(packId, levelId, isDayMode, result);
    }

    private static void StartLevel(int packId, int levelId, bool isDayMode)
    {
        Response = string.Format("StartLevel(pack : {0}, level : {1})", packId, levelId);
        foreach (var Class in UsingAnalytics)
            Class.StartLevel(packId, levelId, isDayMode);
    }

    private static void LogScreen(UIState state)
    {
        Response = "LogScreen " + state;
        // The UI state is passed as its enum name.
        foreach (var Class in UsingAnalytics)
            Class.LogScreen(state.ToString());
    }
}
