// Stand-in for the Unity engine (UnityEngine.dll): ParticleSystem. Nothing is emitted; it keeps whether it plays.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [field: System.NonSerialized] public bool isPlaying { get; private set; }
        [field: System.NonSerialized] public bool isPaused { get; private set; }
        public bool isStopped { get { return !isPlaying && !isPaused; } }
        // Stand-in only (not Unity's API): how many times Play was called on this system.
        [field: System.NonSerialized] public int PlayCount { get; private set; }

        void Each(bool withChildren, System.Action<ParticleSystem> act)
        {
            act(this);
            if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) act(p);
        }

        // Plays until stopped: time does not run out here.
        public void Play(bool withChildren = true) { Each(withChildren, p => { p.isPlaying = true; p.isPaused = false; p.PlayCount++; }); }
        public void Stop(bool withChildren = true) { Each(withChildren, p => { p.isPlaying = false; p.isPaused = false; }); }
        public void Pause(bool withChildren = true) { Each(withChildren, p => { if (p.isPlaying) { p.isPlaying = false; p.isPaused = true; } }); }
        public void Clear(bool withChildren = true) { }
    }
}
