/*
 * Marks a teleport. A colliding object with a Player component hands this portal to the player,
 * and the player then drives the transfer through three timed phases. StartAction stamps the start
 * of a phase, and GetActionPercent reports how far the given phase has run.
 */
using UnityEngine;

namespace Sytatro
{
    [RequireComponent(typeof(Collider2D))]
    public class Portal :XBehaviour
    {

        [SerializeField]
        Vector2 _teleportPosition = new Vector2(0f, 0.5f);
        [SerializeField]
        float _disappearTime = 0.1f;
        [SerializeField]
        float _appearTime = 0.1f;
        [SerializeField]
        float _hideTime = 0.1f;

        float _actionStartTime;
        internal Vector3 EnterPosition;

        public Vector3 TeleportPosition
        {
            // The serialized offset is relative to the portal; an offset of (0, 0.5) at (3, 2)
            // gives (3, 2.5).
            get
            {
                Vector3 relativePos = _teleportPosition;
                return relativePos + CachedTransform.position;
            }
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            var player = collision.gameObject.GetComponent<Player>();

            if (player != null)
            {
                player.UsePortal(this);
            }
        }

        internal void StartAction()
        {
            _actionStartTime = Time.time;
        }

        internal float GetActionPercent(States state)
        {
            // Returns elapsed time over the phase's duration, clamped to [0, 1]; 0.05 s into a 0.1
            // s disappear gives 0.5. A non-positive duration, or any other state, returns 1 at
            // once.
            switch (state)
            {
                case States.PortalEnter:
                    {
                        if (_disappearTime > 0f)
                        {
                            return Mathf.Clamp01((Time.time - this._actionStartTime) / this._disappearTime);
                        }
                        return 1f;
                    }

                case States.PortalHide:
                    {
                        if (_hideTime > 0f)
                        {
                            return Mathf.Clamp01((Time.time - this._actionStartTime) / this._hideTime);
                        }
                        return 1f;
                    }
                case States.PortalExit:
                    if (_appearTime > 0f)
                    {
                        return Mathf.Clamp01((Time.time - this._actionStartTime) / this._appearTime);
                    }
                    return 1f;

                default:
                    return 1f;
            }
        }
    }
}
