/*
 * Two toggles whose checked state means "sound off": isOn is the inverse of SoundVolume's flags in
 * both directions. The toggles are synced from the stored flags before listeners are attached, and
 * cleared on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISoundSetting : MonoBehaviour
{
    [SerializeField] Toggle toggleMusicVolume;
    [SerializeField] Toggle toggleFXVolume;

    void OnEnable()
    {
        // This runs before AddListener, so setting isOn here does not fire a handler that writes
        // the value back.
        UpdateToggles();

        if (toggleFXVolume != null)
            toggleFXVolume.onValueChanged.AddListener(delegate(bool value)
            {
                // A checked toggle turns effects off, and an unchecked one turns them on.
                SoundVolume.EffectIsOn = !value;
            });

        if (toggleMusicVolume != null)
            toggleMusicVolume.onValueChanged.AddListener(delegate(bool value)
            {
                SoundVolume.MusicIsOn = !value;
            });
    }
    
    void OnDisable()
    {
        if (toggleFXVolume != null)
            toggleFXVolume.onValueChanged.RemoveAllListeners();
        if (toggleMusicVolume != null)
            toggleMusicVolume.onValueChanged.RemoveAllListeners();
    }

    void UpdateToggles()
    {
        if (toggleFXVolume != null)
            toggleFXVolume.isOn = !SoundVolume.EffectIsOn;
        if (toggleMusicVolume != null)
            toggleMusicVolume.isOn = !SoundVolume.MusicIsOn;
    }
}
