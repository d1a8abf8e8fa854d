/*
 * Serves audio clips: a random clip per MechanicType or PlayerState, and a background clip by
 * level number. On Awake each serialized sound entry registers its clips in a static dictionary,
 * one dictionary per generic type. OnDestroy empties both dictionaries, so anything registered
 * later starts from empty. The level lookup reads the ranges of the last instance that ran Awake.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SoundInfo : MonoBehaviour
{
   [Serializable]
    class MechanicSounds : _SoundBase<MechanicType>
    {
    }

    [Serializable]
    class StatesSounds : _SoundBase<PlayerState>
    {
    }

    [Serializable]
    class BackMusicLevelsRange
    {
        public int minLevel;
        public int maxLevel;
        public AudioClip clip;
    }

    [Serializable]
    class _SoundBase<T> where T :struct, IConvertible
    {

 
        [SerializeField]
        T Type;
        [SerializeField]
        List<AudioClip> Clips;

        /// <summary>
        /// The dictionary is static per closed generic type, so MechanicType and PlayerState
        /// entries each have their own dictionary, shared by all instances.
        /// </summary>
        static Dictionary<T, List<AudioClip>> allClips = new Dictionary<T, List<AudioClip>>();
       
        
        /// <summary>
        /// Picks a random clip from those registered for the type. Returns null when the type was
        /// never registered or has no clips.
        /// </summary>
        public static AudioClip Get(T type)
        {
            if (allClips.ContainsKey(type) && allClips[type].Count > 0)
                return allClips[type][UnityEngine.Random.Range(0, allClips[type].Count)];
            return null;

        }

        
        public void Init()
        {
            // Entries with the same Type merge: the clips of later entries are appended to the
            // list stored for the first one.
            if (!allClips.ContainsKey(Type))
            {
                allClips.Add(Type, Clips);
            }
            else
            {
                allClips[Type].AddRange(Clips);
            }
        }
        
        
        public static void Clear()
        {
            allClips.Clear();
        }
    }
    static SoundInfo i;

    [SerializeField]
    private List<MechanicSounds> __mechanicSounds = new List<MechanicSounds>();
    [SerializeField]
    private List<StatesSounds> __statesSounds = new List<StatesSounds>();
    [SerializeField]
    private List<BackMusicLevelsRange> __levelsSounds = new List<BackMusicLevelsRange>();

    void Awake()
    {
        i = this;

        foreach (var a in __mechanicSounds)
        {
            a.Init();
        }

        foreach (var a in __statesSounds)
        {
            a.Init();
        }
    }

    void OnDestroy()
    {
        _SoundBase<MechanicType>.Clear();
        _SoundBase<PlayerState>.Clear();
    }

    public static AudioClip Get(MechanicType type)
    {
        return _SoundBase<MechanicType>.Get(type);
    }

    public static AudioClip Get(PlayerState type)
    {
        return _SoundBase<PlayerState>.Get(type);
    }


    public static AudioClip Get(int level)
    {
        if (i == null)
            return null;

        foreach (var range in i.__levelsSounds)
        {
            // minLevel is inclusive, maxLevel is exclusive, and the first matching range wins.
            // With a range of 1 to 5, level 4 gets its clip while level 5 falls through to the
            // next range.
            if (level >= range.minLevel && level < range.maxLevel)
            {
                return range.clip;
            }
        }
        return null;
    }
}
