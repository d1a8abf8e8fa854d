/*
 * Holds the level catalogue: packs contain levels, and each level has a day and a night mode
 * listing its scene, boosts and conditions. One PacksInfo component registers itself in a static
 * field on Awake, in edit mode as well. The static GetInfo overloads search its list from pack to
 * level to mode. The list is edited in the inspector and written to or read from XML through the
 * context-menu Save and Load.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[ExecuteInEditMode]

public class PacksInfo : MonoBehaviour
{
    static PacksInfo i;

    public static List<PackInfo> PackInfo
    {
        get { return i.packsInfo; }
    }
    public List<PackInfo> packsInfo = new List<PackInfo>();
    public string path = "packsInformation";

    void Awake()
    {
        i = this;
    }

    public static PackInfo GetInfo(int Id)
    {
        // Returns the first pack whose Id matches, or null when none does.
        return i.packsInfo.Where((x) => x.Id == Id).FirstOrDefault();
    }

    public static LevelInfo GetInfo(int packId, int levelId)
    {
        return GetInfo(packId).GetInfo(levelId);
    }

    public static ModeInfo GetInfo(int packId, int levelId, bool isDayMode)
    {
         return GetInfo(packId).GetInfo(levelId, isDayMode);
    }

    [ContextMenu("save")]
    public void Save()
    {
        // Writes the whole list as XML under path in the data path; Load replaces the list from
        // that same file.
        Help.SaveList(packsInfo, path, FileType.xml, FilePathType.dataPath);
    }

    [ContextMenu("Load")]
    public void Load()
    {
        packsInfo = Help.LoadList<PackInfo>(path, FileType.xml, FilePathType.dataPath);
    }
}

[Serializable]
[XmlRoot("Pack")]
public class PackInfo
{
	public string Name;
	public int Id;

    
	public int MinStarCount;
	
	public bool IsStarBase=true;
	
	public List<LevelInfo> Levels = new List<LevelInfo>();

	/// <summary>
	/// Gives three stars per level, so a pack of 10 levels has 30. Night modes add none, so
	/// StarCount equals this.
	/// </summary>
	public int DayStarCount {
		get { return Levels.Count () * 3; }
	}

	public int NightStarCount {
		get { return 0; }
	}

	public int StarCount {
		get { return DayStarCount + NightStarCount; }
	}
	
	public int MedalCount {
		get { return Levels.Count (); }
	}
	
	public LevelInfo GetInfo (int levelId)
	{
		return Levels.Where (x => x.Id == levelId).FirstOrDefault ();
	}
	
	public ModeInfo GetInfo (int levelId, bool isDayMode)
	{
		return isDayMode ? GetInfo (levelId).DayMode : GetInfo (levelId).NightMode;
	}
}

[Serializable]
public class LevelInfo
{
	
	public string Name;
	public int Id;

	public ModeInfo DayMode;
	public ModeInfo NightMode;
}

[Serializable]
public class ModeInfo {
	public string SceneName;

	public List<BoostType> Boost = new List<BoostType>();
	public List<ConditionInfo> Conditions = new List<ConditionInfo> ();
}

[Serializable]
public class ConditionInfo {
	public ConditionType Type;
	public int Value;
}
