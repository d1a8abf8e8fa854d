/*
 * Plays a one-shot fade over allTime in deltaTime ticks. A piecewise-linear curve given by xs and
 * ys maps the elapsed fraction to a gradient value passed to Set. Afterwards the GameObject is
 * destroyed, and re-enabling restarts from zero.
 */
using System.Collections;
using UnityEngine;

public class UIShowAndHide : ColorAnimatedImageBase
{
	[SerializeField]
	private float allTime;
	[SerializeField]
	private float deltaTime;


	private float currTime;

	[Space(20)]
	[SerializeField]
	private float[] xs;
	[SerializeField]
	private float[] ys;

	private float currColor;

	private void OnEnable()
	{
		StopCoroutine("ShowAndHideCoroutine");
		StartCoroutine("ShowAndHideCoroutine");
	}

	IEnumerator ShowAndHideCoroutine()
	{
		currTime = 0f;
		while (currTime < allTime)
		{
			currColor = func(xs, ys, currTime / allTime);
			Set (currColor);

			// Clamping to allTime ends the loop, so the curve's value at exactly 1 is never
			// applied.
			currTime = Mathf.Clamp(currTime + deltaTime, 0f, allTime);
			yield return new WaitForSeconds(deltaTime);
		}
		Destroy (gameObject);
	}

	// set color for xValue;
	private float func(float[] xs, float[] ys, float xValue)
	{
		// xs must ascend: xs {0, 0.5, 1} with ys {0, 1, 0} gives 0.5 at 0.25. Outside every
		// segment the result is 0.
		for (int i = 0; i < xs.Length - 1; i++)
		{
			if (xValue >= xs[i] && xValue <= xs[i + 1])
			{
				return ys[i] + (ys[i + 1] - ys[i]) * (xValue - xs[i]) / (xs[i + 1] - xs[i]);
			}
		}
		return 0f;
	}
}
