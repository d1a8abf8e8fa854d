using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowInTime : MonoBehaviour 
{
	[SerializeField]private float time;

	/// <summary>
	/// Each resume restarts the show. The running coroutine is stopped first, so only one timer
	/// hides the object.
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
		gameObject.SetActive (true);
		yield return new WaitForSeconds (time);
		gameObject.SetActive (false);
	}
}
