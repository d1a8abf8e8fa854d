/*
 * Drives a physics ball through the States values: flying, floating up with reduced gravity while
 * growing, sticking to and crawling on stickers, slingshot aiming, moving to a tapped x on a
 * surface, passing through portals, and riding cannons and lifts. The Unity callbacks dispatch on
 * State. Update handles aiming and portal stages, FixedUpdate changes gravity and size, LateUpdate
 * toggles transparent-wall collisions and follows a cannon, and the collision callbacks handle
 * finish, stickers and enemies. Input arrives through MouseDown and MouseUp, while other objects
 * call methods such as UsePortal, ChargeToCannon, SetTapAreaPoint and AttachToLift. Each change of
 * State is broadcast through StateAction, and results go out through the static events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Sytatro
{
	[RequireComponent(typeof(Rigidbody2D))]
	[RequireComponent(typeof(CircleCollider2D))]
	public class Player : XBehaviour
	{
		[SerializeField]
		private float _gravitySpeedUp = 1f;
		[SerializeField]
		private float _gravitySpeedDown = 1f;
		[SerializeField]
		private float _invertedGravity = -1f;
		
		[SerializeField]
		private float _normalSize = 0.55f;
		
		[SerializeField]
		private float _blowUpSize = 1.55f;
		
		[SerializeField]
		private float _blowUpSpeed = 0.4f;
		
		[SerializeField]
		private float _deflateSpeed = 1.5f;
		
		[SerializeField]
		private int _maxEnemyBounces = 10;
		
		[SerializeField]
		private float _tapAreaSpeed = 1f;
		
		/// <summary>
		/// Read from the material in Awake. Portal fades scale this value.
		/// </summary>
		private float _playerNormalAlpha = 1f;
		/// <summary>
		/// While this is not positive, Update never triggers the timed death.
		/// </summary>
		private float _zeroJumpsDeadTime = -1f;
		/// <summary>
		/// Transparent-wall colliders currently switched to triggers so the ball passes through
		/// them. PrepareTransparentWalls makes them solid again.
		/// </summary>
		List<Collider2D> _triggeredColliders = new List<Collider2D>();

		public static event Action FinishWin;
		public static event Action FinishFail;
		public static event Action<ConditionType> ConditionAdd;
		public static event Action<MechanicType> MechanicUse;
		public static event Action<BoostType> BoostUse;

		/// <summary>
		/// Arguments are (previous state, new state).
		/// </summary>
		public static event Action<States, States> StateAction;

		/// <summary>
		/// Assigned in Awake, so the Player that awakes last is the one referenced.
		/// </summary>
		internal static Player Instance { get; private set; }

		internal bool IsSticked { get; private set; }

		internal Sticker CurrentSticker { get; private set; }

		int _currentEnemyBounces;

		Vector2 _lastStartFlyPosition;

		TargetingArrow _arrow;
		
		TrajectoryRender _trajectoryRender;


		float _tapAreaPositionX;
		float _prevPlayerPositionX;

		Transform _currentStickerTransform;
		Vector3 _currentStickerPreviousPosition;
		States __state;
		public States State
		{
			get { return __state; }
			internal set
			{
				// Assigning the current state again does nothing and raises no event.
				if (__state == value)
					return;
				States state = __state;
				__state = value;
				if (StateAction!=null)
					StateAction (state, value);
			}
		}

		Portal _currentPortal;
		
		internal CircleCollider2D Collider { get; private set; }

		internal Rigidbody2D Body { get; private set; }
		
		internal Cannon CurrentCannon { get; private set; }

		void Awake()
		{
			Instance = this;
			State = States.Fly;
			IsSticked = false;
			CachedTransform.localScale = new Vector3(_normalSize,
			                                         _normalSize,
			                                         1f);
			// RequireComponent ensures that both the circle collider and the rigidbody exist.
			Collider = collider2D as CircleCollider2D;
			Body = rigidbody2D;
			_arrow = FindObjectOfType<TargetingArrow>();
			// An arrow already in the scene is reused; otherwise the "TargetingArrow" resource is
			// instantiated. The arrow stays hidden until aiming begins.
			if (_arrow == null)
			{
				UnityEngine.Object prefab = Resources.Load<GameObject>("TargetingArrow");
				GameObject arrowGo = Instantiate (prefab, Vector3.zero, Quaternion.identity) as GameObject;
				_arrow = arrowGo.GetComponent<TargetingArrow>();
			}
			_arrow.renderer.enabled = false;
			_trajectoryRender = GetComponentInChildren<TrajectoryRender>();
			_playerNormalAlpha = renderer.material.color.a;
		}

		void OnEnable()
		{
			SettingInfo.Update += UpdateSetting;
			// Called once here so drag and mass are set before any settings change arrives.
			UpdateSetting();
		}

		void OnDisable()
		{
			SettingInfo.Update -= UpdateSetting;
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
			// During tap-area movement, hitting a collider without a rigidbody, other than the
			// surface being stood on, cancels the move.
			if (State == States.TapAreaMovement && collision.rigidbody == null && collision.collider != StayOnCollider)
			{
				State = States.Fly;
				DetachCurrentLift();
			}
			
			string tag = collision.gameObject.tag;
			
			// Any non-sticker contact releases the sticker without restoring gravity. FixedUpdate
			// then raises gravityScale back toward 1 step by step.
			if (tag != "Sticker")
				ResetSticker(false);
			
			switch (tag)
			{
			case "Finish":
				if (FinishWin!=null)
					FinishWin();
				
				ResetEnemyBounces();
				break;
			case "Sticker":
				AttachToSticker(collision);
				ResetEnemyBounces();
				break;
			default:
				bool canUseCollision = CalculateBounce(collision);
				if (!canUseCollision)
					return;
				break;
			}
		}
		
		void OnCollisionExit2D(Collision2D collision)
		{
			if (StayOnCollider == collision.collider)
				StayOnCollider = null;
		}
		
		void OnCollisionStay2D(Collision2D collision)
		{
			// This runs for each stay contact, so with several contacts the last one reported in a
			// step wins.
			StayOnCollider = collision.collider;
			
			Bounds bounds = StayOnCollider.bounds;
			// The limits sit 0.2 inside each edge. For example, a surface spanning x 0 to 4 gives
			// (0.2, 3.8), and TapAreaMove stops the ball there.
			float xMin = bounds.min.x + 0.2f;
			float xMax = bounds.max.x - 0.2f;
			StayOnColliderXLimits = new Vector2(xMin, xMax);
		}

		void Update()
		{
			switch (State)
			{
			case States.Targeting:
				UpdateTargeting();
				break;
			case States.PortalEnter:
			case States.PortalHide:
			case States.PortalExit:
				CheckPortalState();
				break;
			}
			
			// Once a positive deadline has passed, Dead raises FinishFail.
			if (_zeroJumpsDeadTime > 0f && _zeroJumpsDeadTime < Time.time)
				Dead();
		}

		void LateUpdate()
		{
			switch (State)
			{
			case States.Fly:
			case States.FlyUp:
				PrepareTransparentWalls(Body.velocity.y);
				break;
			case States.CannonAiming:
				UpdateForCannon();
				break;
			}
			
			// Runs after the cannon step, so the ball is always left unrotated at the end of the
			// frame.
			CachedTransform.rotation = Quaternion.identity;
		}
		
		/// <summary>
		/// Counts physics steps. UpdateTargeting resets it to 0 whenever the pointer leaves the
		/// smoothing radius.
		/// </summary>
		int cuttTime;
		void FixedUpdate()
		{

				cuttTime++;
			float fixedDeltaTime = Time.fixedDeltaTime;
			
			switch (State)
			{
			case States.TapAreaMovement:
				TapAreaMove();
				break;
			case States.FlyUp:
				// Gravity falls by _gravitySpeedUp per second down to the _invertedGravity floor.
				// With the defaults and a 0.02 s step, it goes from 0 to -1 in 50 steps. Size
				// grows 0.4 per second toward 1.55.
				Body.gravityScale -= _gravitySpeedUp * fixedDeltaTime;
				if (Body.gravityScale < _invertedGravity)
					Body.gravityScale = _invertedGravity;
				
				float playerSize = CachedTransform.localScale.x;
				playerSize += _blowUpSpeed * fixedDeltaTime;
				if (playerSize > _blowUpSize)
					playerSize = _blowUpSize;
				CachedTransform.localScale = new Vector3(playerSize, playerSize, 1f);
				break;
			}
			
			if (State != States.FlyUp)
			{
				// While stuck, this recovery is skipped so the sticker can hold gravity at 0.
				if (!IsSticked)
				{
					if (Body.gravityScale < 1f)
					{
						Body.gravityScale += _gravitySpeedDown * fixedDeltaTime;
						if (Body.gravityScale > 1f)
							Body.gravityScale = 1f;
					}
					
					float playerSize = CachedTransform.localScale.x;
					if (playerSize > _normalSize)
					{
						// At 1.5 per second, deflating from 1.55 back to 0.55 takes about 0.67 s.
						playerSize -= _deflateSpeed * fixedDeltaTime;
						if (playerSize < _normalSize)
							playerSize = _normalSize;
						CachedTransform.localScale = new Vector3(playerSize, playerSize, 1f);
					}
				}
			}
			
			// IsSticked and CurrentSticker are set together in AttachToSticker and cleared
			// together in ResetSticker, so a sticker is present here.
			if (IsSticked && State != States.FlyUp && CurrentSticker.CrawlSpeed > 0f)
			{
				CrawlOnSticker();
			}
		}
		
		void UpdateSetting()
		{
			rigidbody2D.drag = SettingInfo.i.viscosity;
			rigidbody2D.mass = SettingInfo.i.ballMass;
		}

		internal void GotoPosition(Vector2 newPosition)
		{
			CachedTransform.position = new Vector3(newPosition.x, newPosition.y, CachedTransform.position.z);
			Body.velocity = Vector2.zero;
		}

		bool CalculateBounce(Collision2D collision)
		{
			// If player versus transparent-wall collisions are off at the layer level but a
			// contact still arrives, the wall becomes a trigger and the velocity is replaced by
			// the collision's relative velocity. Returning false makes OnCollisionEnter2D return
			// early.
			if (collision.gameObject.layer == Layers.TransparentWalls &&
			    Physics2D.GetIgnoreLayerCollision(Layers.Player, Layers.TransparentWalls))
			{
				AddToTriggeredCollidersList(collision.collider);
				Body.velocity = collision.relativeVelocity;
				return false;
			}
			
			Enemy enemy = collision.gameObject.GetComponent<Enemy>();
			// Touching any Enemy raises FinishFail, and touching anything else resets the bounce
			// counter.
			if (enemy != null)
			{
				if (FinishFail!=null)
					FinishFail();
			}
			else
			{
				ResetEnemyBounces();
			}
			
			return true;
		}

		internal Collider2D StayOnCollider { get; private set; }
		internal Vector2 StayOnColliderXLimits { get; private set; }

		void ReturnToLastPosition()
		{
			GotoPosition(_lastStartFlyPosition);
		}

		void ResetEnemyBounces()
		{
			_currentEnemyBounces = 0;
		}

		void BounceFromEnemy(Enemy enemy, Vector2 velocity)
		{
			Vector2 newVelocity = enemy.GetBounce(velocity);
			Body.velocity = newVelocity;
		}

		void AttachToSticker(Collision2D collision)
		{
			_currentStickerTransform = collision.gameObject.transform;
			_currentStickerPreviousPosition = _currentStickerTransform.position;
			Sticker sticker = collision.gameObject.GetComponent<Sticker>();
			
			// Moving to a different sticker restores gravity to 1 before the new one is attached.
			if (sticker != CurrentSticker)
				ResetSticker(true);
			
			// A ball floating up does not stick, although the sticker transform above is still
			// recorded.
			if (sticker != null && State != States.FlyUp)
			{
				IsSticked = true;
				CurrentSticker = sticker;
				Body.velocity = Vector2.zero;
				Body.gravityScale = 0f;
			}
		}

		void CrawlOnSticker()
		{
			Vector3 stickerVelocity = GetStickerVelocity();
			Vector3 fromCenterToStickerPoint = _currentStickerTransform.position - CachedTransform.position;
			Vector3 crawlDir;
			// The crawl axis is the sticker's up axis, signed toward the sticker's pivot. It is
			// mixed with straight down: with up (1,0) and the pivot to the right, the direction is
			// (0.707, -0.707) times CrawlSpeed, plus the sticker's own velocity.
			if (Vector3.Dot(fromCenterToStickerPoint, _currentStickerTransform.up) < 0f)
				crawlDir = -_currentStickerTransform.up;
			else
				crawlDir = _currentStickerTransform.up;


			Body.velocity = stickerVelocity + (Vector3.down + crawlDir).normalized * CurrentSticker.CrawlSpeed;
		}

		Vector3 GetStickerVelocity()
		{
			// Each call advances the stored position, so calling it more than once per step would
			// read zero motion. In FixedUpdate, Time.deltaTime equals the fixed step.
			Vector3 velocity = (_currentStickerTransform.position - _currentStickerPreviousPosition) / Time.deltaTime;
			_currentStickerPreviousPosition = _currentStickerTransform.position;
			return velocity;
		}

		internal void ResetSticker(bool resetGravity)
		{
			// Gravity returns to 1 only when asked and only if the ball was stuck.
			if (resetGravity && IsSticked)
				Body.gravityScale = 1f;
			CurrentSticker = null;
			IsSticked = false;
		}
		
		internal void EatFood(GameObject food)
		{
			ResetEnemyBounces();
			Destroy (food);
			if (ConditionAdd!=null)
				ConditionAdd(ConditionType.star);
		}

		void UpdateForCannon()
		{
			Transform link = CurrentCannon.LinkPoint;
			CachedTransform.position = link.position;
			CachedTransform.rotation = link.rotation;
		}

		void PrepareTransparentWalls(float directionY)
		{
			// When rising, wall collisions are turned off so the ball passes up through. When
			// falling or still, they are turned back on and trigger walls are made solid, except
			// one still overlapping the ball, which stays a trigger so the ball is not trapped
			// inside it.
			if (directionY > 0f)
			{
				if (!Physics2D.GetIgnoreLayerCollision(Layers.Player, Layers.TransparentWalls))
					Physics2D.IgnoreLayerCollision(Layers.Player, Layers.TransparentWalls, true);
			}
			else
			{
				if (Physics2D.GetIgnoreLayerCollision(Layers.Player, Layers.TransparentWalls))
				{
					Physics2D.IgnoreLayerCollision(Layers.Player, Layers.TransparentWalls, false);
					
					Vector3 playerPositionMiddle = CachedTransform.TransformPoint(Collider.center);
					Vector2 playerScale = CachedTransform.lossyScale;
					// The radius is scaled by the larger lossy axis, so radius 0.5 at scale 1.55
					// gives 0.775.
					float playerRadius = Collider.radius * Mathf.Max(playerScale.x, playerScale.y);
					Collider2D wallCollider = Physics2D.OverlapCircle(playerPositionMiddle,
						playerRadius,
						Layers.Mask(Layers.TransparentWalls));
					
					foreach (Collider2D cl in _triggeredColliders)
					{
						if (cl != wallCollider)
							cl.isTrigger = false;
					}
					_triggeredColliders.Clear();
					
					if (wallCollider != null)
						AddToTriggeredCollidersList(wallCollider);
				}
			}
		}

		internal void AddToTriggeredCollidersList(Collider2D collider)
		{
			collider.isTrigger = true;
			// isTrigger is set every time, but IndexOf keeps duplicates out of the list.
			if (_triggeredColliders.IndexOf(collider) < 0)
				_triggeredColliders.Add(collider);
		}
		
		internal void RemoveFromTriggeredCollidersList(Collider2D collider)
		{
			// Only removes the collider from the list; its isTrigger flag is left as it is.
			_triggeredColliders.Remove(collider);
		}

		void Dead()
		{
			if (FinishFail!=null)
				FinishFail();
		}

		void FinishTapAreaMove(float positionX)
		{
			Vector3 pos = CachedTransform.position;
			pos.x = positionX;
			CachedTransform.position = pos;
			Body.velocity = Vector2.zero;
			State = States.Fly;
			DetachCurrentLift();
		}

		void TapAreaMove()
		{
			float playerPositionX = CachedTransform.position.x;
			
			// Losing contact with the surface ends the move at the last recorded x.
			if (StayOnCollider == null)
			{
				FinishTapAreaMove(_prevPlayerPositionX);
				return;
			}
			
			if (playerPositionX < StayOnColliderXLimits.x)
			{
				FinishTapAreaMove(StayOnColliderXLimits.x);
				return;
			}
			if (playerPositionX > StayOnColliderXLimits.y)
			{
				FinishTapAreaMove(StayOnColliderXLimits.y);
				return;
			}
			
			float distance = _tapAreaPositionX - playerPositionX;
			float prevDistance = _tapAreaPositionX - _prevPlayerPositionX;
			
			float dist = Mathf.Abs(distance);
			// The move ends, snapped to the target, when the ball is within 0.05 or has crossed
			// the target since the last step, which shows as the sign of the distance flipping.
			if (dist < 0.05f || Mathf.Sign(distance) != Mathf.Sign(prevDistance))
			{
				FinishTapAreaMove(_tapAreaPositionX);
			}
			else
			{
				// Speed is the distance clamped to between 0.5 and 4, times _tapAreaSpeed. At 10
				// units away it is 4, and at 0.2 away it is 0.5, so the ball never stalls.
				float velocity = Mathf.Clamp(dist, 0.5f, 4f);
				Vector2 multiplier = distance < 0f ? -Vector2.right * velocity : Vector2.right * velocity;
				Vector2 vector = multiplier * _tapAreaSpeed;
				
				Body.velocity = vector;
			}
			
			_prevPlayerPositionX = playerPositionX;
		}

		internal void MouseDown()
		{
			// In elastic mode a press starts aiming from flying, floating or tap-area movement,
			// and is ignored while already aiming. In tap-fly mode it pushes the ball instead.
			if (SettingInfo.i.useElastic)
			{
				switch (State)
				{
				case States.Fly:
				case States.FlyUp:
					StartTargeting();
					break;
				case States.TapAreaMovement:
					StartTargeting();
					break;
				case States.Targeting:
					break;
				}
			}
			else if (SettingInfo.i.useTapFly)
				OnTap();
		}

		internal void MouseUp()
		{
			if (Scene.CanInflate)
				CheckFlyUp();
			
			if (State == States.Targeting)
			{
				FinishTargeting();
			}
			
			_arrow.Reset(true);
		}

		void CheckFlyUp()
		{
			// A tap counts as a tap on the ball only if no arrow was drawn and the pointer is
			// inside the collider. A second tap while floating deflates the ball back to Fly.
			// A ball passing through a portal is left to it.
			if (_currentPortal != null)
				return;
			bool isTapOnBall = _arrow.RenderedLength == 0f && _arrow.LastLength == 0f && Collider.OverlapPoint(Scene.Instance.MouseWorldPosition);
			// The toggle also happens for a flying ball moving faster than about 0.32 units per
			// second, or while already floating. Gravity is zeroed in both branches, and after
			// leaving FlyUp, FixedUpdate restores it step by step.
			if (isTapOnBall || (State == States.Fly && Body.velocity.sqrMagnitude > 0.1f) || State == States.FlyUp)
			{
				Body.gravityScale = 0f;
				DetachCurrentLift();
				if (State == States.FlyUp)
				{
					State = States.Fly;
					IsSticked = false;
				}
				else
					State = States.FlyUp;
			}
		}

		internal void OnTap()
		{
			Vector2 mousePosition = Scene.Instance.MouseWorldPosition;
			Vector2 direction = new Vector2(CachedTransform.position.x - mousePosition.x,
			                                CachedTransform.position.y - mousePosition.y);
			
			float mouseDist = direction.magnitude;
			// The push falls off linearly and points from the pointer to the ball. With
			// tapActionRadius 3 and the pointer 1 away, the factor is 2. At or beyond the radius
			// there is no push.
			mouseDist = SettingInfo.i.tapActionRadius - mouseDist;
			if (mouseDist > 0f)
				Body.AddForce(direction.normalized * 10f * SettingInfo.i.maxBallSpeed * mouseDist);
		}

		internal void StartTargeting()
		{
			var canStart = true;
			if (canStart)
			{
				// With launchFromFloor, a free ball (not in tap-area movement, not stuck, not on a
				// lift) must be nearly still, below a speed of 0.1, to start aiming.
				if (State != States.TapAreaMovement &&
				    SettingInfo.i.launchFromFloor &&
				    !IsSticked &&
				    !IsOnLift)
				{
					canStart = Body.IsSleeping() || Body.velocity.sqrMagnitude < 0.01f;
				}
			}
			
			if (canStart)
			{
				Vector2 direction = CachedTransform.position;
				direction -= Scene.Instance.MouseWorldPosition;
				// Aiming needs the pointer within elasticStartRadius of a ball that is not
				// floating; the squared comparison avoids a square root. Otherwise tap-fly applies
				// if it is enabled.
				if (State != States.FlyUp && direction.sqrMagnitude <= SettingInfo.i.elasticStartRadius*SettingInfo.i.elasticStartRadius)
					State = States.Targeting;
				else if (SettingInfo.i.useTapFly)
					OnTap();
			}
		}
		Vector2 fixingPosition;
		void UpdateTargeting()
		{
			Vector2 mousePosition = Scene.Instance.MouseWorldPosition;
			// While the pointer stays within inputSmoothRadius of the anchor for more than
			// inputSmoothTime physics steps, the anchor freezes and replaces the pointer. Moving
			// outside the radius restarts the count and moves the anchor.
			if ((mousePosition - fixingPosition).magnitude < SettingInfo.i.inputSmoothRadius)
			{
				if (cuttTime > SettingInfo.i.inputSmoothTime)
				{
					if (!isFixing)
					{
						isFixing = true;
						fixingPosition = mousePosition;
					}
					mousePosition = fixingPosition;
				}
			}
			else
			{
				
				cuttTime = 0;
				
				isFixing = false;
				fixingPosition = mousePosition;
			}
			Vector2 direction = CachedTransform.position;
			direction -= mousePosition;
			
			float lenght = direction.magnitude;
			float startTargetingRadius = SettingInfo.i.elasticStartRadius;
			// The arrow length is the pull beyond the start radius, so a pointer 3 away with
			// radius 1 draws 2. Inside the radius, the arrow and trajectory are hidden.
			if (lenght > startTargetingRadius)
			{
				direction = direction.normalized * (lenght - startTargetingRadius);
				_arrow.TargetFromTo(mousePosition, mousePosition + direction);
				if (_trajectoryRender != null)
					_trajectoryRender.UpdatePoints(rigidbody2D, DetermineForceDirection());
			}
			else
			{
				_arrow.Reset(false);
				
				if (_trajectoryRender != null)
					_trajectoryRender.Hide();
			}
		}

		internal bool CanLaunchPlayer()
		{
			return _arrow.LastLength > 0f;
		}
		bool isFixing;

		void FinishTargeting()
		{
			Debug.Log ("Finish targeting");
			_arrow.renderer.enabled = false;
			State = States.Fly;
			DetachCurrentLift();
			
			if (IsSticked)
			{
				IsSticked = false;
				Body.gravityScale = 1f;
			}
			
			// The ball launches only if the last arrow had length. The start position is recorded,
			// and walls are opened for an upward launch before the force is added.
			if (_arrow.LastLength > 0f)
			{
				if (ConditionAdd!=null)
					ConditionAdd(ConditionType.jump);

				_lastStartFlyPosition = CachedTransform.position;
				Vector2 forceDir = DetermineForceDirection();
				
				PrepareTransparentWalls(forceDir.y);
				
				rigidbody2D.AddForce(forceDir);
			}
		}

		internal float DetermineForce(float arrowLength)
		{
			// Force is linear in arrow length. For example, half of maxTargetArrowLength with
			// maxBallSpeed 10 gives 0.5 × 10 × 140 = 700.
			return arrowLength / SettingInfo.i.maxTargetArrowLength * SettingInfo.i.maxBallSpeed * 140f;
		}

		internal Vector2 DetermineForceDirection()
		{
			// The direction runs from the smoothing anchor, not the live pointer, to the ball.
			Vector2 toSight = fixingPosition;
			
			Vector2 dir = new Vector2(CachedTransform.position.x - toSight.x,
			                          CachedTransform.position.y - toSight.y).normalized;
			
			return dir * DetermineForce(_arrow.LastLength);
		}

		internal void SetTapAreaPoint(float tapAreaPositionX)
		{
			_tapAreaPositionX = tapAreaPositionX;
			// Seeding the previous x makes the first overshoot check compare against the starting
			// point.
			_prevPlayerPositionX = CachedTransform.position.x;
			State = States.TapAreaMovement;
			DetachCurrentLift();
		}

		internal void UsePortal(Portal portal)
		{
			DetachCurrentLift();
			_currentPortal = portal;
			State = States.PortalEnter;
			_currentPortal.StartAction();
			// The body is kinematic during the portal so physics does not move it. The Exit stage
			// turns physics back on.
			Body.isKinematic = true;
		}

		void CheckPortalState()
		{
			if (_currentPortal == null)
			{
				State = States.Fly;
				DetachCurrentLift();
				return;
			}
			
			// Enter fades out with alpha 1 - percent. Hide keeps alpha 0 and moves the ball
			// linearly from the enter point to the teleport point, so at 0.5 it is at the
			// midpoint. Exit fades in with alpha equal to percent. Each stage ends only when
			// percent equals exactly 1, and StartAction then starts the next stage.
			float percent = _currentPortal.GetActionPercent(State);
			switch (State)
			{
			case States.PortalEnter:
				if (percent == 1f)
				{
					State = States.PortalHide;
					_currentPortal.StartAction();
					_currentPortal.EnterPosition = CachedTransform.position;
				}
				percent = 1f - percent;
				break;
			case States.PortalHide:
				if (percent == 1f)
				{
					State = States.PortalExit;
					_currentPortal.StartAction();
					CachedTransform.position = _currentPortal.TeleportPosition;
				}
				else
				{
					CachedTransform.position = _currentPortal.EnterPosition * (1f - percent) +
							   				   _currentPortal.TeleportPosition * percent;
				}

				percent = 0f;
				break;
			case States.PortalExit:
				if (percent == 1f)
				{
					State = States.Fly;
					Body.isKinematic = false;
					// Clearing the portal lets CheckFlyUp react to taps again.
					_currentPortal = null;
				}
				break;
			default:
				return;
			}
			
			SetPlayerAlphaPercent(percent);
		}

		internal void SetPlayerAlphaPercent(float k)
		{
			// A k of 0 makes the ball invisible, and 1 restores the alpha read in Awake.
			float alpha = _playerNormalAlpha * k;
			Color col = renderer.material.color;
			col.a = alpha;
			renderer.material.color = col;
		}

		internal void ChargeToCannon(Cannon cannon)
		{
			// The body stays kinematic while loaded, and LateUpdate pins it to LinkPoint every
			// frame until FireFromCannon.
			Body.isKinematic = true;
			State = States.CannonAiming;
			CurrentCannon = cannon;
			DetachCurrentLift();
		}

		internal void FireFromCannon(Vector2 impulse)
		{
			Body.isKinematic = false;
			// Physics is re-enabled before the impulse so the force takes effect.
			Body.AddForce(impulse);
			State = States.Fly;
			CurrentCannon = null;
		}
		
		Lift _currentLift;
		internal void AttachToLift(Lift lift)
		{
			// Re-attaching the same lift does nothing. A new lift detaches the old one first.
			if (_currentLift != lift)
			{
				DetachCurrentLift();
				_currentLift = lift;
			}
		}
		
		void DetachCurrentLift()
		{
			if (_currentLift != null)
			{
				_currentLift.Detach();
				_currentLift = null;
			}
		}
		
		internal bool IsOnLift
		{
			get
			{
				// StartTargeting uses this to skip its standstill check.
				return _currentLift != null;
			}
		}
	}

}
