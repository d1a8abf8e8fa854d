/*
 * Stretches and rotates a mesh so it spans two world points as an aiming arrow, hiding it when the
 * start point lies within the elastic start radius of the player.
 */
using UnityEngine;

namespace Sytatro
{
    [RequireComponent(typeof(MeshRenderer))]
    public class TargetingArrow : MonoBehaviour
    {
        private Material _material;
        private Color _normalColor;
        
        internal float LastLength { get; private set; }
        internal float RenderedLength { get; private set; }

        private void Awake()
        {
            RenderedLength = 0.0f;
            _material = GetComponent<MeshRenderer>().material;
            if (_material != null)
            {
                _normalColor = _material.color;
            }
        }

        internal void TargetFromTo(Vector2 from, Vector2 to)
        {
            // Check length
            if (((Vector2)Player.Instance.CachedTransform.position - from).magnitude > SettingInfo.i.elasticStartRadius)
            {
                Vector2 tmpVec = to - from;

                // RenderedLength keeps the unclamped length while LastLength is clamped below.
                // Example: from (0,0), to (0,5) and a maximum of 3 give tmpVec (0,3) and from
                // (0,2), so the arrow keeps its tip at to.
                RenderedLength = LastLength = tmpVec.magnitude;
                renderer.enabled = true;

                if (LastLength > SettingInfo.i.maxTargetArrowLength)
                {
                    LastLength = SettingInfo.i.maxTargetArrowLength;
                    tmpVec = tmpVec.normalized * LastLength;
                    from = to - tmpVec;
                }

                // Transform it
                transform.position = new Vector3((from.x + to.x) / 2.0f, (from.y + to.y) / 2.0f, Camera.main.transform.position.z + 0.5f);
                transform.localScale = new Vector3(Scene.ArrowWidth, tmpVec.magnitude, 1);
                // Turns local up onto tmpVec: tmpVec (1,0) gives an atan2 of 90 degrees and a -90
                // degree turn about z.
                transform.rotation = Quaternion.AngleAxis(-Mathf.Rad2Deg * Mathf.Atan2(tmpVec.x, tmpVec.y), Vector3.forward);
            }
            else
            {
                Reset(false);
            }
        }

        internal void Reset(bool fullReset)
        {
            LastLength = 0.0f;
            renderer.enabled = false;
            // A partial reset hides the arrow but keeps RenderedLength.
            if (fullReset) RenderedLength = 0.0f;
        }
    }
}
