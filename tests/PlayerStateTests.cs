// The PlayerBase state table as PlayerController walks it: a mechanic moves the state by its row; Dead and Winner are
// final; the gun and the bubble shield the player; an entered state counts its condition once; a mechanic with no row
// leaves the state.
using System;
using UnityEngine;
using Xunit;

public class PlayerStateTests : GameTest
{
    static PlayerController Player()
    {
        Host.BeginBuild();
        var camera = Kit.Obj<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        var go = new GameObject("Player");
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>();
        var input = Kit.Obj<PlayerInput>("Input", go.transform);
        var player = go.AddComponent<PlayerController>();
        player.Set("input", input);
        input.Set("player", player);
        Host.EndBuild();
        return player;
    }

    [Theory]
    [InlineData(MechanicType.Kill, PlayerState.Dead)]
    [InlineData(MechanicType.WinPoint, PlayerState.Winner)]
    public void DeadAndWinnerAreFinal(MechanicType end, PlayerState final)
    {
        var player = Player();
        player.LastMechanic = end;
        foreach (MechanicType m in Enum.GetValues(typeof(MechanicType)))
        {
            player.LastMechanic = m;
            Assert.Equal(final, player.State);
        }
    }

    [Fact]
    public void TheGunAndTheBubbleShieldThePlayer()
    {
        var player = Player();
        player.LastMechanic = MechanicType.BubbleFan;
        player.LastMechanic = MechanicType.Kill;
        Assert.Equal(PlayerState.Fall, player.State);       // the bubble bursts, the player lives
        player.LastMechanic = MechanicType.Cannon;
        player.LastMechanic = MechanicType.Kill;
        player.LastMechanic = MechanicType.Enemy;
        Assert.Equal(PlayerState.InsideGun, player.State);
    }

    [Fact]
    public void AJumpCountsOnceAndAMechanicWithoutARowKeepsTheState()
    {
        var player = Player();
        int changes = 0;
        PlayerController.StateAction += (a, b) => changes++;
        player.LastMechanic = MechanicType.BouncyTouch;
        player.LastMechanic = MechanicType.BouncyTouch;
        Assert.Equal(PlayerState.Jump, player.State);
        player.LastMechanic = MechanicType.Star;
        Assert.Equal(PlayerState.Jump, player.State);
        Assert.Equal(1, changes);
        Assert.Equal(1, LevelStatistic.Get(ConditionType.jump));
        Assert.Equal(1, LevelStatistic.Get(ConditionType.star));
        player.LastMechanic = MechanicType.VelocityIsZero;
        Assert.Equal(PlayerState.Static, player.State);
    }
}
