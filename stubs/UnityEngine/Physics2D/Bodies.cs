// Stand-in for the Unity engine (UnityEngine.dll): Rigidbody2D, ForceMode2D, PhysicsMaterial2D, Collision2D, ContactPoint2D,
// RaycastHit2D and LayerMask. No simulation: a body keeps what code sets and never moves by itself.

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;
        public float drag;
        public float angularDrag = 0.05f;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        // Force: dv = F/m * fixedDeltaTime (applied over one physics step); Impulse: dv = F/m. Kinematic bodies ignore forces.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            float m = mass > 0.0001f ? mass : 0.0001f;
            velocity += force / m * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }

        public void MovePosition(Vector2 position) { this.position = position; }

        // Nothing moves on its own here, so a body is asleep exactly when it is at rest.
        public bool IsSleeping() { return velocity.x == 0f && velocity.y == 0f && angularVelocity == 0f; }
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
        public float friction = 0.4f;
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; }
        public Vector2 normal { get; }
        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }

        // Stand-in only (not Unity's API): the host builds contacts. collider is the incoming one, otherCollider the receiver's.
        public ContactPoint2D(Vector2 point, Vector2 normal, Collider2D collider, Collider2D otherCollider)
        {
            this.point = point; this.normal = normal; this.collider = collider; this.otherCollider = otherCollider;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public Rigidbody2D rigidbody { get; }
        public GameObject gameObject { get; }
        public ContactPoint2D[] contacts { get; }
        public Vector2 relativeVelocity { get; }

        // Stand-in only (not Unity's API): the host builds the collision seen by a receiver; `collider` is the other object's collider.
        public Collision2D(Collider2D collider, Vector2 relativeVelocity, params ContactPoint2D[] contacts)
        {
            this.collider = collider;
            rigidbody = collider.attachedRigidbody;
            gameObject = rigidbody != null ? rigidbody.gameObject : collider.gameObject;
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts ?? new ContactPoint2D[0];
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; }
        public Vector2 point { get; }
        public Vector2 normal { get; }
        public float distance { get; }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
        {
            this.collider = collider; this.point = point; this.normal = normal; this.distance = distance;
        }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }
}
