/*
 * Drives an orthographic camera. After an opening fly-in, it eases toward a target point on every
 * physics step, and during two-finger touches it pans and zooms directly. GameCamera publishes
 * itself and its Camera statically. ZoomRollInfo reads and moves them while tracking two
 * FingerInfo objects, which follow touches by finger id. When a CameraController is on the same
 * object, GameCamera skips the fly-in, the following and touch handling.
 */
using UnityEngine;
using Sytatro;
using System.Collections;

namespace Sytatro
{
    [RequireComponent(typeof (Camera))]
    public class GameCamera : XBehaviour
    {

        

        /// <summary>
        /// The fly-in starts at zoomMax and subtracts zoomSpeed*deltaTime per iteration until the
        /// size is at or below zoomMed. From 15 to 7.7 at 4, that takes about 1.825 seconds of
        /// summed deltaTime, after a wait of startDeltaTime.
        /// </summary>
        private static float zoomMin = 5f;
        private static float zoomMax = 15f;
        private static float zoomMed = 7.7f;
        private static float zoomSpeed = 4f;
        private static float cameraSpeed = 2f;
        private static float startDeltaTime = 1f;

        /// <summary>
        /// Both are assigned in Awake. ZoomRollInfo dereferences them whenever its state changes,
        /// so a GameCamera must have woken first.
        /// </summary>
        public static GameCamera Instance { get; private set; }
        public static Camera EngineCamera { get; private set; }

		private CameraController anotherController;

        /// <summary>
        /// World-space area that the target is clamped into, used only when both its width and
        /// height are positive. The fly-in also starts at its centre.
        /// </summary>
        [SerializeField]
        private Rect _boundsRect;
        private Vector3 _targetPosition;
        private ZoomRollInfo _zoomInfo;
        /// <summary>
        /// Stays true until the fly-in coroutine ends. UpdateZoomRoll ignores touches until then.
        /// </summary>
        bool isObserving = true;

        private void Awake()
        {
			// The statics and the zoom tracker are set before the early return, so ZoomRoll is
			// still available when a CameraController takes over movement.
			anotherController = gameObject.GetComponent<CameraController> ();
            Instance = this;
            EngineCamera = camera;
            _zoomInfo = new ZoomRollInfo();
			if(anotherController != null){
				return;
			}
            // The first target is the camera's own position, with z dropped by the Vector2
            // conversion, then clamped into the bounds.
            FindCameraTargetPosition(CachedTransform.position);
            StartCoroutine(ObserveCoroutine());
        }
        void SetOrthoSize()
        {
            EngineCamera.orthographic = true;
            EngineCamera.orthographicSize = Scene.ScreenHeight / 2f;
        }
        private void FixedUpdate()
        {
			if(anotherController != null){
				return;
			}
            UpdatePosition();
        }


        

        IEnumerator ObserveCoroutine()
        {
            // Begins fully zoomed out at the centre of the bounds. FixedUpdate also eases toward
            // the target during this time.
            EngineCamera.orthographicSize = zoomMax;
            CachedTransform.position = new Vector3((_boundsRect.xMax + _boundsRect.xMin)/2f,
                (_boundsRect.yMax + _boundsRect.yMin)/2f, CachedTransform.position.z);
            yield return new WaitForSeconds(startDeltaTime);
            while (EngineCamera.orthographicSize > zoomMed)
            {
                // Each iteration covers cameraSpeed*deltaTime of the remaining gap. For example,
                // with deltaTime 0.02 and a 10-unit gap, the camera moves 0.4 units and 9.6
                // remain.
                var dist = _targetPosition - CachedTransform.position;
                dist *= cameraSpeed*Time.deltaTime;
                CachedTransform.position += dist;
                EngineCamera.orthographicSize -= zoomSpeed*Time.deltaTime;
                yield return new WaitForSeconds(0.02f);
            }
            isObserving = false;
        }

        /// <summary>
        /// Proportional easing, so the camera closes a fixed fraction of the gap each step rather
        /// than moving at a constant speed. With a fixed step of 0.02 that fraction is 4%.
        /// </summary>
        void UpdatePosition()
        {
            Vector3 dist = _targetPosition - CachedTransform.position;
            dist *= cameraSpeed*Time.deltaTime;
            CachedTransform.position += dist;
        }
        /// <summary>
        /// When following is off in SettingInfo, x is pinned to 0 before clamping. For example,
        /// bounds x -5..5 and y 0..3 turn the input (8, -1) into the target (5, 0). The camera's
        /// current z is kept.
        /// </summary>
        internal void FindCameraTargetPosition(float x, float y)
        {
            if (!SettingInfo.i.followPlayer)
            {
                x = 0;
            }
            if (_boundsRect.width > 0 && _boundsRect.height > 0)
            {
                x = Mathf.Max(x, _boundsRect.xMin);
                x = Mathf.Min(x, _boundsRect.xMax);
                y = Mathf.Max(y, _boundsRect.yMin);
                y = Mathf.Min(y, _boundsRect.yMax);
            }
            _targetPosition = new Vector3(x, y, CachedTransform.position.z);
        }

        internal void FindCameraTargetPosition(Vector2 position)
        {
			if(anotherController != null){
				return;
			}
            FindCameraTargetPosition(position.x, position.y);
        }

        /// <summary>
        /// Does nothing while a CameraController is present or the fly-in is still running.
        /// </summary>
        internal void UpdateZoomRoll()
        {
			if(anotherController != null){
				return;
			}
            if (isObserving) return;
            _zoomInfo.Update();

        }

        internal ZoomRollStates ZoomRollState
        {
            get { return _zoomInfo.State; }
        }

        internal ZoomRollInfo ZoomRoll
        {
            get { return _zoomInfo; }
        }

    }

    /// <summary>
    /// Turns a two-finger gesture into a camera pan and zoom measured from where the gesture began.
    /// The State setter snapshots the camera's position and size on entering ZoomRoll, and each
    /// later frame applies offsets from that snapshot instead of accumulating them.
    /// </summary>
    public class ZoomRollInfo
    {
        private FingerInfo _firstFinger;
        private FingerInfo _secondFinger;
        private ZoomRollStates _state;

        public ZoomRollInfo()
        {
            _firstFinger = _secondFinger = null;
            MaxTouchDistanceSqr = 0f;
            State = ZoomRollStates.None;
        }

        internal ZoomRollStates State
        {
            get { return _state; }
            private set
            {
                // Snapshots are taken only on a real change, so staying in ZoomRoll keeps the
                // gesture's original reference values. Returning to None drops both fingers, so
                // the next gesture starts fresh.
                if (_state != value)
                {
                    _state = value;
                    switch (_state)
                    {
                        case ZoomRollStates.None:
                            _firstFinger = _secondFinger = null;
                            MaxTouchDistanceSqr = 0f;
                            break;
                        case ZoomRollStates.Roll:
                            StartRollPosition = GameCamera.Instance.CachedTransform.position;
                            break;
                        case ZoomRollStates.ZoomRoll:
                            StartRollPosition = GameCamera.Instance.CachedTransform.position;
                            StartZoomCameraSize = GameCamera.EngineCamera.orthographicSize;
                            StartZoomCameraPixelHeight = GameCamera.EngineCamera.pixelHeight;
                            break;
                    }
                }
            }
        }

        internal Vector3 StartRollPosition { get; private set; }

        internal float StartZoomCameraSize { get; private set; }

        internal float StartZoomCameraPixelHeight { get; private set; }

        internal float MaxTouchDistanceSqr { get; private set; }

        public void Update()
        {
            // Only counts 0, 1 and 2 are handled. With three or more touches, the state and
            // fingers are left as they were.
            switch (Input.touchCount)
            {
                case 0:
                    State = ZoomRollStates.None;
                    break;
                case 1:
                    State = ZoomRollStates.None;
                    break;
                case 2:
                    State = ZoomRollStates.ZoomRoll;
                    // A finger whose id has vanished is replaced by whatever touch now sits at
                    // that index, which restarts its start position.
                    if (_firstFinger == null || !_firstFinger.Update())
                        _firstFinger = new FingerInfo(Input.GetTouch(0));
                    if (_secondFinger == null || !_secondFinger.Update())
                        _secondFinger = new FingerInfo(Input.GetTouch(1));
                    // Pan runs before zoom, and both read the snapshots taken when State switched
                    // to ZoomRoll.
                    UpdateRoll();
                    UpdateZoom();
                    break;
            }
        }

        internal bool HasMinimalMove
        {
            // The threshold is in squared pixels, which is about 31.6 pixels of travel by a
            // tracked finger.
            get { return MaxTouchDistanceSqr > 1000f; }
        }

        private void UpdateZoom()
        {
            var delta1 = _firstFinger.StartPosition - _secondFinger.StartPosition;
            var delta2 = _firstFinger.CurrentPosition - _secondFinger.CurrentPosition;
            // len is how many pixels the finger spread has grown. Spreading the fingers shrinks
            // the orthographic size, and pinching grows it.
            var len = delta2.magnitude - delta1.magnitude;
            // World units per pixel at gesture start, scaled by 1.5. For example, size 7.7 over
            // 1000 px gives a coef of 0.01155. A 100 px spread then gives a size of 6.545, before
            // clamping to the SettingInfo range.
            var coef = StartZoomCameraSize / StartZoomCameraPixelHeight * 1.5f;
            var newSize = StartZoomCameraSize - len * coef;
            newSize = Mathf.Clamp(newSize, SettingInfo.i.zoomMin, SettingInfo.i.zoomMax);
            GameCamera.EngineCamera.orthographicSize = newSize;
            if (MaxTouchDistanceSqr < _firstFinger.MaxTouchDistanceSqr)
                MaxTouchDistanceSqr = _firstFinger.MaxTouchDistanceSqr;
            if (MaxTouchDistanceSqr < _secondFinger.MaxTouchDistanceSqr)
                MaxTouchDistanceSqr = _secondFinger.MaxTouchDistanceSqr;
        }

        private void UpdateRoll()
        {
            // Twice the size is the full view height, so coef is world units per pixel at the
            // current zoom. Only the first finger drives the pan. For example, size 5 over 1000 px
            // gives 0.01, so a 200 px drag moves the camera 2 units.
            var coef = GameCamera.EngineCamera.orthographicSize / GameCamera.EngineCamera.pixelHeight * 2f;
            var delta = (_firstFinger.StartPosition - _firstFinger.CurrentPosition) * coef;
            // Rebuilt from StartRollPosition every frame, so offsets don't compound. The camera
            // moves opposite to the finger, so the scene appears to follow it, and z comes from
            // the snapshot.
            GameCamera.Instance.CachedTransform.position = StartRollPosition + (Vector3) delta;
            if (MaxTouchDistanceSqr < _firstFinger.MaxTouchDistanceSqr)
                MaxTouchDistanceSqr = _firstFinger.MaxTouchDistanceSqr;
        }
    }

    /// <summary>
    /// Follows one touch by fingerId across frames, because a touch's index in Input can change
    /// when other fingers lift.
    /// </summary>
    public class FingerInfo
    {
        private int _id;

        public FingerInfo(Touch touch)
        {
            _id = touch.fingerId;
            StartPosition = CurrentPosition = touch.position;
            MaxTouchDistanceSqr = 0f;
            IsValid = true;
        }

        internal Vector2 CurrentPosition { get; private set; }
        internal Vector2 StartPosition { get; private set; }
        internal float MaxTouchDistanceSqr { get; private set; }
        internal bool IsValid { get; private set; }

        /// <summary>
        /// Once its finger has lifted, the instance stays invalid and keeps returning false, which
        /// makes ZoomRollInfo replace it.
        /// </summary>
        internal bool Update()
        {
            if (IsValid)
            {
                var ind = FindTouchIndex();
                if (ind < 0)
                {
                    _id = -1;
                    IsValid = false;
                }
                else
                {
                    CurrentPosition = Input.GetTouch(ind).position;
                    // Squared distance from the start, kept as a running maximum so a finger that
                    // moves out and back still counts as having moved.
                    var distSqr = (StartPosition - CurrentPosition).sqrMagnitude;
                    if (distSqr > MaxTouchDistanceSqr)
                        MaxTouchDistanceSqr = distSqr;
                }
            }
            return IsValid;
        }

        private int FindTouchIndex()
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).fingerId == _id)
                    return i;
            }
            // No current touch carries this id.
            return -1;
        }
    }
}
