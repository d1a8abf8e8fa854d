/*
 * Carries the player on a moving platform. A player touching from above is latched, and each
 * physics step its position is set to keep the offset it had on contact. It is released when the
 * player enters Jump or PowerJump.
 */
using UnityEngine;

public class LiftPlatform : ToggledObjectBase
{
    Rigidbody2D playerRigidbody2D;
    Vector3 _playerDisplace = Vector2.zero;
    
    void OnCollisionEnter2D(Collision2D other)
    {
        Rigidbody2D body = other.gameObject.rigidbody2D;
        if (other.gameObject.tag.Equals("Player") && body != null && PlayerAboveTheRail(body)) {
            // The offset is platform minus player: platform (0,0) and player (0.3,1) give
            // (-0.3,-1), so after the platform moves to (2,0) the player is placed at (2.3,1).
            _playerDisplace = CachedTransform.position - body.transform.position;
            playerRigidbody2D = body;
        }
    }

    void FixedUpdate()
    {
        if (playerRigidbody2D != null) {
            playerRigidbody2D.velocity = Vector2.zero;
            Vector3 newPosition = CachedTransform.position - _playerDisplace;
            playerRigidbody2D.position = newPosition;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        PlayerController.StateAction += HandleState;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        PlayerController.StateAction -= HandleState;
    }

    void HandleState(PlayerState prev, PlayerState curr)
    {
        if (curr == PlayerState.Jump || curr == PlayerState.PowerJump) {
            Detach();
        }
    }

    void Detach()
    {
        playerRigidbody2D = null;
    }
    
    bool PlayerAboveTheRail(Rigidbody2D player)
    {
        float myTopPoint = CachedTransform.position.y + CachedTransform.collider2D.bounds.extents.y;
        float playerBottomPoint = player.transform.position.y - player.collider2D.bounds.extents.y;
        // For example, a platform top of 0.5 and a player bottom of 0.6 give 0.1, which counts as
        // above; touching exactly at the top gives 0 and does not.
        float difference = playerBottomPoint - myTopPoint;
        // check if player collides from top to this platform
        return difference > 0f;
    }

}
