/*
 * Holds the player's coins, lives and three boost counts as static values persisted in
 * PlayerPrefs. The coin, life and boost setters skip equal values and otherwise raise an event and
 * save. Awake loads everything, then credits the lives that regenerated while the game was closed,
 * measured from the stored time stamp. While lives are below the cap, AddSecond is hooked to
 * GameController.AddGameSecond and counts down to the next life. RemoveLifes starts that countdown
 * when lives drop from full, and AddLifes stops it when they reach full again.
 */
using System;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public static event Action<int> UpdateCoin;

    // coins
    public static string prefCoin = "coinPref";
    private static int _coin;
    public static int Coin
    {
        get { return _coin; }
        private set
        {
            // The equality check runs before clamping, so a negative value while the stored coin
            // is 0 still raises UpdateCoin and saves 0.
            if (_coin == value)
            {
                return;
            }
            _coin = Mathf.Max(0, value);

            if (UpdateCoin != null)
            {
                UpdateCoin(_coin);
            }

            Save(_coin, prefCoin);
        }
    }

    // life
    public static event Action<int> UpdateLife;
    public static event Action<int> UpdateSecondToNewLife;

    public static string prefLife = "lifePref";
    public static string prefStar = "starPref";
    public static string prefLastLifeUpdateTime = "lastLifeUpdateTimePref";

    private static int _life;
    private static DateTime _lastLifeUpdateTime;
    private static int _secondToNextRegenerate;

    public static int Life
    {
        get { return _life; }
        private set
        {
            // Clamped first, so lives stay in 0..maxLifeCount, and a request beyond the cap that
            // changes nothing raises no event.
            value = Mathf.Clamp(value, 0, SettingInfo.i.maxLifeCount);

            if (_life == value)
            {
                return;
            }

            _life = value;

            if (UpdateLife != null)
            {
                UpdateLife(_life);
            }

            Debug.Log("Life : " + _life);
            Save(_life, prefLife);
        }
    }

    public static DateTime LastLifeUpdateTime
    {
        get { return _lastLifeUpdateTime; }
        // Written through on every set, even when unchanged, so the stamp survives a restart.
        private set
        {
            _lastLifeUpdateTime = value;
            Save(value, prefLastLifeUpdateTime);
        }
    }
    public static int SecondToNextLifeRegenerate
    {
        get { return _secondToNextRegenerate; }
        // Kept in memory only; UpdateLifeCount rebuilds it from the saved stamp at startup.
        private set
        {
            if (value == _secondToNextRegenerate)
            {
                return;
            }
            _secondToNextRegenerate = value;
            if (UpdateSecondToNewLife != null)
            {
                UpdateSecondToNewLife(_secondToNextRegenerate);
            }
        }
    }

    // Boostes
    public static event Action<int, BoostType> UpdateBoost;
    public static string prefBoostHint = "boostHintPref";
    public static string prefBoostParachute = "boostParachutePref";
    public static string prefBoostFire = "boostFirePref";
    private static int _boostFire;
    private static int _boostHint;
    private static int _boostParachute;
    /// <summary>
    /// Same pattern as Coin: the value is kept non-negative, the event is tagged BoostType.Fire,
    /// then the value is saved.
    /// </summary>
    public static int BoostFire
    {
        get { return _boostFire; }
        private set
        {
            if (_boostFire == value)
            {
                return;
            }
            _boostFire = Mathf.Max(0, value);
            if (UpdateBoost != null)
            {
                UpdateBoost(_boostFire, BoostType.Fire);
            }

            Save(_boostFire, prefBoostFire);
        }
    }
    public static int BoostHint
    {
        get { return _boostHint; }
        private set
        {
            if (_boostHint == value)
            {
                return;
            }
            _boostHint = Mathf.Max(0, value);
            if (UpdateBoost != null)
            {
                UpdateBoost(_boostHint, BoostType.Hint);
            }
            Save(_boostHint, prefBoostHint);
        }
    }
    public static int BoostParachute
    {
        get { return _boostParachute; }
        private set
        {
            if (_boostParachute == value)
            {
                return;
            }
            _boostParachute = Mathf.Max(0, value);
            if (UpdateBoost != null)
            {
                UpdateBoost(_boostParachute, BoostType.Parachute);
            }

            Save(_boostParachute, prefBoostParachute);
        }
    }

    #region Init
    private void Awake()
    {
        // Loading must come before UpdateLifeCount, which reads the loaded Life and stamp.
        LoadAll();
        Debug.Log(string.Format("Inventory Loaded Life {0}, Time {1}", Life, LastLifeUpdateTime));
        UpdateLifeCount();
    }

    #endregion Init

    #region Actions
    // coins
    public static void AddCoins(int value)
    {
        Coin += value;
    }

    public static void RemoveCoins(int value)
    {
        Coin -= value;
    }

    public static void SetCoins(int value)
    {
        Coin = value;
    }

    // life
    public static void AddLifes(int value)
    {
        // The timer stops when this addition reaches the cap; an overshoot is clamped to the cap.
        if (Life + value >= SettingInfo.i.maxLifeCount && Life < SettingInfo.i.maxLifeCount)
        {
            StopTimer();
        }

        Life += value;
    }

    public static void RemoveLifes(int value)
    {
        // Starts the countdown only on the step down from exactly full, since the setter keeps
        // Life at or below the cap; below full, nothing is restarted.
        if (Life == SettingInfo.i.maxLifeCount && Life - value < SettingInfo.i.maxLifeCount)
        {
            StartTimer();
        }

        Life -= value;
    }

    private static void UpdateLifeCount()
    {
        TimeSpan timeDelta = DateTime.Now - LastLifeUpdateTime;
        // Example with lifeRegenerateTime 600 and 1500 seconds elapsed: addLife is 2 and
        // timeToNewLife is 600 - 300 = 300. At an exact multiple the remainder is 0, so
        // timeToNewLife is a full period.
        int addLife = (int)timeDelta.TotalSeconds / SettingInfo.i.lifeRegenerateTime;
        int timeToNewLife = SettingInfo.i.lifeRegenerateTime -
                            ((int)timeDelta.TotalSeconds % SettingInfo.i.lifeRegenerateTime);

        // The stamp moves forward by whole periods only, so the leftover 300 seconds still count
        // toward the next life. It moves before the lives are added, so a cap reached here leaves
        // the stamp that StopTimer sets.
        LastLifeUpdateTime = LastLifeUpdateTime.AddSeconds(addLife * SettingInfo.i.lifeRegenerateTime);
        AddLifes(addLife);

        // At full, no countdown is set and AddSecond stays unhooked.
        if (Life != SettingInfo.i.maxLifeCount)
        {
            SecondToNextLifeRegenerate = timeToNewLife;
            GameController.AddGameSecond += AddSecond;
        }
    }

    private static void StartTimer()
    {
        Debug.Log("Start Update Timer");
        // Stamp and countdown restart from now, so a fresh period begins with the first lost life.
        LastLifeUpdateTime = DateTime.Now;
        SecondToNextLifeRegenerate = SettingInfo.i.lifeRegenerateTime;
        GameController.AddGameSecond += AddSecond;
    }

    private static void StopTimer()
    {
        Debug.Log("Stop Update Timer");
        // Unhooking stops AddSecond from ticking while lives are full; the stamp is reset so a
        // later offline catch-up measures from this moment.
        GameController.AddGameSecond -= AddSecond;
        LastLifeUpdateTime = DateTime.Now;
        SecondToNextLifeRegenerate = SettingInfo.i.lifeRegenerateTime;
    }

    private static void AddSecond()
    {
        SecondToNextLifeRegenerate--;
        // The check is below 0, so the setter first reports -1, and a life arrives one tick after
        // the countdown shows 0. AddLifes(1) may stop the timer on reaching the cap; the stamp and
        // countdown are then reset either way.
        if (SecondToNextLifeRegenerate < 0)
        {
            AddLifes(1);
            LastLifeUpdateTime = DateTime.Now;
            SecondToNextLifeRegenerate = SettingInfo.i.lifeRegenerateTime;
        }
    }

    // boostes
    public static void AddBoost(int value, BoostType type)
    {
        // Unknown types fall to default and change nothing; the same holds in RemoveBoost and
        // SetBoost, where removing more than is held leaves 0.
        switch (type)
        {
            case BoostType.Fire:
                BoostFire += value;
                break;
            case BoostType.Hint:
                BoostHint += value;
                break;
            case BoostType.Parachute:
                BoostParachute += value;
                break;
            default:
                break;
        }

    }

    public static void RemoveBoost(int value, BoostType type)
    {
        switch (type)
        {
            case BoostType.Fire:
                BoostFire -= value;
                break;
            case BoostType.Hint:
                BoostHint -= value;
                break;
            case BoostType.Parachute:
                BoostParachute -= value;
                break;
            default:
                break;
        }
    }

    public static void SetBoost(int value, BoostType type)
    {
        switch (type)
        {
            case BoostType.Fire:
                BoostFire = value;
                break;
            case BoostType.Hint:
                BoostHint = value;
                break;
            case BoostType.Parachute:
                BoostParachute = value;
                break;
            default:
                break;
        }
    }

    #endregion Actions

    #region Save Load

    private static void Save(int value, string parameter)
    {
        PlayerPrefs.SetInt(parameter, value);
    }

    private static void Save(DateTime value, string parameter)
    {
        // ToString and the later DateTime.TryParse both use the current culture's format.
        PlayerPrefs.SetString(parameter, value.ToString());
    }

    private static void Load(ref int value, string parameter)
    {
        // A missing key is first stored as 0, so absent values load as 0 and exist from then on.
        if (!PlayerPrefs.HasKey(parameter))
            PlayerPrefs.SetInt(parameter, 0);

        value = PlayerPrefs.GetInt(parameter);
    }

    private static void Load(ref DateTime value, string parameter)
    {
        // A missing stamp is stored as now, so a first run credits no regenerated lives.
        if (!PlayerPrefs.HasKey(parameter))
            PlayerPrefs.SetString(parameter, DateTime.Now.ToString());

        string loadValue = PlayerPrefs.GetString(parameter);
        // On a parse failure, TryParse sets value to DateTime.MinValue.
        DateTime.TryParse(loadValue, out value);
    }

    private static void SaveAll()
    {
        Save(Coin, prefCoin);
        Save(Life, prefLife);
        Save(BoostFire, prefBoostFire);
        Save(BoostHint, prefBoostHint);
        Save(BoostParachute, prefBoostParachute);
        Save(LastLifeUpdateTime, prefLastLifeUpdateTime);
    }

    private static void LoadAll()
    {
        // One int is reused; each Load overwrites it before it is assigned. Assigning through the
        // setters raises the change events and re-saves any value that differs from its starting
        // 0.
        int loadedValueInt = 0;
        DateTime loadedValueTime = DateTime.MaxValue;

        Load(ref loadedValueInt, prefCoin);
        Coin = loadedValueInt;

        Load(ref loadedValueInt, prefLife);
        Life = loadedValueInt;

        Load(ref loadedValueInt, prefBoostFire);
        BoostFire = loadedValueInt;

        Load(ref loadedValueInt, prefBoostHint);
        BoostHint = loadedValueInt;

        Load(ref loadedValueInt, prefBoostParachute);
        BoostParachute = loadedValueInt;

        Load(ref loadedValueTime, prefLastLifeUpdateTime);
        LastLifeUpdateTime = loadedValueTime;
    }
    #endregion Save Load
}
