/*
 * Shows one child animation object at a time for a player, chosen from the player's state events,
 * and adjusts facing, playback speed and rotation from the velocity and aiming events it receives.
 * OnEnable subscribes the handlers to the PlayerBase events and OnDisable removes them. Every
 * switch goes through the CurrAnimation setter, which hides the previous object and shows the new
 * one. HandleState picks the object for the new state and also sets isIdle, which decides whether
 * HandleDirection flips or retunes the current animation.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour
{
    [SerializeField]
    Animation idle, dead,revert, victory, ready, powerJump, superJump, fall, bubble, gun;
    
	[SerializeField]
	PlayerBase player;
	
		
		
		/// <summary>
		/// Clip name used to index the legacy Animation components when the power-jump and
		/// super-jump speed or the ready clip's time is changed.
		/// </summary>
		string animation_name = "Take 001";
		
		[SerializeField]
		[Header("Power Jump")]
		bool useSpeedForPowerJump;
		
		[SerializeField]
			[Header("Super Power Jump")]
		bool useSpeedForSuperJump;
		
		[SerializeField]
		bool useMinSuperJumpSpeed;
		
		[SerializeField]
		bool useRotationForSuperJump;

		[SerializeField]
		GameObject revertObj;
		GameObject __currAnimation;
		[SerializeField]
		float minRadiusForRevert = 0.1f;
		
		[SerializeField]
		float speedCoeffForPowerJump = 0.01f;

		[SerializeField]
		float speedCoeffForSuperJump = 0.01f;

		[SerializeField]
		float minSuperJumpSpeed = 1f;
		
		/// <summary>
		/// The setter hides the old object before showing the new one. Assigning null only hides
		/// the current object, and assigning the same object hides it and then shows it again.
		/// </summary>
		GameObject CurrAnimation{
			get{
				return __currAnimation;
			}
			set{
				if (__currAnimation != null)
					__currAnimation.SetActive(false);

				__currAnimation = value;
				if(__currAnimation!=null)
				__currAnimation.SetActive(true);
			}
		}

	[SerializeField]
	Animator jump;

	bool isIdle = true;

	[SerializeField]
	ParticleSystem bubbleEffect;

	void OnEnable(){
		player._StateAction += HandleState;
		player.TargetingForce += HandleTargetingForce;
		player.DirectionAction += HandleDirection;
		player._MechanicUse += HandleMechanicUse;
		CurrAnimation = idle.gameObject;
	}

	void OnDisable(){
		player._StateAction -= HandleState;
		player.TargetingForce -= HandleTargetingForce;
		player.DirectionAction -= HandleDirection;
		player._MechanicUse -= HandleMechanicUse;
	}

	void HandleMechanicUse (MechanicType type)
	{
		// A bounce on a bouncy surface or trampoline upgrades a running power jump to the super
		// jump. In any other animation the bounce changes nothing.
		if (type == MechanicType.BouncyTouch || type == MechanicType.Trampline) {
			if (CurrAnimation == powerJump.gameObject)
				CurrAnimation = superJump.gameObject;
		}
	}

	void HandleDirection (Vector2 velocity)
	{
		Debug.DrawLine(transform.position, transform.position + new Vector3(velocity.x, velocity.y, 0f), Color.red);
		// In the idle states (static, both aiming states and fall), velocity neither flips the
		// facing nor changes playback.
		if (isIdle)
			return;
		ChangeScale(velocity.x);
		
		if (CurrAnimation == powerJump.gameObject)
		{
			if (useSpeedForPowerJump)
				powerJump[animation_name].speed = velocity.sqrMagnitude * speedCoeffForPowerJump;
		}

			if (CurrAnimation == superJump.gameObject)
			{
				if (useRotationForSuperJump)
					superJump.transform.eulerAngles = new Vector3(0f, 180f, Vector2.Angle(velocity, Vector2.up));
				// This compares the squared speed with minSuperJumpSpeed, so the default of 1
				// means a speed of 1. Below it, the shown object switches back to the power jump.
				if (useMinSuperJumpSpeed && velocity.sqrMagnitude <= minSuperJumpSpeed)
					CurrAnimation = powerJump.gameObject;
				if (useSpeedForSuperJump)
					superJump[animation_name].speed = velocity.sqrMagnitude * speedCoeffForSuperJump;
			}

		if (CurrAnimation == jump.gameObject)
		{
				// The jump Animator receives the vertical velocity as its "speed" parameter.
				jump.SetFloat("speed", velocity.y);
		}
	}

	void HandleTargetingForce (Rigidbody2D body, Vector2 direction, float percent)
	{
		ChangeScale(direction.x);
		// Aim strength scrubs the ready clip, so a percent of 0.5 holds the clip at its midpoint.
		ready.animation[animation_name].normalizedTime = percent;
	}
	
	void HandleState (PlayerState prev, PlayerState curr)
	{		
		switch (curr)
		{
		case PlayerState.BubbleFly:
			CurrAnimation = bubble.gameObject;
			break;
		case PlayerState.Dead:
			CurrAnimation = dead.gameObject;
			break;
		case PlayerState.Fall:
			CurrAnimation = fall.gameObject;
			break;
		case PlayerState.InsideGun:
			CurrAnimation = gun.gameObject;
			break;
		case PlayerState.Jump:
			CurrAnimation = jump.gameObject;
			jump.Play("idle");
			break;
		case PlayerState.PowerTargeting:
			CurrAnimation = ready.gameObject;
			break;
		case PlayerState.PowerJump:
			CurrAnimation = powerJump.gameObject;
			break;
		case PlayerState.Static:
			CurrAnimation = idle.gameObject;
			break;
		case PlayerState.Targeting:
			CurrAnimation = ready.gameObject;
			break;
		case PlayerState.Winner:
			CurrAnimation = victory.gameObject;
			break;
		}
		// Going from Fall or Dead into Static replaces the idle object chosen above with
		// revertObj.
		switch (prev)
		{
		case PlayerState.Fall:
		case PlayerState.Dead:
			switch (curr)
			{
			case PlayerState.Static:
				CurrAnimation = revertObj;
				break;
			}
			break;
		}

		// isIdle is recomputed on every state change, and these four states make HandleDirection
		// return early.
		isIdle = curr == PlayerState.Static || curr == PlayerState.Targeting || curr == PlayerState.PowerTargeting || curr == PlayerState.Fall;
		// Leaving the bubble state plays the bubble particles, whatever the new state is.
		if (prev == PlayerState.BubbleFly)
			bubbleEffect.Play();
	}

	bool __scale = true;
	bool Scale 
	{
		get{
			return __scale;
		}
		set{
			// The early exit avoids rewriting localScale when the facing has not changed.
			if(__scale == value)
				return;
			__scale = value;
			transform.localScale = new Vector3(value ? 1:-1, 1f, 1f);
			// superJump gets the same x sign as this transform.
			superJump.transform.localScale = new Vector3(value ? 1:-1, 1f, 1f);
		}
	}

	void ChangeScale(float value)
	{
		// The dead zone of plus or minus minRadiusForRevert keeps the facing for near-zero x. With
		// 0.1, an x of 0.05 leaves the scale as it is and an x of -0.3 sets the x scale to -1.
		if (value > minRadiusForRevert)
		{
			Scale = true;			
		}
		else if (value < -minRadiusForRevert)
		{
			Scale = false;
		}
	}
}
