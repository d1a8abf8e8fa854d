// Stand-in for the Unity engine (UnityEngine.dll): Physics2D. No simulation: queries are plain geometry over the enabled
// colliders of active objects, in world space, honouring layer masks, with results sorted by distance.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        static readonly bool[,] ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored[layer1, layer2]; }

        // A zero direction is a point test at origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, 0f, direction, distance, layerMask).FirstOrDefault();
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(start, end - start, (end - start).magnitude, layerMask);
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, radius, direction, distance, layerMask).FirstOrDefault();
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, radius, direction, distance, layerMask).ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Cast(point, radius, Vector2.zero, 0f, layerMask).FirstOrDefault().collider;
        }

        // Sweeps a circle of radius r (0: a ray) from o along dir for up to dist; a shape already touched at o is hit at distance 0.
        static IEnumerable<RaycastHit2D> Cast(Vector2 o, float r, Vector2 dir, float dist, int mask)
        {
            float len = dir.magnitude;
            Vector2 d = len > 0f ? dir / len : Vector2.zero;
            var hits = new List<RaycastHit2D>();
            foreach (Object obj in Object.FindObjectsOfType(typeof(Collider2D)))
            {
                var c = obj as Collider2D;
                if (c == null || !c.Live || (mask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.WorldShape().Hit(o, r, d, len > 0f ? dist : 0f, out float t, out Vector2 p, out Vector2 n))
                    hits.Add(new RaycastHit2D(c, p, n, t));
            }
            return hits.OrderBy(h => h.distance);
        }
    }

    // A collider outline in world space: a circle (P == null, C, R; R < 0 for none) or a closed polygon P.
    internal struct Shape2D
    {
        public Vector2 C;
        public float R;
        public Vector2[] P;

        public static Shape2D Poly(Transform t, Vector2[] local)
        {
            var p = new Vector2[local == null ? 0 : local.Length];
            for (int i = 0; i < p.Length; i++) p[i] = t.TransformPoint(local[i]);
            return new Shape2D { P = p };
        }

        static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
        static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }

        bool Empty { get { return P == null ? R < 0f : P.Length < 2; } }

        // Outward normal of edge i (a polygon's winding is taken from its signed area).
        Vector2 EdgeNormal(int i, float sign)
        {
            Vector2 e = P[(i + 1) % P.Length] - P[i];
            return e.magnitude > 0f ? new Vector2(e.y, -e.x).normalized * sign : Vector2.zero;
        }

        float Winding()
        {
            float a = 0f;
            for (int i = 0; i < P.Length; i++) a += Cross(P[i], P[(i + 1) % P.Length]);
            return a >= 0f ? 1f : -1f;
        }

        public bool Contains(Vector2 q)
        {
            if (Empty) return false;
            if (P == null) return (q - C).sqrMagnitude <= R * R;
            bool inside = false;
            for (int i = 0, j = P.Length - 1; i < P.Length; j = i++)
                if ((P[i].y > q.y) != (P[j].y > q.y) && q.x < (P[j].x - P[i].x) * (q.y - P[i].y) / (P[j].y - P[i].y) + P[i].x)
                    inside = !inside;
            return inside || Closest(q, out _) < 1e-5f;
        }

        // Distance from q to the outline; point is the nearest outline point, n the outward normal there (facing q when q is outside).
        float Closest(Vector2 q, out Vector2 point) { return Closest(q, out point, out _); }

        float Closest(Vector2 q, out Vector2 point, out Vector2 n)
        {
            if (P == null)
            {
                Vector2 f = q - C;
                n = f.magnitude > 1e-6f ? f.normalized : new Vector2(0f, 1f);
                point = C + n * R;
                return System.Math.Abs(f.magnitude - R);
            }
            float best = float.PositiveInfinity, sign = Winding();
            point = q; n = Vector2.zero;
            for (int i = 0; i < P.Length; i++)
            {
                Vector2 a = P[i], e = P[(i + 1) % P.Length] - a;
                float s = e.sqrMagnitude > 0f ? System.Math.Clamp(Dot(q - a, e) / e.sqrMagnitude, 0f, 1f) : 0f;
                Vector2 c = a + e * s;
                float dd = (q - c).magnitude;
                if (dd < best) { best = dd; point = c; n = EdgeNormal(i, sign); }
            }
            return best;
        }

        static bool RayCircle(Vector2 o, Vector2 d, Vector2 c, float r, out float t)
        {
            Vector2 f = o - c;
            float b = Dot(f, d), disc = b * b - (Dot(f, f) - r * r);
            t = disc >= 0f ? -b - (float)System.Math.Sqrt(disc) : -1f;
            return t >= 0f;
        }

        // Circle of radius r (0: a point) at o, moving along unit d (or zero) up to dist: first contact distance t, point p, normal n.
        public bool Hit(Vector2 o, float r, Vector2 d, float dist, out float t, out Vector2 p, out Vector2 n)
        {
            t = 0f; p = o; n = -d;
            if (Empty) return false;
            bool inside = Contains(o);
            if (r > 0f || inside)
            {
                float gap = Closest(o, out Vector2 cp, out Vector2 cn);
                if (inside || gap <= r)
                {
                    if (r > 0f)
                    {
                        p = cp;
                        n = !inside && gap > 1e-6f ? (o - cp).normalized : cn;
                    }
                    return true;
                }
            }
            if (dist <= 0f || (d.x == 0f && d.y == 0f)) return false;
            t = float.PositiveInfinity;
            if (P == null)
            {
                if (RayCircle(o, d, C, R + r, out float tc)) { t = tc; n = (o + d * tc - C).normalized; p = C + n * R; }
            }
            else
            {
                float sign = Winding();
                for (int i = 0; i < P.Length; i++)
                {
                    Vector2 m = EdgeNormal(i, sign), a = P[i] + m * r, e = P[(i + 1) % P.Length] - P[i];
                    float den = Cross(d, e);
                    if (Dot(d, m) < 0f && System.Math.Abs(den) > 1e-9f)
                    {
                        float te = Cross(a - o, e) / den, s = Cross(a - o, d) / den;
                        if (te >= 0f && s >= 0f && s <= 1f && te < t) { t = te; n = m; p = o + d * te - m * r; }
                    }
                    if (r > 0f && RayCircle(o, d, P[i], r, out float tv) && tv < t) { t = tv; n = (o + d * tv - P[i]).normalized; p = P[i]; }
                }
            }
            return t < float.PositiveInfinity && t <= dist;
        }
    }
}
