// Inventory: losing a life from full starts the life clock, game seconds bring the life back and the cap stops the
// clock, a first launch starts it (offline regeneration at launch is JobTests 21); coins and boosts never go below zero.
using System;
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
    /// <summary>The player starts with these lives, the last one gained that many seconds ago.</summary>
    static void Launch(int lives, double secondsAgo)
    {
        PlayerPrefs.SetInt(Inventory.prefLife, lives);
        PlayerPrefs.SetString(Inventory.prefLastLifeUpdateTime, DateTime.Now.AddSeconds(-secondsAgo).ToString());
        new GameObject("Inventory").AddComponent<Inventory>();
    }

    static void GameSeconds(int n)
    {
        for (int i = 0; i < n; i++) RuleKit.Raise(typeof(GameController), "AddGameSecond");
    }

    static DateTime SavedTime { get { return DateTime.Parse(PlayerPrefs.GetString(Inventory.prefLastLifeUpdateTime)); } }

    [Fact]
    public void LosingALifeWhenFullStartsTheClockAndTheCapStopsIt()
    {
        Launch(5, 1000);
        GameSeconds(10);
        Assert.Equal(5, Inventory.Life);
        Inventory.RemoveLifes(1);
        Assert.Equal(4, PlayerPrefs.GetInt(Inventory.prefLife));
        Assert.Equal(180, Inventory.SecondToNextLifeRegenerate);
        Assert.InRange((DateTime.Now - SavedTime).TotalSeconds, -2, 2);
        GameSeconds(179);
        Assert.Equal(4, Inventory.Life);
        GameSeconds(2);
        Assert.Equal(5, Inventory.Life);
        int left = Inventory.SecondToNextLifeRegenerate;
        GameSeconds(200);
        Assert.Equal(left, Inventory.SecondToNextLifeRegenerate);
        Inventory.RemoveLifes(2);
        Inventory.AddLifes(3);                          // past the cap: the clock stops all the same
        GameSeconds(200);
        Assert.Equal(left, Inventory.SecondToNextLifeRegenerate);
    }

    [Fact]
    public void AFirstLaunchStartsTheClockNow()
    {
        new GameObject("Inventory").AddComponent<Inventory>();
        Assert.Equal(180, Inventory.SecondToNextLifeRegenerate);
        Assert.InRange((DateTime.Now - SavedTime).TotalSeconds, -2, 2);
    }

    [Fact]
    public void TimeAwayThatFillsTheLivesLeavesTheClockStoppedAtNow()
    {
        Launch(3, 400);
        Assert.Equal(5, Inventory.Life);
        Assert.InRange((DateTime.Now - SavedTime).TotalSeconds, -2, 2);
    }

    [Fact]
    public void CoinsAndBoostsNeverGoBelowZero()
    {
        Launch(5, 0);
        Inventory.AddCoins(30);
        Inventory.RemoveCoins(50);
        Inventory.AddBoost(2, BoostType.Fire);
        Inventory.RemoveBoost(5, BoostType.Fire);
        Assert.Equal((0, 0), (Inventory.Coin, Inventory.BoostFire));
        Assert.Equal((0, 0), (PlayerPrefs.GetInt(Inventory.prefCoin), PlayerPrefs.GetInt(Inventory.prefBoostFire)));
    }
}
