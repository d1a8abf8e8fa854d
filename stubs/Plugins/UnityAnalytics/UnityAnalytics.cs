// Stand-in for Unity Cloud Analytics (UnityEngine.Cloud.Analytics): keeps and prints the events and user data it is given.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public enum Gender { Male, Female, Unknown }

    public static class UnityAnalytics
    {
        public static string AppId { get; private set; }
        public static Gender UserGender { get; private set; } = Gender.Unknown;
        public static int? UserBirthYear { get; private set; }
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Events = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static void StartSDK(string appId)
        {
            AppId = appId;
            Debug.Log("UnityAnalytics started, app id " + appId);
        }

        /// <summary>
        /// This only keeps a copy in Events and logs it, while Unity Analytics sends the event to
        /// its service; a null eventData is kept as an empty dictionary.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            Events.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, data));
            Debug.Log("UnityAnalytics event " + customEventName + " {" + string.Join(", ", data.Select(kv => kv.Key + ": " + kv.Value)) + "}");
        }

        public static void SetUserGender(Gender gender) { UserGender = gender; Debug.Log("UnityAnalytics user gender " + gender); }
        public static void SetUserBirthYear(int birthYear) { UserBirthYear = birthYear; Debug.Log("UnityAnalytics user birth year " + birthYear); }
    }
}
