/*
 * Stores one public Rect on a GameObject, editable in the inspector, with no logic of its own.
 */
using UnityEngine;

public class BoundsRect : MonoBehaviour {
    public Rect rect;
}
