using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowInTime : MonoBehaviour 
{
	[SerializeField]private float time;

	/// <summary>
	/// Each resume restarts the show. The running coroutine is stopped first, so only one timer
	/// hides the children; this object stays active to hear the next resume.
	/// </summary>
	private void OnApplicationPause (bool pauseStatus) 
	{
		if (!pauseStatus)
		{
			StopCoroutine("ShowAndHide");
			StartCoroutine ("ShowAndHide");
		}
	}

	private IEnumerator ShowAndHide()
	{
		foreach (Transform child in transform) child.gameObject.SetActive (true);
		yield return new WaitForSeconds (time);
		foreach (Transform child in transform) child.gameObject.SetActive (false);
	}
}
