/*
 * Keeps the player's per-pack progress in a list on one scene instance, reached by static members
 * through the i field that Awake sets, and persists it as XML through SaverLoader in the
 * persistent data folder. On start, and at the start of every SetProgress, it rebuilds the list
 * against PacksInfo, keeping saved pack progress whose level count still matches. Recording a
 * result updates stars, medal and state, opens the next level, re-checks pack unlock thresholds,
 * saves, and raises the Action events for listeners.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

public class Progress : MonoBehaviour
{
    #region Events
    public static event Action<PackProgress> ActionPackUpdate;
    public static event Action<int, LevelProgress> ActionLevelUpdate;
    public static event Action<int> ActionMedalCount;
    public static event Action<int> ActionBonusStar;
    public static event Action ActionSetProgress;

    #endregion Events

    public static Responce Response = new Responce("<b><color=teal>PROGRESS</color></b>.", true);
    public static List<PackProgress> PackProgress { get { return i.packsProgress; } }

    private static string path;

    private ISaverLoader saverLoader;
    private static Progress i;

    public List<PackProgress> packsProgress = new List<PackProgress>();

    private void Awake()
    {
        path = GameInfo.ProgressPath;
        Response.Log("Path = " + path);
        saverLoader = new SaverLoader(Application.persistentDataPath + "/" + path + ".txt");

        // Must be set before UnLockPacks, whose StarCount and MedalCount read i.packsProgress.
        i = this;

        SyncToInfo();
        UnLockPacks();

        FacebookManager.FBStateAction += UnLockFacebookPack;
    }

    /// <summary>
    /// Sets the progress.
    /// </summary>
    /// <param name="packId">Pack identifier.</param>
    /// <param name="levelId">Level identifier.</param>
    /// <param name="isDayMode">If set to <c>true</c> is day mode.</param>
    /// <param name="starCount">Star count.</param>
    /// <param name="isMedal"><c>true</c> if is medal;</param>
    public static void SetProgress(int packId, int levelId, bool isDayMode, int starCount, bool isMedal)
    {
        // Reloads from the file and rebuilds against PacksInfo first, so the pack and level looked
        // up below exist; an unknown packId or levelId still makes the lookups null and throws.
        i.SyncToInfo();
        PackProgress package = GetProgress(packId);
        LevelProgress level = package.GetProgress(levelId);
        ModeProgress mode = level.GetProgress(isDayMode);

        // Stars only ever rise: a replay with 1 star after a 3-star run keeps 3.
        mode.StarCount = Mathf.Max(mode.StarCount, starCount);
        mode.State = ModeState.Passed;

        // The medal is set once, and ActionMedalCount fires only on the first medal for this mode.
        if (isMedal && !mode.IsMedal)
        {
            mode.IsMedal = true;

            if (ActionMedalCount != null)
                ActionMedalCount(MedalCount);
        }

        if (ActionLevelUpdate != null) ActionLevelUpdate(packId, level);
        if (ActionPackUpdate != null) ActionPackUpdate(package);
        if (ActionBonusStar != null) ActionBonusStar(BonusStarCount);

        if (isDayMode)
        {
            // Only a day-mode result opens the following level, and not for the pack's last level
            // by PacksInfo's count.
            if (levelId < PacksInfo.GetInfo(packId).Levels.Count - 1)
                TryToOpenLevel(packId, levelId + 1);
        }

        // Runs after the new stars and medal are in place, so a threshold crossed by this result
        // unlocks its pack now.
        UnLockPacks();
        i.Save();
        Response.Log(String.Format("Set progress pack{0}, level {1} : Medal {2}, Starts {3}", packId, levelId, isMedal, starCount));
        if (ActionSetProgress != null) { ActionSetProgress(); }
    }

    public static void TryToOpenLevel(int packId, int LevelId)
    {
        LevelProgress level = GetProgress(packId, LevelId);
        // Only Blocked levels change, so opening never downgrades a Passed level; nothing is saved
        // here, and SetProgress saves afterwards.
        if ((level != null) && (level.DayMode.State == ModeState.Blocked))
        {
            level.DayMode.State = ModeState.Opened;
            if (ActionLevelUpdate != null) { ActionLevelUpdate(packId, level); }
        }
    }

    /// <summary>
    /// Unlock all locked packs, if all condition is true
    /// </summary>
    public static void UnLockPacks()
    {
        foreach (PackInfo info in PacksInfo.PackInfo)
        {
            // Star-based packs compare total stars and others compare total medals, both against
            // MinStarCount; e.g. a medal pack with MinStarCount 4 opens at 4 medals.
            if (info.IsStarBase && StarCount >= info.MinStarCount)
            {
                UnLockPack(info.Id);
            }

            if (!info.IsStarBase && MedalCount >= info.MinStarCount)
            {
                UnLockPack(info.Id);
            }
        }
    }

    /// <summary>
    /// Unlock pack by id
    /// </summary>
    /// <param name="packId"></param>
    public static void UnLockPack(int packId)
    {
        PackProgress pack = GetProgress(packId);
        LevelProgress level = GetProgress(packId, 0);

        // An open pack is left as is, so level 0 keeps whatever state it has; a pack being opened
        // gets level 0 set to Opened and is saved at once.
        if (pack.IsOpen)
            return;

        Response.Log(String.Format("UnLockPack({0})", packId));
        pack.IsOpen = true;
        level.DayMode.State = ModeState.Opened;

        if (ActionPackUpdate != null) { ActionPackUpdate(pack); }
        if (ActionLevelUpdate != null) { ActionLevelUpdate(packId, level); }

        i.Save();
    }

    private static void UnLockFacebookPack(FBState state)
    {
        // Login and User states both open pack 0; other states do nothing.
        if (state == FBState.Login || state == FBState.User)
        {
            Response.Log("UnLockFacebookPack");
            UnLockPack(0);
        }
    }

    #region Get

    public static bool GetNextOpenedMode(int packId, int levelId, bool isDayMode, ref int nextLevelId, ref bool nextIsDayMode)
    {
        PackProgress package = GetProgress(packId);
        bool result = package.GetNextOpened(levelId, isDayMode, ref nextLevelId, ref nextIsDayMode);
        if (result)
            return true;
        else
            return false;
    }

    public static bool GetLastOpenedMode(int packId, ref int lastLevelId, ref bool lastIsDayMode)
    {
        PackProgress package = GetProgress(packId);
        return package.GetLastOpened(ref lastLevelId, ref lastIsDayMode);
    }

    #endregion Get

    [ContextMenu("Sync Progress To Static Info(RESET PROGRESS")]
    private void SyncToInfo()
    {
        List<PackProgress> oldValue = new List<PackProgress>();

        // On a failed load the error is logged and oldValue may be null; it is then replaced by an
        // empty list, so every pack starts fresh.
        bool success = saverLoader.Load<List<PackProgress>>(ref oldValue);

        if (!success)
        {
            Response.LogError("Sync() failed");
        }

        // new progress value;
        List<PackProgress> newValue = new List<PackProgress>();

        if (oldValue == null)
        {
            oldValue = new List<PackProgress>();
        }

        foreach (PackInfo info in PacksInfo.PackInfo)
        {
            //first update
            PackProgress progress = oldValue.Where(x => x.Id == info.Id).FirstOrDefault();
            // A pack is reset to fresh progress when it is absent or when its level count differs
            // from PacksInfo; saved packs whose id is no longer in PacksInfo are dropped.
            if (progress == null || (progress != null && IsChanged(progress, info)))
            {
                newValue.Add(new PackProgress(info));
            }
            else
            {
                newValue.Add(progress);
            }
        }

        packsProgress = newValue;

        Save();
    }

    private static bool IsChanged(PackProgress pack, PackInfo info)
    {
        // Only the level count is compared; changes to level ids or other fields keep the old
        // record.
        if (pack.Levels.Length != info.Levels.Count)
            return true;

        return false;
    }

    [ContextMenu("save")]
    private void Save()
    {
        bool success = saverLoader.Save<List<PackProgress>>(packsProgress);
        if (!success)
        {
            Response.LogError("Save() failed");
        }
    }

    [ContextMenu("Load")]
    private void Load()
    {
        bool success = saverLoader.Load<List<PackProgress>>(ref packsProgress);
        if (packsProgress == null)
        {
            packsProgress = new List<PackProgress>();
        }

        if (!success)
        {
            Response.LogError("Load() failed");
            packsProgress = new List<PackProgress>();
        }
    }

    #region Static
    public static void ResetProgress()
    {
        Response.Log("ResetProgress()");
        // The empty list is saved before SyncToInfo so the reload reads it back and builds every
        // pack fresh; without the save, SyncToInfo would restore the old file.
        i.packsProgress = new List<PackProgress>();
        i.Save();
        i.SyncToInfo();
        UnLockPacks();
    }

    public static void UnLockAllProgress()
    {
        Response.Log("UnLockAllProgress()");

        // Marks every level Passed and opens every pack, then saves; no Action events are raised.
        foreach (PackProgress pack in i.packsProgress)
        {
            pack.IsOpen = true;
            foreach (LevelProgress level in pack.Levels)
            {
                level.DayMode.State = ModeState.Passed;
            }
        }

        i.Save();
    }

    public static int StarCount
    {
        get
        {
            int value = 0;
            foreach (PackProgress pack in i.packsProgress)
                value += pack.StarCount;
            return value;
        }
    }

    public static int MedalCount
    {
        get
        {
            int value = 0;
            foreach (PackProgress pack in i.packsProgress)
                value += pack.MedalCount;
            return value;
        }
    }

    public static int BonusStarCount
    {
        get
        {
            int value = 0;

            foreach (PackProgress pack in i.packsProgress)
                value += pack.BonusStarCount;

            return value;
        }
    }
    #endregion Static

    #region Get
    /// <summary>
    /// Gets the progress.
    /// </summary>
    /// <returns>The progress.</returns>
    /// <param name="packId">Pack identifier.</param>
    /// <param name="levelId">Level identifier.</param>
    /// <param name="IsDayMode">If set to <c>true</c> is day mode.</param>
    public static ModeProgress GetProgress(int packId, int levelId, bool IsDayMode)
    {
        // Null covers an unknown pack, an unknown level, or a failure inside the lookup.
        try
        {
            return GetProgress(packId).GetProgress(levelId, IsDayMode);
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static LevelProgress GetProgress(int packId, int levelId)
    {
        try
        {
            return GetProgress(packId).GetProgress(levelId);
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static PackProgress GetProgress(int packId)
    {
        // Null when no pack has that id; callers such as SetProgress and UnLockPack dereference it
        // directly.
        return i.packsProgress.Where(pack => pack.Id == packId).FirstOrDefault();
    }

    #endregion Get
}
