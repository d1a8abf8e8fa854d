// Stand-in for the Unity engine (UnityEngine.dll): Animator, Animation, AnimationState, AnimationClip. Nothing moves; they keep parameters and play state.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        // Runtime state: a clone starts without it.
        [System.NonSerialized] Dictionary<string, object> _params = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        // Stand-in only (not Unity's API): the state last asked for by Play.
        [field: System.NonSerialized] public string PlayedState { get; private set; }

        void Set(string name, object value) { _params[name] = value; }
        T Get<T>(string name) { object v; return _params.TryGetValue(name, out v) && v is T ? (T)v : default(T); }

        public void SetBool(string name, bool value) { Set(name, value); }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { Set(name, value); }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInteger(string name, int value) { Set(name, value); }
        public int GetInteger(string name) { return Get<int>(name); }
        // A trigger is a bool that stays set until a transition (none here) or ResetTrigger clears it.
        public void SetTrigger(string name) { Set(name, true); }
        public void ResetTrigger(string name) { Set(name, false); }
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { PlayedState = stateName; }
    }

    public sealed class AnimationClip : Object
    {
        // Unity computes the length from the curves; here it is set when the placeholder is made.
        public float length { get; set; }
    }

    public sealed class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }
        public string name { get; private set; }
        public AnimationClip clip { get; private set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        // The clips are what a copy of the component carries; the play state is runtime only, so a clone
        // starts with fresh states of the same clips.
        KeyValuePair<string, AnimationClip>[] _clips = new KeyValuePair<string, AnimationClip>[0];
        [System.NonSerialized] List<AnimationState> _states;

        List<AnimationState> States
        {
            get { return _states ?? (_states = _clips.Select(c => new AnimationState(c.Key, c.Value)).ToList()); }
        }

        public AnimationClip clip { get; set; }

        public AnimationState this[string name] { get { return States.Find(s => s.name == name); } }

        public void AddClip(AnimationClip clip, string newName)
        {
            States.RemoveAll(s => s.name == newName);
            States.Add(new AnimationState(newName, clip));
            _clips = _clips.Where(c => c.Key != newName).Append(new KeyValuePair<string, AnimationClip>(newName, clip)).ToArray();
            if (this.clip == null) this.clip = clip;
        }

        public bool isPlaying { get { return States.Exists(s => s.enabled); } }
        public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }

        // Plays the default clip.
        public bool Play() { return clip != null && Play(States.Find(s => s.clip == clip)?.name ?? clip.name); }

        // Stops the other states; a state already playing is not rewound.
        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null) { Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (var s in States) if (s != state) { s.enabled = false; s.time = 0f; }
            state.enabled = true;
            return true;
        }

        public void Stop() { foreach (var s in States) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { var s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }

        public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }
    }
}
