/*
 * Runs level flow through static state and static methods. The scene instance wires player win and
 * fail events, starts a one-second game timer and initialises LevelStatistic, GameCenter and
 * FacebookManager. Start unpauses, clears statistics, selects and loads the level through SetId,
 * then marks play as active. WinLevel and FailLevel act only while active: they freeze time, build
 * a LevelResult from the level's conditions and raise events. The reload, next-level and menu
 * methods can first record a forced result, then route back through Start or SetId, which keeps
 * the ids, info and progress in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {
    
    /// <summary>
    /// Shared logger; SetId reports every id change through its Log method.
    /// </summary>
    public static Responce Responce = new Responce("<b><color=yellow>GAMECONTROLLER</color></b>.", true);

    /// <summary>
    /// Set to the newest instance in Awake and used to start the game timer coroutine.
    /// </summary>
    private static     GameController i;

    /// <summary>
    /// Raised by GameTimerCoroutine after each second of scaled time, so it stops while Pause has
    /// set timeScale to 0.
    /// </summary>
    public static event Action AddGameSecond;

    /// <summary>
    /// Raised by RealTimerCoroutine once per second of unscaled time, so it keeps ticking during a
    /// pause.
    /// </summary>
    public static event Action AddRealSecond;

    /// <summary>
    /// Receives true when time is frozen and false when it resumes.
    /// </summary>
    public static event Action<bool> ActionPause;

    /// <summary>
    /// Level-end events carry the pack id, the level id, a flag passed as true at every call here,
    /// and the computed LevelResult.
    /// </summary>
    public static event Action<int, int, bool, LevelResult> WinLevelAction;

    public static event Action<int, int, bool, LevelResult> FailLevelAction;

    public static event Action<int, int, bool, LevelResult> ForceReloadLevelAction;

    public static event Action<int, int, bool> StartLevelAction;

    /// <summary>
    /// Raised at the end of each SetId with the new ids; either may be null.
    /// </summary>
    public static event Action<int?, int?> ActionUpdateCurrId;

    /// <summary>
    /// Set by Start and cleared by the first WinLevel or FailLevel, so a second finish signal in
    /// the same run is ignored.
    /// </summary>
    private static bool isPlaying = false;

    private void Awake() {
        i = this;

        LevelStatistic.Init();

        // Both player sources feed the same static handlers; OnDestroy removes exactly these four
        // subscriptions.
        PlayerController.WinAction  += WinLevel;
        PlayerController.FailAction += FailLevel;
        Sytatro.Player.FinishWin  += WinLevel;
        Sytatro.Player.FinishFail += FailLevel;

        // The coroutine lives on this instance, so it stops if this object is destroyed or
        // deactivated.
        i.StartCoroutine(this.GameTimerCoroutine());

        GameCenter.Init();
        FacebookManager.Init();
    }

    private void OnDestroy() {
        PlayerController.WinAction -= WinLevel;
        PlayerController.FailAction -= FailLevel;
        Sytatro.Player.FinishWin  -= WinLevel;
        Sytatro.Player.FinishFail -= FailLevel;
    }

    /// <summary>
    /// A null pack id means no pack is selected; SetId clears each Info and Progress property to
    /// null whenever its id is null.
    /// </summary>
    public static int?        CurrPackId     {get; private set;}

    public static int?        CurrLevelId    {get; private set;}

    /// <summary>
    /// Matches CurrPackId after SetId, but OpenPackMenu writes it back after clearing the ids, so
    /// the pack just left is still known.
    /// </summary>
    public static int?        WantedPackId   {get; private set;}

    public static PackInfo    CurrPackInfo   {get; private set;}

    public static LevelInfo   CurrLevelInfo  {get; private set;}

    public static PackProgress    CurrPackProgress  {get; private set;}

    public static LevelProgress   CurrLevelProgress {get; private set;}

    public static LevelResult LastResult { get; private set; }

    /// <summary>
    /// With both ids, loads the level's day-mode scene. With only a pack, clears the level and
    /// returns to scene 0 unless already there. With neither, clears everything and returns to
    /// scene 0.
    /// </summary>
    public static void SetId(int? packID, int? levelId) {
        GameController.WantedPackId = packID;
        GameController.CurrPackId  =  packID;
        GameController.CurrLevelId = levelId;


        if (packID != null) {
            GameController.CurrPackInfo = PacksInfo.GetInfo            ((int)packID);
            GameController.CurrPackProgress = Progress.GetProgress     ((int)packID);
            if (levelId != null) {
                GameController.CurrLevelInfo = GameController.CurrPackInfo.GetInfo((int)levelId);
                GameController.CurrLevelProgress = GameController.CurrPackProgress.GetProgress((int)levelId);
                Application.LoadLevel(GameController.CurrLevelInfo.DayMode.SceneName);
            } else {
                if (Application.loadedLevel != 0) {
                    Application.LoadLevel(0);     
                }
                GameController.CurrLevelInfo = null;
                GameController.CurrLevelProgress = null;
            }
        } else {
            GameController.CurrPackInfo = null;
            GameController.CurrLevelInfo = null;
            GameController.CurrPackProgress = null;
            GameController.CurrLevelProgress = null;
            if (Application.loadedLevel != 0) {
                Application.LoadLevel(0);
            }
        }
            
        Responce.Log("SetId(pack " + (packID == null ? "null" : packID.ToString()) + ", level " + (levelId == null ? "null" : levelId.ToString()) + ")");

        if (ActionUpdateCurrId != null) {
            ActionUpdateCurrId(GameController.CurrPackId, GameController.CurrLevelId);
        }
    }

    /// <summary>
    /// Order matters: time is frozen, LastResult is computed and announced, the UI switches to the
    /// win state, and only then is progress saved with the star count and medal.
    /// </summary>
    private static void WinLevel() {
        if (!isPlaying) {
            return;
        }
        isPlaying = false;
        Pause(true);

        LastResult = GameController.GetLastResult(true);
    
        if (WinLevelAction != null) {
            WinLevelAction((int)CurrPackId, (int)CurrLevelId, true, LastResult);
        }

        UIController.CurrState = UIState.GameWin;

        // refresh progress
        Progress.SetProgress((int)CurrPackId, (int)CurrLevelId, true, LastResult.StarCount, LastResult.IsMedal);
    }

    /// <summary>
    /// Records and announces a failed result, then restarts the same level at once; Start unpauses
    /// and clears the statistics.
    /// </summary>
    private static void FailLevel() {
        if (!isPlaying) {
            return;
        }
        isPlaying = false;
        Pause(true);

        LastResult = GameController.GetLastResult(false);
     
        if (FailLevelAction != null) {
            FailLevelAction((int)CurrPackId, (int)CurrLevelId, true, LastResult);
        }

        Start((int)CurrPackId, (int)CurrLevelId);
    }

    /// <summary>
    /// Builds parallel lists with one entry per condition: the condition and its measured
    /// statistic, plus a met flag for each type the switch handles. The name keeps the pack id and
    /// adds one to the level id, so pack 2, level 0 gives Level 2 - 1.
    /// </summary>
    private static LevelResult GetLastResult(bool isLevelCompleted) {
        LevelResult result = new LevelResult();
        result.Name =  "Level " + (CurrPackId == null ? 0 : (int)CurrPackId) + " - " + (CurrLevelId == null ? 0 : (int)CurrLevelId + 1);
        result.MaxStarCount = CurrLevelInfo.DayMode.Conditions.Count;

        int starCount = 0;
        foreach (var condition in CurrLevelInfo.DayMode.Conditions) {
            result.Conditions.Add(condition);
            result.ConditionsResult.Add(LevelStatistic.Get(condition.Type));
            // Star conditions need an exact match; time, jump, trump, banana, bubble and brick are
            // limits the statistic must not exceed; punchbag, flag, flame and glove need at least
            // one.
            switch (condition.Type) {
                case ConditionType.star: {
                    if (condition.Value == LevelStatistic.Get(condition.Type)) {
                        starCount++;
                        result.IsCompleted.Add(true);
                    } else {
                        result.IsCompleted.Add(false);
                    }
                break;
                }
                    
                case ConditionType.time:
                case ConditionType.jump:
                case ConditionType.trump:
                case ConditionType.banana:
				case ConditionType.bubble:
                case ConditionType.brick: {
                    if (condition.Value >= LevelStatistic.Get(condition.Type)) {
                        starCount++;
                        result.IsCompleted.Add(true);
                    } else {
                        result.IsCompleted.Add(false);
                    }
                    break;
                }
                      

                case ConditionType.punchbag: 
                case ConditionType.flag:
                case ConditionType.flame:
                case ConditionType.glove: {
                    if (LevelStatistic.Get(condition.Type) > 0) {
                        starCount++;
                        result.IsCompleted.Add(true);
                    } else {
                        result.IsCompleted.Add(false);
                    }
                    break;
                }
            }
        }
        // StarCount is the star statistic itself, while the medal needs every condition met; with
        // three conditions and two met, starCount is 2 and IsMedal is false.
        result.StarCount = LevelStatistic.Get(ConditionType.star);
        result.IsMedal = starCount == result.MaxStarCount;    
        result.LevelTime = LevelStatistic.Get(ConditionType.time);

        result.LevelCompleted = isLevelCompleted;
        return result;
    }


    /// <summary>
    /// WaitForSeconds uses scaled time, so ticks pause while timeScale is 0.
    /// </summary>
    private IEnumerator GameTimerCoroutine() {
        while (true) {
            yield return new WaitForSeconds(1f);
            if (AddGameSecond != null) {
                AddGameSecond();
            }
        }
    }

    /// <summary>
    /// Polls realtimeSinceStartup each frame instead, so it ignores timeScale; the first tick fires
    /// at once, then one per real second.
    /// </summary>
    private IEnumerator RealTimerCoroutine() {     
        while (true) {
            if (AddRealSecond != null) {
                AddRealSecond();
            }
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + 1) {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Pause(false) comes first so the new run is unfrozen. Statistics are cleared before SetId
    /// loads the scene, and isPlaying is set before StartLevelAction fires.
    /// </summary>
    public static void Start(int packId, int levelId) {
        Pause(false);
        LevelStatistic.Clear();
        SetId(packId, levelId);

        isPlaying = true;

        if (StartLevelAction != null) {
            StartLevelAction((int)CurrPackId, (int)CurrLevelId, true);
        }

        UIController.CurrState = UIState.GameMenu;
    }

    /// <summary>
    /// A timeScale of 0 freezes scaled time and the game timer; calling with no argument resumes.
    /// </summary>
    public static void Pause(bool isActive = false) {
        Time.timeScale = isActive ? 0 : 1;
        if (ActionPause != null) {
            ActionPause(isActive);
        }
    }


    /// <summary>
    /// A forced reload first records a non-completed result and raises ForceReloadLevelAction;
    /// either way the same level restarts through Start.
    /// </summary>
    public static void ReloadLevel(bool force = false) {
        if (force) {
            LastResult = GameController.GetLastResult(false);
            if (ForceReloadLevelAction != null) {
                ForceReloadLevelAction((int)CurrPackId, (int)CurrLevelId, true, LastResult);
            }
        }
        GameController.Start((int)CurrPackId, (int)CurrLevelId);
    }

    /// <summary>
    /// Unpauses and optionally records a forced result. It then keeps the pack but clears the
    /// level, which returns to scene 0 and shows the level menu.
    /// </summary>
    public static void OpenMenu(bool force = false) {
        GameController.Pause(false);
        if (force) {
            LastResult = GameController.GetLastResult(false);
            if (ForceReloadLevelAction != null) {
                ForceReloadLevelAction((int)CurrPackId, (int)CurrLevelId, true, LastResult);
            }
        }

        GameController.SetId((int)CurrPackId, null);
        UIController.CurrState = UIState.LevelMenu;
    }

    /// <summary>
    /// Tries the next level in the same pack, then level 0 of the next pack, skipping any with no
    /// progress or a Blocked day mode. From pack 1 level 4 it tries (1,5), then (2,0), else opens
    /// the pack menu.
    /// </summary>
    public static void NextLevel(bool force = false) {
        if (force) {
            LastResult = GameController.GetLastResult(false);
            if (ForceReloadLevelAction != null) {
                ForceReloadLevelAction((int)CurrPackId, (int)CurrLevelId, true, LastResult);
            }
        }

        LevelProgress nextLevelProgress;

        nextLevelProgress = Progress.GetProgress((int)CurrPackId, (int)CurrLevelId + 1);

        if (nextLevelProgress != null && nextLevelProgress.DayMode.State != ModeState.Blocked) {
            GameController.Start((int)CurrPackId, (int)CurrLevelId + 1);
        } else {
            nextLevelProgress = Progress.GetProgress((int)CurrPackId + 1, 0);
            if (nextLevelProgress != null && nextLevelProgress.DayMode.State != ModeState.Blocked) {
                GameController.Start((int)CurrPackId + 1, 0);
            } else {
                OpenPackMenu();
            }
        }
    }

    /// <summary>
    /// Applies the same two checks as NextLevel without starting anything; the first lookup goes
    /// through the current pack's progress object.
    /// </summary>
    public static bool HaveNextLevel {
        get {
            var packProgress = Progress.GetProgress((int)CurrPackId);
            LevelProgress nextLevelProgress = packProgress.GetProgress((int)CurrLevelId + 1);
            if (nextLevelProgress != null && nextLevelProgress.DayMode.State != ModeState.Blocked) {
                return true;
            } else {
                nextLevelProgress = Progress.GetProgress((int)CurrPackId + 1, 0);
                if (nextLevelProgress == null) {
                    return false;
                } else {
                    return nextLevelProgress.DayMode.State != ModeState.Blocked;
                }
            }

        }
    } 

    /// <summary>
    /// SetId(null, null) also nulls WantedPackId, so the pack id is saved first and written back
    /// afterwards.
    /// </summary>
    public static void OpenPackMenu(bool force = false) {
        GameController.Pause(false);
        if (force) {
            LastResult = GameController.GetLastResult(false);
            if (ForceReloadLevelAction != null) {
                ForceReloadLevelAction((int)CurrPackId, (int)CurrLevelId, true, LastResult);
            }
        }

        var packId = CurrPackId;
        GameController.SetId(null, null);
        WantedPackId = packId;

        UIController.CurrState = UIState.PackMenu;     
    }
}
