using System;
using UnityEngine;

/// <summary>
/// Interface input события.
/// Может быть трех типов: 
/// а) нажатое на обьект (где мы считаем что oppPressObject != null. там же лежит и значение обьекта)
/// б) на пустое место (то есть oppPressObject == null
/// в) По экранная кнопка (когда он нажал на нее, то send message нужному обьекту)
/// </summary>
public class OnMouseEvents : MonoBehaviour
{
    #region events
    /// <summary>
    /// Событие нажатия игрока на область, где нет объектов (попадания этого события в OnPointerDown)
    /// </summary>
    public static event Action OnPointerDown;

    /// <summary>
    /// Событие отпускания игрока с области, где нет объектов (попадания этого события в OnPointerUp) 
    /// </summary>
    public static event Action OnPointerUp;

    /// <summary>
    /// Событие движения игрока с нажатым курсором на области, где нет объектов (попадания этого события в OnPointerDown)
    /// </summary>
    public static event Action OnPointerDrag;

    /// <summary>
    /// Событие одного клика мыши
    /// </summary>
    public static event Action OnPointerClick;

    /// <summary>
    /// Raised every frame two fingers are down; positive when fingers pinch together.
    /// </summary>
    public static event Action<float> ZoomAction;
    #endregion

    #region properties
    private static bool __isMousePressed;
    //флаг означающий нажатие игроком левой кнопки мыши
    public static bool IsMousePressed
    {
        get { return __isMousePressed; }
        private set { __isMousePressed = value; }
    }

    /// <summary>
    /// Позиция курсора в экранном пространстве (попадания сглаживания и теж самое что и world space)
    /// </summary>
    public static Vector2 MouseScreenPosition { get; private set; }

    /// <summary>
    /// Mоует указывая на текущею позицию в 2Д пространстве (попадания сглаживания и теж самое что и world space)
    /// </summary>
    public static Vector2 MouseWorldPosition { get; private set; }

    /// <summary>
    /// мouse указывая на текущею позицию в 3Д пространстве (попадания сглаживания и теж самое что и world space)
    /// </summary>
    public static Vector3 MouseWorldPosition3D { get; private set; }

    /// <summary>
    /// Distance куда сместилась мышь (delta movement) (без сглаживания)
    /// </summary>
    public static Vector2 MouseScreenDelta { get; private set; }

    /// <summary>
    /// Distance куда сместилась мышь (delta movement) (без сглаживания)
    /// </summary>
    public static Vector2 MouseWorldDelta { get; private set; }

    /// <summary>
    /// Distance куда сместилась мышь (delta movement) (без сглаживания)
    /// </summary>
    public static Vector3 MouseWorldDelta3D { get; private set; }

    /// <summary>
    /// Previous spread minus current spread in screen pixels, from this frame's touch deltas.
    /// </summary>
    public static float ZoomDelta { get; private set; }

    #endregion

    // хранение последнего обьекта, на который попал curson при нажатии на него
    private GameObject lastHitObject;
    // хранение текущего времени нажатия в секундах
    private float CurrPressTime;
    // максимальное время нажатия, когда счиается что произошло одиночное нажатие (click)
    [SerializeField]
    private float MaxPressTimeForClick = 1f;

    #region smoothing
    [Header("Использовать сглаживание инпута")]
    //сглаживание
    [SerializeField]
    private SmoothingClass mouseWorld3D;

    [SerializeField]
    private SmoothingClass mouseWorld2D;
    
    private Vector3 input3D = Vector3.zero;
    private Vector2 input2D = Vector2.zero;

    /// <summary>
    /// Holds the value still once it has stayed within _maxRadius of the fixed point for longer
    /// than _maxTime, which hides small jitter of a resting finger.
    /// </summary>
    [Serializable]
    class SmoothingClass
    {
        [Tooltip("Использовать ли сглаживание")]
        [SerializeField]
        private bool _useSmooth;

        [SerializeField]
        [Tooltip("Максимальные радиус для сглаживания")]
        private float _maxRadius = 0.1f;

        [SerializeField]
        [Tooltip("Время захвата")]
        private float _maxTime = 1;

        [Tooltip("Текущее время")]
        [SerializeField]
        private float _currectTime;
        [Tooltip("Зафиксировано ли сейчас")]
        [SerializeField]
        private bool _isFixNow;

        [Tooltip("Зафиксированное положение")]
        [SerializeField]
        private Vector3 _fixPos = Vector3.zero;

        /// <summary>
        /// сглаживание
        /// </summary>
        /// <param name="curr"></param>
        /// <returns></returns>
        public Vector3 Smooth(Vector3 curr)
        {
            if (_useSmooth)
            {
                
                // The radius is checked against _fixPos, which is refreshed every frame before
                // locking; slow drift therefore never locks, and after locking any move of
                // _maxRadius or more breaks the lock.
                if ((curr - _fixPos).magnitude < _maxRadius )
                {
                    if (_currectTime > _maxTime)
                    {
                        if (_isFixNow == false)
                        {
                            _isFixNow = true;
                            _fixPos = curr;
                        }
                        curr = _fixPos;
                    }
                }
                else
                {
                    _currectTime = 0;
                    _isFixNow = false;
                    _fixPos = curr;
                }
                _currectTime += Time.deltaTime;
            }
            else
            {
                _fixPos = curr;
            }
            return curr;
        }
    }

    private bool needClearData = false;

    #endregion

    private void Update()
    {
        // Input is frozen while paused, so positions and deltas keep their values from before the
        // pause.
        if (Time.timeScale == 0)
            return;
        UpdateMousePosition();
        // A touch or a left mouse button counts as pressed; the Down and Up checks below still
        // read only the mouse button, which Unity emulates from the first touch.
        IsMousePressed = Input.touchCount > 0 || Input.GetMouseButton(0);
        RayCasting();
        ZoomInOut();
    }

    private void ZoomInOut()
    {
        if (Input.touchCount == 2)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            ZoomDelta = prevTouchDeltaMag - touchDeltaMag;

            if (ZoomAction != null)
            {
                ZoomAction(ZoomDelta);
            }
        }
    }

    private void RayCasting()
    {
        // Layer 8 is skipped so the background never takes hits.
        const int LayerMask = ~(1 << 8); //BG

        if (Input.GetMouseButtonDown(0))
        {
            //определение начала нажатия
            ClearDeltaPosition();
            // A zero direction casts a point test at the cursor.
            var hit = Physics2D.Raycast(MouseWorldPosition, Vector2.zero, 15f, LayerMask);
            if (hit)
            {
                var hitObject = hit.collider.transform.gameObject;
                lastHitObject = hitObject;
                hitObject.SendMessage("OnPointerDown", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                if (OnPointerDown != null) OnPointerDown();
            }
            CurrPressTime = 0;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            var hit = Physics2D.Raycast(MouseWorldPosition, Vector2.zero, 15f, LayerMask);
            if (lastHitObject != null)
            {
                // Releasing over the same object counts as a button press; releasing anywhere else
                // sends OnPointerUp.
                GameObject go = hit ? hit.collider.transform.gameObject : null;
                if (lastHitObject == go)
                {
                    lastHitObject.SendMessage("OnPointerUpAsButton", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    lastHitObject.SendMessage("OnPointerUp", SendMessageOptions.DontRequireReceiver);
                }
                lastHitObject = null;
            }
            else
            {
                if (OnPointerUp != null) OnPointerUp();
            }

            // Click fires on quick releases whether or not an object was hit.
            if (CurrPressTime < MaxPressTimeForClick && OnPointerClick != null)
            {
                OnPointerClick();
            }
        }
        else if (Input.GetMouseButton(0))
        {
            var hit = Physics2D.Raycast(MouseWorldPosition, Vector2.zero, 15f, LayerMask);
            if (lastHitObject != null)
            {
                lastHitObject.SendMessage("OnPointerDrag", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                if (OnPointerDrag != null) OnPointerDrag();
            }

            CurrPressTime += Time.deltaTime;
        }
    }

    private int prevFingerId = -1;
    private Vector2 prevTouchInput = Vector2.zero;

    private void UpdateMousePosition()
    {
        Vector2 inputPosition;
        if (Input.touchCount > 0)
        {
            // A new first finger, or no touch at all, resets the previous position so the first
            // delta is zero instead of a jump.
            if (Input.touches[0].fingerId == prevFingerId)
            {
                inputPosition = Input.touches[0].position;
                needClearData = false;
            }
            else
            {
                prevFingerId = Input.touches[0].fingerId;
                inputPosition = Input.touches[0].position;
                needClearData = true;
            }
        }
        else
        {
            prevFingerId = -1;
            // With no touch the position is the mouse pointer's.
            inputPosition = Input.mousePosition;
            needClearData = true;
        }
        var inputPositionVector3 = new Vector3(inputPosition.x, inputPosition.y, 0);

        input2D = mouseWorld2D.Smooth(inputPosition);
        input3D = mouseWorld3D.Smooth(inputPositionVector3);
        if (needClearData)
        {
            MouseScreenPosition = input3D;
            MouseWorldPosition3D = Camera.main.ScreenToWorldPoint(input3D);
        }
        // Delta uses the 2D smoother against the 3D smoother's last output; the two filters have
        // separate settings.
        MouseScreenDelta = input2D - MouseScreenPosition;
        MouseWorldDelta3D = Camera.main.ScreenToWorldPoint(input3D) - MouseWorldPosition3D;
        MouseWorldDelta = new Vector2(MouseWorldDelta3D.x, MouseWorldDelta3D.y);

        MouseScreenPosition = input3D;
        MouseWorldPosition = Camera.main.ScreenToWorldPoint(input3D);
        MouseWorldPosition3D = Camera.main.ScreenToWorldPoint(input3D);
    }

    private void ClearDeltaPosition()
    {
        MouseScreenDelta = Vector2.zero;
        MouseWorldDelta3D = Vector3.zero;
        MouseWorldDelta = Vector2.zero;
    }
}
