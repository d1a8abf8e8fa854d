// Progress: SetProgress (best stars kept on disk, the medal counted once) and the pack unlocks by stars, by
// medals and by Facebook login; saved progress of a pack whose levels changed starts over; no file yet loads nothing.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void BestStarsAreKeptOnDisk()
    {
        Start();
        Progress.SetProgress(1, 0, true, 2, false);
        Progress.SetProgress(1, 0, true, 1, false);     // SetProgress reads the saved file again first
        var level = Progress.GetProgress(1, 0, true);
        Assert.Equal((ModeState.Passed, 2), (level.State, level.StarCount));
    }

    [Fact]
    public void TheFirstMedalIsCountedOnceAndOpensTheMedalPack()
    {
        Start();
        Assert.False(Progress.GetProgress(2).IsOpen);   // Sytatro: one medal needed
        PacksInfo.GetInfo(0).MinStarCount = 1;
        var medals = new List<int>();
        Progress.ActionMedalCount += medals.Add;
        Progress.SetProgress(1, 0, true, 0, true);      // a medal with no star (a level asking none)
        Progress.SetProgress(1, 0, true, 0, true);
        Assert.Equal(new[] { 1 }, medals);
        Assert.True(Progress.GetProgress(2).IsOpen);
        Assert.Equal(ModeState.Opened, Progress.GetProgress(2, 0, true).State);
        Assert.False(Progress.GetProgress(0).IsOpen);   // medals do not open a star pack
    }

    [Fact]
    public void AStarPackOpensWhenTheStarsReachItsCount()
    {
        Start();
        PacksInfo.GetInfo(0).MinStarCount = 5;
        var opened = new List<int>();
        Progress.ActionPackUpdate += p => { if (p.IsOpen) opened.Add(p.Id); };
        Progress.SetProgress(1, 0, true, 3, false);
        Assert.False(Progress.GetProgress(0).IsOpen);
        Progress.SetProgress(1, 1, true, 2, false);
        Assert.True(Progress.GetProgress(0).IsOpen);
        Assert.Equal(ModeState.Opened, Progress.GetProgress(0, 0, true).State);
        Assert.False(Progress.GetProgress(2).IsOpen);   // stars do not open a medal pack
        Progress.SetProgress(1, 2, true, 3, false);
        Assert.Single(opened, 0);
    }

    [Fact]
    public void FacebookLoginOpensPackZero()
    {
        var profile = Path.Combine(DataPath, "profile.json");
        File.WriteAllText(profile, "{\"id\":\"7\",\"name\":\"Jane Sample\"}");
        Environment.SetEnvironmentVariable("FB_PROFILE", profile);
        Start();
        Assert.Equal(FBState.NotLogin, FacebookManager.State);
        Assert.False(Progress.GetProgress(0).IsOpen);
        FacebookManager.Login();
        Host.Frame();                                   // logged in; the profile comes a frame later
        Assert.Equal(FBState.Login, FacebookManager.State);
        Assert.True(Progress.GetProgress(0).IsOpen);
        Assert.Equal(ModeState.Opened, Progress.GetProgress(0, 0, true).State);
    }

    [Fact]
    public void SavedProgressOfAPackWhoseLevelsChangedStartsOver()
    {
        var changed = new PackProgress { Id = 1, IsOpen = true, Levels = new[] { new LevelProgress { Id = 0, DayMode = new ModeProgress { State = ModeState.Passed, StarCount = 3 } } } };
        var kept = new PackProgress(PacksInfoFromResources(2)) { IsOpen = true };
        kept.Levels[0].DayMode.StarCount = 2;
        SaverLoader.SaveClass(Path.Combine(DataPath, GameInfo.ProgressPath + ".txt"), new List<PackProgress> { changed, kept });
        Start();
        Assert.Equal(0, Progress.GetProgress(1, 0, true).StarCount);
        Assert.Equal(4, Progress.GetProgress(1).Levels.Length);
        Assert.Equal(2, Progress.GetProgress(2, 0, true).StarCount);
    }

    [Fact]
    public void LoadingBeforeTheFirstSaveGivesFalse()
    {
        var packs = new List<PackProgress>();
        Assert.False(new ResourcesSaverLoader(Path.Combine(DataPath, "none.txt")).Load(ref packs));
        Assert.Null(packs);
    }

    static PackInfo PacksInfoFromResources(int id)
    {
        return Help.LoadList<PackInfo>("packsInformation", FileType.xml, FilePathType.dataPath).Find(p => p.Id == id);
    }
}
