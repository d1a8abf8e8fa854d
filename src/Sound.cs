/*
 * Keeps an AudioSource's volume matched to the SoundVolume setting for its type. It subscribes
 * while enabled and applies the current value at once, because the event fires only on later
 * changes.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

    [SerializeField] private AudioSource source;
    [SerializeField] SoundType type;

    void OnEnable()
    {
        if (source == null)
        {
            source = gameObject.GetComponent<AudioSource>();
        }

        SoundVolume.VolumeAction += HandleMusicVolume;
        HandleMusicVolume(type, SoundVolume.Get(type));
    }

    private void OnDisable()
    {
        SoundVolume.VolumeAction -= HandleMusicVolume;
    }

    void HandleMusicVolume(SoundType type, float volume)
    {
        // The parameter shadows the field, so this.type filters out events for other sound types.
        if (source != null && type == this.type)
        {
            source.volume = volume;
        }
    }
}
