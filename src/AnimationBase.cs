/*
 * Each time the object is enabled, sets the playback speed of every state in the sibling Animation
 * component to the serialized speed.
 */
using UnityEngine;

public class AnimationBase : MonoBehaviour {

    private Animation animation;

    [SerializeField] private float speed = 1;

    private void Awake() {
        animation = gameObject.GetComponent<Animation>();
    }

    private void OnEnable() {
        if (animation != null) {
            foreach (AnimationState state in animation) {
                state.speed = speed;
            }
        }
    }
}
