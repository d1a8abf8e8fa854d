// The level's result: LevelStatistic counting what the player reports, and GameController scoring each kind of
// condition at the end of a run (GetLastResult through the win report), the medal and the saved stars.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelStatisticTests : GameTest
{
    [Fact]
    public void CountsEachKindFromEverySourceUntilCleared()
    {
        var updates = new List<(object, int)>();
        int resets = 0;
        LevelStatistic.Update += (kind, n) => updates.Add((kind, n));
        LevelStatistic.ResetAll += () => resets++;

        RuleKit.Count(ConditionType.star, 2);                                       // the PlayerController game
        RuleKit.Raise(typeof(Sytatro.Player), "ConditionAdd", ConditionType.star);  // the Sytatro game
        RuleKit.Raise(typeof(GameController), "AddGameSecond");                     // the game timer

        Assert.Equal(3, LevelStatistic.Get(ConditionType.star));
        Assert.Equal(1, LevelStatistic.Get(ConditionType.time));
        Assert.Equal(0, LevelStatistic.Get(ConditionType.jump));
        Assert.Equal(new (object, int)[] { (ConditionType.star, 1), (ConditionType.star, 2), (ConditionType.star, 3), (ConditionType.time, 1) }, updates);

        LevelStatistic.Clear();
        Assert.Equal(1, resets);
        Assert.Equal(0, LevelStatistic.Get(ConditionType.star));
        Assert.Equal(0, LevelStatistic.Get(ConditionType.time));
    }
}

public class ScoringTests : GameTest
{
    /// <summary>Starts level 0 of pack 1 as its button does, its level info holding these conditions.</summary>
    static void Play(params (ConditionType kind, int value)[] conditions)
    {
        Start();
        GameController.Start(1, 0);
        Host.Frame();
        var list = GameController.CurrLevelInfo.DayMode.Conditions;
        list.Clear();
        foreach (var c in conditions) list.Add(new ConditionInfo { Type = c.kind, Value = c.value });
    }

    static LevelResult End(string report)
    {
        RuleKit.Raise(typeof(PlayerController), report);
        return GameController.LastResult;
    }

    [Theory]
    [InlineData(ConditionType.star, 3, 4, false)]   // stars: exactly the number asked (3 of 3 in JobTests 5)
    [InlineData(ConditionType.time, 30, 30, true)]  // time, jump, trump, banana, bubble, brick: at most the value
    [InlineData(ConditionType.time, 30, 31, false)]
    [InlineData(ConditionType.glove, 5, 1, true)]   // punchbag, flag, flame, glove: any at all
    [InlineData(ConditionType.glove, 5, 0, false)]
    public void EachKindOfConditionIsMetByItsOwnRule(ConditionType kind, int value, int count, bool met)
    {
        Play((kind, value));
        RuleKit.Count(kind, count);
        var r = End("WinAction");
        Assert.True(r.LevelCompleted);
        Assert.Equal(1, r.MaxStarCount);
        Assert.Equal(new[] { count }, r.ConditionsResult);
        Assert.Equal(new[] { met }, r.IsCompleted);
        Assert.Equal(met, r.IsMedal);
    }

    [Fact]
    public void AMissedConditionWithholdsTheMedalAndTheSavedStarsAreThoseCollected()
    {
        Play((ConditionType.star, 3), (ConditionType.jump, 2));
        RuleKit.Count(ConditionType.star, 3);
        RuleKit.Count(ConditionType.jump, 3);
        var r = End("WinAction");
        Assert.Equal(new[] { true, false }, r.IsCompleted);
        Assert.False(r.IsMedal);
        Assert.Equal(3, r.StarCount);
        var saved = Progress.GetProgress(1, 0, true);
        Assert.Equal((ModeState.Passed, 3, false), (saved.State, saved.StarCount, saved.IsMedal));
    }

    [Fact]
    public void OnlyTheFirstEndOfARunCounts()
    {
        Play((ConditionType.star, 1));
        RuleKit.Count(ConditionType.star, 1);
        var won = End("WinAction");
        Assert.Same(won, End("FailAction"));
        Assert.Equal(1, LevelStatistic.Get(ConditionType.star));
        Assert.Equal(0f, Time.timeScale);
    }
}
