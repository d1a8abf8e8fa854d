/*
 * Turns pointer input on this sprite into aiming events. A press starts targeting. Each drag
 * measures the pointer's distance from this object and raises arrow and targeting events with a 0
 * to 1 power and a unit direction. A release reports the last values. The serialized radii and
 * scale are converted to world units when the camera's orthographic size changes, player state
 * changes switch aiming on or off, and the object can be pinned to a screen fraction.
 */
using System;
using UnityEngine;

public class PlayerInput : SpriteBase {

    [SerializeField] private PlayerBase player; 

    /// <summary>
    /// Converted to world units and applied as the object's x and y scale.
    /// </summary>
    [SerializeField]                  [Tooltip("Размер чувствительной области прицеливания")]
    private float _scale = 1;

    [Tooltip("Минмальный радиус прицеливания")]
    [SerializeField]
    private float _minRadius = 3;

    [SerializeField] [Tooltip("Максимальный радиус прицеливания")]
    private float _maxRadius = 5;

    [SerializeField] [Tooltip("Тип изменения радиуса")]
    private SpriteScale _spriteScale;

    [SerializeField]                      [Tooltip("Всегда сохранять положение в центре экрана")]
    private bool                _isUseInTheCenter;

    [SerializeField]                      [Tooltip("Параматеры при сохранение положения")]
    private float               _xPercent,
                                _yPercent;

    /// <summary>
    /// World-unit radii recomputed in OrthographicSizeHandler from the serialized values.
    /// </summary>
    private float               MinRadius,
                                MaxRadius;


    /// <summary>
    /// Last drag result, kept so a release reports the value of the final drag.
    /// </summary>
    private float               percent,
                                length;
    private Vector3             direction;

    /// <summary>
    /// isActive starts true so aiming works before any state change arrives.
    /// </summary>
    private bool                isTargeting,
                                isActive = true;

    private Vector3             cameraPosition = Vector3.zero;

    public event Action                         StartTargetingAction;
    public event Action<float, Vector3>         TargetingAction;
    public event Action<float, Vector3>         FinishTargetingAction;
    public event Action                         BreakTargetingAction;
    /// <summary>
    /// Start and end of the arrow as offsets from this object along the aim direction.
    /// </summary>
    public event Action<Vector3, Vector3>       ArrowAction;      


    protected override void OnDown() {
        base.OnDown();
        StartTargeting();
        
    }

    protected override void OnUp() {
        base.OnUp();
        FinishTargeting();
    }

    protected override void OnDrag() {
        base.OnDrag();
        Targeting();
    }

    /// <summary>
    /// Both release callbacks finish targeting; the isTargeting check turns the second call into a
    /// no-op.
    /// </summary>
    protected override void OnUpAsButton() {
        base.OnUpAsButton();
        FinishTargeting();
    }

    /// <summary>
    /// Custom settings overwrite the serialized values here, before OnEnable converts them.
    /// </summary>
    private void Awake() {
        if (CustomSettings.setting.UseCustomSetting) {
            UpdateSettings(CustomSettings.setting);
        }
    }

    private void OnEnable() {
        // Removing a new delegate in OnDisable works because delegates compare equal by target and
        // method.
        ScreenEvent.OrthographicSizeAction += new Action<float>(OrthographicSizeHandler);
        player._StateAction               += new Action<PlayerState, PlayerState>(StateHandler);
        // Called once now so the radii are in world units before the first drag.
        OrthographicSizeHandler(Camera.main.orthographicSize);
    }

    private void OnDisable() {  
        ScreenEvent.OrthographicSizeAction -= new Action<float>(OrthographicSizeHandler);
        player._StateAction -= new Action<PlayerState, PlayerState>(StateHandler);
    }

    private void StartTargeting() {
        if (isActive) {
            isTargeting = true;
            if (StartTargetingAction != null) {
                StartTargetingAction();
            }
        }
    }

    private void Targeting() {
        if (isActive && isTargeting) {
            direction = OnMouseEvents.MouseWorldPosition3D - transform.position;
            direction.z = 0;
            // With MinRadius 3 and MaxRadius 5, a pointer 4.5 away gives length 1.5 and percent
            // 0.75. A pointer 7 away is clamped to 5, giving percent 1. A pointer 2 away gives a
            // negative length and takes the zero branch.
            length = Mathf.Min(direction.magnitude, MaxRadius) - MinRadius;
            if (length > 0) {
                // length can only be positive when MaxRadius exceeds MinRadius, so the divisor is
                // positive.
                percent = length / (MaxRadius - MinRadius);

                direction = direction.normalized;

                if (ArrowAction != null) {
                    // The arrow runs from MinRadius to the clamped pointer distance along the
                    // direction.
                    ArrowAction(direction * MinRadius, direction *  (MinRadius + percent * (MaxRadius - MinRadius)));
                }

                if (TargetingAction != null) {
                    TargetingAction(percent, direction);
                }
            } else {
                // Inside the dead zone the aim reports zero power, zero direction and a collapsed
                // arrow.
                percent = 0;
                if (ArrowAction != null) {
                    ArrowAction(Vector3.zero, Vector3.zero);
                }

                if (TargetingAction != null) {
                    TargetingAction(0, Vector3.zero);
                }
            }
        }
    }

    private void FinishTargeting() {
        if (isActive && isTargeting) {
            isTargeting = false;
            if (FinishTargetingAction != null) {
                FinishTargetingAction(percent, direction);
            }
            // Reset so a press with no drag finishes with zero power.
            percent = length = 0;
            direction = Vector3.zero;
        }
    }

    private void Update() {
        if (_isUseInTheCenter) {
            // Screen width times _xPercent and height times _yPercent give the screen point; z is
            // then flattened to 0.
            cameraPosition = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * _xPercent, Screen.height * _yPercent, 0));
            cameraPosition.z = 0;
            transform.position = cameraPosition;
        }
    }

    private void StateHandler(PlayerState prev, PlayerState curr) {
        // Static is the enum's default value. Aiming stays enabled there and in both targeting states.
        if (curr == PlayerState.Static || curr == PlayerState.PowerTargeting || curr == PlayerState.Targeting) {
            isActive = true;
        } else {
            isActive = false;
            // A cancelled aim reports power 0 and a zero direction, not the last drag values.
            if (isTargeting) {
                FinishTargetingAction(0, Vector3.zero);
                isTargeting = false;
            }
        }

        // Deactivating the object also runs OnDisable, which drops both subscriptions.
        if (curr == PlayerState.Winner) {
            gameObject.SetActive(false);
        }

    }   

    /// <summary>
    /// The parameter is ignored; the values are recomputed from the serialized fields.
    /// ScreenRelative treats them as fractions of screen width, so 0.1 on a 1000-pixel-wide screen
    /// becomes 100 before conversion.
    /// </summary>
    private void OrthographicSizeHandler(float orthographisSize) {
        float scale = 0;

        switch (_spriteScale) {
            case SpriteScale.Pixel:
                MinRadius = Help.ScreenToWorld(_minRadius);
                MaxRadius = Help.ScreenToWorld(_maxRadius);
                scale = Help.ScreenToWorld(_scale);
                break;
            case SpriteScale.ScreenRelative:
                MinRadius = Help.ScreenToWorld(_minRadius * Screen.width);
                MaxRadius = Help.ScreenToWorld(_maxRadius * Screen.width);
                scale = Help.ScreenToWorld(_scale * Screen.width);
                break;
            case SpriteScale.World:
                MinRadius = _minRadius;
                MaxRadius = _maxRadius;
                scale = _scale;
                break;
        }

        gameObject.transform.localScale = new Vector3(scale, scale, 1);
    }

    /// <summary>
    /// Only scale and the two radii are copied; the centring settings keep their serialized values.
    /// </summary>
    private void UpdateSettings(CustomSettings settings) {
        _scale      = settings._scale;
        _minRadius  = settings._minRadius;
        _maxRadius  = settings._maxRadius;
    }



}
