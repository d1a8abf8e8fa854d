/*
 * On Awake, activates obj when it is set and the PlatformBool is true, then removes itself.
 */
using UnityEngine;

public class ShowPlatform : MonoBehaviour {

    [SerializeField] private GameObject obj;
    [SerializeField] private PlatformBool isShow;

    private void Awake() {
        if (obj != null && isShow.Value) {
            obj.SetActive(true);
        }
        Destroy(this);
    }
}
