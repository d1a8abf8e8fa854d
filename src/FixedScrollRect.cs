/*
 * A scroll rect that snaps to evenly spaced steps on each axis, with step i at normalized position
 * i / (steps - 1). Once in Awake and after every drag ends, two coroutines move each axis toward a
 * chosen step a little per fixed update. A new drag stops them so they do not fight the user's
 * input. The horizontal snap also treats a quick release as a flick to the neighbouring step,
 * while the vertical one waits for inertia to settle and snaps to the nearest. Step changes go
 * through the CurrHorizontalStep and CurrVerticalStep setters, which raise OnIntValueChanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[SelectionBase]
[RequireComponent(typeof(RectTransform))]
[ExecuteInEditMode]
[AddComponentMenu("UI/Fixed Scroll Rect")]
public class FixedScrollRect : ScrollRect
{
	#region Delegates
	/// <summary>
	/// Raised with (horizontal step, vertical step) each time either index actually changes.
	/// </summary>
	public event Action<int, int> OnIntValueChanged;
	#endregion

    public float nextHorizontalStep;

	#region Fields
	[Space(10)]
	[Tooltip("Количество горизонтальных шагов")]
	[SerializeField]
	private int horizontalSteps = 1;
	[SerializeField]
	[Tooltip("Количество вертикальных шагов")]
	private int verticalSteps = 1;

	/// <summary>
	/// Fraction of the whole range covered per fixed update is Speed / steps; with 0.1 and 5 steps
	/// that is 0.02, so crossing one gap of 0.25 takes about 13 updates.
	/// </summary>
	[SerializeField]
	[Tooltip("Скорость возврата к фиксированному положению")]
	private float Speed = 0.1f;
	[Tooltip("Промежутов между обновлением позиции")]
	[SerializeField]
	private float Time = 0.02f;

	/// <summary>
	/// Horizontal flick threshold, in normalized position change per fixed update.
	/// </summary>
	[SerializeField]
	private float minHorizontalSpeed;
	[SerializeField]
	private float minVerticalSpeed;

	private int currHorizontalStep;
	private int currVerticalStep;


	#endregion


	#region Properties
	public int HorizontalSteps
	{
		get
		{
			return horizontalSteps;
		}
	}
	public int VerticalSteps
	{
		get
		{
			return verticalSteps;
		}
	}
	public int CurrHorizontalStep
	{
		get { return currHorizontalStep; }
		// Assigning the same value returns early, so listeners only hear real changes.
		protected set
		{
			if (currHorizontalStep == value)
			{
				return;
			}
			currHorizontalStep = value;
			if (OnIntValueChanged != null)
				OnIntValueChanged(CurrHorizontalStep, CurrVerticalStep);
		}
	}
	public int CurrVerticalStep
	{
		get { return currVerticalStep; }
		protected set
		{
			if (currVerticalStep == value)
			{
				return;
			}
			currVerticalStep = value;
			if (OnIntValueChanged != null)
    			OnIntValueChanged(CurrHorizontalStep, CurrVerticalStep);
		}
	}
	#endregion


	#region Methods

	/// <summary>
	/// Jumps immediately; step 1 moves the whole range in one call. Out-of-range indexes, and an
	/// axis of a single step, are ignored per axis.
	/// </summary>
	public void SetPosition(int horizontal, int vertical)
	{
		if (horizontal < HorizontalSteps && HorizontalSteps > 1)
		{
			CurrHorizontalStep = horizontal;
			// With 4 steps, index 2 maps to 2 / 3, about 0.667.
			SetHorizontalPosition(CurrHorizontalStep / (HorizontalSteps - 1f), 1);
		}
		if (vertical < VerticalSteps && VerticalSteps > 1)
		{
			CurrVerticalStep = vertical;
			SetVerticalPosition(CurrVerticalStep / (VerticalSteps - 1f), 1);
		}
		return;
	}



	protected override void Awake()
	{
		base.Awake();
	
		StartCoroutine("GoToNearestHorizontalPosition");
		StartCoroutine("GoToNearestVerticalPosition");
	}

	public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnEndDrag(eventData);
		StartCoroutine("GoToNearestHorizontalPosition");
		StartCoroutine("GoToNearestVerticalPosition");
	}

	public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnBeginDrag(eventData);
		// Stopping every coroutine hands control back to the drag; snapping resumes only from
		// OnEndDrag.
		StopAllCoroutines();
	}

	private IEnumerator GoToNearestHorizontalPosition()
	{
		if (HorizontalSteps > 1)
		{

			// Half the gap between steps: with 5 steps the gap is 0.25 and the radius 0.125, so a
			// position of 0.3 matches step 1 at 0.25.
			float radius = 0.5f / (HorizontalSteps - 1f);

			float value = 1f;

			// Remembers the step before the search. If no step lies strictly within radius, value
			// stays 1 and the index is unchanged, which sends control into the flick branch below.
			int currHorStep = CurrHorizontalStep;

			for (int i = 0; i < HorizontalSteps; i++)
			{
				float nextStep = i / (HorizontalSteps - 1f);
				if (Mathf.Abs(nextStep - this.horizontalNormalizedPosition) < radius)
				{
					value = i / (HorizontalSteps - 1f);
					CurrHorizontalStep = i;

					break;
				}
			}
			// Position change across one fixed update, taken as the release speed.
			float prev = horizontalNormalizedPosition;
			yield return new WaitForFixedUpdate();
			float speed = horizontalNormalizedPosition - prev;
			// Speed decides only when the nearest step equals the previous one. Above
			// minHorizontalSpeed it moves one step forward, below its negative one step back, and
			// the index is then clamped to 0..steps-1. A drag that already ended nearer another
			// step just snaps there.
			if (currHorStep == CurrHorizontalStep)
			{
				if (speed > minHorizontalSpeed)
					CurrHorizontalStep = currHorStep+1;
				else if (speed < -minHorizontalSpeed)
					CurrHorizontalStep = currHorStep-1;
				else
					CurrHorizontalStep = currHorStep;

				CurrHorizontalStep = Mathf.Clamp(CurrHorizontalStep, 0, HorizontalSteps-1);

				value = CurrHorizontalStep / (HorizontalSteps - 1f);
			}
			// Each pass moves Speed / HorizontalSteps toward value and waits a fixed update, until
			// SetHorizontalPosition reports arrival.
			while (!SetHorizontalPosition(value, Speed / HorizontalSteps))
			{
				yield return new WaitForFixedUpdate();
			}

		}
	}
	private IEnumerator GoToNearestVerticalPosition()
	{
		// Waits until the position changes by no more than 0.005 across a fixed update, so the
		// snap starts after inertia has nearly stopped; no flick handling follows.
		float prev = verticalNormalizedPosition;
		yield return new WaitForFixedUpdate();
		while (Mathf.Abs(verticalNormalizedPosition - prev) > 0.005f)
		{
			prev = verticalNormalizedPosition;
			yield return new WaitForFixedUpdate();
		}
		if (VerticalSteps > 1)
		{

			// Same radius rule as the horizontal axis; if nothing matches, value stays 1 and
			// CurrVerticalStep keeps its old index.
			float radius = 0.5f / (VerticalSteps - 1);

			float value = 1;

			for (int i = 0; i < VerticalSteps; i++)
			{
				float nextStep = i / (VerticalSteps - 1f);
				if (Mathf.Abs(nextStep - verticalNormalizedPosition) < radius)
				{
					value = i / (VerticalSteps - 1f);
					CurrVerticalStep = i;

					break;
				}
			}

			while (!SetVerticalPosition(value, Speed / VerticalSteps))
			{
				yield return new WaitForFixedUpdate();
			}

		}
	}

	/// <summary>
	/// Moves one step toward value and returns true only on the call that reaches or passes it,
	/// setting the position exactly to value. A call made when already at value also returns true,
	/// through the else branch. It returns false while still short, so callers loop until true.
	/// </summary>
	private bool SetHorizontalPosition(float value, float step)
	{
		if (horizontalNormalizedPosition > value)
		{

			horizontalNormalizedPosition -= step;

			if (horizontalNormalizedPosition < value)
			{
				horizontalNormalizedPosition = value;
				return true;
			}
		}
		else
		{

			horizontalNormalizedPosition += step;

			if (horizontalNormalizedPosition > value)
			{
				horizontalNormalizedPosition = value;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Vertical counterpart of SetHorizontalPosition, with the same rule.
	/// </summary>
	private bool SetVerticalPosition(float value, float step)
	{
		if (verticalNormalizedPosition > value)
		{

			verticalNormalizedPosition -= step;

			if (verticalNormalizedPosition < value)
			{
				verticalNormalizedPosition = value;
				return true;
			}
		}
		else
		{

			verticalNormalizedPosition += step;

			if (verticalNormalizedPosition > value)
			{
				verticalNormalizedPosition = value;
				return true;
			}
		}
		return false;
	}

	#endregion

}
