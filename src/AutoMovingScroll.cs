/*
 * Moves a scroll rect's content on its own, in fixed steps at fixed intervals, along the vertical
 * and horizontal axes independently. Each axis is driven by its own coroutine and parameter set.
 * Enabling the component restarts both runs from their start positions. Disabling it or starting a
 * drag stops both, and nothing resumes them after the drag ends until the component is enabled
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

[SelectionBase]
[RequireComponent(typeof(RectTransform))]
[AddComponentMenu ("UI/AutoMoving Scroll Rect")]

public class AutoMovingScroll : ScrollRect
{
	/// <summary>
	/// Per-axis settings; all positions are normalized scroll values, and a negative step moves
	/// toward 0.
	/// </summary>
	[Serializable]
	public class AutoMovingScrollRectParameters
	{
		[Tooltip ("Использовать скорость")]
		public bool use;
		[Tooltip ("Начальное положение")]
		public float startPosition;
		[Tooltip ("Шаг перемещения")]
		public float step = 0.05f;
		[Tooltip ("Время перемещения")]
		public float time = 0.1f;
		[Tooltip ("Конечное положение")]
		public float finishPosition = 1f;
	}
	[SerializeField]
	private AutoMovingScrollRectParameters verticalParameters;
	[SerializeField]
	private AutoMovingScrollRectParameters horizontalParameters;


	protected override void OnEnable ()
	{
		base.OnEnable ();
		StartCoroutine ("MoveVertical");
		StartCoroutine ("MoveHorizontal");
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		StopAllCoroutines ();
	}

	public override void OnBeginDrag (UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnBeginDrag (eventData);
		StopAllCoroutines ();
	}

	/// <summary>
	/// The first step comes right after the jump to startPosition, then one step per wait. With
	/// start 0, step 0.05 and finish 1 it takes about twenty steps, and the clamp to 1 makes the
	/// last one land exactly on the end. A step of 0 ends the run at once, since the product below
	/// is then 0.
	/// </summary>
	IEnumerator MoveVertical ()
	{
		if (verticalParameters.use) {
			verticalNormalizedPosition = verticalParameters.startPosition;
			while (true) {
				verticalNormalizedPosition = Mathf.Clamp (verticalNormalizedPosition + verticalParameters.step, 0f, 1f);
				// Stops at finishPosition once a step reaches or passes it, in either direction.
				if ((verticalNormalizedPosition - verticalParameters.finishPosition) * verticalParameters.step >= 0f) {
					verticalNormalizedPosition = verticalParameters.finishPosition;
					break;
				}
				yield return new WaitForSeconds (verticalParameters.time);
			}
		}
	}

	/// <summary>
	/// Same stepping as MoveVertical, applied to the horizontal position.
	/// </summary>
	IEnumerator MoveHorizontal ()
	{
		if (horizontalParameters.use) {
			horizontalNormalizedPosition = horizontalParameters.startPosition;
			while (true) {
				horizontalNormalizedPosition = Mathf.Clamp (horizontalNormalizedPosition + horizontalParameters.step, 0f, 1f);
				if ((horizontalNormalizedPosition - horizontalParameters.finishPosition) * horizontalParameters.step >= 0f) {
					horizontalNormalizedPosition = horizontalParameters.finishPosition;
					break;
				}
				yield return new WaitForSeconds (horizontalParameters.time);
			}
		}
	}

}
