/*
 * Plays one-shot sounds on this object's AudioSource for each mechanic use and state change
 * reported through PlayerController's static events, and for clips sent through
 * LevelObjectBase.PlaySound. SoundInfo supplies the clip for each mechanic or state. A null clip
 * or a missing source plays nothing.
 */
using System;
using UnityEngine;



public class PlayerVoice : MonoBehaviour {

    #region Single Properties

    AudioSource source;
    /// <summary>
    /// Set to the last enabled instance and kept after OnDisable; PlaySound always plays through
    /// its source.
    /// </summary>
    static PlayerVoice i;

    #endregion

    #region Unity Event Functions

    void OnEnable() {
        i = this;
        source = gameObject.GetComponent<AudioSource>();
        PlayerController.MechanicUse += MechanicHandler;
        PlayerController.StateAction += StateHandler;
        LevelObjectBase.PlaySound += PlaySound;
    }

    void OnDisable() {
        PlayerController.MechanicUse -= MechanicHandler;
        PlayerController.StateAction -= StateHandler;
        LevelObjectBase.PlaySound -= PlaySound;
    }

    #endregion

    #region Handlers

    void MechanicHandler(MechanicType type) {
        var audioClip = SoundInfo.Get(type);
        if (audioClip != null && source != null)
            source.PlayOneShot(audioClip);
    }

    void StateHandler(PlayerState prev, PlayerState curr) {
        var audioClip = SoundInfo.Get(curr);
        if (audioClip != null && source != null)
            source.PlayOneShot(audioClip);
    }

    public void PlaySound (AudioClip clip) {

        if (clip != null && i.source != null)
            i.source.PlayOneShot(clip);
    }

    #endregion

}
