/*
 * Launches the player from a cannon. A player entering the trigger is made kinematic, pinned to
 * the link point and reported as a Cannon action. Fire later releases it along the barrel at a
 * fixed speed. Fire can come from an outside caller or from the timed coroutine started in Charge,
 * whichever runs first; clearing playerRigidbody makes the later call do nothing. In the automatic
 * modes, Update sweeps the barrel between the angle limits.
 */
using UnityEngine;
using System.Collections;

public class Gun : ToggledObjectBase 
{
    public enum Modes 
    {
        ByHand,
        Automatic,
        AutomaticWaitPlayer
    }

    [SerializeField] Modes _mode;

    [SerializeField]
    GameObject linkPoint;
    
    [SerializeField]
    GameObject movePoint;

    [SerializeField]
    [Header("Gun")]
    float _impulse = 10f;

    [SerializeField]
    float _minAngle = -45f;

    [SerializeField]
    float _maxAngle = 45f;

    [SerializeField]
    float _angleIncrement = 40f;

    [SerializeField]
    float _maxFireTime = 3f;

    float _angleIncrementSign = 1f;

    Rigidbody2D playerRigidbody;

    bool canCharge = true;
    
    bool once;

    void Awake()
    {
        if (movePoint != null) {
            movePoint.SetActive(false);
        }
    }

    void FixedUpdate()
    {
    }

    void Update()
    {
        // Because && binds tighter than ||, Automatic always sweeps, while AutomaticWaitPlayer
        // sweeps only while a player is loaded.
        if (_mode == Modes.Automatic || _mode == Modes.AutomaticWaitPlayer && playerRigidbody != null) {
            IncrementAngle();
        }
        
        if (playerRigidbody != null) {
            UpdatePlayerPosition();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // once blocks a second charge until the player leaves the trigger, and canCharge is false
        // while the player is in BubbleFly.
        if (canCharge && other.gameObject.tag.Equals("Player") && !once) {
            Charge(other.gameObject.rigidbody2D);
            once = true;
        }
    }
    
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player") && once) {
            once = false;
        }
    }
    
    void OnEnable()
    {
        base.OnEnable();
        PlayerController.StateAction += HandleState;
    }

    void HandleState(PlayerState prev, PlayerState curr)
    {
        if (curr == PlayerState.BubbleFly) {
            canCharge = false;
        }
        else {
            canCharge = true;
        }
    }

    void OnDisable()
    {
        base.OnDisable();
        PlayerController.StateAction -= HandleState;
    }

    public void Charge(Rigidbody2D body)
    {
        playerRigidbody = body;

        // Only ByHand shows movePoint, so it must be assigned in that mode; Awake and Fire hide it
        // again.
        if (_mode == Modes.ByHand) {
            movePoint.SetActive(true);
        }

        body.isKinematic = true;
        body.MovePosition(linkPoint.transform.position);
        SendAction(MechanicType.Cannon);

        if (_maxFireTime > 0) {
            StartCoroutine("FireCoroutine");
        }
        
        // Toggling enabled reruns this component's OnDisable and then OnEnable, so HandleState is
        // unsubscribed and subscribed again.
        enabled = false;
        enabled = true;
        
        SwitchOn();
        isOn = true;
    }

    public void Fire()
    {
        if (playerRigidbody != null) {
            var body = playerRigidbody;
            playerRigidbody = null;
            StopCoroutine("FireCoroutine");

            SwitchOff();
            isOn = false;

            // The direction runs from the gun's pivot to the link point; for example, a link point
            // 1 unit above the pivot with impulse 10 gives velocity (0, 10).
            Vector2 velocity = (linkPoint.transform.position - CachedTransform.position).normalized;
            velocity *= _impulse;

            body.isKinematic = false;
            Debug.Log("Add velocity " + velocity);
            body.velocity = velocity;
            
            SendAction(MechanicType.CannonPush);

            if (movePoint != null) {
                movePoint.SetActive(false);
            }
        }
    }

    void UpdatePlayerPosition()
    {
        playerRigidbody.MovePosition(linkPoint.transform.position);
    }

    IEnumerator FireCoroutine()
    {
        yield return new WaitForSeconds(_maxFireTime);
        Fire();
    }

    void IncrementAngle()
    {
        var angle = CachedTransform.eulerAngles.z;

        // eulerAngles.z lies in [0, 360); mapping values above 180 to negatives keeps them
        // comparable with the limits, so 350 becomes -10.
        if (angle > 180f) {
            angle -= 360f;
        }

        float prevAngle = angle;
        
        angle += _angleIncrementSign * _angleIncrement * Time.deltaTime;

        // The sweep reverses only when the step moved past the bound: at 44 degrees with increment
        // 40 and a 0.05 s frame, the angle becomes 46, is clamped to 45, and the sign flips to -1.
        if (angle > _maxAngle && prevAngle < angle) {
            _angleIncrementSign = -1;
            angle = _maxAngle;
        }
        
        if (angle < _minAngle && prevAngle > angle) {
            _angleIncrementSign = 1;
            angle = _minAngle;
        }

        CachedTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    public void SetMode(Modes mode)
    {
        _mode = mode;
    }
}
