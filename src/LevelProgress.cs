/// <summary>
/// Serializable per-level record holding an id and one ModeProgress built from the level's info;
/// GetProgress returns that DayMode record whatever the flag.
/// </summary>
[System.Serializable]
public class LevelProgress
{
    public int Id;
    public ModeProgress DayMode;

    public LevelProgress(LevelInfo info)
    {
        Id = info.Id;
        DayMode = new ModeProgress(info.DayMode);
    }

    public LevelProgress() { }

    public ModeProgress GetProgress(bool isDayMode)
    {
        return DayMode;
    }
}
