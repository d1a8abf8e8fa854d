/*
 * Keeps one persistent instance that shows one screen at a time. Setting the static CurrState
 * hides the previous state's GameObject, shows the new one, records PreviosState and raises
 * ScreenStateAction.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    [SerializeField]
    private GameObject UILevelMenu;
    [SerializeField]
    private GameObject UIPackMenu;
    [SerializeField]
    private GameObject UIGameMenu;
    [SerializeField]
    private GameObject UIWinLevel;
    [SerializeField]
    private GameObject UIMainMenu;
    [SerializeField]
    private GameObject UISettings;

    [SerializeField]
    private GameObject backGround;

    public static UIState PreviosState { get; private set; }

    private static UIState __currState = UIState.MainMenu;

    /// <summary>
    /// The shared instance used by the static SwitchUIState; changing state before any Awake has
    /// run leaves i null.
    /// </summary>
    private static UIController i;

    public static event System.Action<UIState> ScreenStateAction;

    public static UIState CurrState
    {
        get
        {
            return __currState;
        }

        set
        {
            // Setting the same state again does nothing, so no event fires and PreviosState keeps
            // its value.
            if (value == __currState)
            {
                return;
            }

            PreviosState = __currState;
            __currState = value;

            // The old screen is hidden before the new one is shown, and listeners hear of the
            // change only after both.
            SwitchUIState(PreviosState, false);
            SwitchUIState(__currState, true);

            if (ScreenStateAction != null)
            {
                ScreenStateAction(value);
            }
        }
    }

    private void Awake()
    {
        if (i == null)
        {
            i = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (i != this)
        {
            // Any later copy is destroyed at once, so i keeps pointing at the first one, which
            // survives scene loads.
            DestroyImmediate(gameObject);
        }
    }

    private static void SwitchUIState(UIState state, bool open)
    {

        // A state with no case here changes no GameObject.
        switch (state)
        {
            case UIState.Settings:
                i.UISettings.SetActive(open);
                return;
            case UIState.GameMenu:
                i.UIGameMenu.SetActive(open); 
                return;
            case UIState.GameWin:
                i.UIWinLevel.SetActive(open);
                return;
            case UIState.LevelMenu:
                i.UILevelMenu.SetActive(open);
                return;
            case UIState.MainMenu:
                i.UIMainMenu.SetActive(open);
                return;
            case UIState.PackMenu:
                i.UIPackMenu.SetActive(open);
                return;
        }
    }
}
