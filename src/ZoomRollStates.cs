/*
 * Lists view states: None, Roll, Zoom, the combined ZoomRoll, and Observe.
 */
using UnityEngine;

public enum ZoomRollStates {
	None,Roll,Zoom,ZoomRoll,Observe
}
