/*
 * Describes a segment by two end points. When _inWorldSpace is set they are world coordinates;
 * otherwise they are offsets added to the CachedTransform position.
 */
using Sytatro; using System; using System.Collections; using System.Collections.Generic; using System.Linq; using UnityEngine;


public class Line : XBehaviour {

	public Vector3 _startPosition;
	public Vector3 _finishPosition;

	public bool _inWorldSpace;

	public Vector3 StartPosition {
		get {
			// Offset mode adds only the position, so rotating or scaling the object does not move
			// the end points.
			return _inWorldSpace ? _startPosition : CachedTransform.position + _startPosition;
		}
	}
	public Vector3 FinishPosition {
		get {
			return _inWorldSpace ? _finishPosition : CachedTransform.position + _finishPosition;
		}
	}
}
