/*
 * Serializable progress for one pack: an open flag, whether it unlocks by stars, and one
 * LevelProgress per level, built from PackInfo in level order. The getters sum stars and medals
 * over the levels and find levels by Id, and the navigation helpers look up the next or first
 * opened level.
 */
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class PackProgress
{
    public int Id;
    public bool IsOpen;
    public bool IsStarBase;
    public LevelProgress[] Levels = new LevelProgress[0];

    public PackProgress(PackInfo info)
    {
        Id = info.Id;
        IsOpen = false;

        List<LevelProgress> levels = new List<LevelProgress>();

        foreach (LevelInfo level in info.Levels)
        {
            levels.Add(new LevelProgress(level));
        }

        Levels = levels.ToArray();
        IsStarBase = info.IsStarBase;
    }

    public PackProgress() { }

    #region Get
    public bool IsPassed
    {
        get
        {
            foreach (LevelProgress level in Levels)
            {
                // Treats the level whose Id equals Levels.Length - 1 as the last one, so it relies
                // on ids running 0..n-1; with no such id, the pack counts as not passed.
                if (level.Id == Levels.Length - 1)
                {
                    return level.DayMode.State == ModeState.Passed ? 
                        true : false;
                }
            }

            return false;
        }
    }

    public bool IsAllStars
    {
        // Three stars per level is the full count, e.g. 5 levels need 15.
        get { return StarCount == Levels.Count() * 3; }
    }

    public int StarCount
    {
        get
        {
            int value = 0;
            foreach (LevelProgress level in Levels)
                value += level.DayMode.StarCount;
            return value;
        }
    }

    public int MedalCount
    {
        get
        {
            int value = 0;
            foreach (LevelProgress level in Levels)
                value += level.DayMode.IsMedal ? 1 : 0;
            return value;
        }
    }

    public int BonusStarCount
    {
        get
        {
            return IsStarBase ? 0 : StarCount;
        }
    }

    public bool GetNextOpened(int levelId, bool isDayMode, ref int nextLevelId, ref bool nextIsDayMode)
    {
        nextLevelId = levelId + 1;
        nextIsDayMode = isDayMode;

        ModeProgress result = GetProgress(nextLevelId, nextIsDayMode);
        // Past the last day level it falls back to level 0 with nextIsDayMode false; GetProgress
        // ignores the flag, so the DayMode record of level 0 decides.
        if (result == null && isDayMode)
        {
            nextLevelId = 0;
            nextIsDayMode = false;
            result = GetProgress(nextLevelId, nextIsDayMode);
        }

        return result != null ? (result.State != ModeState.Blocked) : false;
    }

    public bool GetLastOpened(ref int lastLevelId, ref bool lastIsDayMode)
    {
        LevelProgress result = Levels.Where(x => x.DayMode.State == ModeState.Opened).FirstOrDefault();

        if (result == null)
            return false;

        lastLevelId = result.Id;
        // Always true here, since the filter only keeps Opened levels.
        lastIsDayMode = result.DayMode.State == ModeState.Opened;
        return true;
    }

    public LevelProgress GetProgress(int levelId)
    {
        return Levels.Where(level => level.Id == levelId).FirstOrDefault();
    }


    public ModeProgress GetProgress(int levelId, bool isDayMode)
    {
        // The catch turns the null reference from an unknown levelId into a null result.
        try
        {
            return GetProgress(levelId).GetProgress(isDayMode);
        }
        catch (System.Exception)
        {
            return null;
        }
    }
    #endregion Get
}
