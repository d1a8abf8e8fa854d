/*
 * Maps a value from 0 to 1 onto a gradient through the colors array and applies it to the Image on
 * the same GameObject; subclasses drive it through Set.
 */
using UnityEngine;
using UnityEngine.UI;


public class ColorAnimatedImageBase : MonoBehaviour
{
	[SerializeField]
	private Color[] colors = new Color[0];

	private float deltaSize;
	private int num;

	private Image image;

	private void Awake()
	{
		image = gameObject.GetComponent<Image>();
		deltaSize = 1f / (colors.Length - 1f);
	}

	protected void Set(float value)
	{
		// Capping at 0.99 keeps num at most Length - 2, so num + 1 stays in range; with 3 colors,
		// 0.75 gives halfway between colors[1] and colors[2].
		image.color = GetColor(Mathf.Clamp(value, 0f, 0.99f));
	}

	// return color value for scroll xvalue;
	private Color GetColor(float value)
	{
		num = Mathf.Clamp ((int)(value/deltaSize), 0, colors.Length - 1);
		return Color.Lerp(colors [num], colors [num + 1], value / deltaSize - num);
	}
}
