/*
 * Counts frames in Update and shows an FPS value every 1/time seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIfps : MonoBehaviour
{
	[SerializeField] Text fpsText;
	int fps;
	int time = 2;
	void OnEnable()
	{
		StartCoroutine(timeCoroutine());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void Update()
	{
		fps++;
	}

	IEnumerator timeCoroutine()
	{
		while(true)
		{
			// With time 2, the text updates every 0.5 s, and 30 frames counted shows as 60.
			yield return new WaitForSeconds(1f/time);
			fpsText.text = (fps * time).ToString();
			fps = 0;
		}
	}
}
