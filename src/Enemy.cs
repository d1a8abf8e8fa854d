/*
 * Bounces or kills the player on contact. Each Player-tagged hit counts down _touchCountToKill. If
 * _killPlayer is set, the hit that reaches exactly zero sends Kill. Every other hit overwrites the
 * player's velocity with a random bounce and sends Enemy. The optional animator gets its On
 * trigger on each hit, and a resting player is kicked off again from OnCollisionStay2D.
 */
using System;
using UnityEngine;

public class Enemy : MechanicBase
{
    #region Inspector

    [SerializeField]
    private float _maxBouncePower = 1;

    [SerializeField]
    private float _minBouncePower = 1;

    [SerializeField]
    private float _maxBounceAngle;

    [SerializeField]
    private float _minBounceAngle;

    [SerializeField]
    private bool _dependFromVelocity;

    [SerializeField]
    private bool _inGlobalSpace;

    [SerializeField]
    private bool _killPlayer;

    [SerializeField]
    private int _touchCountToKill = 3;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private bool useForCollisionStay;
    #endregion

    #region Events
    public static event Action KillPlayer;
    #endregion

    private Vector2 velocity = Vector2.zero;

    /// <summary>
    /// Starts from world up or from the reversed input velocity, and keeps its length only when
    /// _dependFromVelocity is set. It then rotates the result about z by a random angle in range
    /// and scales it by a random power. Example: global space, angle 30 and power 2 turn up into
    /// (-0.5, 0.87), then about (-1, 1.73).
    /// </summary>
    public Vector2 GetBounce(Vector2 velocity)
    {
        Vector2 direction = _inGlobalSpace ? Vector2.up : -velocity;

        if (!_dependFromVelocity)
        {
            direction = direction.normalized;
        }

        // Get random angle.
        float angle = UnityEngine.Random.Range(_minBounceAngle, _maxBounceAngle);

        // Rotate object's velocity.
        Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        direction = (Vector2)(rotation * direction);

        // Then apply ammorficate random velocity value and return
        return direction * UnityEngine.Random.Range(_minBouncePower, _maxBouncePower);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            _touchCountToKill--;
            if (_killPlayer && _touchCountToKill == 0)
            {
                SendAction(MechanicType.Kill);
            }
            else
            {
                velocity = GetBounce(collision.relativeVelocity);
               collision.gameObject.rigidbody2D.velocity = velocity;
                SendAction(MechanicType.Enemy);
            }
            if (animator != null)
            {
                animator.SetTrigger("On");
            }
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (useForCollisionStay && collision.gameObject.tag.Equals("Player") && collision.gameObject.rigidbody2D.velocity == Vector2.zero)
        {
            // Passing -Vector2.up makes the local-space base direction straight up as well.
            collision.gameObject.rigidbody2D.velocity = GetBounce(-Vector2.up);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            velocity = Vector2.zero;
        }
    }
}
