// Stand-in for the Unity engine (UnityEngine.dll): AudioSource and AudioClip. No sound is made; the source keeps what it plays.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }

        // Stand-in only (not Unity's API): a blank clip with a name, for missing sounds.
        public static AudioClip Placeholder(string name, float length = 1f)
        {
            return Create(name, (int)(length * 44100), 1, 44100, false, false);
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        [field: System.NonSerialized] public bool isPlaying { get; private set; }
        // Stand-in only (not Unity's API): the last clip given to PlayOneShot, and how many one-shots were played.
        [field: System.NonSerialized] public AudioClip LastOneShot { get; private set; }
        [field: System.NonSerialized] public int OneShotCount { get; private set; }

        bool CanPlay()
        {
            if (enabled && gameObject.activeInHierarchy) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        // Plays the clip from its start; the clip is thought of as playing until Stop (time does not run out here).
        public void Play() { if (clip != null && CanPlay()) isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null || !CanPlay()) return;
            LastOneShot = clip;
            OneShotCount++;
        }

        // Unity stops a source that is disabled.
        void OnDisable() { isPlaying = false; }
    }
}
