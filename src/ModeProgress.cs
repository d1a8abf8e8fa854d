[System.Serializable]
public class ModeProgress
{
    /// <summary>
    /// State of this level in game
    /// </summary>
    public ModeState State;

    /// <summary>
    /// Star count earned by player
    /// </summary>
    public int StarCount;

    /// <summary>
    /// is Player get medal in this mode
    /// </summary>
    public bool IsMedal;

    /// <summary>
    /// Every mode starts Blocked, with no stars and no medal. The info argument is not read.
    /// </summary>
    public ModeProgress(ModeInfo info)
    {
        StarCount = 0;
        State = ModeState.Blocked;
        IsMedal = false;
    }

    /// <summary>
    /// The parameterless constructors are needed by XmlSerializer.
    /// </summary>
    public ModeProgress() { }
}
