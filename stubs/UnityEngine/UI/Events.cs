// Stand-in for the Unity engine (UnityEngine.dll): UnityEngine.Events, the UnityEvent listener lists used by the UI.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    // Two lists: the persistent calls a scene sets (kept by RemoveAllListeners, as in Unity) and the runtime
    // calls code adds. Runtime listeners are not part of the serialized state, so a clone starts without them.
    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<Delegate> m_PersistentCalls;
        [NonSerialized] List<Delegate> m_Calls;

        List<Delegate> Persistent { get { return m_PersistentCalls ??= new List<Delegate>(); } }
        List<Delegate> Calls { get { return m_Calls ??= new List<Delegate>(); } }

        public int GetPersistentEventCount() { return Persistent.Count; }
        public void RemoveAllListeners() { Calls.Clear(); }

        protected void AddCall(Delegate d) { if (d != null) Calls.Add(d); }
        protected void RemoveCall(Delegate d) { Calls.Remove(d); } // same target and method, as Unity compares
        protected void AddPersistentCall(Delegate d) { if (d != null) Persistent.Add(d); }

        // Persistent calls first, then runtime ones, over a snapshot so listeners may change the lists while
        // the event runs. A call whose target is a destroyed Unity object is skipped.
        protected IEnumerable<Delegate> PrepareInvoke()
        {
            var all = new List<Delegate>(Persistent);
            all.AddRange(Calls);
            foreach (var d in all)
                if (!(d.Target is Object o) || o != null) yield return d;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        /// <summary>Stand-in only (not Unity's API): a listener set in the scene (inspector), for the host.</summary>
        public void AddPersistentListener(UnityAction call) { AddPersistentCall(call); }
        public void Invoke() { foreach (UnityAction d in PrepareInvoke()) d(); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        /// <summary>Stand-in only (not Unity's API): a listener set in the scene (inspector), for the host.</summary>
        public void AddPersistentListener(UnityAction<T0> call) { AddPersistentCall(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> d in PrepareInvoke()) d(arg0); }
    }
}
