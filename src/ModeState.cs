/// <summary>
/// Tracks a mode as blocked, opened or passed; Blocked is the default.
/// </summary>
public enum ModeState
{
    Blocked, Opened, Passed
}
