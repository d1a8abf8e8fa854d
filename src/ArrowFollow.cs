/*
 * Draws an arrow with a LineRenderer every frame, from this object toward followObj. The last
 * segment is capped at endRadius to form the head.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class ArrowFollow : MonoBehaviour {

    [SerializeField] private bool setZeroPosition;
    [SerializeField] private float zPosition = -1;
    [SerializeField] private float endRadius = 1;
    [SerializeField] private GameObject followObj; 

    private LineRenderer line;    

    private void OnEnable() {
        line = GetComponent<LineRenderer>();
    }

    void Update() {
        ArrowHandler(Vector3.zero, followObj.transform.position - transform.position);
    }

    

    private void ArrowHandler(Vector3 from, Vector3 to) {
        from.z = to.z = 0;
        // The head vector points along to, with length min(|to|, endRadius); with to 3 long and
        // endRadius 1, point 1 sits 2 along and point 2 at 3. The z values are zeroed first so the
        // length is planar, then reset to zPosition.
        Vector3 direction = to.normalized * (to.magnitude > endRadius ? endRadius : to.magnitude);
        from.z = to.z = zPosition;
        if (setZeroPosition) {
            line.SetPosition(0, from);
        }
        line.SetPosition(1, to - direction);
        line.SetPosition(2, to);
    }

    private void FinishTargetingHandler(float percent, Vector3 direction) {
        line.enabled = false;
        ArrowHandler(Vector3.zero, Vector3.zero);
    }

 

}
