// Jobs 1 to 7 of DESIGN.md, played through the example's scenes as a player would: start, menus, starting a level,
// aiming and launching, winning, failing, and the in-game menu.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTestsFlow : GameTest
{
    static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    static string[] Conditions() { return GameObject.Find("Conditions").GetComponentsInChildren<Text>().Select(t => t.text).ToArray(); }

    static UILevelButton[] Levels(string grid) { return GameObject.Find(grid).GetComponentsInChildren<UILevelButton>(); }

    /// <summary>The game starts, then main menu -> Circus pack -> a level of it, loaded.</summary>
    static GameObject PlayLevel(int level = 0)
    {
        Start();
        return Enter(level);
    }

    static GameObject Enter(int level)
    {
        Click("PlayButton");
        Click("Pack1Button");
        Host.Run(0.5f);
        Click("LevelButton(Clone) " + (level + 1));
        Host.Run(0.2f);
        if (level == 0)                                             // the tutorial over the controls: skipped
        {
            Click("SkipTrainingButton");
            Host.Run(2.2f);
        }
        return GameObject.Find("Player");
    }

    /// <summary>The player takes the three stars and stays in the finish until the win is sent.</summary>
    static void Win()
    {
        foreach (var star in new[] { "Star1", "Star2", "Star3" }) Device.Contact("Player", star, true, "enter");
        Device.Contact("Player", "Finish", true, "stay", 3.2f);
        Host.Run(3.2f);
    }

    [Fact]
    public void Job01_StartLoadsPacksAndProgressAndShowsTheMainMenu()
    {
        Start();
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(new[] { "Facebook", "Circus", "Sytatro" }, PacksInfo.PackInfo.Select(p => p.Name));
        var counted = new[] { ConditionType.star, ConditionType.jump, ConditionType.time };   // what the game counts
        Assert.All(PacksInfo.PackInfo.SelectMany(p => p.Levels).SelectMany(l => l.DayMode.Conditions), c => Assert.Contains(c.Type, counted));
        Assert.True(Progress.GetProgress(1).IsOpen);                // the first star pack opens on the first start
        Assert.Contains("<PackProgress>", File.ReadAllText(Path.Combine(DataPath, "packProgress.txt")));
        var screen = Device.Show();
        Assert.Equal(new[] { "[MainMenu]" }, screen.Split('\n').Where(l => l.StartsWith("[")).Select(l => l.Trim()));
        Assert.Contains("controls: PlayButton, SettingsButton, AchievementsButton", screen);
    }

    [Fact]
    public void Job02_MenusShowPacksLevelsSettingsAndBonusLevels()
    {
        Start();
        Progress.SetProgress(1, 0, true, 2, false);                 // level 1 of Circus played before: 2 stars
        Click("PlayButton");
        Assert.True(Active("PackMenu") && !Active("MainMenu"));
        Assert.Equal(("2", "0", "locked"), (TextOf("AllStars"), TextOf("AllMedals"), TextOf("PackStars")));
        Assert.False(GameObject.Find("Pack0Button").GetComponent<Button>().interactable);
        Assert.Equal("need 1 medal", TextOf("Pack2Need"));
        Click("PacksRightButton");
        Assert.Equal(("Circus", "2 / 12"), (TextOf("PackName"), TextOf("PackStars")));

        Click("Pack1Button");
        Host.Run(0.5f);
        Assert.Equal(("Circus", "2 / 12"), (TextOf("PackTitle"), TextOf("LevelsStars")));
        var levels = Levels("LevelGrid");
        Assert.Equal(4, levels.Length);
        Assert.Equal("stars_2", levels[0].transform.Find("LevelStars").GetComponent<Image>().sprite.name);
        Assert.Equal(new[] { true, true, false, false }, levels.Select(l => l.GetComponent<Button>().interactable));
        Click("LevelsBackButton");
        Assert.True(Active("PackMenu") && !Active("LevelMenu"));

        Click("BonusLevelsButton");
        Host.Run(0.3f);
        Assert.Equal(3, Levels("BonusLevelGrid").Count(l => !l.GetComponent<Button>().interactable)); // Sytatro, locked
        Click("BonusBackButton");
        Assert.True(Active("PackMenu") && !Active("BonusLevelMenu"));
        Click("PacksBackButton");
        Click("SettingsButton");
        Assert.True(Active("Settings") && !Active("MainMenu"));
        Click("SettingsBackButton");
        Assert.True(Active("MainMenu") && !Active("Settings"));
    }

    [Fact]
    public void Job03_LevelButtonLoadsTheSceneAndShowsTheGameMenu()
    {
        Assert.NotNull(PlayLevel());
        Assert.Equal("Level_1_0", Application.loadedLevelName);
        Assert.True(Active("GameMenu") && Active("InGameMenu") && !Active("LevelMenu") && !Active("LevelLoading"));
        Assert.Equal(new[] { "star : 0 / 3", "jump : 0 / 2" }, Conditions());
        var icon = GameObject.Find("StarIcon1").GetComponent<Image>();
        Assert.NotEqual(Color.yellow, icon.color);
        Device.Contact("Player", "Star1", true, "enter");            // a star taken counts and lights the first icon
        Assert.Equal(("star : 1 / 3", Color.yellow), (Conditions()[0], icon.color));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]                                              // a mouse with no touch, as in the editor
    public void Job04_DragFromThePlayerAimsShowsTheTrajectoryAndLaunches(bool mouse)
    {
        var player = PlayLevel();
        var trajectory = GameObject.Find("Trajectory");
        // The player stands at world (-6, -3): screen (208, 144) on the 1280 x 720 screen, 72 pixels to a unit.
        if (mouse) Input.Mouse(new Vector2(208, 144), true); else Device.Down(208, 144);
        Host.Frame();
        if (mouse) Input.Mouse(new Vector2(64, 72)); else Device.Move(64, 72);   // pulled 2.2 units back, down-left
        Host.Frame();
        Assert.True(trajectory.GetComponent<MeshRenderer>().enabled);
        var path = trajectory.GetComponent<MeshFilter>().mesh.vertices;   // from the player, dot by dot, four corners a dot
        Assert.True(path.Length >= 20);
        var fifth = path.Skip(16).Take(4).Aggregate(Vector3.zero, (sum, v) => sum + v / 4f);
        Assert.True(fifth.x > 1f && fifth.y > 0.3f, "the path leaves up and right, as aimed: " + fifth);
        if (mouse) Input.Mouse(new Vector2(64, 72), false); else Device.Up();
        Host.Frame();
        var v = player.GetComponent<Rigidbody2D>().velocity;
        Assert.True(v.x > 0 && v.y > 0, "launched against the pull: " + v);
        Assert.Equal(PlayerState.PowerJump, player.GetComponent<PlayerController>().State);
        Assert.Equal(1, LevelStatistic.Get(ConditionType.jump));
        Assert.False(trajectory.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void Job05_WinShowsStarsAndMedalSavesProgressAndOpensTheNextLevel()
    {
        PlayLevel();
        Win();
        Assert.True(Active("WinMenu"));
        Assert.True(new[] { "WinStar1", "WinStar2", "WinStar3" }.All(s => GameObject.Find(s).GetComponent<Animator>().GetBool("isOn")));
        Assert.True(GameObject.Find("WinMedal").GetComponent<Image>().enabled);
        var saved = XDocument.Load(Path.Combine(DataPath, "packProgress.txt")).Descendants("PackProgress");
        var day = saved.First(p => (int)p.Element("Id") == 1).Descendants("DayMode").Select(d => (string)d.Element("State")).ToArray();
        Assert.Equal(new[] { "Passed", "Opened", "Blocked", "Blocked" }, day);
        Assert.Equal("true", (string)saved.First(p => (int)p.Element("Id") == 2).Element("IsOpen")); // Sytatro: one medal

        Click("WinReloadButton");
        Host.Frame();
        Assert.True(Active("GameMenu") && !Active("WinMenu") && Application.loadedLevelName == "Level_1_0");
        Win();
        Click("WinNextButton");
        Host.Frame();
        Assert.True(Active("GameMenu") && Application.loadedLevelName == "Level_1_1");
        Win();
        Click("WinMenuButton");
        Host.Frame();
        Assert.True(Active("LevelMenu") && Application.loadedLevel == 0);
    }

    [Fact]
    public void Job06_EnemyKillRestartsTheLevel()
    {
        var player = PlayLevel();
        Device.Contact("Player", "Star1", true, "enter");
        Device.Contact("Player", "Enemy", false, "enter");
        Assert.Equal(PlayerState.Dead, player.GetComponent<PlayerController>().State);
        Host.Run(3.2f);
        Assert.True(player == null, "the level scene was loaded again");
        Assert.Equal("Level_1_0", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Star1"));
        Assert.Equal(0, LevelStatistic.Get(ConditionType.star));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("GameMenu") && !Active("PauseMenu"));
    }

    [Fact]
    public void Job07_InGameMenuRevealsHintsPausesReloadsRestartsAndLeaves()
    {
        Start();
        Progress.SetProgress(1, 0, true, 3, true);                  // level 1 won before: level 2 is open
        Enter(0);
        Click("HintButton");
        Host.Frame();
        Assert.True(Active("HintArrow"));

        Click("PauseButton");
        Assert.True(Active("PauseMenu") && !Active("InGameMenu") && Time.timeScale == 0);
        Assert.Equal("Level 1 - 1", TextOf("PauseLevelName"));
        Click("PauseContinueButton");
        Assert.True(!Active("PauseMenu") && Active("InGameMenu") && Time.timeScale == 1);
        Click("PauseButton");
        Click("PauseNextButton");
        Host.Frame();
        Assert.Equal("Level_1_1", Application.loadedLevelName);
        Assert.Equal(new[] { "star : 0 / 3", "time : 0 / 60" }, Conditions());   // the new level's rows

        var player = GameObject.Find("Player");
        Device.Contact("Player", "Star1", true, "enter");
        Click("ReloadButton");
        Host.Frame();
        Assert.True(player == null && Application.loadedLevelName == "Level_1_1");
        Assert.Equal("star : 0 / 3", Conditions()[0]);               // counted again from zero
        Device.Background(true);                                    // the app goes to the background
        Assert.True(Active("PauseMenu") && Time.timeScale == 0);
        player = GameObject.Find("Player");
        Click("PauseRestartButton");
        Host.Frame();
        Assert.True(player == null && !Active("PauseMenu") && Time.timeScale == 1);
        Click("PauseButton");
        Click("PauseMenuButton");
        Host.Frame();
        Assert.True(Active("LevelMenu") && !Active("GameMenu") && Application.loadedLevel == 0);
    }
}
