// Stand-in for the Unity engine (UnityEngine.dll): Collider2D and the circle, box and polygon colliders (Unity 4.6 `center`).
// Each gives its outline in world space through its transform; Physics2D queries do geometry on it.

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        // The outline in world space; the base class has none.
        internal virtual Shape2D WorldShape() { return new Shape2D { R = -1f }; }

        internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }

        public Bounds bounds
        {
            get
            {
                Shape2D s = WorldShape();
                float z = transform.position.z;
                if (s.P == null)
                    return s.R < 0f ? new Bounds(transform.position, Vector3.zero)
                                    : new Bounds(new Vector3(s.C.x, s.C.y, z), new Vector3(2f * s.R, 2f * s.R, 0f));
                if (s.P.Length == 0) return new Bounds(transform.position, Vector3.zero);
                Vector2 min = s.P[0], max = s.P[0];
                foreach (Vector2 p in s.P)
                {
                    min = new Vector2(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y));
                    max = new Vector2(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y));
                }
                return new Bounds(new Vector3((min.x + max.x) / 2f, (min.y + max.y) / 2f, z), new Vector3(max.x - min.x, max.y - min.y, 0f));
            }
        }

        public bool OverlapPoint(Vector2 point) { return Live && WorldShape().Contains(point); }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public Vector2 center;

        internal override Shape2D WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return new Shape2D { C = transform.TransformPoint(center), R = radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y)) };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 center;

        internal override Shape2D WorldShape()
        {
            float x = size.x / 2f, y = size.y / 2f;
            return Shape2D.Poly(transform, new[] { center + new Vector2(-x, -y), center + new Vector2(x, -y), center + new Vector2(x, y), center + new Vector2(-x, y) });
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override Shape2D WorldShape() { return Shape2D.Poly(transform, points); }
    }
}
