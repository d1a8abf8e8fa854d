/*
 * Collects one level's outcome, with Conditions, IsCompleted and ConditionsResult as parallel
 * lists matched by index, and turns a condition's result into a progress fraction bounded by the
 * SettingInfo limits.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelResult
{
    public string Name;
    public bool LevelCompleted = false;

    public List<ConditionInfo> Conditions = new List<ConditionInfo>();
    public List<bool> IsCompleted = new List<bool>();
    public List<int> ConditionsResult = new List<int>();

    public int StarCount;
    public int MaxStarCount;
    public bool IsMedal;
    public float LevelTime;

    public int GetResult(ConditionType type)
    {
        for (int i = 0; i < Conditions.Count; i++)
        {
            if (Conditions[i].Type == type)
            {
                return ConditionsResult[i];
            }
        }
        // -1 marks a type absent from Conditions; with duplicates, the first match wins.
        return -1;
    }

    public float GetPercent(ConditionType type)
    {
        for (int i = 0; i < Conditions.Count; i++)
        {
            if (Conditions[i].Type == type)
            {
                return _Percent(ConditionsResult[i], Conditions[i].Value, type);
            }
        }
        return 0;
    }

    /// <summary>
    /// Time is inverted so a faster run scores higher: with limits 0 and 1, a result of 30 against
    /// a value of 60 gives 1 - 0.5 = 0.5. Jump and star use the clamped ratio directly, so 8 of 10
    /// gives 0.8.
    /// </summary>
    private float _Percent(float value, float maxValue, ConditionType type)
    {
        switch (type)
        {
            case ConditionType.time:
                return SettingInfo.i.maxProgressPercent - Mathf.Clamp(value / maxValue,
                (SettingInfo.i.minProgressPercent),
                SettingInfo.i.maxProgressPercent);
            case ConditionType.jump:
                return Mathf.Clamp(value / maxValue,
                (SettingInfo.i.minProgressPercent),
                SettingInfo.i.maxProgressPercent);
            case ConditionType.star:
                return Mathf.Clamp(value / maxValue,
                (SettingInfo.i.minProgressPercent),
                SettingInfo.i.maxProgressPercent);
            default:
                return 0;
        }
    }
}
