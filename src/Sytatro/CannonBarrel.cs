/*
 * When an object with a Player component hits the barrel, the barrel's collider becomes a trigger
 * and the parent Cannon is charged. When the player leaves that trigger, the collider turns solid
 * again. OverlapPoint lets Cannon test whether a click lands on the barrel.
 */
using UnityEngine;

namespace Sytatro
{
    public class CannonBarrel : XBehaviour
    {
        private Collider2D _collider;

        void Awake()
        {
            _collider = GetComponent<Collider2D>();
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            var player = collision.gameObject.GetComponent<Player>();
            if (player != null)
            {
                _collider.isTrigger = true;
                GetComponentInParent<Cannon>().Charge();
            }
        }

        void OnTriggerExit2D(Collider2D collider)
        {
            var player = collider.GetComponent<Player>();
            if (player != null)
            {
                _collider.isTrigger = false;
            }
        }


        internal bool OverlapPoint(Vector2 point)
        {
            return _collider.OverlapPoint(point);
        }
    }
}
