/*
 * On Awake, deactivates obj when it is set and the PlatformBool is true, then removes itself.
 */
using UnityEngine;

public class HidePlatform : MonoBehaviour {

    [SerializeField] private GameObject obj;
    [SerializeField] private PlatformBool isHide;

    private void Awake() {
        if (obj != null && isHide.Value) {
            obj.SetActive(false);
        }
        Destroy(this);
    }
}
