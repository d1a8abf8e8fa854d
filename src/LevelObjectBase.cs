using System;
using UnityEngine;

public class LevelObjectBase : MonoBehaviour  {
    [SerializeField]
    AudioClip[] clips;
    [SerializeField]
    bool forAll = false;    

    /// <summary>
    /// Static, so every level object reports to the same listeners; no sound plays when nobody
    /// subscribes.
    /// </summary>
    public static event Action<AudioClip> PlaySound;
    void OnCollisionEnter2D(Collision2D other) {
        if (forAll || other.gameObject.tag.Equals("Player")) {
            // Only a null array is guarded; an empty one still throws on indexing.
            if (PlaySound != null && clips != null) PlaySound(clips[UnityEngine.Random.Range(0, clips.Length)]);                           
        }
    }    
}
