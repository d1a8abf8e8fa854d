/*
 * Drives the player ball through a single state machine. Aim input from PlayerInput sets a
 * targeting state, and on release a force scaled by the pull percent is applied. Mechanic events,
 * screen taps in a bubble and a resting timer all go through LastMechanic, which looks up the next
 * state in the inherited table. Every change is published on static events and on the inherited
 * instance events. Entering Winner or Dead starts a coroutine that reports the win or fail after a
 * delay. Awake can overwrite the inspector tuning values from CustomSettings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;


[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]

public class PlayerController : PlayerBase
{

    #region Default Property
    /// <summary>
    /// Velocity written directly by the "add force" context-menu command.
    /// </summary>
    public Vector2 force;

    [SerializeField]
    private PlayerInput input = null;

    [SerializeField]private float maxJumpPower = 10.0f;
    [SerializeField]private float maxTargetingPercent = 0.5f;
    /// <summary>
    /// Compared against the squared relative collision speed, so this value is a squared threshold.
    /// </summary>
    [SerializeField]private float maxPlayerSpeedForTargetSqrt = 0.5f;
    [SerializeField]private ForceMode2D _forceMode = ForceMode2D.Impulse;

    [SerializeField]private int StayTimeToStatic;
    /// <summary>
    /// Number of consecutive slow-contact OnCollisionStay2D calls that triggers VelocityIsZero.
    /// </summary>
    [SerializeField]private int maxTimeStaying = 20;
    [ReadOnly][SerializeField]private int currTimeStaying = 0;

    [SerializeField]private float timeToSendWinAction = 3f;
    [SerializeField]private float timeToSendFailAction = 3f;
    
    [SerializeField][ReadOnly]private MechanicType lastMechanic;
    [ReadOnly]
    [SerializeField]
    private PlayerState __state;    
	[SerializeField][ReadOnly]
    private Vector3 relativeVelocity;
    [SerializeField][ReadOnly]
    private Vector3 velocityBuf;
    #endregion
    #region Single Property
    internal CircleCollider2D Collider {get; private set;}
    internal Rigidbody2D Body{get;private set;}
    #endregion

    #region Useful Properties
    /// <summary>
    /// If the mechanic has no row, or the state index is past the row's end, the lookup throws and
    /// is swallowed, so the state stays as it was. Example: Star has no row, so only the star
    /// condition and the mechanic use are reported.
    /// </summary>
    public MechanicType LastMechanic {
        set {
            lastMechanic = value;
            var next = State;
            try
            {
                next = table[value][(int)State];
            }
            catch (System.Exception)
            {
            }
            // The State setter ignores an unchanged value, so no state event fires when the table
            // returns the current state.
            State = next;

            // Conditions and mechanic uses go to both the static events and the inherited instance
            // events, so listeners of either kind see each one.
            if(conditionsMechanicTable.ContainsKey(value) && ConditionAdd != null)
                ConditionAdd(conditionsMechanicTable[value]);
            if(conditionsMechanicTable.ContainsKey(value))
                SendConditionAdd(conditionsMechanicTable[value]);
            if(MechanicUse != null)
				MechanicUse(lastMechanic);
			SendMechanicUse(lastMechanic);
            Debug.Log("<color=purple><b>PLAYERCONTROLLER</b></color>.LastMechanic = " + value);
        }
    }
    public PlayerState State{
        get {
            return __state;
        }
        // Returning early on equal values means listeners, conditions and coroutines fire only on
        // real changes.
        internal set {
            if(__state == value) return;

            var prevState = __state;
            __state = value;

            if(StateAction != null)
                StateAction(prevState , value);
			SendStateAction(prevState, value);
            
            if(conditionsStateTable.ContainsKey(value) && ConditionAdd != null)
                ConditionAdd(conditionsStateTable[value]);
            if(conditionsStateTable.ContainsKey(value))
                SendConditionAdd(conditionsStateTable[value]);

            // The coroutine is started by name, which must match a method below. Leaving and
            // re-entering Winner or Dead starts another one without stopping the earlier one.
            if(actionStatesTable.ContainsKey(value))
                StartCoroutine(actionStatesTable[value]);
            Debug.Log("<color=purple><b>PLAYERCONTROLLER</b></color>.State = " + value);
        }
    }

    #endregion

    Dictionary<PlayerState ,string> actionStatesTable = new Dictionary<PlayerState, string>{
        {PlayerState.Winner   , "WinCoroutine"},
        {PlayerState.Dead     , "FailCoroutine"}
    };
    #region Events
    /// <summary>
    /// Static events reach listeners that hold no reference to the player. With several
    /// PlayerController instances, these listeners hear from all of them.
    /// </summary>
    public static event System.Action<ConditionType> ConditionAdd;

    public static event System.Action<MechanicType> MechanicUse;
    /// <summary>
    /// состояние 
    /// </summary>
    public static event System.Action<PlayerState, PlayerState> StateAction;
    public static event System.Action WinAction;
    public static event System.Action FailAction;
    #endregion

    #region Unity Event Functions
    void Awake () {
        if(CustomSettings.setting.UseCustomSetting)
            UpdateParameters(CustomSettings.setting);
        // If the serialized state is already Static, the setter returns early and raises nothing.
        State = PlayerState.Static;
        // These are the legacy Component shortcuts; the RequireComponent attributes above make
        // both components present.
        Collider = collider2D as CircleCollider2D;
        Body = rigidbody2D;
    }

    void OnEnable () {
        MechanicBase.MechanicAction += MechanicHandler;
        input.StartTargetingAction += StartTargetingHandler;
        input.FinishTargetingAction += FinishTargetingHandler;
        input.TargetingAction += TargetingHandler;
        OnMouseEvents.OnPointerDown += OnPointerDownHandler;
        OnMouseEvents.OnPointerDrag += OnPointerDragHandler;
        OnMouseEvents.OnPointerUp += OnPointerUpHandler;
        OnMouseEvents.OnPointerClick += OnPointerClickHandler;
    }

    void OnDisable () {
        MechanicBase.MechanicAction -= MechanicHandler;
        input.StartTargetingAction -= StartTargetingHandler;
        input.FinishTargetingAction -= FinishTargetingHandler;
        input.TargetingAction -= TargetingHandler;
        OnMouseEvents.OnPointerDown -= OnPointerDownHandler;
        OnMouseEvents.OnPointerDrag -= OnPointerDragHandler;
        OnMouseEvents.OnPointerUp -= OnPointerUpHandler;
        OnMouseEvents.OnPointerClick -= OnPointerClickHandler;

    }
    /// <summary>
    /// Counts consecutive steps of slow contact while the player is not resting or aiming, and
    /// sends VelocityIsZero when the count reaches exactly maxTimeStaying. Example with 20: the
    /// 20th slow step fires and the 21st resets the count to 0, so a contact that stays slow fires
    /// every 21 steps unless the state becomes Static. A maxTimeStaying of 0 or less never fires,
    /// because the count goes to 1 and is reset at once.
    /// </summary>
    void OnCollisionStay2D(Collision2D other) {
        relativeVelocity = other.relativeVelocity;
        if (relativeVelocity.sqrMagnitude < maxPlayerSpeedForTargetSqrt &&
        State != PlayerState.Static &&
        State != PlayerState.Targeting &&
        State != PlayerState.PowerTargeting) {
            currTimeStaying++;
            if (currTimeStaying == maxTimeStaying) {
                MechanicHandler(MechanicType.VelocityIsZero);
            }
            else if (currTimeStaying > maxTimeStaying) {
                currTimeStaying = 0;
            }
        }
        else {
            currTimeStaying = 0;
        }
    }
    /// <summary>
    /// Any new or ended contact restarts the resting count.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other) {
        currTimeStaying = 0;
    }
    void OnCollisionExit2D(Collision2D other) {
        currTimeStaying = 0;
    }
    /// <summary>
    /// Publishes velocity every physics step; PlayerAnimatorController uses it for facing, and
    /// velocityBuf keeps the last value visible in the inspector.
    /// </summary>
    void FixedUpdate() {
        SendDirectionAction(Body.velocity);
        velocityBuf = Body.velocity;
    }

    #endregion

    #region Handlers
    void MechanicHandler (MechanicType type) {
        LastMechanic = type;
    }
    void StartTargetingHandler () {

    }
    /// <summary>
    /// The force points opposite the drag direction and is scaled by maxJumpPower and percent.
    /// Example: percent 0.8, maxJumpPower 10 and direction (1,0) give an impulse of (-8,0) and
    /// PowerJump, since 0.8 &gt; 0.5. Percent 0.3 gives (-3,0) and Jump. Percent 0 adds no force
    /// and sets Static.
    /// </summary>
    void FinishTargetingHandler (float percent, Vector3 direction) {
        Body.AddForce(-(Vector2)direction * maxJumpPower * percent, _forceMode);
        if(percent > maxTargetingPercent) State = PlayerState.PowerJump;
        else if(percent > 0)              State = PlayerState.Jump;
        else                              State = PlayerState.Static;
    }
    /// <summary>
    /// Uses the same thresholds as release but only previews: listeners get the force a release
    /// would apply now, and the body is not pushed.
    /// </summary>
    void TargetingHandler (float percent, Vector3 direction) {
        if(percent > maxTargetingPercent)  State = PlayerState.PowerTargeting;
        else if(percent > 0)               State = PlayerState.Targeting;
        else                               State = PlayerState.Static;

        SendTargetingForce(Body, -direction * percent * maxJumpPower, percent);
    }
    void OnPointerDownHandler () {

    }
    void OnPointerUpHandler () {
        
    }
    void OnPointerDragHandler () {

    }
    /// <summary>
    /// A tap matters only while in BubbleFly, and it goes through the table like any other
    /// mechanic.
    /// </summary>
    void OnPointerClickHandler () {
        if (State == PlayerState.BubbleFly) {
            LastMechanic = MechanicType.TapScreen;
        }
    }
    #endregion

    #region Tools

	/// <summary>
	/// Editor-only command that overwrites the velocity directly and changes no state.
	/// </summary>
	[ContextMenu ("add force")]
	private void Addforce(){
			Body.velocity = force;
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a timeScale of zero holds back the report.
    /// </summary>
    IEnumerator WinCoroutine () {
        yield return new WaitForSeconds(timeToSendWinAction);
        if(WinAction != null)
            WinAction();
        SendWinAction();
    }

    IEnumerator FailCoroutine () {
        yield return new WaitForSeconds(timeToSendFailAction);
        if(FailAction != null)
            FailAction();
        SendFailAction();
    }

    /// <summary>
    /// Copies every tuning value from the settings except _forceMode, which keeps its inspector
    /// value.
    /// </summary>
    void UpdateParameters (CustomSettings settings) {
        maxJumpPower = settings.maxJumpPower;
        maxTargetingPercent = settings.maxTargetingPercent;
        maxPlayerSpeedForTargetSqrt = settings.maxPlayerSpeedForTargetSqrt;
        StayTimeToStatic = settings.StayTimeToStatic;
        maxTimeStaying = settings.maxTimeStaying;
        timeToSendWinAction = settings.timeToSendWinAction;
        timeToSendFailAction = settings.timeToSendFailAction;
    }
    #endregion

}
