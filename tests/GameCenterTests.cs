// GameCenterBase: reports queue until sign-in, merge per id while waiting (deltas add up, an override replaces),
// go out one by one; after sign-in deltas build on the kept value, never lower it, and stop at completion;
// reports not "in time" wait for the next one that is.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameCenterTests : GameTest
{
    static double Kept(string id)
    {
        double value = -1;
        Social.LoadAchievements(all => { foreach (var a in all) if (a.id == id) value = a.percentCompleted; });
        return value;
    }

    static void Report(string id, double percent, bool isOverride = false)
    {
        GameCenterBase.AddProgress(new ReportOperation(id, percent, isOverride), true);
    }

    [Fact]
    public void ReportsBeforeSignInMergePerIdAndGoOutAtSignIn()
    {
        var sent = new List<string>();
        System.Action<string> platform = line => { if (line.StartsWith("Social.ReportProgress(") && line.EndsWith("kept")) sent.Add(line); };
        Debug.Logged += platform;
        try
        {
            Report("A", 1);
            Report("A", 2);
            Report("B", 5);
            Report("B", 40, true);
            Assert.Empty(sent);
            GameCenter.Init();
        }
        finally { Debug.Logged -= platform; }
        Assert.Equal(3, Kept("A"));
        Assert.Equal(40, Kept("B"));
        Assert.Equal(3, sent.Count);                    // A, B and the launch count that signing in adds
    }

    [Fact]
    public void AfterSignInProgressBuildsOnTheKeptValueAndNeverGoesDown()
    {
        GameCenter.Init();
        Report("A", 30);
        RuleKit.Relaunch(typeof(GameCenterBase));       // the next launch signs in and loads A at 30
        GameCenter.Init();
        Report("A", 5);
        Assert.Equal(35, Kept("A"));
        Report("A", 10, true);
        Assert.Equal(35, Kept("A"));
        Report("A", 100, true);
        Report("A", 1);
        Assert.Equal(100, Kept("A"));
    }

    [Fact]
    public void GameEventsQueueUntilAReportInTime()
    {
        GameCenter.Init();
        RuleKit.Count(ConditionType.jump, 2);           // a jump adds 1 to Speed_100jumps, not in time
        Assert.Equal(-1, Kept("Speed_100jumps"));
        RuleKit.Raise(typeof(GameController), "StartLevelAction", 1, 0, true);
        Assert.Equal(100, Kept("Progress_start"));
        Assert.Equal(2, Kept("Speed_100jumps"));
    }
}
