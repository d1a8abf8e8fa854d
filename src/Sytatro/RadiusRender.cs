/*
 * Draws a circle around the player with the attached LineRenderer, once every frame. The
 * serialized type picks the radius: either the elastic start radius, or that radius plus the
 * maximum target arrow length, both read from the settings. When elastic is turned off in the
 * settings, the line is hidden and nothing is drawn.
 */
using UnityEngine;

namespace Sytatro
{
    [RequireComponent(typeof(LineRenderer))]
    public class RadiusRender : MonoBehaviour
    {
        private LineRenderer _renderer;
        [SerializeField]
        private RadiusType _radiusType;
        private void Awake()
        {
            _renderer = GetComponent<LineRenderer>();
        }

        void Update()
        {
            var Radius = 0f;
            switch (_radiusType)
            {
                case RadiusType.ElasticStartRadius:
                    Radius = SettingInfo.i.elasticStartRadius;
                    if (!SettingInfo.i.useElastic)
                    {
                        _renderer.enabled = false;
                        return;
                    }
                    break;
                case RadiusType.ElasticEndRadius:
                    Radius = SettingInfo.i.elasticStartRadius + SettingInfo.i.maxTargetArrowLength;
                    if (!SettingInfo.i.useElastic)
                    {
                        _renderer.enabled = false;
                        return;
                    }
                    break;
            }
            _renderer.enabled = true;
            const int SEGMENTS = 30;
            // Thirty segments need 31 points. The last point is at angle 2π and lands on the
            // first, which closes the loop.
            _renderer.SetVertexCount(SEGMENTS + 1);
            for (int i = 0; i <= SEGMENTS; i++)
            {
                var segments = (float)i / (float)SEGMENTS;
                float angle = segments * 2 * Mathf.PI; // go circle segment
                float x = Mathf.Cos(angle) * Radius;
                float y = Mathf.Sin(angle) * Radius;
                // The circle is centred on the player's current position in X and Y, and keeps the
                // player's z. Because this runs every frame, the circle follows the player.
                var vertex = Player.Instance.transform.position;
            
                vertex.x += x;
                vertex.y += y;
                _renderer.SetPosition(i, vertex);
            }
        }

        enum RadiusType
        {
            ElasticStartRadius,
            ElasticEndRadius,
        }
    }
}
