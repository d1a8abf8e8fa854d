/*
 * On a 2D collision with a Player-tagged object, or with any object while forAll is set, raises
 * the static PlaySound event with a randomly chosen clip.
 */
using System;
using UnityEngine;

public class LevelObjectBase : MonoBehaviour  {
    [SerializeField]
    AudioClip[] clips;
    [SerializeField]
    bool forAll = false;    

    public static event Action<AudioClip> PlaySound;
    void OnCollisionEnter2D(Collision2D other) {
        if (forAll || other.gameObject.tag.Equals("Player")) {
            // A null or empty array plays nothing.
            if (PlaySound != null && clips != null && clips.Length > 0) PlaySound(clips[UnityEngine.Random.Range(0, clips.Length)]);                           
        }
    }    
}
