/*
 * Holds the player inside a sticky area. A player entering by trigger or collision is latched with
 * its velocity cleared. Each physics step its velocity is set to the area's own velocity plus a
 * fixed-speed drift, until it leaves. A non-positive _maxVelocity turns the per-step velocity
 * setting off.
 */
using System;
using UnityEngine;

public class StickerArea : MechanicBase 
{
    Rigidbody2D playerRigidbody2D;
    Vector3 prevPosition;

    [SerializeField]
    float _gravity = 1f;
    [SerializeField]
    float _maxVelocity = 1f;
    [SerializeField]
    bool _onlyVertical;
    [SerializeField]
    bool _onlyHorizontal;

    Rigidbody2D PlayerRigidbody2D
    {
        get { return playerRigidbody2D; }
        set
        {
            // Resetting prevPosition on each attach or detach keeps the first velocity sample from
            // spanning the time the player was away.
            prevPosition = CachedTransform.position;

            playerRigidbody2D = value;

            if (playerRigidbody2D != null) {
                playerRigidbody2D.velocity = Vector2.zero;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player")) {
            PlayerRigidbody2D = null;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player")) {
            PlayerRigidbody2D = other.gameObject.rigidbody2D;
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("Player")) {
            PlayerRigidbody2D = null;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("Player")) {
            PlayerRigidbody2D = other.gameObject.rigidbody2D;
        }
    }
    
    void FixedUpdate ()
    {
        if (PlayerRigidbody2D != null && _maxVelocity > 0f) {
            CrawlOnSticker();
        }
    }

    Vector3 GetStickerVelocity()
    {
        // Inside FixedUpdate, deltaTime is the fixed step; for example, moving 0.02 units over a
        // 0.02 s step gives 1 unit per second.
        Vector3 velocity = (CachedTransform.position - prevPosition) / Time.deltaTime;
        prevPosition = CachedTransform.position;
        return velocity;
    }

    void CrawlOnSticker()
    {
        Vector3 stickerVelocity = GetStickerVelocity();
        var direction = CachedTransform.position - PlayerRigidbody2D.transform.position;
        Vector3 moveNormal;
        // moveNormal points along the area's up axis toward its centre. With an upright area above
        // the player, down plus up cancels and the zero vector normalizes to zero, so only the
        // area's own motion remains.
        if (Vector3.Dot(direction, CachedTransform.up) < 0f) {
            moveNormal = -CachedTransform.up;
        } else if (Vector3.Dot(direction, CachedTransform.up) > 0f) {
            moveNormal = CachedTransform.up;
        } else {
            moveNormal = Vector3.zero;
        }
        PlayerRigidbody2D.velocity = stickerVelocity + ((Vector3.down + moveNormal).normalized * _maxVelocity);
    }

}
