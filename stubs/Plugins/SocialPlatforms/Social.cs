// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms, GameCenterPlatform):
// sign-in succeeds; reported achievement progress is kept per id, printed and loaded back; reset clears it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unlike Unity's IAchievement, this one has no ReportProgress method of its own; progress goes
    /// only through Social.ReportProgress.
    /// </summary>
    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
        DateTime lastReportedDate { get; }
    }

    /// <summary>
    /// Unity's ILocalUser also extends IUserProfile and has friends, underage and LoadFriends; this
    /// stub has only authenticated and Authenticate.
    /// </summary>
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    // The platform's kept state (stand-in only): progress per achievement id.
    class AchievementStore : ILocalUser
    {
        public static readonly AchievementStore Instance = new AchievementStore();
        public readonly Dictionary<string, Achievement> Reported = new Dictionary<string, Achievement>();
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Social: local user signed in");
            if (callback != null) callback(true);
        }
    }

    class Achievement : IAchievement
    {
        public string id { get; set; }
        public double percentCompleted { get; set; }
        public bool completed { get { return percentCompleted >= 100; } }
        public bool hidden { get; set; }
        public DateTime lastReportedDate { get; set; }
        public Achievement Copy() { return (Achievement)MemberwiseClone(); }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get { return AchievementStore.Instance; } }

        public static IAchievement CreateAchievement() { return new Achievement { id = "" }; }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            var store = AchievementStore.Instance;
            bool ok = store.authenticated && !string.IsNullOrEmpty(achievementID);
            if (ok) store.Reported[achievementID] = new Achievement { id = achievementID, percentCompleted = progress, lastReportedDate = DateTime.Now };
            Debug.Log(string.Format("Social.ReportProgress({0}, {1}): {2}", achievementID, progress, ok ? "kept" : "refused, not signed in"));
            if (callback != null) callback(ok);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            var store = AchievementStore.Instance;
            IAchievement[] list = store.authenticated ? store.Reported.Values.Select(a => (IAchievement)a.Copy()).ToArray() : new IAchievement[0];
            Debug.Log("Social.LoadAchievements: " + list.Length + " achievement(s)");
            if (callback != null) callback(list);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static bool ShowsCompletionBanner { get; private set; }

        public static void ResetAllAchievements(Action<bool> callback)
        {
            AchievementStore.Instance.Reported.Clear();
            Debug.Log("GameCenterPlatform.ResetAllAchievements: cleared");
            if (callback != null) callback(true);
        }

        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
            ShowsCompletionBanner = value;
            Debug.Log("GameCenterPlatform.ShowDefaultAchievementCompletionBanner(" + value + ")");
        }
    }
}
