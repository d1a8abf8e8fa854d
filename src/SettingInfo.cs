/*
 * Keeps the active gameplay tuning profile in the static i. The chosen profile number lives in
 * PlayerPrefs and Id reads it lazily; the static constructor loads that profile on first use of
 * the class. Profile 0 comes from Help.LoadClassResources under the bare path and is never saved.
 * Any other number maps to its own file, such as settingsProfile3, which is created with defaults
 * when missing. Use switches the profile, stores the choice, reloads i and raises Update so
 * listeners can reapply the values.
 */
using System;
using UnityEngine;


public class SettingInfo
{

    public static SettingInformation i {get; private set;}

    static string path = "settingsProfile";

    static string prefSettingId = "settingId";
    static int id =-1;

    static SettingInfo()
    {
        i = Get(Id);
    }

    public static int Id
    {
        get
        {
            // A negative cache means PlayerPrefs has not been read yet. With no stored key the
            // choice defaults to 0 and is written back, so later reads find it.
            if (id < 0)
            {
                if (!PlayerPrefs.HasKey(prefSettingId))
                {
                    PlayerPrefs.SetInt(prefSettingId, 0);
                    id = 0;
                }
                else
                    id = PlayerPrefs.GetInt(prefSettingId);
            }
            return id;
        }

        private set
        {
            // Writes both the cache and PlayerPrefs, keeping the two in step.
            id = value;
            PlayerPrefs.SetInt(prefSettingId, value);
        }
    }

    public static event Action Update;

    public static SettingInformation Get(int id)
    {
        if (id != 0)
        {
            // Numbered profiles are named by appending the number, so id 2 reads settingsProfile2.
            // If that load yields null, a default profile is created and saved to the persistent
            // data path.
            SettingInformation value = Help.LoadClass<SettingInformation>(path + id, FileType.xml);
            if (value == null)
            {
                Debug.Log("profile is null");
                value = new SettingInformation();
                Help.SaveClass(value, path + id, FileType.xml, FilePathType.persistantDataPath);
            }
            return value;
        }
        else
        {
            // Profile 0 is never written, so a failed load here yields fresh defaults on every
            // call.
            SettingInformation value = Help.LoadClassResources<SettingInformation>(path);
            if (value == null)
            {
                Debug.Log("profile is null");
                value = new SettingInformation();
            }
            return value;
        }
    }

    public static void Use(int id)
    {
        Id = id;
        i = Get(id);
        if (Update != null)
            Update();
        Debug.Log("Use setting " + id);
    }

    public static void Save(SettingInformation value, int id)
    {
        // Profile 0 is never written by this method.
        if (id != 0)
            Help.SaveClass(value, path + id, FileType.xml, FilePathType.persistantDataPath);
    }
}

[System.Serializable]
public class SettingInformation
{
    public float minProgressPercent;
    public float topBounce;
    public bool useTapFly;
    public string name;

    public bool twoFingerToObserve;

    public int maxLifeCount = 5;
    public int lifeRegenerateTime = 3 * 60;

    public float zoomMin = 5.5f;

    public float zoomMax = 10f;

    public float maxProgressPercent = 2f;
    public float CameraSpeedToFollowTargeting = 0.01f;
    public float CameraRadiusToBorder = 1f;
    public float CameraSafeRadiusForTargeting = 1f;

    public float maxBallSpeed=4f;
    public float ballMass=1f;
    public float gameSpeed=1f;
	public float bottomBounce = 0.7f;
    public float maxTargetArrowLength=2f;

    public float maxTargetLineLength = 50f;

    public bool hideTargetLine = true;
    public bool launchFromFloor = true;

    public float tapActionRadius = 7.2f;

    public float elasticStartRadius = 0.9f;
    public float gravity = 9f;
    public bool useElastic = true;

    public bool followPlayer = true;
    public float viscosity=0.3f;
    public bool useCircleShapeForRaycast = true;
    public bool showRaycastPoint = true;
    public float characterRadius = 0.4f;
    public float inputSmoothTime = 90f;
    public float inputSmoothRadius = 0.1f;
    public bool usingRicoshet = true;
}
