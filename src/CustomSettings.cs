/*
 * Holds tunable camera, touch and jump settings as one serializable instance kept in a shared
 * static field. The field is first filled by loading the "customSetting" XML file. If that load
 * yields null, the static constructor creates an instance with the defaults below and saves it to
 * persistent data. Save writes the current values back to the same file.
 */
using UnityEngine;

[System.Serializable]
public class CustomSettings {

	static string path = "customSetting";

	public static CustomSettings setting = Help.LoadClass<CustomSettings>(path,FileType.xml);

	static CustomSettings()
	{
		// Static field initializers run before this body, so setting already holds the load result
		// here. Only a null result falls back to the defaults.
		if (setting == null) {
			setting = new CustomSettings ();
			Help.SaveClass (setting, path, FileType.xml, FilePathType.persistantDataPath);
		}
	}

	public static void Save()
	{
		Help.SaveClass (setting, path, FileType.xml, FilePathType.persistantDataPath);
	}
	public bool UseCustomSetting;
	public bool followPlayerComp_inWorldSpace;
	public float followTargetingScreenRadius;
	public bool _useRelativeToScreen;
	public float maxJumpPower = 450;
	public float maxTargetingPercent = 0.5f;
	public float maxPlayerSpeedForTargetSqrt = 0.0005f;
	public int StayTimeToStatic = 15;
	public int maxTimeStaying = 20;
	public float timeToSendWinAction = 3;
	public float timeToSendFailAction = 3;

	public bool followPlayerComp_isFollow = true;
	public float followPlayerComp_radius = 100f;
	public float followPlayerComp_speed = 10f;

	public bool followTouchComp_isFollow = true;
	public bool followTouchComp_inWorldSpace = true;
	public float followTouchComp_radius = 2.8f;
	public float followTouchComp_speed = 0.06f;

	public bool isRoll = true;
	public float rollSensetivity = -0.01f;
	public bool isZoom = true;
	public float maxZoom = 6f;
	public float minZoom = 6f;
	public bool isReturnToPlayer = true;
	public float _timeWaitForReturn = 2f;

	public bool _useMaxZoomInStart = true;
	public float _maxZoomInStartSpeed = 0.05f;
	public float _targetZoomInStart = 6f;
	public float _waitingTimeInStart = 2f;

	public float _scale = 6;
	public float _minRadius = 0.5f;
	public float _maxRadius = 1.7f;
}
