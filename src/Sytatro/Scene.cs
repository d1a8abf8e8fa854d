/*
 * Per-scene singleton that turns mouse or touch input into press and release calls on the player
 * or its current cannon, and drives the game camera each frame. Awake registers the instance and
 * swaps colliders' "Bounce" and "StrongFriction" materials for two new ones, so the settings
 * applied in OnEnable and on each SettingInfo.Update can retune their bounciness along with
 * gravity. Start derives the screen size and zoom limits from the main camera. Other classes read
 * Instance, CanInflate and the mouse positions, so Awake must have run before they do.
 */
using UnityEngine;

namespace Sytatro
{
	internal class Scene : MonoBehaviour
	{
        [SerializeField]
        private bool _canUseTapToMove = true;
        [SerializeField]
        private bool _canInflate = true;

        [SerializeField]
        private bool CameraFollowPlayer = true;

        internal static bool CanInflate
        {
            get { return Instance._canInflate; }
        }

        internal static Scene Instance { get; private set; }

        /// <summary>
        /// The defaults match an orthographic size of 6.4 and an aspect of 0.5625; Start overwrites
        /// these and the zoom limits.
        /// </summary>
        internal static float ScreenHeight = 12.8f;
        internal static float ScreenWidth = 7.2f;

        internal static float ZoomMin = ScreenHeight;
        internal static float ZoomMax = ScreenHeight / 20.0f;

        internal static float ArrowWidth = 0.8f;

        internal bool IsMousePressed { get; private set; }

		internal Vector2 MouseScreenPosition { get; private set; }
		internal Vector2 MouseWorldPosition { get; set; }

        internal PhysicsMaterial2D _topWallMaterial;
        internal PhysicsMaterial2D _bottomWallMaterial;

        /// <summary>
        /// Sets gravity's y to minus SettingInfo.i.gravity and keeps x. With applyBounces it also
        /// writes the top and bottom bounciness into the two materials, then disables and
        /// re-enables each BoxCollider2D using either, so colliders already in the physics world
        /// take up the new values.
        /// </summary>
        private void ApplyGameProperties(bool applyBounces)
        {
            Physics2D.gravity = new Vector2(Physics2D.gravity.x, - SettingInfo.i.gravity);

			if (!applyBounces) return;

            _topWallMaterial.bounciness = SettingInfo.i.topBounce;
            _bottomWallMaterial.bounciness = SettingInfo.i.bottomBounce;
            
            var gameObjects = FindObjectsOfType<GameObject>();
            foreach (var go in gameObjects) 
            {
                var boxCollider = go.GetComponent<BoxCollider2D>();
                if (boxCollider != null)
                {
                    if (boxCollider.sharedMaterial == _topWallMaterial || boxCollider.sharedMaterial == _bottomWallMaterial)
                    {
                        boxCollider.enabled = false;
                        boxCollider.enabled = true;
                    }
                }
            }   
        }
        private void UpdateSettings()
        {
            ApplyGameProperties(true);
        }

        private void OnEnable()
        {
            // Awake runs before OnEnable, so both materials exist here; later changes arrive
            // through SettingInfo.Update until OnDisable unsubscribes.
            SettingInfo.Update += UpdateSettings;
            UpdateSettings();
        }
        private void OnDisable()
        {
            SettingInfo.Update -= UpdateSettings;
        }

		private void Awake()
		{
			Instance = this;
			Application.targetFrameRate = 80;
            // Touches then also drive the mouse button and position read in Update.
            Input.simulateMouseWithTouches = true;
			IsMousePressed = false;

            _topWallMaterial = new PhysicsMaterial2D();
            _topWallMaterial.friction = 100;
            _topWallMaterial.bounciness = 0;

            _bottomWallMaterial = new PhysicsMaterial2D();
            _bottomWallMaterial.friction = 0;
            _bottomWallMaterial.bounciness = 1;

            // Colliders are matched by material name; other names and colliders without a material
            // stay untouched.
            var gameObjects = FindObjectsOfType<GameObject>();
            foreach (var go in gameObjects) 
            {
                var boxCollider = go.GetComponent<BoxCollider2D>();
                if (boxCollider != null)
                {
                    if (boxCollider.sharedMaterial != null)
                    {
                        switch (boxCollider.sharedMaterial.name)
                        {
                            case "Bounce":
                                boxCollider.sharedMaterial = _bottomWallMaterial;
                                break;
                            case "StrongFriction":
                                boxCollider.sharedMaterial = _topWallMaterial;
                                break;
                        }
                    }
                }
            }   
		}

		private void Start()
		{
            // orthographicSize is half the view height: 6.4 gives 12.8, aspect 0.5625 gives a
            // width of 7.2, and ZoomMax is then 0.64.
            ScreenHeight = Camera.main.orthographicSize * 2;
            ScreenWidth = ScreenHeight * Camera.main.aspect;
            ZoomMin = ScreenHeight;
            ZoomMax = ScreenHeight / 20.0f;
		}

		private void Update()
		{
			// Runs first so MouseDown, MouseUp and TapArea use this frame's positions.
			UpdateMousePosition();

			// Edge-triggered: MouseDown fires on the first frame with a touch or held button,
			// MouseUp on the first frame without.
			if ((Input.touchCount > 0 || Input.GetMouseButton(0)))
			{
				if (!IsMousePressed)
				{
					MouseDown();
				}
			}
			else
			{
				if (IsMousePressed)
				{
					MouseUp();
				}
			}

		    var flyingArrowAiming = Player.Instance.State == States.CannonAiming;
		    // Zoom and roll updates pause while targeting and while the current cannon is actively
		    // aiming.
		    if (Player.Instance.State != States.Targeting)
		    {
                if (!flyingArrowAiming || !Player.Instance.CurrentCannon.InAiming)
                {
			        GameCamera.Instance.UpdateZoomRoll();
                }
		    }

            // The camera tracks the barrel pivot while aiming a cannon, otherwise the player. It
            // only does so while no zoom-roll gesture is under way.
            if (CameraFollowPlayer && (GameCamera.Instance.ZoomRollState == ZoomRollStates.None))
            {
                if (flyingArrowAiming)
                {
				    GameCamera.Instance.FindCameraTargetPosition(Player.Instance.CurrentCannon.BarrelPivot.position);
                }
                else
                {
				    GameCamera.Instance.FindCameraTargetPosition(Player.Instance.CachedTransform.position);
                }
            }
		}

		private void UpdateMousePosition()
		{
			MouseScreenPosition = Input.mousePosition;
			MouseWorldPosition = GameCamera.EngineCamera.ScreenToWorldPoint(new Vector3(MouseScreenPosition.x, MouseScreenPosition.y, 0));
           
            // Pointer moves go to the cannon every frame while aiming, pressed or not.
            if (Player.Instance.State == States.CannonAiming)
            {
                Player.Instance.CurrentCannon.MouseMove();
            }
		}

		private void MouseDown()
		{
			IsMousePressed = true;

		    if (Player.Instance.State == States.CannonAiming)
            {

                Player.Instance.CurrentCannon.MouseDown();
            }
            else
            {
                Player.Instance.MouseDown();
            }

        }

		private void MouseUp()
		{
			IsMousePressed = false;

            // The tap check runs before the release is handed on, so it sees the player state from
            // before MouseUp.
            if (_canUseTapToMove)
            {
                TapArea.DetermineTap();
            }

		    if (Player.Instance.State == States.CannonAiming)
            {
                Player.Instance.CurrentCannon.MouseUp();
            }
            else
            {
                Player.Instance.MouseUp();
            }
        }
	}
}
