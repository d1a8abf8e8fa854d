/*
 * Turns or moves a target transform while this sprite is dragged, following the mouse position in
 * world space from OnMouseEvents. Rotate mode points the target's right axis away from the
 * pointer, optionally kept within a cone around a middle angle. Move mode adds the mouse's world
 * delta to the target's position.
 */
using UnityEngine;

public class DragableSprite : SpriteBase
{
	[SerializeField]private Transform targetTransform;
 
	enum _Type { Rotate, Move }
	[SerializeField] private _Type Type = _Type.Move;
	
		
	[Header("Параметры для Rotate")]
	[SerializeField] private bool _rotateUseLimit=false;
	[SerializeField] private float _rotateMidAngle;
	[SerializeField] private float _rotateMidDeltaAngle;
	[SerializeField] private float _rotateSpeed;

	private Vector3 _midAngle;
	
	[SerializeField] private float _xAxisScale;
	[SerializeField] private float _yAxisScale;
	
	private float angle;
	
	void Awake()
	{
		if (targetTransform == null)
		{
			targetTransform=this.gameObject.transform;
		}
		
		// Unit direction for _rotateMidAngle degrees, so 90 gives (0, 1, 0).
		_midAngle = new Vector3(Mathf.Cos(Mathf.Deg2Rad*_rotateMidAngle), Mathf.Sin(Mathf.Deg2Rad*_rotateMidAngle), 0);
	}
		
	protected override void OnDrag ()
	{
		base.OnDrag ();

		if (Type == _Type.Rotate)
		{
			Vector3 fromDir = OnMouseEvents.MouseWorldPosition3D - targetTransform.position;
			
			fromDir.x*=_xAxisScale;
			fromDir.y*=_yAxisScale;
			fromDir.z=0;
			
			// MoveTowards moves the current right axis at most _rotateSpeed toward the negated,
			// axis-scaled pointer direction. A result further than _rotateMidDeltaAngle from
			// _midAngle is dropped, and the rotation stays as it was.
			var rotateToDir = Vector3.MoveTowards (targetTransform.right, -fromDir, _rotateSpeed);
			
			if (_rotateUseLimit && Vector2.Angle(rotateToDir, _midAngle) > _rotateMidDeltaAngle)
				return;
			else 
				targetTransform.right = rotateToDir;
				
		}
		else
		{
			targetTransform.transform.position+=OnMouseEvents.MouseWorldDelta3D;
		}
	}
	
	
}
