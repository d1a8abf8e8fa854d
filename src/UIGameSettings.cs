/*
 * Edits the tunable game settings of one of three profiles, ids 0 to 2, through input fields and
 * toggles. On enable, the profile toggles are set to match the active id from SettingInfo, and
 * that profile's values are written into the controls. Switching a profile toggle on reloads the
 * controls from that id. SaveSettings reads the controls back over the loaded info, stores the
 * result under currSetting and then makes that id active. The Set overloads push values into
 * controls and the Get overloads pull them out, and each skips a null control.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIGameSettings : MonoBehaviour
{
	[SerializeField]
	InputField maxLifeCount;
	[SerializeField]
	InputField lifeRegenerateTime;
	[SerializeField]
	InputField zoomMin;
	[SerializeField]
	InputField zoomMax;
	[SerializeField]
	InputField maxProgressPercent;
	[SerializeField]
	InputField minProgressPercent;
	[SerializeField]
	InputField CameraSpeedToFollowTargeting;
	[SerializeField]
	InputField CameraRadiusToBorder;
	[SerializeField]
	InputField CameraSafeRadiusForTargeting;
	[SerializeField]
	InputField maxBallSpeed;
	[SerializeField]
	InputField ballMass;
	[SerializeField]
	InputField gameSpeed;
	[SerializeField]
	InputField topBounce;
	[SerializeField]
	InputField bottomBounce;
	[SerializeField]
	InputField maxTargetArrowLength;
	[SerializeField]
	InputField maxTargetLineLength;
	[SerializeField]
	InputField tapActionRadius;
	[SerializeField]
	InputField elasticStartRadius;
	[SerializeField]
	InputField gravity;
	[SerializeField]
	InputField viscosity;
	[SerializeField]
	InputField characterRadius;
	[SerializeField]
	InputField smoothInputRadius;
	[SerializeField]
	InputField smoothInputTime;
	[SerializeField]
	Toggle hideTargetLine;
	[SerializeField]
	Toggle launchFromFloor;
	[SerializeField]
	Toggle useTapFly;
	[SerializeField]
	Toggle useElastic;
	[SerializeField]
	Toggle followPlayer;
	[SerializeField]
	Toggle useCircleShapeForRaycast;
	[SerializeField]
	Toggle showRaycastPoint;
	[SerializeField]
	Toggle usingRicoshet;

	[SerializeField]
	Toggle defaultToogle;
	[SerializeField]
	Toggle custom1toogle;
	[SerializeField]
	Toggle custom2Toogle;
	[SerializeField]
	Toggle useTwoFingerForObserve;

	/// <summary>
	/// Profile id that ShowSetting last loaded; SaveSettings writes to this id and activates it.
	/// </summary>
	int currSetting;

	/// <summary>
	/// Values of the loaded profile. Get overwrites them with what the controls hold, so any
	/// control that is unassigned or holds unparsable text keeps the loaded value on save.
	/// </summary>
	public SettingInformation info = new SettingInformation();

	void OnEnable()
	{
		// The toggles are set before the listeners are added, so these changes do not trigger
		// ShowSetting themselves.
		defaultToogle.isOn  = SettingInfo.Id == 0;
		custom1toogle.isOn  = SettingInfo.Id == 1;
		custom2Toogle.isOn = SettingInfo.Id == 2;

		// The fields open with the active profile, and currSetting with them, so Save writes to the
		// id whose values are shown.
		ShowSetting(SettingInfo.Id);
		// Each listener also fires when its toggle turns off. The isOn check lets only the newly
		// selected profile load, so switching from 0 to 2 loads id 2 once.
		if(defaultToogle != null)
			defaultToogle.onValueChanged.AddListener((a) => { if(defaultToogle.isOn) ShowSetting(0); });
		if(custom1toogle != null)
			custom1toogle.onValueChanged.AddListener((a) => { if(custom1toogle.isOn) ShowSetting(1); });
		if(custom2Toogle != null)
			custom2Toogle.onValueChanged.AddListener((a) => { if(custom2Toogle.isOn) ShowSetting(2); });
	}

	/// <summary>
	/// OnEnable adds the listeners again on every enable, so they are removed here.
	/// RemoveAllListeners leaves listeners set in the Inspector in place.
	/// </summary>
	void OnDisable()
	{
		if(defaultToogle != null)
			defaultToogle.onValueChanged.RemoveAllListeners();
		if(custom1toogle != null)
			custom1toogle.onValueChanged.RemoveAllListeners();
		if(custom2Toogle != null)
			custom2Toogle.onValueChanged.RemoveAllListeners();
	}

	/// <summary>
	/// Save runs before Use so that the profile being activated already holds the edited values.
	/// </summary>
	public void SaveSettings()
	{
		SettingInfo.Save(Get(info), currSetting);
		SettingInfo.Use(currSetting);
	}

	/// <summary>
	/// Replaces info rather than editing it, so edits in the controls that were not saved are
	/// discarded when another profile is shown.
	/// </summary>
	public void ShowSetting(int id)
	{
		currSetting = id;
		info = SettingInfo.Get(id);
		Set(info);
	}

	private void Set(SettingInformation target)
	{
		Set(maxLifeCount, target.maxLifeCount);
		Set(lifeRegenerateTime, target.lifeRegenerateTime);

		Set(zoomMax, target.zoomMax);
		Set(zoomMin, target.zoomMin);
		Set(maxProgressPercent, target.maxProgressPercent);
		Set(minProgressPercent, target.minProgressPercent);

		Set(CameraSpeedToFollowTargeting, target.CameraSpeedToFollowTargeting);
		Set(CameraRadiusToBorder, target.CameraRadiusToBorder);
		Set(CameraSafeRadiusForTargeting, target.CameraSafeRadiusForTargeting);

		Set(maxBallSpeed, target.maxBallSpeed);
		Set(gameSpeed, target.gameSpeed);
		Set(ballMass, target.ballMass);

		Set(topBounce, target.topBounce);
		Set(bottomBounce, target.bottomBounce);

		Set(maxTargetArrowLength, target.maxTargetArrowLength);
		Set(maxTargetLineLength, target.maxTargetLineLength);

		Set(tapActionRadius, target.tapActionRadius);
		Set(elasticStartRadius, target.elasticStartRadius);

		Set(gravity, target.gravity);
		Set(viscosity, target.viscosity);

		Set(hideTargetLine, target.hideTargetLine);
		Set(launchFromFloor, target.launchFromFloor);

		Set(useTapFly, target.useTapFly);
		Set(useElastic, target.useElastic);

		Set(followPlayer, target.followPlayer);

		Set(useCircleShapeForRaycast, target.useCircleShapeForRaycast);
		Set(showRaycastPoint, target.showRaycastPoint);

		Set(characterRadius, target.characterRadius);
		Set(smoothInputRadius, target.inputSmoothRadius);
		Set(smoothInputTime, target.inputSmoothTime);

		Set(usingRicoshet, target.usingRicoshet);

		Set(useTwoFingerForObserve, target.twoFingerToObserve);
	}

	/// <summary>
	/// Numbers are written with ToString in the current culture, the same culture the Get overloads
	/// parse with, so a value such as 0.5 round-trips.
	/// </summary>
	private void Set(InputField field, int value)
	{
		if (field != null)
		{
			field.text = value.ToString();
		}
	}

	private void Set(InputField field, float value)
	{
		if (field != null)
		{
			field.text = value.ToString();
		}
	}

	private void Set(Toggle toggle, bool value)
	{
		if (toggle != null)
		{
			toggle.isOn = value;
		}
	}

	/// <summary>
	/// Pairs each control with the same member that Set wrote into it, so a new setting needs a
	/// line here and a line in Set.
	/// </summary>
	private SettingInformation Get(SettingInformation target)
	{
		Get(maxLifeCount, ref target.maxLifeCount);
		Get(lifeRegenerateTime, ref target.lifeRegenerateTime);

		Get(zoomMax, ref target.zoomMax);
		Get(zoomMin, ref target.zoomMin);
		Get(maxProgressPercent, ref target.maxProgressPercent);
		Get(minProgressPercent, ref target.minProgressPercent);

		Get(CameraSpeedToFollowTargeting, ref target.CameraSpeedToFollowTargeting);
		Get(CameraRadiusToBorder, ref target.CameraRadiusToBorder);
		Get(CameraSafeRadiusForTargeting, ref target.CameraSafeRadiusForTargeting);

		Get(maxBallSpeed, ref target.maxBallSpeed);
		Get(gameSpeed, ref target.gameSpeed);
		Get(ballMass, ref target.ballMass);

		Get(topBounce, ref target.topBounce);
		Get(bottomBounce, ref target.bottomBounce);

		Get(maxTargetArrowLength, ref target.maxTargetArrowLength);
		Get(maxTargetLineLength, ref target.maxTargetLineLength);

		Get(tapActionRadius, ref target.tapActionRadius);
		Get(elasticStartRadius, ref target.elasticStartRadius);

		Get(gravity, ref target.gravity);
		Get(viscosity, ref target.viscosity);

		Get(hideTargetLine, ref target.hideTargetLine);
		Get(launchFromFloor, ref target.launchFromFloor);

		Get(useTapFly, ref target.useTapFly);
		Get(useElastic, ref target.useElastic);

		Get(followPlayer, ref target.followPlayer);

		Get(useCircleShapeForRaycast, ref target.useCircleShapeForRaycast);
		Get(showRaycastPoint, ref target.showRaycastPoint);

		Get(characterRadius, ref target.characterRadius);
		Get(smoothInputRadius, ref target.inputSmoothRadius);
		Get(smoothInputTime, ref target.inputSmoothTime);

		Get(usingRicoshet, ref target.usingRicoshet);

		Get(useTwoFingerForObserve, ref target.twoFingerToObserve);

		return target;
	}

	
	/// <summary>
	/// Text that fails to parse, such as empty text or "abc", leaves value as it was; only a parsed
	/// number replaces it.
	/// </summary>
	private void Get(InputField field, ref int value)
	{
		if(field != null)
		{
			int num = 0;
			if (int.TryParse(field.text, out num))
			{
				value = num;
			}
		}
	}

	/// <summary>
	/// Accepts decimal text such as 1.5. As in the int version, unparsable text keeps the old
	/// value.
	/// </summary>
	private void Get(InputField field, ref float value)
	{
		if (field != null)
		{
			float num = 0;
			if (float.TryParse(field.text, out num))
			{
				value = num;
			}
		}
	}

	private void Get(Toggle toggle, ref bool value)
	{
		if (toggle != null)
		{
			value = toggle.isOn;
		}
	}
}
