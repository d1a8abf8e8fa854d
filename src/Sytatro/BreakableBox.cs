using System.Collections.Generic;
using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// A box that breaks into flying <see cref="Debris"/> pieces when hit hard enough.
    /// </summary>
    [RequireComponent(typeof(BoxCollider2D))]
    [ExecuteInEditMode]
    public class BreakableBox : MechanicBase
    {

        #region Inspector

        /// <summary>
        /// When a collision occurs, the minimum velocity required to destroy the box.
        /// </summary>
        [SerializeField]
        private int _minimalDestroySpeed = 1;

        /// <summary>
        /// The number of pieces to instanciate.
        /// </summary>
        [SerializeField]
        private int _debrisesCount = 6;

        /// <summary>
        /// Debrises lifetime.
        /// </summary>
        [SerializeField]
        private int _debrisesLifeTime = 5;

        /// <summary>
        /// Sprites array on box destruction
        /// </summary>
        [SerializeField]
        private string[] _stateSprites = new string[] { };

        /// <summary>
        /// getting sprites from box renderer 
        /// </summary>
        [SerializeField]
        private Sprite[] _sprites = new Sprite[] { };

        [SerializeField]
        private MechanicType type = MechanicType.BreakBox;
        #endregion

        private int _hitCount;

        private void Start()
        {
            _hitCount = 0;
            SetSprite(0);
        }

        private void SetSprite(int index)
        {
            var rend = GetComponent<SpriteRenderer>();
            if (rend != null && _sprites != null && _sprites.Length > index)
            { rend.sprite = _sprites[index]; }
        }

        /// <summary>
        /// Debris hits are ignored, so pieces of a broken box never count as hits on other boxes.
        /// </summary>
        private void OnCollisionEnter2D(Collision2D collision)
        {
            var debris = collision.gameObject.GetComponent<Debris>();
            if (debris == null)
            {
                // Hits at or below the minimal speed leave the count unchanged; the check is
                // strictly greater than.
                if (collision.relativeVelocity.magnitude > _minimalDestroySpeed)
                {
                    ++_hitCount;
                    // With N state sprites the box breaks on hit N; with an empty or null array it
                    // breaks on the first counted hit.
                    if (_stateSprites != null && _hitCount < _stateSprites.Length)
                    {
                        SetSprite(_hitCount);
                    }
                    else
                    {
                        SendAction(type);
                        Split(collision);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the object in a number of pieces, drops them and destroys the box.
        /// </summary>
        internal void Split(Collision2D collision)
        {
            var polygons = new List<Polygon2D>();
            GeneratePolygons(polygons);

            var velocity = collision.relativeVelocity;
            var hitPoint = collision.contacts[0].point;

            CreateDebrises(polygons, hitPoint, velocity);

            // The whole GameObject goes, not just this component, after the debris is spawned.
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Setup all debris objects
        /// </summary>
        private void CreateDebrises(List<Polygon2D> polygons, Vector2 hitPoint, Vector2 velocity)
        {
            // Disabled first so the new pieces do not collide with the box that spawned them.
            collider2D.enabled = false;
            const float density = 10;
            const float scale = 1f;

            float force = velocity.magnitude;

            foreach (var poly in polygons)
            {
                var debris = CreateDebris(poly);

                // Setup physics
                var body = debris.rigidbody2D;
                // Mass follows piece area, so bigger pieces are heavier; density 10 and scale 1
                // give area 0.5 a mass of 5.
                body.mass = poly.Area * density / scale;
                body.angularVelocity = Random.Range(-5f, 5f);
                body.angularDrag = .1f;

                var pos = (Vector2)body.transform.position;
                // Each piece moves along the line from the hit point through its own position, at
                // the hit speed, so pieces fly away from the impact.
                pos = (hitPoint - pos).normalized * force;

                body.velocity = -pos;
            }
        }

        /// <summary>
        /// Setups a single debris, including the visual aspect (using original renderer) and UV mapping.
        /// </summary>
        private Debris CreateDebris(Polygon2D poly)
        {
            // Setup UVs
            var rect = new Rect(0, 0, 1, 1);
            var filter = GetComponent<MeshFilter>();
            // The first three mesh UVs are read as bottom-left, bottom-right and top-left corners;
            // without a mesh the full 0..1 rectangle is used.
            if (filter != null && filter.mesh != null)
            {
                var uvs = filter.mesh.uv;
                rect.x = uvs[0].x;
                rect.y = uvs[0].y;
                rect.width = uvs[1].x - uvs[0].x;
                rect.height = uvs[2].y - uvs[0].y;
            }

            // Setup Color
            var sprite = GetComponent<SpriteRenderer>();
            Color color = sprite == null ? Color.white : sprite.color;

            return Debris.CreateDebris(poly, renderer.material, color, CachedTransform, rect, _debrisesLifeTime);
        }

        /// <summary>
        /// Generates the polygons for each debris.
        /// </summary>
        private void GeneratePolygons(List<Polygon2D> polygons)
        {
            polygons.Clear();

            // First we take a simple box.
            var box = Polygon2D.Box(Vector2.one);

            // Transform it according our object.
            box.Transform(CachedTransform);

            // Add it to the list.
            polygons.Add(box);

            var results = new Polygon2D[2];

            // Until we have enough, we split
            while (polygons.Count < _debrisesCount)
            {
                // We pick one to be splitted.
                var poly = FindPolygonToSplit(polygons);

                // Split it.
                poly.Split(results);

                // Remove old from list.
                polygons.Remove(poly);

                // Add resulting splitted.
                polygons.AddRange(results);
            }
        }

        /// <summary>
        /// Looks for a good polygon to be splitted.
        /// </summary>
        private Polygon2D FindPolygonToSplit(List<Polygon2D> polygons)
        {
            float max = 0f;
            Polygon2D result = null;
            foreach (var poly in polygons)
            {
                var area = poly.Area;
                if (area > max)
                {
                    max = area;
                    result = poly;
                }
            }
            return result;
        }
    }
}
