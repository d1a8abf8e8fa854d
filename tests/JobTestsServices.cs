// Jobs 12 to 22 (DESIGN.md), one short test each through the scenes that example/ builds: settings, presets, sounds,
// Facebook, achievements, analytics, the rate prompt, the daily push, the tutorial, the inventory and the UI widgets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test starts the game through GameTest and drives it with clicks, typed text, contacts and
/// simulated time from Host and Device. It then checks PlayerPrefs, files under DataPath, engine
/// and service state, and the Debug lines caught while the test object lives. The constructor
/// starts capturing the log and saves the 2D gravity; Dispose undoes both before the inherited
/// cleanup. The private helpers chain: PlayFirstLevel reaches a level from the main menu, and
/// SkipTraining then Win finish it.
/// </summary>
public class JobTestsServices : GameTest, IDisposable
{
    /// <summary>
    /// Every Debug line logged between construction and Dispose; read by Logged and by the OpenURL
    /// assertions.
    /// </summary>
    readonly List<string> log = new List<string>();
    /// <summary>
    /// Read at construction, before any scene runs, so Dispose can put back the value that job 13's
    /// preset scene overwrites.
    /// </summary>
    readonly Vector2 gravity = Physics2D.gravity;

    /// <summary>
    /// Subscribing in the constructor catches lines logged while Start loads the first scene.
    /// </summary>
    public JobTestsServices() { Debug.Logged += log.Add; }

    /// <summary>
    /// xunit calls this after each test because the class implements IDisposable.
    /// </summary>
    void IDisposable.Dispose()
    {
        // Unsubscribing stops this test's list from receiving lines logged by later tests.
        Debug.Logged -= log.Add;
        Physics2D.gravity = gravity;    // engine state that outlives the test's scenes
        // This is the Dispose inherited from GameTest, since the explicit implementation cannot be
        // called by name; it runs after this class's own cleanup.
        Dispose();
    }

    /// <summary>
    /// Substring match, so the text may sit inside a longer line; with nothing logged the result is
    /// false.
    /// </summary>
    bool Logged(string text) { return log.Any(l => l.Contains(text)); }

    /// <summary>
    /// Matches the exact GameObject name; if no object has it, Find returns null and GetComponent
    /// throws, failing the test there.
    /// </summary>
    static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>From the main menu: the pack's first level is played.</summary>
    static void PlayFirstLevel(int pack) { Click("PlayButton"); OpenFirstLevel(pack); }

    /// <summary>From the pack menu: the pack's first level is played.</summary>
    static void OpenFirstLevel(int pack)
    {
        // The button name is built from the number, so pack 2 gives "Pack2Button".
        Click("Pack" + pack + "Button");
        // Lets the pack menu open before the level buttons are looked up.
        Host.Run(0.3f);
        // Unity names instantiated copies with the "(Clone)" suffix, so the level buttons are
        // found by that name.
        Click("LevelButton(Clone)");
        // One second lets the level scene load before the caller asserts on it.
        Host.Run(1f);
    }

    /// <summary>The tutorial of the first level is skipped and its fade-out run.</summary>
    static void SkipTraining() { Click("SkipTrainingButton"); Host.Run(2.5f); }

    /// <summary>The player stays in the finish until the level is won.</summary>
    static void Win() { Device.Contact("Player", "Finish", true, "stay", 3.5f); Host.Run(4f); }

    static IAchievement[] Achievements()
    {
        // Stays null unless the callback runs before LoadAchievements returns; callers then fail
        // in Single or Empty.
        IAchievement[] kept = null;
        Social.LoadAchievements(a => kept = a);
        return kept;
    }

    /// <summary>FB_PROFILE names a JSON profile, as the Facebook stand-in answers "/me".</summary>
    void Profile(string json)
    {
        // Kept in the test's data folder next to the other saved files.
        var file = Path.Combine(DataPath, "profile.json");
        File.WriteAllText(file, json);
        Environment.SetEnvironmentVariable("FB_PROFILE", file);
    }

    [Fact]
    public void Job12_SettingsSaveSoundTogglesResetAndUnlockProgressOpenLinksAndShowDeviceId()
    {
        Start();
        Click("SettingsButton");
        Click("MusicOffToggle");
        Click("EffectsOffToggle");
        // Both reads default to 1, so the zeros can only come from the toggles writing them.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("musicIsOn", 1), PlayerPrefs.GetInt("effectIsOn", 1)));

        // Unlock then reset: pack 2 closes while pack 1 opens again.
        Click("UnlockAllButton");
        Assert.True(Progress.GetProgress(2).IsOpen);
        Click("ResetProgressButton");
        Assert.False(Progress.GetProgress(2).IsOpen);
        Assert.True(Progress.GetProgress(1).IsOpen);            // the star pack with no stars needed opens again
        // (the reset-achievements button is job 16's)

        Click("FacebookButton");                                // logs in (job 15); once in, the button opens the page
        // The login finishes within this time, so the second click opens the page instead of
        // logging in again.
        Host.Run(0.2f);
        Click("FacebookButton");
        Click("RateButton");
        Click("PaidVersionButton");
        // Exactly three lines in click order, so the first FacebookButton click, which only logs
        // in, opens no URL.
        Assert.Equal(new[] { "OpenURL: fb://profile/YOUR_FACEBOOK_PAGE_ID", "OpenURL: " + GameInfo.linkToOpenRateApp,
            "OpenURL: market://details?id=75836387047" }, log.Where(l => l.StartsWith("OpenURL")));
        Click("FacebookPageButton");
        // The pack-menu button opens the same page URL as the settings button once logged in.
        Assert.Equal("OpenURL: fb://profile/YOUR_FACEBOOK_PAGE_ID", log.Last(l => l.StartsWith("OpenURL")));

        // The label is "ID : " plus 32 lowercase hex digits; the next line checks it is the
        // system's own identifier.
        Assert.Matches("^ID : [0-9a-f]{32}$", Find<Text>("DeviceId").text);
        Assert.Equal("ID : " + SystemInfo.deviceUniqueIdentifier, Find<Text>("DeviceId").text);
    }

    [Fact]
    public void Job13_PresetAndCustomSettingsAreSavedAndReachTheLevels()
    {
        SettingInfo.Use(2);                                     // chosen in an earlier run
        Start();
        Click("SettingsButton");
        Click("UnlockAllButton");
        Click("GameSettingsButton");
        Device.Type("PresetGravity", "15");                     // saved to the preset shown, no toggle picked
        Click("PresetSaveButton");
        Assert.Contains("<gravity>15</gravity>", File.ReadAllText(Path.Combine(DataPath, "settingsProfile2.xml")));
        Click("Preset1Toggle");
        Device.Type("PresetGravity", "20");
        Click("PresetSaveButton");
        Assert.Contains("<gravity>20</gravity>", File.ReadAllText(Path.Combine(DataPath, "settingsProfile1.xml")));
        // After picking preset 1 and saving, its id becomes the stored choice.
        Assert.Equal(1, PlayerPrefs.GetInt("settingId"));
        Click("GameSettingsCloseButton");

        Click("CustomSettingsButton");
        Click("CustomUseCustomSetting");
        Device.Type("CustomMaxJumpPower", "123");
        Click("CustomSettingsCloseButton");                     // closing the panel saves it
        Assert.Contains("<maxJumpPower>123</maxJumpPower>", File.ReadAllText(Path.Combine(DataPath, "customSetting.xml")));

        Click("SettingsBackButton");
        PlayFirstLevel(1);
        // Kit.Get reads the field by name, showing the custom 123 reached the player in a pack 1
        // level.
        Assert.Equal(123f, (float)Kit.Get(Object.FindObjectOfType<PlayerController>(), "maxJumpPower"));
        SkipTraining();
        Click("PauseButton");
        Click("PauseMenuButton");
        Host.Run(0.5f);
        Click("LevelsBackButton");
        OpenFirstLevel(2);                                      // a Sytatro scene applies the preset
        // The 20 typed into preset 1 becomes gravity pointing down, so y is -20; Dispose puts the
        // old gravity back.
        Assert.Equal(-20f, Physics2D.gravity.y);
    }

    [Fact]
    public void Job14_MenuAndLevelMusicClicksAndVolumeSwitches()
    {
        Start();
        var music = Find<AudioSource>("Music");
        var effects = Find<AudioSource>("Effects");
        // Clip name and playing state are checked together as one tuple.
        Assert.Equal(("menu_music", true), (music.clip.name, music.isPlaying));
        Host.BeginBuild();
        var ui = Kit.Obj<AudioSource>("UiSound");
        ui.gameObject.AddComponent<Sound>().Set("type", SoundType.UI);
        // A UISounds given a menu sound but no music source must still build without throwing.
        Kit.Obj<UISounds>("EffectsOnlySounds").Set("menuSound", music.clip);   // no music source
        Host.EndBuild();
        Assert.Equal(1f, ui.volume);                            // UI sounds have no switch: full volume
        Assert.False(Logged("NullReferenceException"));

        Click("SettingsButton");
        // The settings button plays one one-shot named "click" on the Effects source.
        Assert.Equal(("click", 1), (effects.LastOneShot.name, effects.OneShotCount));
        Click("EffectsOffToggle");
        Click("MusicOffToggle");
        // Both toggles off mute both sources; the next toggle click brings only music back to 1.
        Assert.Equal((0f, 0f), (effects.volume, music.volume));
        Click("MusicOffToggle");
        Assert.Equal((0f, 1f), (effects.volume, music.volume));

        Click("SettingsBackButton");
        // Counted after the back click so only the three clicks of PlayFirstLevel are measured.
        int clicks = effects.OneShotCount;
        PlayFirstLevel(1);
        Assert.Equal(clicks + 3, effects.OneShotCount);         // play, pack and level buttons all click
        Assert.Equal(("level_music", true), (music.clip.name, music.isPlaying));
        Win();
        // Winning switches back to the menu music.
        Assert.Equal(("menu_music", true), (music.clip.name, music.isPlaying));
    }

    [Fact]
    public void Job15_FacebookLoginParsesTheProfileOpensPackZeroAndTellsListeners()
    {
        // Gender "female" and friends.summary.total_count 7 are the fields checked below.
        Profile("{\"id\":\"42\",\"name\":\"Ann Lee\",\"first_name\":\"Ann\",\"gender\":\"female\",\"friends\":{\"summary\":{\"total_count\":7}}}");
        var states = new List<FBState>();
        var users = new List<FBUser>();
        FacebookManager.FBStateAction += states.Add;
        FacebookManager.FBUserAction += users.Add;
        Start();
        Assert.Equal(new[] { FBState.NotLogin }, states);      // init answered on a later frame
        Assert.False(Progress.GetProgress(0).IsOpen);

        Click("SettingsButton");
        Click("FacebookButton");
        Host.Run(0.2f);
        // After the login click three states arrive in order, the last once the profile is read.
        Assert.Equal(new[] { FBState.NotLogin, FBState.Login, FBState.User }, states);
        var user = Assert.Single(users);
        // The profile's "female" becomes false in Gender, and total_count 7 becomes Friends_count.
        Assert.Equal(("Ann Lee", false, 7), (user.Name, user.Gender, user.Friends_count));
        // The label shows first_name, not the full name.
        Assert.Equal("Ann", Find<Text>("FacebookName").text);
        // Pack 0 opened only after the login.
        Assert.True(Progress.GetProgress(0).IsOpen);
    }

    [Fact]
    public void Job16_AchievementsReportedOnGameEventsAfterSignInAndReset()
    {
        Start();                                                // signs in and counts a launch
        // One launch of the ten counted gives 10 percent.
        Assert.Equal(10, Achievements().Single(a => a.id == "Progress_10times").percentCompleted);
        PlayFirstLevel(1);
        Assert.Equal(100, Achievements().Single(a => a.id == "Progress_start").percentCompleted);
        SkipTraining();
        Win();
        // 0.1 to 1 percent of an hour is 3.6 to 36 seconds; the helpers here run about 7.5 s of
        // play.
        Assert.InRange(Achievements().Single(a => a.id == "Progress_1hour").percentCompleted, 0.1, 1);

        Click("WinMenuButton");
        Host.Run(0.5f);
        Click("LevelsBackButton");
        Click("PacksBackButton");
        Click("SettingsButton");
        Click("ResetAchievementsButton");
        // A reset leaves no achievements at all, not ones at zero percent.
        Assert.Empty(Achievements());
        Click("SettingsBackButton");
        PlayFirstLevel(1);                                      // earned again from zero
        Assert.Equal(100, Achievements().Single(a => a.id == "Progress_start").percentCompleted);
    }

    [Fact]
    public void Job17_AnalyticsGetScreensLevelEventsAndTheFacebookUser()
    {
        // Gender "male" and the birthday's year 1990 are what the analytics must receive.
        Profile("{\"id\":\"7\",\"name\":\"Bo\",\"gender\":\"male\",\"birthday\":\"1990-05-17\"}");
        Start();
        Click("SettingsButton");
        Click("FacebookButton");
        Host.Run(0.2f);
        // BirthYear is a nullable int, hence the cast in the expected tuple.
        Assert.Equal((GA_User.Gender.male, (int?)1990), (GA.API.User.UserGender, GA.API.User.BirthYear));
        Assert.Equal(UnityEngine.Cloud.Analytics.Gender.Male, UnityEngine.Cloud.Analytics.UnityAnalytics.UserGender);

        Click("SettingsBackButton");
        PlayFirstLevel(1);
        SkipTraining();
        // Reload, a lethal enemy contact and a win add three statuses to the Start.
        Click("ReloadButton");
        Host.Run(0.5f);
        // A non-lethal-shield contact with an enemy fails the level; 4 s passes before Win.
        Device.Contact("Player", "Enemy", false, "enter");
        Host.Run(4f);
        Win();
        var hits = Object.FindObjectOfType<GoogleAnalyticsV3>().Hits;
        Assert.Contains("screen Settings", hits);
        Assert.Contains("screen GameWin", hits);
        foreach (var status in new[] { "Start", "Reload", "Fail", "Win" })
            Assert.Contains("event Status " + status + "/Level 01_01/ = 0", hits);
        Assert.Contains(GA.API.Design.Events, e => e.Key == "States1:Fail:Level 01_01");
        Assert.Contains(UnityEngine.Cloud.Analytics.UnityAnalytics.Events, e => e.Key == "PlayWin");
    }

    [Fact]
    public void Job18_RatePromptAfterTenLaunchesAndNeverAfterRating()
    {
        // Each Launch resets the host and starts again; the count of launches has to survive
        // Host.Reset.
        void Launch() { Host.Reset(); Start(); }
        // Ten launches show nothing; the prompt comes on the eleventh.
        for (int n = 1; n <= 10; n++)
        {
            Launch();
            Assert.Empty(NativeDialogs.Pending);
        }
        Launch();
        Assert.Equal("Do you like to play our game?", Assert.Single(NativeDialogs.Pending).Message);
        Assert.True(Device.Answer(MNDialogResult.YES));
        // A yes to the first question leads to the second.
        Assert.Equal("Would you mind taking a moment to rate us?", Assert.Single(NativeDialogs.Pending).Message);
        Assert.True(Device.Answer(MNDialogResult.YES));
        // The second yes opens the rate link.
        Assert.True(Logged("OpenURL: " + GameInfo.linkToOpenRateApp));

        Launch();                                               // rated: the prompt removes itself for good
        Assert.True(Logged("RateMyApp.Destroy()"));
        Assert.Empty(NativeDialogs.Pending);
    }

    [Fact]
    public void Job19_DailyPushScheduledInTheBackgroundAndCancelledOnReturn()
    {
        Start();
        // The collection is taken before going to background; the later checks read it after it
        // has changed.
        var notifications = SA_Singleton<AndroidNotificationManager>.instance.Scheduled;
        Device.Background(true);
        var daily = Assert.Single(notifications);                // the daily one alone
        // The title is one of the texts in Names.PushBodyEveryDay.
        Assert.Contains(daily.title, Names.PushBodyEveryDay);
        var due = DateTime.Now.AddSeconds(daily.seconds);
        // The delay in seconds must land within 3 s of 18:00 tomorrow; at 10:00 today that is 32
        // hours, 115200 s.
        Assert.InRange((due - DateTime.Today.AddDays(1).AddHours(18)).TotalSeconds, -3, 3);
        Device.Background(false);
        // Returning to the foreground cancels the scheduled push.
        Assert.Empty(notifications);
    }

    [Fact]
    public void Job20_TutorialOverlayThenTheInLevelHintGoneAtTheFirstAim()
    {
        Start();
        PlayFirstLevel(1);
        var overlay = GameObject.Find("TrainingOverlay");
        // The in-game menu stays hidden while the overlay shows.
        Assert.False(Active("InGameMenu"));
        Assert.Equal("training_aim", overlay.GetComponent<Image>().sprite.name);
        Assert.InRange(overlay.GetComponent<CanvasGroup>().alpha, 0.1f, 0.9f);   // fading in
        Assert.False(Active("TrainingHint"));

        SkipTraining();
        // After the skip the overlay is transparent and the menu and hint are shown.
        Assert.Equal(0f, overlay.GetComponent<CanvasGroup>().alpha);
        Assert.True(Active("InGameMenu"));
        Assert.True(Active("TrainingHint"));

        Device.Down(208, 144);                                  // on the player at (-6, -3)
        // Frames between down, move and up let the press become a drag from the player.
        Host.Frame();
        Device.Move(150, 100);
        Host.Frame();
        Host.Frame();
        Device.Up();
        // The first aim hides the hint.
        Assert.False(Active("TrainingHint"));
    }

    [Fact]
    public void Job21_InventoryLoadedFromPlayerPrefsAndLivesRegenerateWithGameTime()
    {
        PlayerPrefs.SetInt(Inventory.prefLife, 3);              // left by an earlier run, 200 s ago
        PlayerPrefs.SetString(Inventory.prefLastLifeUpdateTime, DateTime.Now.AddSeconds(-200).ToString());
        PlayerPrefs.SetInt(Inventory.prefCoin, 7);
        PlayerPrefs.SetInt(Inventory.prefBoostHint, 2);
        Start();
        // 200 s of absence added one life, 3 to 4; coins and hints load unchanged.
        Assert.Equal((4, 7, 2), (Inventory.Life, Inventory.Coin, Inventory.BoostHint));
        // The added life is written back to PlayerPrefs at start.
        Assert.Equal(4, PlayerPrefs.GetInt(Inventory.prefLife));
        Host.Run(159f, 0.5f);
        Assert.Equal(4, Inventory.Life);
        Host.Run(3f, 0.5f);
        // The next life lands between 159 and 162 s of game time after start, and is saved too.
        Assert.Equal(5, Inventory.Life);
        Assert.Equal(5, PlayerPrefs.GetInt(Inventory.prefLife));
    }

    [Fact]
    public void Job22_CarouselPagingDrivesColourAndPictureScrolls()
    {
        Start();
        Click("PlayButton");
        var scroll = Find<FixedScrollRect>("PackScroll");
        // The colour band and pictures are built under the scroll's parent.
        var pm = scroll.transform.parent;
        Host.BeginBuild();                                      // as the pack menu would hold them
        var band = Kit.Obj<Image>("PackColour", pm, true);
        // Three colours, one for each page of the scroll.
        band.gameObject.AddComponent<UIColorAnimatedScrollRect>().Set("rect", scroll).Set("colors", new[] { Color.red, Color.green, Color.blue });
        var pictures = Kit.Obj<SpriteAnimatedImageBase>("PackPictures", pm, true);
        var one = Kit.Obj<Image>("Picture1", pictures.transform, true);
        var two = Kit.Obj<Image>("Picture2", pictures.transform, true);
        pictures.Set("rect", scroll).Set("image1", one).Set("image2", two)
            .Set("sprites", new[] { Sprite.Placeholder("a"), Sprite.Placeholder("b"), Sprite.Placeholder("c") });
        Host.EndBuild();
        Assert.Equal(Color.red, band.color);
        // On page 0 the first picture is fully shown and the second hidden.
        Assert.Equal((1f, 0f), (one.color.a, two.color.a));

        Click("PacksRightButton");
        Host.Run(0.5f);
        Assert.Equal(1, scroll.CurrHorizontalStep);
        // Three pages give positions 0, 0.5 and 1, so step 1 is 0.5.
        Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 3);
        // The summed error from pure green must be under 0.01; the colour is printed if it fails.
        Assert.True(Mathf.Abs(band.color.r) + Mathf.Abs(band.color.g - 1f) + Mathf.Abs(band.color.b) < 0.01f, band.color.ToString());
        // The pictures cross-fade: the second now shows sprite "b".
        Assert.Equal(0f, one.color.a, 2);
        Assert.Equal(1f, two.color.a, 2);
        Assert.Equal("b", two.sprite.name);
        Click("PacksRightButton");
        Host.Run(0.5f);
        Assert.Equal(("c", 1f), (one.sprite.name, one.color.a));    // the last picture at the end
    }

    [Fact]
    public void Job22_TimedWidgetsFadeSwapCountAndScroll()
    {
        Start();
        var menu = GameObject.Find("MainMenu").transform;
        Host.BeginBuild();
        var fade = Kit.Obj<Image>("Splash", menu, true).gameObject;
        // A one-second fade sampled every 0.1 s; ys rise 0 to 1 and back, between clear and white.
        fade.AddComponent<UIShowAndHide>().Set("colors", new[] { Color.clear, Color.white }).Set("allTime", 1f).Set("deltaTime", 0.1f)
            .Set("xs", new[] { 0f, 0.5f, 1f }).Set("ys", new[] { 0f, 1f, 0f });
        var swap = Kit.Obj<EnableAtTime>("Swap", menu, true);
        var from = Kit.Obj("SwapFrom", swap.transform, true);
        var to = Kit.Obj("SwapTo", swap.transform, true);
        // The swap from one child to the other is due at 0.6 s.
        swap.Set("fromObj", from).Set("toObj", to).Set("time", 0.6f);
        var fps = Kit.Text("Fps", menu);
        fps.gameObject.AddComponent<UIfps>().Set("fpsText", fps);
        var tip = Kit.Obj("TipText", Kit.Obj<ShowInTime>("ResumeTip", menu, true).Set("time", 0.6f).transform, true);
        // The tip starts hidden under its ShowInTime.
        tip.SetActive(false);
        var auto = Kit.Obj<AutoMovingScroll>("AutoScroll", menu, true);
        ((RectTransform)auto.transform).sizeDelta = new Vector2(100, 100);
        auto.content = (RectTransform)Kit.Obj("AutoContent", auto.transform, true).transform;
        // Content 500 by 500 in a 100 by 100 view leaves both axes room to scroll.
        auto.content.sizeDelta = new Vector2(500, 500);
        auto.Set("horizontalParameters",                         // back from the end, past a finish no step lands on
                new AutoMovingScroll.AutoMovingScrollRectParameters { use = true, startPosition = 1f, step = -0.3f, time = 0.1f, finishPosition = 0.25f })
            .Set("verticalParameters", new AutoMovingScroll.AutoMovingScrollRectParameters { use = true, step = 0.2f, time = 0.1f, finishPosition = 0.5f });
        Host.EndBuild();

        Assert.Equal((true, false), (from.activeSelf, to.activeSelf));
        Host.Run(0.5f);
        Assert.InRange(fade.GetComponent<Image>().color.a, 0.8f, 1f);   // half way: fully shown
        Assert.Equal("30", fps.text);                            // 15 frames in half a second, shown per second
        // Horizontal goes 1, 0.7, 0.4; the next step, 0.1, would pass 0.25, so it stops there.
        // Vertical stops at 0.5 the same way.
        Assert.Equal((0.25f, 0.5f), (auto.horizontalNormalizedPosition, auto.verticalNormalizedPosition));   // stopped at the finish
        Device.Background(true);
        // Leaving and coming back triggers the tip.
        Device.Background(false);
        Host.Run(0.3f);
        // Shown 0.3 s after the resume.
        Assert.True(tip.activeSelf);
        Host.Run(0.6f);
        // At 1.4 s the swap, due at 0.6 s, has happened.
        Assert.Equal((false, true), (from.activeSelf, to.activeSelf));
        // Hidden again by 0.9 s after the resume.
        Assert.False(tip.activeSelf);
        // Unity's == makes a destroyed object equal null.
        Assert.True(fade == null);                               // one pass, then gone
        Device.Background(true);                                 // each resume shows the tip again
        Device.Background(false);
        Host.Run(0.3f);
        Assert.True(tip.activeSelf);
    }

    [Fact]
    public void Job22_ScreenEventsResizeScissorCropsAndScreenshotIsSaved()
    {
        Start();
        Click("SettingsButton");
        Click("UnlockAllButton");
        Click("SettingsBackButton");
        PlayFirstLevel(2);
        var cam = Camera.main;
        Host.BeginBuild();
        Kit.Obj<ScreenEvent>("ScreenEvent");
        var panel = (RectTransform)Kit.Obj("Panel", null, true).transform;
        panel.sizeDelta = new Vector2(200, 100);
        // The strip follows its parent's width three times over: 200 gives 600.
        var strip = Kit.Obj<ParentSizeFilter>("Strip", panel, true).Set("m_followHorizontal", true).Set("m_horizontalScale", 3);
        Host.EndBuild();
        Assert.Equal(600f, ((RectTransform)strip.transform).rect.width);
        float? size = null;
        // Keeps the last orthographic size the event reports.
        ScreenEvent.OrthographicSizeAction += s => size = s;
        panel.sizeDelta = new Vector2(300, 100);
        // The screen size is changed and a frame run with the new width and camera size in place.
        Host.SetScreen(800, 480);
        cam.orthographicSize = 4f;
        Host.Frame();
        Host.SetScreen(1280, 720);
        // The 300 wide panel now gives 900.
        Assert.Equal(900f, ((RectTransform)strip.transform).rect.width);
        Assert.Equal(4f, size);

        var full = cam.projectionMatrix;
        // The rect starts at x -0.25 and is 0.75 wide, so only x 0 to 0.5 lies on screen.
        cam.gameObject.AddComponent<Scissor>().scissorRect = new Rect(-0.25f, 0f, 0.75f, 0.5f);
        cam.SendMessage("OnPreRender");                          // the renderer's call before drawing
        Assert.Equal(new Rect(0f, 0f, 0.5f, 0.5f), cam.rect);
        // m00, the x scale, doubles as the viewport width halves from 1 to 0.5.
        Assert.Equal(2f * full.m00, cam.projectionMatrix.m00, 4);

        var shots = new GameObject("Shots").AddComponent<MakeScreenShots>();
        // A GUID in "N" format gives 32 hex digits, so each run writes a new file name.
        shots.filename = "job22-" + Guid.NewGuid().ToString("N") + ".png";
        shots.MakeScreenShot();
        var file = Application.dataPath + "/__ScreenShots/" + shots.filename;
        Assert.True(File.Exists(file));
        // The test removes its own screenshot.
        File.Delete(file);
    }
}
