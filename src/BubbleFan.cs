/*
 * Lifts the player during bubble flight after it touches this fan. Entering the trigger while the
 * fan is on stores the player's rigidbody and sends the BubbleFan action.
 * PlayerController.StateAction then switches the local state between rising and falling back.
 * FixedUpdate lowers the stored body's gravityScale toward _invertedGravity while rising and
 * raises it back to 1 afterwards. Once gravityScale reaches 1, it releases the body and returns to
 * Off. The state follows every player state change, but gravity only changes while a body is
 * stored.
 */
using System;
using Sytatro;
using UnityEngine;

public class BubbleFan : ToggledObjectBase
{
    private Rigidbody2D playerRigidbody2D;

    [SerializeField, Header("Bubbles")]
    private float _gravitySpeedUp = 1f;
    [SerializeField]
    private float _gravitySpeedDown = 1f;

    [SerializeField]
    private float _invertedGravity = -1f;

    private enum BubbleState
    {
        PuffUp,
        PuffOff,
        Off
    }

    private BubbleState state = BubbleState.Off;

    protected override void OnEnable()
    {
        base.OnEnable();
        PlayerController.StateAction += StateHandler;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        PlayerController.StateAction -= StateHandler;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player") && State == ToggleState.On)
        {
            playerRigidbody2D = other.gameObject.rigidbody2D;
            SendAction(MechanicType.BubbleFan);
        }
    }

    private void StateHandler(PlayerState prev, PlayerState curr)
    {
        switch (curr)
        {
            case PlayerState.BubbleFly:
                state = BubbleState.PuffUp;
                break;
            default:
                // Only a fan that was rising moves to PuffOff; in other states, non-bubble player
                // states are ignored.
                if (state == BubbleState.PuffUp)
                    state = BubbleState.PuffOff;
                break;
        }
    }

    private void FixedUpdate()
    {
        if (playerRigidbody2D != null)
        {
            if (state == BubbleState.PuffUp)
            {
                InUsingMechanic(playerRigidbody2D);
            }
            else if (state == BubbleState.PuffOff)
            {
                if (StopUsingMechanic(playerRigidbody2D))
                {
                    playerRigidbody2D = null;
                    state = BubbleState.Off;
                }
            }
        }
    }

    private void InUsingMechanic(Rigidbody2D body)
    {
        // Example: with _gravitySpeedUp 1 and a 0.02 s step, gravityScale drops 0.02 per step, so
        // from 1 it reaches the default floor of -1 after 100 steps.
        body.gravityScale -= _gravitySpeedUp * Time.fixedDeltaTime;
        if (body.gravityScale < _invertedGravity)
            body.gravityScale = _invertedGravity;
    }

    private bool StopUsingMechanic(Rigidbody2D body)
    {
        if (body.gravityScale < 1f)
        {
            float val = Mathf.Min(body.gravityScale + (_gravitySpeedDown * Time.deltaTime), 1f);
            body.gravityScale = val;
        }
        return (body.gravityScale == 1f);
    }
}
