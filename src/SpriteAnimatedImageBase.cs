/*
 * Cross-fades two stacked Images through the sprites array as a scroll rect moves horizontally,
 * changing only their sprite and alpha. The horizontal position splits into sprites.Length - 1
 * bands, and the two images swap roles in alternate bands. Whichever image is fully opaque at a
 * band edge keeps that sprite across it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimatedImageBase : MonoBehaviour
{

	[SerializeField]
	private ScrollRect rect;
	private float deltaSize;
	private int num;
	[SerializeField]
	private Sprite[] sprites = new Sprite[0];

	[SerializeField]
	private Image image1;
	[SerializeField]
	private Image image2;

	/// <summary>
	/// Copied in Awake so each image keeps its own RGB; only alpha is rewritten.
	/// </summary>
	private Color color1;
	private Color color2;

	private bool isImage1 = true;

	/// <summary>
	/// Applies the current position at once, so the images are correct before any scroll happens.
	/// </summary>
	private void OnEnable ()
	{
		rect.onValueChanged.AddListener (OnScrollValueChanged);
		UpdateColor ();
	}

	private void OnDisable ()
	{
		rect.onValueChanged.RemoveListener (OnScrollValueChanged);

	}

	private void OnScrollValueChanged (Vector2 value)
	{
		UpdateColor ();
	}

	private void UpdateColor ()
	{
		Set (rect.horizontalNormalizedPosition);
	}

	private void Awake ()
	{
		deltaSize = 1f / (sprites.Length - 1f);
		color1 = image1.color;
		color2 = image2.color;
	}

	protected void Set (float value)
	{
		GetAlpha(value);
	}
	
	// set alpha to the image
    private void GetAlpha(float value) {
		// With 3 sprites deltaSize is 0.5; at 0.75 num is 1 and c is 0.5, so in this odd band
		// image1 shows sprites[2] and image2 sprites[1], each at alpha 0.5. The clamps keep value
		// 1, where num is 2, inside the array.
		num = (int)(value / deltaSize);
		// Position within the band, 0..1.
		float c = value / deltaSize - num;
		Vector2
			val1 = num%2 == 0 ? new Vector2(1,0) : new Vector2(0, 1),
			val2 = num%2 == 0 ? new Vector2(0,1) : new Vector2(1, 0);
		Vector2 res = Vector2.Lerp(val1, val2, c);
		// The band's two sprites: the image fading out holds sprites[num], the other the next one.
		Sprite from = sprites[Mathf.Clamp(num, 0, sprites.Length - 1)], to = sprites[Mathf.Clamp(num + 1, 0, sprites.Length - 1)];
		image1.sprite = num%2 == 0 ? from : to;
		image2.sprite = num%2 == 0 ? to : from;
		color1.a = res.x;
		color2.a = res.y;
		image1.color = color1;
		image2.color = color2;
    }
    
}
