/// <summary>
/// Lists interface screen states; None is zero, the default value.
/// </summary>
public enum UIState {
    None,
    MainMenu,
    PackMenu,
    LevelMenu,
    GameMenu,
    GameWin,
    Settings,
    Pause
}
