/*
 * A zoom tutorial hint that destroys its GameObject on the first zoom event of any size,
 * unsubscribing in OnDestroy.
 */
using UnityEngine;

public class TrainingScale : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        OnMouseEvents.ZoomAction += HandleZoomAction;
	}

    void OnDestroy()
    {
        OnMouseEvents.ZoomAction -= HandleZoomAction;
    }

    void HandleZoomAction(float zoomDelta)
    {
        Destroy(this.gameObject);
    }
	
}
