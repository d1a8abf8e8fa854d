/*
 * Plays one random clip through UISounds.Play when an object tagged Player enters the trigger, or
 * any object when forAll is set.
 */
using UnityEngine;

public class TriggerSound : MonoBehaviour {

    [SerializeField]
    bool forAll;
    [SerializeField]
    AudioClip[] clips;

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (forAll || coll.gameObject.tag.Equals("Player"))
        {
            UISounds.Play(clips[Random.Range(0, clips.Length)]);
        }
    }
}
