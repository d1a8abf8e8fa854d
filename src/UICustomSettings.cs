/*
 * Edits the static CustomSettings.setting through controls wired in the inspector. OnEnable copies
 * each setting into its Toggle or InputField, OnDisable reads every control back into the same
 * setting and saves it, and SetDefault replaces the setting with a new instance. Set and Get must
 * cover the same fields in matching pairs, or a value that is shown is not saved, or a saved value
 * is not shown. UIHelp.Set and UIHelp.Get convert between each control and its field's type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICustomSettings : MonoBehaviour
{
    /// <summary>
    /// Bound to setting.UseCustomSetting by both Set and Get.
    /// </summary>
    public Toggle UseCustomSetting;

    /// <summary>
    /// Each InputField below is bound by name to the like-named field of CustomSettings, and
    /// UIHelp.Get reads its text back on disable.
    /// </summary>
    public InputField maxJumpPower;
    public InputField maxTargetingPercent;
    public InputField maxPlayerSpeedForTargetSqrt;
    public InputField StayTimeToStatic;
    public InputField maxTimeStaying;
    public InputField currTimeStaying;
    public InputField timeToSendWinAction;
    public InputField timeToSendFailAction;
    public InputField followTargetingScreenRadius;
    public InputField rollSensetivity;
    public InputField maxZoom;
    public InputField minZoom;
    public InputField _maxZoomInStartSpeed;
    public InputField _targetZoomInStart;
    public InputField _waitingTimeInStart;
    public InputField _timeWaitForReturn;

    public Toggle isRoll;
    public Toggle isReturnToPlayer;
    public Toggle isZoom;
    public Toggle _useMaxZoomInStart;

    /// <summary>
    /// The follow-player and follow-touch controls map to flat fields that carry the
    /// followPlayerComp_ or followTouchComp_ prefix.
    /// </summary>
    public Toggle followPlayerComp_isFollow;
    public Toggle followPlayerComp_inWorldSpace;

    public Toggle followTouchComp_isFollow;
    public Toggle followTouchComp_inWorldSpace;

    public InputField followPlayerComp_radius;
    public InputField followPlayerComp_speed;

    public InputField followTouchComp_radius;
    public InputField followTouchComp_speed;

    public InputField _scale;
    public InputField _minRadius;
    public InputField _maxRadius;
    public Toggle _useRelativeToScreen;


    private void OnEnable()
    {
        // Each opening reloads the controls from the stored setting.
        Set(CustomSettings.setting);
    }

    private void OnDisable()
    {
        // Passing the static field by ref lets Get write straight into the shared setting; Save
        // then stores it, so closing the panel is what commits the edits.
        Get(ref CustomSettings.setting);
        CustomSettings.Save();
    }

    public void SetDefault()
    {
        // The stored setting is replaced by a newly built instance and saved before the controls
        // are refreshed.
        CustomSettings.setting = new CustomSettings();
        CustomSettings.Save();
        // Without this refresh, the next OnDisable would read the old control values back and
        // overwrite the defaults just saved.
        Set(CustomSettings.setting);
    }

    private void Set(CustomSettings setting)
    {
        UIHelp.Set(UseCustomSetting, setting.UseCustomSetting);

        UIHelp.Set(maxJumpPower, setting.maxJumpPower);
        UIHelp.Set(maxTargetingPercent, setting.maxTargetingPercent);
        UIHelp.Set(maxPlayerSpeedForTargetSqrt, setting.maxPlayerSpeedForTargetSqrt);
        // maxTimeStaying and StayTimeToStatic come in the opposite order to the field
        // declarations; the pairing by name is what counts, not the order.
        UIHelp.Set(maxTimeStaying, setting.maxTimeStaying);
        UIHelp.Set(StayTimeToStatic, setting.StayTimeToStatic);
        UIHelp.Set(timeToSendFailAction, setting.timeToSendFailAction);
        UIHelp.Set(timeToSendWinAction, setting.timeToSendWinAction);
        UIHelp.Set(followTargetingScreenRadius, setting.followTargetingScreenRadius);
        UIHelp.Set(rollSensetivity, setting.rollSensetivity);
        UIHelp.Set(maxZoom, setting.maxZoom);
        UIHelp.Set(minZoom, setting.minZoom);
        UIHelp.Set(_maxZoomInStartSpeed, setting._maxZoomInStartSpeed);
        UIHelp.Set(_targetZoomInStart, setting._targetZoomInStart);
        UIHelp.Set(_waitingTimeInStart, setting._waitingTimeInStart);
        UIHelp.Set(_timeWaitForReturn, setting._timeWaitForReturn);

        UIHelp.Set(isRoll, setting.isRoll);
        UIHelp.Set(isReturnToPlayer, setting.isReturnToPlayer);
        UIHelp.Set(isZoom, setting.isZoom);
        UIHelp.Set(_useMaxZoomInStart, setting._useMaxZoomInStart);

        // _maxRadius is written before _minRadius; each call stands alone, so nothing here ties
        // the two radii together.
        UIHelp.Set(_scale, setting._scale);
        UIHelp.Set(_maxRadius, setting._maxRadius);
        UIHelp.Set(_minRadius, setting._minRadius);
        UIHelp.Set(_useRelativeToScreen, setting._useRelativeToScreen);

        UIHelp.Set(followPlayerComp_inWorldSpace, setting.followPlayerComp_inWorldSpace);
        UIHelp.Set(followPlayerComp_isFollow, setting.followPlayerComp_isFollow);
        UIHelp.Set(followPlayerComp_radius, setting.followPlayerComp_radius);
        UIHelp.Set(followPlayerComp_speed, setting.followPlayerComp_speed);

        UIHelp.Set(followTouchComp_inWorldSpace, setting.followTouchComp_inWorldSpace);
        UIHelp.Set(followTouchComp_isFollow, setting.followTouchComp_isFollow);
        UIHelp.Set(followTouchComp_radius, setting.followTouchComp_radius);
        UIHelp.Set(followTouchComp_speed, setting.followTouchComp_speed);
    }


    private void Get(ref CustomSettings setting)
    {
        
        UIHelp.Get(UseCustomSetting, ref setting.UseCustomSetting);

        // Each call passes a field by ref, so UIHelp.Get can overwrite it from the matching
        // control.
        UIHelp.Get(maxJumpPower, ref setting.maxJumpPower);
        UIHelp.Get(maxTargetingPercent, ref setting.maxTargetingPercent);
        UIHelp.Get(maxPlayerSpeedForTargetSqrt, ref setting.maxPlayerSpeedForTargetSqrt);
        UIHelp.Get(maxTimeStaying, ref setting.maxTimeStaying);
        UIHelp.Get(StayTimeToStatic, ref setting.StayTimeToStatic);
        UIHelp.Get(timeToSendFailAction, ref setting.timeToSendFailAction);
        UIHelp.Get(timeToSendWinAction, ref setting.timeToSendWinAction);
        UIHelp.Get(followTargetingScreenRadius, ref setting.followTargetingScreenRadius);
        UIHelp.Get(rollSensetivity, ref setting.rollSensetivity);
        UIHelp.Get(maxZoom, ref setting.maxZoom);
        UIHelp.Get(minZoom, ref setting.minZoom);
        UIHelp.Get(_maxZoomInStartSpeed, ref setting._maxZoomInStartSpeed);
        UIHelp.Get(_targetZoomInStart, ref setting._targetZoomInStart);
        UIHelp.Get(_waitingTimeInStart, ref setting._waitingTimeInStart);
        UIHelp.Get(_timeWaitForReturn, ref setting._timeWaitForReturn);

        UIHelp.Get(isRoll, ref setting.isRoll);
        UIHelp.Get(isReturnToPlayer, ref setting.isReturnToPlayer);
        UIHelp.Get(isZoom, ref setting.isZoom);
        UIHelp.Get(_useMaxZoomInStart, ref setting._useMaxZoomInStart);

        UIHelp.Get(_scale, ref setting._scale);
        UIHelp.Get(_maxRadius, ref setting._maxRadius);
        UIHelp.Get(_minRadius, ref setting._minRadius);
        UIHelp.Get(_useRelativeToScreen, ref setting._useRelativeToScreen);

        UIHelp.Get(followPlayerComp_inWorldSpace, ref setting.followPlayerComp_inWorldSpace);
        UIHelp.Get(followPlayerComp_isFollow, ref setting.followPlayerComp_isFollow );
        UIHelp.Get(followPlayerComp_radius, ref setting.followPlayerComp_radius);
        UIHelp.Get(followPlayerComp_speed, ref setting.followPlayerComp_speed);

        UIHelp.Get(followTouchComp_inWorldSpace, ref setting.followTouchComp_inWorldSpace);
        UIHelp.Get(followTouchComp_isFollow, ref setting.followTouchComp_isFollow);
        UIHelp.Get(followTouchComp_radius, ref setting.followTouchComp_radius);
        UIHelp.Get(followTouchComp_speed, ref setting.followTouchComp_speed);
    }
}
