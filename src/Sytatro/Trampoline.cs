using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// Bouncy surface: the trajectory predictors ask it for the rebound velocity.
    /// </summary>
    [RequireComponent(typeof(Collider2D))]
    public class Trampoline : XBehaviour
    {
        /// <summary>
        /// Share of the incoming speed along the normal that is given back; 1 is a perfect mirror.
        /// </summary>
        [SerializeField]
        private float _bounciness = 1f;

        /// <summary>
        /// Spring force along the normal, acting for one physics step on the body's mass.
        /// </summary>
        [SerializeField]
        private float _force = 0f;

        /// <summary>
        /// Mirrors the part of the velocity going into the surface, scaled by _bounciness, and adds
        /// the push _force * dt / mass along the normal. E.g. (3, -4) on a floor gives (3, 4).
        /// </summary>
        public Vector2 GetVelocityForRigidbody(Rigidbody2D body, Vector2 velocity, Vector2 normal, float dt)
        {
            normal = normal.normalized;
            float into = Vector2.Dot(velocity, normal);
            if (into < 0f)
            {
                velocity -= normal * into * (1f + _bounciness);
            }
            float mass = body != null && body.mass > 0f ? body.mass : 1f;
            return velocity + normal * (_force * dt / mass);
        }
    }
}
