// Stand-in for the Unity engine (UnityEngine.dll): UnityEngine.UI.ScrollRect. A compact model: the view is the
// ScrollRect's own rect (Unity 4.6 has no viewport), the content a RectTransform inside it; dragging moves the
// content's anchoredPosition by the pointer's travel, kept inside the view (clamped movement), with inertia after
// release. Normalized positions are computed from the content and view rects.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        [SerializeField] bool m_Inertia = true;
        [SerializeField] float m_DecelerationRate = 0.135f;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        Vector2 m_Velocity, m_PointerStart, m_ContentStart, m_PrevPosition;
        bool m_Dragging, m_HasPrev;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
        public float decelerationRate { get { return m_DecelerationRate; } set { m_DecelerationRate = value; } }
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        RectTransform View { get { return transform as RectTransform; } }

        // Content rect in the view's space (content taken as a direct child, unscaled).
        Rect ContentBounds
        {
            get { Rect r = m_Content.rect; r.position += m_Content.anchoredPosition; return r; }
        }

        bool Ready { get { return m_Content != null && View != null; } }

        // 0 when the content's left/bottom edge is at the view's, 1 when its right/top edge is at the view's.
        float GetNormalized(int axis)
        {
            if (!Ready) return 0f;
            Rect c = ContentBounds, v = View.rect;
            float hidden = c.size[axis] - v.size[axis];
            if (hidden <= 0f) return v.min[axis] > c.min[axis] ? 1f : 0f;
            return (v.min[axis] - c.min[axis]) / hidden;
        }

        void SetNormalized(int axis, float value)
        {
            if (!Ready) return;
            Rect c = ContentBounds, v = View.rect;
            float hidden = c.size[axis] - v.size[axis];
            if (hidden <= 0f) return;
            Vector2 p = m_Content.anchoredPosition;
            p[axis] += (v.min[axis] - value * hidden) - c.min[axis];
            m_Content.anchoredPosition = p;
            m_Velocity[axis] = 0f;
        }

        public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(0, value); } }
        public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(1, value); } }
        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
            set { SetNormalized(0, value.x); SetNormalized(1, value.y); }
        }

        // Puts the content at position, on the scrolling axes only, kept so that the view stays covered.
        void SetContentPosition(Vector2 position)
        {
            Vector2 p = m_Content.anchoredPosition;
            if (m_Horizontal) p.x = position.x;
            if (m_Vertical) p.y = position.y;
            m_Content.anchoredPosition = p;
            Vector2 offset = ClampOffset();
            if (offset.x != 0f) { p.x += offset.x; m_Velocity.x = 0f; }
            if (offset.y != 0f) { p.y += offset.y; m_Velocity.y = 0f; }
            m_Content.anchoredPosition = p;
        }

        // How far the content must move to cover the view (or, if smaller, to sit at its left/bottom edge).
        Vector2 ClampOffset()
        {
            Vector2 offset = Vector2.zero;
            Rect c = ContentBounds, v = View.rect;
            for (int i = 0; i < 2; i++)
            {
                if (i == 0 ? !m_Horizontal : !m_Vertical) continue;
                if (c.size[i] <= v.size[i] || c.min[i] > v.min[i]) offset[i] = v.min[i] - c.min[i];
                else if (c.max[i] < v.max[i]) offset[i] = v.max[i] - c.max[i];
            }
            return offset;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!IsActive() || !Ready) return;
            m_PointerStart = eventData.position;
            m_ContentStart = m_Content.anchoredPosition;
            m_Velocity = Vector2.zero;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !IsActive() || !Ready) return;
            SetContentPosition(m_ContentStart + (eventData.position - m_PointerStart));
        }

        public virtual void OnEndDrag(PointerEventData eventData) { m_Dragging = false; }

        protected override void OnEnable() { base.OnEnable(); m_HasPrev = false; }

        protected override void OnDisable()
        {
            base.OnDisable();
            m_Dragging = false;
            m_Velocity = Vector2.zero;
        }

        // Each frame: the drag speed is measured while dragging, inertia moves the content after release, and
        // onValueChanged reports any change of the content's position.
        protected virtual void LateUpdate()
        {
            if (!Ready) return;
            float dt = Time.unscaledDeltaTime;
            Vector2 pos = m_Content.anchoredPosition;
            if (dt > 0f)
            {
                if (m_Dragging && m_Inertia && m_HasPrev)
                    m_Velocity = Vector2.Lerp(m_Velocity, (pos - m_PrevPosition) / dt, dt * 10f);
                else if (!m_Dragging)
                {
                    if (m_Inertia && m_Velocity != Vector2.zero)
                    {
                        m_Velocity *= (float)Math.Pow(m_DecelerationRate, dt);
                        if (m_Velocity.magnitude < 1f) m_Velocity = Vector2.zero;
                        SetContentPosition(pos + m_Velocity * dt);
                    }
                    else
                    {
                        m_Velocity = Vector2.zero;
                        Vector2 offset = ClampOffset();
                        if (offset.x != 0f || offset.y != 0f) SetContentPosition(pos);
                    }
                }
            }
            pos = m_Content.anchoredPosition;
            if (m_HasPrev && (pos.x != m_PrevPosition.x || pos.y != m_PrevPosition.y)) onValueChanged.Invoke(normalizedPosition);
            m_PrevPosition = pos;
            m_HasPrev = true;
        }
    }
}
