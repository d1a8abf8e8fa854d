/*
 * Draggable aiming handle for the cannon. IsActive shows or hides it by enabling its renderer and
 * collider together, and it starts hidden. MouseDown starts a drag only when the mouse is over the
 * collider, recording the mouse point and the handle's position, which Cannon uses to place it.
 * MouseUp ends the drag and reports whether one was running.
 */
using UnityEngine;

namespace Sytatro
{
    public class CannonAimingArrows : XBehaviour
    {
        private Collider2D _collider;

        internal Vector2 DragPoint { get; private set; }

        internal Vector3 DragBeginPosition { get; private set; }

        #region Cache
        void Awake()
        {
            _collider = GetComponent<Collider2D>();
            InDrag = false;
            IsActive = false;
        }
        #endregion

        internal bool IsActive
        {
            get { return _collider.enabled; }
            set { renderer.enabled = _collider.enabled = value; }
        }

        internal bool InDrag { get; private set; }

        internal bool MouseDown()
        {
            if (_collider.OverlapPoint(Scene.Instance.MouseWorldPosition))
            {
                DragPoint = Scene.Instance.MouseWorldPosition;

                DragBeginPosition = CachedTransform.position;
                InDrag = true;
            }
            return InDrag;
        }

        internal void MouseMove()
        {
        }

        internal bool MouseUp()
        {
            if (InDrag)
            {
                InDrag = false;
                return true;
            }
            return false;
        }

        internal void UpdateTransform(Vector3 newPosition, Vector3 direction)
        {
            // The angle equals the direction's angle from the x axis, so local right points along
            // direction: (0,1) gives 90 - 0 = 90 degrees.
            var rotation = Quaternion.AngleAxis(90 - (180 / Mathf.PI) * Mathf.Atan2(direction.x, direction.y), Vector3.forward);
            CachedTransform.rotation = rotation;
            CachedTransform.position = newPosition;
        }
    }
}
