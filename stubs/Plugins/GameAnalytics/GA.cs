// Stand-in for the GameAnalytics SDK: GA.API.Design design events and GA.API.User user data, kept and printed.
using System.Collections.Generic;
using UnityEngine;

public class GA
{
    public static readonly GA_API API = new GA_API();
}

public class GA_API
{
    public readonly GA_Design Design = new GA_Design();
    public readonly GA_User User = new GA_User();
}

public class GA_Design
{
    public readonly List<KeyValuePair<string, float?>> Events = new List<KeyValuePair<string, float?>>();

    public void NewEvent(string eventName) { Add(eventName, null); }
    public void NewEvent(string eventName, float eventValue) { Add(eventName, eventValue); }

    void Add(string eventName, float? value)
    {
        Events.Add(new KeyValuePair<string, float?>(eventName, value));
        Debug.Log("GA design event " + eventName + (value.HasValue ? " = " + value.Value : ""));
    }
}

public class GA_User
{
    public enum Gender { Unknown, male, female }

    public Gender UserGender { get; private set; }
    public int? BirthYear { get; private set; }
    public int? FriendCount { get; private set; }

    public void NewUser(Gender gender, int? birth_year, int? friend_count)
    {
        UserGender = gender; BirthYear = birth_year; FriendCount = friend_count;
        Debug.Log(string.Format("GA user gender {0}, birth year {1}, friends {2}", gender, birth_year, friend_count));
    }
}
