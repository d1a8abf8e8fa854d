/*
 * Holds the player's transition tables and the instance events that components wired to one player
 * listen to. The first table maps a mechanic to a row indexed by the current state's integer
 * value, which gives the next state. Two smaller tables turn a mechanic or a reached state into a
 * condition to report. Each Send method raises its event only when something is subscribed, so
 * calling it with no listeners does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBase : Sytatro.XBehaviour {

	#region Single Property
	/// <summary>
	/// Every row has ten entries and is read as row[(int)currentState], so the column order must
	/// follow the PlayerState numbering, and a state value of 10 or more falls outside every row.
	/// In every row, column 8 yields Dead and column 9 yields Winner. A mechanic with no row here,
	/// such as Star, makes the lookup throw; PlayerController catches that and keeps the current
	/// state.
	/// </summary>
	protected  Dictionary<MechanicType, PlayerState[]> table = new Dictionary<MechanicType, PlayerState[]>{
		{MechanicType.NoBouncyTouch, new []{PlayerState.Static,PlayerState.Targeting,PlayerState.PowerTargeting,PlayerState.Jump,PlayerState.Fall, PlayerState.BubbleFly, PlayerState.InsideGun,PlayerState.Fall,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.BouncyTouch, new []{PlayerState.Jump,PlayerState.Jump,PlayerState.Jump,PlayerState.Jump,PlayerState.PowerJump, PlayerState.BubbleFly, PlayerState.InsideGun,PlayerState.Fall,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.Trampline, new []{PlayerState.PowerJump,PlayerState.PowerJump,PlayerState.PowerJump,PlayerState.PowerJump,PlayerState.PowerJump, PlayerState.BubbleFly, PlayerState.InsideGun,PlayerState.PowerJump,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.Kill, new []{PlayerState.Dead,PlayerState.Dead,PlayerState.Dead,PlayerState.Dead,PlayerState.Dead, PlayerState.Fall, PlayerState.InsideGun,PlayerState.Dead,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.WinPoint, new []{PlayerState.Winner,PlayerState.Winner,PlayerState.Winner,PlayerState.Winner,PlayerState.Winner,PlayerState.Winner, PlayerState.InsideGun,PlayerState.Winner,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.Enemy, new []{PlayerState.Fall,PlayerState.Fall,PlayerState.Fall,PlayerState.Fall,PlayerState.Fall,PlayerState.Fall, PlayerState.InsideGun,PlayerState.Fall,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.VelocityIsZero, new []{PlayerState.Static,PlayerState.Targeting,PlayerState.PowerTargeting,PlayerState.Static,PlayerState.Static, PlayerState.BubbleFly, PlayerState.InsideGun,PlayerState.Static,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.BubbleFan, new []{PlayerState.BubbleFly,PlayerState.BubbleFly,PlayerState.BubbleFly,PlayerState.BubbleFly,PlayerState.BubbleFly,PlayerState.BubbleFly, PlayerState.InsideGun,PlayerState.BubbleFly,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.Cannon, new []{PlayerState.InsideGun,PlayerState.InsideGun,PlayerState.InsideGun,PlayerState.InsideGun,PlayerState.InsideGun, PlayerState.BubbleFly, PlayerState.InsideGun,PlayerState.InsideGun,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.CannonPush, new []{PlayerState.PowerJump,PlayerState.PowerJump,PlayerState.PowerJump,PlayerState.PowerJump,PlayerState.PowerJump,PlayerState.PowerJump, PlayerState.PowerJump,PlayerState.PowerJump,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.Banana, new []{PlayerState.Static,PlayerState.Targeting,PlayerState.PowerTargeting,PlayerState.Fall,PlayerState.Fall, PlayerState.BubbleFly, PlayerState.InsideGun,PlayerState.Fall,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.BananaBreak, new []{PlayerState.Static,PlayerState.Targeting,PlayerState.PowerTargeting,PlayerState.Fall,PlayerState.Fall, PlayerState.BubbleFly, PlayerState.InsideGun,PlayerState.Fall,PlayerState.Dead,PlayerState.Winner}},
		{MechanicType.TapScreen, new []{PlayerState.Static,PlayerState.Targeting,PlayerState.PowerTargeting,PlayerState.Jump,PlayerState.PowerJump,PlayerState.Jump, PlayerState.InsideGun,PlayerState.Fall,PlayerState.Dead,PlayerState.Winner}}
	};

	/// <summary>
	/// Unity's serializer skips Dictionary fields, so this table's contents always come from this
	/// initializer, not from the inspector.
	/// </summary>
	[SerializeField]
	protected Dictionary<MechanicType, ConditionType> conditionsMechanicTable = new Dictionary<MechanicType, ConditionType>{
		{MechanicType.Star, ConditionType.star}
	};
	/// <summary>
	/// Entering Jump or PowerJump reports the jump condition on each entry, so a Jump followed by a
	/// PowerJump reports it twice.
	/// </summary>
	protected Dictionary<PlayerState, ConditionType> conditionsStateTable = new Dictionary<PlayerState, ConditionType>{
		{PlayerState.PowerJump, ConditionType.jump},
		{PlayerState.Jump, ConditionType.jump}
	};
	#endregion
	#region Events
	/// <summary>
	/// These are per-instance events; PlayerController also declares static events with similar
	/// names that are raised alongside them.
	/// </summary>
	public event System.Action<PlayerState, PlayerState> _StateAction;
	public event System.Action<Rigidbody2D, Vector2, float> TargetingForce;
	public event System.Action<Vector2> DirectionAction;
	public event System.Action<ConditionType> _ConditionAdd;
	public event System.Action<MechanicType> _MechanicUse;
	public event System.Action _WinAction;
	public event System.Action _FailAction;
	#endregion
	#region Send Event Functions

	/// <summary>
	/// The event runs synchronously, so every handler has finished before the caller continues.
	/// </summary>
	public void SendStateAction(PlayerState prev, PlayerState curr){
		if(_StateAction != null)
			_StateAction(prev,curr);
	}
	public void SendTargetingForce(Rigidbody2D body, Vector2 direction, float percent){
		if(TargetingForce != null)
			TargetingForce(body, direction, percent);
	}
	public void SendDirectionAction(Vector2 value){
		if(DirectionAction != null)
			DirectionAction(value);
	}
	public void SendConditionAdd(ConditionType type){
		if(_ConditionAdd != null)
			_ConditionAdd(type);
	}
	public void SendMechanicUse(MechanicType type){
		if(_MechanicUse != null)
			_MechanicUse(type);
	}
	public void SendWinAction(){
		if(_WinAction != null)
			_WinAction();
	}
	
	public void SendFailAction(){
		if(_FailAction != null)
			_FailAction();
	}
	#endregion
}
