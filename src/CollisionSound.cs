/*
 * Plays a random clip through UISounds when a Player-tagged object, or any object while forAll is
 * set, collides with this one.
 */
using System;
using UnityEngine;
public class CollisionSound : MonoBehaviour {
    [SerializeField]
    bool forAll = false;
    [SerializeField]
    AudioClip[] clips;
    void OnCollisionEnter2D(Collision2D coll) {
        if (forAll || coll.gameObject.tag.Equals("Player"))
            UISounds.Play(clips[UnityEngine.Random.Range(0, clips.Length)]);
    }    
}
