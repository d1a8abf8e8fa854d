/*
 * On Awake, if the PlatformBool is true, destroys obj, or the whole GameObject when obj is unset;
 * the component then removes itself.
 */
using System;
using UnityEngine;

public class DestroyPlatform : MonoBehaviour {

    [SerializeField] private UnityEngine.Object obj;
    [SerializeField] private PlatformBool isDestroy;

    private void Awake() {
        if (isDestroy.Value) {
            if (obj != null) {
                Destroy(obj);
            } else {
                Destroy(gameObject);
            }
        }
        Destroy(this);
    }
}
