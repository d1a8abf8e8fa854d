/*
 * Turns player events into Animator and facing changes. Each state change sets the animator's
 * integer "state". Aiming force or movement velocity picks the facing by setting the local x scale
 * to 1 or -1. Movement velocity is ignored while the last seen state is Static, Targeting or
 * PowerTargeting, so the aim direction decides facing during aiming.
 */
using UnityEngine;


public class PlayerAnimatorController : Sytatro.XBehaviour {


	#region Fields
	[SerializeField]
	Animator animator;

	[SerializeField]
	bool UseScale;

	/// <summary>
	/// Starts true, so a first request to face right changes nothing and only a switch to false
	/// touches the scale.
	/// </summary>
	bool __scale = true;
	bool Scale{
		set{
			// When UseScale is off, __scale is not updated either, so the cached value no longer
			// follows requests made meanwhile.
			if(__scale == value || !UseScale) return;
			Vector3 localScale = CachedTransform.localScale;
			localScale.x = value ? 1 : -1;
				CachedTransform.localScale = localScale;
			__scale = value;
		}
	}

	[SerializeField]
	PlayerController player;
	PlayerState CurrState;
	#endregion
	
	#region Unity Event Functions

	void OnEnable(){
		player._StateAction += StateHandler;
		player.TargetingForce += TargetingHandler;
		player.DirectionAction += DirectionHandler;
	}

	void OnDisable(){
		player._StateAction -= StateHandler;
		player.TargetingForce -= TargetingHandler;
		player.DirectionAction -= DirectionHandler;
	}

	#endregion

	#region Handlers

	void StateHandler (PlayerState prevState, PlayerState currState) {
		animator.SetInteger("state", (int)currState);
		CurrState = currState;
	}

	void TargetingHandler (Rigidbody2D body, Vector2 force, float percent) {
		// A purely vertical force keeps the current facing rather than forcing a side.
		if (force.x == 0) return;
		Scale = force.x > 0;
	}

	void DirectionHandler (Vector2 velocity) {
		if(CurrState == PlayerState.Static || CurrState == PlayerState.Targeting || CurrState == PlayerState.PowerTargeting) return;
		if (velocity.x == 0) return;
		Scale = velocity.x > 0;
	}
	#endregion
}
