// Stand-in for the Unity engine (UnityEngine.dll): UnityEngine.EventSystems, the UI base behaviour, pointer data
// and the drag handler interfaces.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    // Unity delivers pointer events (clicks, drags) from the scene's EventSystem during its Update, so they land
    // between the frame's FixedUpdate steps and its LateUpdate. Without an active EventSystem no UI input arrives.
    public class EventSystem : UIBehaviour
    {
        [NonSerialized] Queue<Action> queue;
        Queue<Action> pending { get { return queue ??= new Queue<Action>(); } }

        public static EventSystem current { get; set; }

        /// <summary>Stand-in only (not Unity's API): the host hands it a pointer event (e.g. () => scroll.OnDrag(data),
        /// () => button.Press()) to deliver in the next frame's Update.</summary>
        public void Post(Action deliver) { pending.Enqueue(deliver); }

        protected override void OnEnable() { base.OnEnable(); current = this; }
        protected override void OnDisable() { base.OnDisable(); if (current == this) current = null; }
        protected virtual void Update() { while (pending.Count > 0) pending.Dequeue()(); }
    }

    public class PointerEventData
    {
        /// <summary>Stand-in only: Unity builds it from its EventSystem; the host builds it for a touch.</summary>
        public PointerEventData() { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
