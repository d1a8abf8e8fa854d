// Scene 0, the menu scene, as Unity's scene loader would make it from the scene file: the objects, their components
// and serialized fields, and the listeners wired in the inspector (persistent). Art and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class MenuScene
{
    public static void Build()
    {
        // The root keeps itself over loads and enables its children, which the scene holds inactive, in this order.
        var root = Kit.Obj("Game");
        root.AddComponent<DontDestroyOnLoad>();
        GameObject Child(string name, bool ui = false) { var go = Kit.Obj(name, root.transform, ui); go.SetActive(false); return go; }

        var packs = Child("PacksInfo").AddComponent<PacksInfo>();
        packs.Load(); // the scene's serialized pack data, from the shipped packsInformation.xml
        int[] packIds = packs.packsInfo.Select(p => p.Id).ToArray();
        Child("Progress").AddComponent<Progress>();
        Child("GameController").AddComponent<GameController>();

        // ---- UI: the controller and its six screens; only the main menu starts open ----
        var background = Child("Background", true).AddComponent<Image>();
        var ui = Child("Canvas", true);
        GameObject Page(string name, bool open) { var go = Kit.Obj(name, ui.transform, true); go.SetActive(open); return go; }

        var main = Page("MainMenu", true);
        var mt = main.transform;
        main.AddComponent<UIMainMenu>()
            .Set("playButton", Btn("PlayButton", mt, "Play"))
            .Set("settingButton", Btn("SettingsButton", mt, "Settings"))
            .Set("gameCenterbutton", Btn("AchievementsButton", mt, "Achievements"));

        // The level button prefab, one entry per pack id.
        var levelButton = Host.MakeAsset(Kit.Obj("LevelButton", null, true));
        var lbt = levelButton.transform;
        levelButton.AddComponent<Image>();
        levelButton.AddComponent<UILevelButton>()
            .Set("starNo", Sprite.Placeholder("stars_0")).Set("starOne", Sprite.Placeholder("stars_1"))
            .Set("starTwo", Sprite.Placeholder("stars_2")).Set("starThree", Sprite.Placeholder("stars_3"))
            .Set("_name", Kit.Text("LevelNumber", lbt)).Set("_isMedal", Kit.Obj<Image>("LevelMedal", lbt, true))
            .Set("starImage", Kit.Obj<Image>("LevelStars", lbt, true)).Set("button", levelButton.GetComponent<Button>());
        var levelButtons = Enumerable.Repeat(levelButton, packIds.Max() + 1).ToArray();

        // Packs: a carousel of one page per pack, a pack button on each page.
        var packMenu = Page("PackMenu", false);
        var pm = packMenu.transform;
        Kit.Text("PacksTitle", pm, "Packs");
        var scroll = Kit.Obj<FixedScrollRect>("PackScroll", pm, true);
        ((RectTransform)scroll.transform).sizeDelta = new Vector2(800, 480);
        var grid = (RectTransform)Kit.Obj("PackGrid", scroll.transform, true).transform;
        grid.sizeDelta = new Vector2(800 * packIds.Length, 480);
        grid.pivot = new Vector2(0, 0.5f);
        grid.anchoredPosition = new Vector2(-400, 0);
        scroll.content = grid;
        scroll.vertical = false;
        scroll.Set("horizontalSteps", packIds.Length);
        for (int p = 0; p < packIds.Length; p++)
        {
            var b = Btn("Pack" + packIds[p] + "Button", grid, packs.packsInfo[p].Name);
            ((RectTransform)b.transform).anchoredPosition = new Vector2(400 + 800 * p, 0);
            b.gameObject.AddComponent<UIPackButton>().Set("packId", packIds[p]).Set("playButton", b)
                .Set("lockImage", Kit.Obj<Image>("Pack" + packIds[p] + "Lock", b.transform, true))
                .Set("_moreStarNeed", Kit.Text("Pack" + packIds[p] + "Need", b.transform));
        }
        packMenu.AddComponent<UIPackMenu>()
            .Set("gridRoot", grid).Set("rect", scroll).Set("backButton", Btn("PacksBackButton", pm, "Back"))
            .Set("leftButton", Btn("PacksLeftButton", pm, "<")).Set("rightButton", Btn("PacksRightButton", pm, ">"))
            .Set("allStars", Kit.Text("AllStars", pm)).Set("allMedals", Kit.Text("AllMedals", pm))
            .Set("packName", Kit.Text("PackName", pm)).Set("stars", Kit.Text("PackStars", pm)).Set("medals", Kit.Text("PackMedals", pm))
            .Set("starStrings", new string[packIds.Length]).Set("medalStrings", new string[packIds.Length])
            .Set("nameStrings", new string[packIds.Length]).Set("packIds", packIds);

        // The bonus-level menu: no UIState opens it; a pack menu button shows it over the packs, and its back button hides it.
        var bonus = Kit.Obj("BonusLevelMenu", pm, true);
        bonus.SetActive(false);
        var bt = bonus.transform;
        Btn("BonusLevelsButton", pm, "Bonus levels", () => bonus.SetActive(true));
        var bonusProgress = Kit.Obj("BonusProgress", bt, true);
        bonusProgress.SetActive(false);
        bonus.AddComponent<UILevelBonusMenu>()
            .Set("_name", Kit.Text("BonusTitle", bt, "Bonus levels"))
            .Set("gridRoots", new[] { (RectTransform)Kit.Obj("BonusLevelGrid", bt, true).transform })
            .Set("levelButtonPrefabs", levelButtons).Set("bonusPacks", new[] { packIds.Last() })
            .Set("backButton", Btn("BonusBackButton", bt, "Back", () => bonus.SetActive(false)))
            .Set("progressObj", bonusProgress).Set("loadingImage", Kit.Obj<Image>("BonusLoading", bonusProgress.transform, true));

        // Levels of the current pack.
        var levelMenu = Page("LevelMenu", false);
        var lm = levelMenu.transform;
        var levelsProgress = Kit.Obj("LevelsProgress", lm, true);
        levelsProgress.SetActive(false);
        levelMenu.AddComponent<UILevelMenu>()
            .Set("_name", Kit.Text("PackTitle", lm)).Set("starCount", Kit.Text("LevelsStars", lm)).Set("medalCount", Kit.Text("LevelsMedals", lm))
            .Set("gridRoots", new[] { (RectTransform)Kit.Obj("LevelGrid", lm, true).transform }).Set("levelButtonPrefabs", levelButtons)
            .Set("backButton", Btn("LevelsBackButton", lm, "Back"))
            .Set("progressObj", levelsProgress).Set("loadingImage", Kit.Obj<Image>("LevelsLoading", levelsProgress.transform, true));

        // In game: the controls with the conditions, the pause overlay, and the panel shown until the level has loaded.
        var passive = new Color(0.5f, 0.5f, 0.5f, 1f);
        var game = Page("GameMenu", false);
        var gt = game.transform;
        var inGame = Kit.Obj("InGameMenu", gt, true);
        var ig = inGame.transform;
        var pause = Kit.Obj("PauseMenu", gt, true);
        pause.SetActive(false);
        var pt = pause.transform;
        var loading = Kit.Obj("LevelLoading", gt, true);
        Kit.Text("LevelLoadingText", loading.transform, "Loading...");
        var row = Host.MakeAsset(Kit.Obj("ConditionRow", null, true));
        row.AddComponent<UICondition>().Set("image", row.AddComponent<Image>()).Set("text", Kit.Text("ConditionText", row.transform));
        var conditions = Kit.Obj<UIConditionList>("Conditions", ig, true);
        conditions.Set("prefab", row).Set("root", conditions.transform);
        game.AddComponent<UIGameMenu>()
            .Set("reloadButton", Btn("ReloadButton", ig, "Reload")).Set("pauseButton", Btn("PauseButton", ig, "Pause"))
            .Set("hintButton", Btn("HintButton", ig, "Hint")).Set("conditionPrefab", row)
            .Set("star1", Kit.Obj<Image>("StarIcon1", ig, true)).Set("star2", Kit.Obj<Image>("StarIcon2", ig, true))
            .Set("star3", Kit.Obj<Image>("StarIcon3", ig, true)).Set("activeColor", Color.yellow).Set("passiveColor", passive)
            .Set("pauseMenu", pause).Set("inGameMenu", inGame).Set("progressMenu", loading);
        game.AddComponent<UIPauseIfAppClose>().Set("inPauseObj", pause).Set("inGameObj", inGame);
        pause.AddComponent<UIPauseMenu>()
            .Set("nameText", Kit.Text("PauseLevelName", pt)).Set("continueButton", Btn("PauseContinueButton", pt, "Continue"))
            .Set("restartButton", Btn("PauseRestartButton", pt, "Restart")).Set("menuButton", Btn("PauseMenuButton", pt, "Menu"))
            .Set("nextButton", Btn("PauseNextButton", pt, "Next"));

        // Win: stars (animators with an "isOn" bool), medal, the level's medal goals, and menu / replay / next.
        var win = Page("WinMenu", false);
        var wt = win.transform;
        Kit.Text("WinTitle", wt, "Level complete!");
        win.AddComponent<UIWinLevel>()
            .Set("packNameText", Kit.Text("WinLevelName", wt))
            .Set("star1", Kit.Obj<Animator>("WinStar1", wt, true)).Set("star2", Kit.Obj<Animator>("WinStar2", wt, true))
            .Set("star3", Kit.Obj<Animator>("WinStar3", wt, true)).Set("MedalImage", Kit.Obj<Image>("WinMedal", wt, true))
            .Set("activeColor", Color.yellow).Set("passiveColor", passive)
            .Set("menuButton", Btn("WinMenuButton", wt, "Menu")).Set("reloadButton", Btn("WinReloadButton", wt, "Replay"))
            .Set("nextButton", Btn("WinNextButton", wt, "Next"));
        var goals = Kit.Obj<UIMedalCondition>("MedalGoals", wt, true);
        foreach (var kind in new[] { "Time", "Jump", "Star" })
        {
            var text = Kit.Text("Medal" + kind, goals.transform);
            goals.Set("condition" + kind, text.gameObject).Set("text" + kind, text);
        }

        // Settings, with the sound toggles, Facebook, links, device id, and the two tuning panels it opens.
        var settings = Page("Settings", false);
        var st = settings.transform;
        Kit.Text("SettingsTitle", st, "Settings");
        settings.AddComponent<UISettings>()
            .Set("resetProgresssButton", Btn("ResetProgressButton", st, "Reset progress"))
            .Set("testUnlockButton", Btn("UnlockAllButton", st, "Unlock all"))
            .Set("testResetGameCenter", Btn("ResetAchievementsButton", st, "Reset achievements"))
            .Set("backButton", Btn("SettingsBackButton", st, "Back"));
        var sound = Kit.Obj<UISoundSetting>("SoundSetting", st, true);
        sound.Set("toggleMusicVolume", NewToggle("MusicOffToggle", sound.transform, "Music off"))
            .Set("toggleFXVolume", NewToggle("EffectsOffToggle", sound.transform, "Effects off"));
        var fb = Kit.Obj<UIFacebook>("Facebook", st, true);
        fb.Set("fbButton", Btn("FacebookButton", fb.transform, "Facebook", fb.Click)).Set("nameText", Kit.Text("FacebookName", fb.transform));
        Btn("RateButton", st, "Rate us").gameObject.AddComponent<UIButtonURL>()
            .Set("_urlString", new PlatformString().Set("valueAndroid", GameInfo.linkToOpenRateApp));
        Btn("FacebookPageButton", st, "Our Facebook page").gameObject.AddComponent<UIButtonURLFacebookPage>();
        Btn("PaidVersionButton", st, "Full version").gameObject.AddComponent<UIButtonURLLinkToPaidVersion>();
        Kit.Text("DeviceId", st).gameObject.AddComponent<UIDeviceId>();

        var presets = Kit.Obj("GameSettingsPanel", st, true);
        presets.SetActive(false);
        var ps = presets.transform;
        Btn("GameSettingsButton", st, "Game settings", () => presets.SetActive(true));
        var gameSettings = presets.AddComponent<UIGameSettings>();
        var choice = new[] { NewToggle("PresetDefaultToggle", ps, "Default"), NewToggle("Preset1Toggle", ps, "Custom 1"), NewToggle("Preset2Toggle", ps, "Custom 2") };
        foreach (var t in choice) // one of the three at a time, as a toggle group keeps them
            t.onValueChanged.AddPersistentListener(on => { if (on) foreach (var o in choice) if (o != t) o.isOn = false; });
        gameSettings.Set("defaultToogle", choice[0]).Set("custom1toogle", choice[1]).Set("custom2Toogle", choice[2]);
        Controls(gameSettings, "Preset");
        Btn("PresetSaveButton", ps, "Save", gameSettings.SaveSettings);
        Btn("GameSettingsCloseButton", ps, "Close", () => presets.SetActive(false));

        var custom = Kit.Obj("CustomSettingsPanel", st, true);
        custom.SetActive(false);
        Btn("CustomSettingsButton", st, "Custom settings", () => custom.SetActive(true));
        var customSettings = custom.AddComponent<UICustomSettings>();
        Controls(customSettings, "Custom");
        Btn("CustomDefaultButton", custom.transform, "Default", customSettings.SetDefault);
        Btn("CustomSettingsCloseButton", custom.transform, "Close", () => custom.SetActive(false));

        ui.AddComponent<UIController>()
            .Set("UIMainMenu", main).Set("UIPackMenu", packMenu).Set("UILevelMenu", levelMenu).Set("UIGameMenu", game)
            .Set("UIWinLevel", win).Set("UISettings", settings).Set("backGround", background.gameObject);

        // ---- Sounds ----
        var sounds = Child("Sounds").AddComponent<UISounds>();
        AudioSource Source(string name, SoundType type)
        {
            var source = Kit.Obj<AudioSource>(name, sounds.transform);
            source.gameObject.AddComponent<Sound>().Set("source", source).Set("type", type);
            return source;
        }
        var music = Source("Music", SoundType.Music);
        music.loop = true;
        sounds.Set("buttonClickSound", AudioClip.Placeholder("click", 0.2f)).Set("menuSound", AudioClip.Placeholder("menu_music", 60f))
            .Set("levelSound", AudioClip.Placeholder("level_music", 60f)).Set("musicSource", music)
            .Set("effectSource", Source("Effects", SoundType.Effects));

        Child("SoundInfo").AddComponent<SoundInfo>()
            .SetItems("__mechanicSounds", Enum.GetValues(typeof(MechanicType)).Cast<MechanicType>().Where(t => t != MechanicType.None)
                .Select(t => Kit.New(typeof(SoundInfo), "MechanicSounds", "Type", t, "Clips", new List<AudioClip> { AudioClip.Placeholder("sfx_" + t) })).ToArray())
            .SetItems("__statesSounds", Enum.GetValues(typeof(PlayerState)).Cast<PlayerState>().Where(s => s != PlayerState.Static)
                .Select(s => Kit.New(typeof(SoundInfo), "StatesSounds", "Type", s, "Clips", new List<AudioClip> { AudioClip.Placeholder("voice_" + s) })).ToArray());

        // ---- Services ----
        var analytics = Child("Analytics");
        analytics.AddComponent<GoogleAnalyticsV3>();
        analytics.AddComponent<Analytics>();

        Child("ConditionDescriptionList").AddComponent<ConditionDescriptionList>()
            .Set("list", Enum.GetValues(typeof(ConditionType)).Cast<ConditionType>()
                .Select(t => new ConditionDescription().Set("_type", t).Set("_sprite", Sprite.Placeholder("condition_" + t)).Set("_name", t.ToString())).ToArray());

        // The tutorial: pictures for the first level of the first open pack, shown by an overlay over the game controls.
        var training = Child("Training", true);
        training.AddComponent<TrainingInfo>().SetItems("Info", Kit.New(typeof(TrainingInfo), "info", "packId", 1, "levelId", 0,
            "sprites", new[] { Sprite.Placeholder("training_aim"), Sprite.Placeholder("training_launch") }));
        var overlay = Kit.Obj("TrainingOverlay", training.transform, true);
        var uiTraining = overlay.AddComponent<UITraining>();
        uiTraining.Set("image", overlay.AddComponent<Image>()).Set("group", overlay.AddComponent<CanvasGroup>()).Set("inGameMenu", inGame)
            .Set("skipButton", Btn("SkipTrainingButton", overlay.transform, "Skip", uiTraining.Skip));

        Child("RateMyApp").AddComponent<RateMyApp>();
        Child("AndroidPushNotification").AddComponent<AndroidPushNotification>();
        Child("Inventory").AddComponent<Inventory>();

        // Every button of the scene plays the click, and so does the level button prefab.
        foreach (var b in root.GetComponentsInChildren<Button>(true)) b.onClick.AddPersistentListener(sounds.Click);
        levelButton.GetComponent<Button>().onClick.AddPersistentListener(sounds.Click);
    }

    static Button Btn(string name, Transform parent, string label, UnityAction inspectorCall = null)
    {
        var b = Kit.Button(name, parent, label);
        if (inspectorCall != null) b.onClick.AddPersistentListener(inspectorCall);
        return b;
    }

    static Toggle NewToggle(string name, Transform parent, string label)
    {
        var t = Kit.Obj<Toggle>(name, parent, true);
        Kit.Text(name + "Text", t.transform, label);
        return t;
    }

    // A tuning panel's fields and toggles, one control for each field the panel declares, named prefix + field name.
    static void Controls(Component panel, string prefix)
    {
        foreach (var f in panel.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (f.GetValue(panel) != null) continue;
            string n = f.Name.TrimStart('_'), name = prefix + char.ToUpper(n[0]) + n.Substring(1);
            if (f.FieldType == typeof(Toggle)) f.SetValue(panel, NewToggle(name, panel.transform, f.Name));
            else if (f.FieldType == typeof(InputField))
            {
                var field = Kit.Obj<InputField>(name, panel.transform, true);
                Kit.Text(name + "Label", field.transform, f.Name);
                f.SetValue(panel, field);
            }
        }
    }
}
