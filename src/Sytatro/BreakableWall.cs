/*
 * Breaks under hits from objects carrying a Player component. A hit is ignored if it is slower
 * than _minVelocity, or, with _checkHitDirection, if the relative velocity points against the
 * wall's up axis. The first counted hit swaps to the broken material. Once the count passes
 * _maxHitCount, the wall takes the destroyed material, disables its collider and sets the player's
 * velocity from the hit. With _maxHitCount 2, hit one shows broken, hit two changes nothing, and
 * hit three destroys the wall.
 */
using UnityEngine;

namespace Sytatro
{
    [RequireComponent(typeof(Collider2D))]
    [RequireComponent(typeof(MeshRenderer))]
    public class BreakableWall : XBehaviour
    {
        #region Inspector

        [SerializeField]
        private Material _normalMaterial;

        [SerializeField]
        private Material _brokenMaterial;

        [SerializeField]
        private Material _destroyedMaterial;

        [SerializeField]
        private int _maxHitCount = 2;

        [SerializeField]
        private bool _checkHitDirection;

        [SerializeField]
        private bool _fallDownWhenDestroyed;

        [SerializeField]
        private float _minVelocity;
        #endregion

        int _hitsCount;

        void Start()
        {
            renderer.material = _normalMaterial;
            _hitsCount = 0;
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            var player = collision.gameObject.GetComponent<Player>();
            if (player != null)
            {
                var velocity = collision.relativeVelocity;
                if (_checkHitDirection)
                {
                    var direction = Vector2.Dot(CachedTransform.up, velocity);
                    if (direction < 0) return;
                }
                var val = velocity.magnitude;
                if (_minVelocity > val) return;

                _hitsCount++;
                if (_hitsCount > _maxHitCount)
                {
                    if (renderer.material != _destroyedMaterial)
                        renderer.material = _destroyedMaterial;
                    collider2D.enabled = false;
                    if (_fallDownWhenDestroyed)
                    {
                        // The player then moves along the wall's down axis at the hit's speed;
                        // otherwise it gets the negated relative velocity.
                        velocity = CachedTransform.up.normalized;
                        velocity *= val;
                    }
                    Player.Instance.Body.velocity = -velocity;
                }
                else if (_hitsCount == 1)
                {
                    renderer.material = _brokenMaterial;
                }
            }
        }
    }
}
