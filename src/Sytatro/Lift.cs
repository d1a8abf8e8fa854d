/*
 * Keeps the singleton player riding on this lift. On any collision, if the player's bottom is
 * above the lift's top, the lift records their offset and tells the player it is attached. Each
 * physics step the player's velocity is zeroed and its position set from that offset, until Detach
 * clears the flag.
 */
using UnityEngine;

namespace Sytatro
{
    public class Lift :XBehaviour
    {
        bool _inCollision;
        Vector3 _playerDisplace = Vector2.zero;

        void OnCollisionEnter2D(Collision2D collision)
        {
            // The check uses Player.Instance no matter which object collided.
            Player player = Player.Instance;
            // смещение игрока относительно платформы, чтобы удержать его при догоне платформой
            Vector3 playerDisplace = CachedTransform.position - player.CachedTransform.position;
            if (PlayerAboveTheRail(player))
            {
                _inCollision = true;
                _playerDisplace = playerDisplace;
                player.AttachToLift(this);
            }
        }

        void FixedUpdate()
        {
            if (_inCollision)
            {
                Player player = Player.Instance;
                player.Body.velocity = Vector2.zero;
                Vector3 newPosition = CachedTransform.position - _playerDisplace;
                // The position is written to the transform directly rather than through the
                // rigidbody.
                player.CachedTransform.position = newPosition;
            }
        }

        internal void Detach()
        {
            _inCollision = false;
        }

        bool PlayerAboveTheRail(Player player)
        {
            float myTopPoint = CachedTransform.position.y + CachedTransform.collider2D.bounds.extents.y;
            float playerBottomPoint = player.CachedTransform.position.y - player.CachedTransform.collider2D.bounds.extents.y;
            float difference = playerBottomPoint - myTopPoint;
            // check if player collides from top to this platform
            if (difference > 0)
            {
                return true;
            }
            return false;
        }
    }
}
