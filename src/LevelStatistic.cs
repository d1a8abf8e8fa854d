/*
 * Static counters keyed by condition objects, incremented by ConditionAdd events from
 * PlayerController and Sytatro.Player and once per game second for ConditionType.time. Each
 * increment raises Update with the new total, and Clear empties all counts and raises ResetAll.
 */
using System;
using System.Collections.Generic;

public class LevelStatistic
{
    public static Responce Response = new Responce("<b><color=green>LEVELSTATISTIC</color></b>.", true);

    private static Dictionary<object, int> values;

    public static event Action<object, int> Update;
    public static event Action ResetAll;

    /// <summary>
    /// Runs once on first use of the class and hooks the three event sources; calling the empty
    /// Init triggers it.
    /// </summary>
    static LevelStatistic()
    {
        values = new Dictionary<object, int>();

        PlayerController.ConditionAdd += (type) => { Add(type); };
        Sytatro.Player.ConditionAdd += (type) => { Add(type); };
        GameController.AddGameSecond += () => { Add(ConditionType.time); };
    }

    public static void Clear()
    {
        Response.Log("Clear");

        values.Clear();
        if (ResetAll != null)
        {
            ResetAll();
        }
    }

    private static void Add(object Type)
    {
        if (!ConditionType.time.Equals(Type))
        {
            Response.Log(String.Format("Add({0})", Type));
        }

        if (values.ContainsKey(Type)) { values[Type]++; }
        else { values.Add(Type, 1); }

        if (Update != null)
            Update(Type, values[Type]);
    }

    public static int Get(object Type)
    {
        // A missing key is inserted as 0, so reading a type also registers it.
        if (values.ContainsKey(Type)) { return values[Type]; }
        else
        {
            values.Add(Type, 0);
            return 0;
        }

    }

    public static void Init() {}
}
