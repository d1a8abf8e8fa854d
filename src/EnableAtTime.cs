/*
 * Shows fromObj while enabled and swaps to toObj after time seconds. Disabling hides both and
 * stops the pending swap, so enabling again restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class EnableAtTime : MonoBehaviour
{	
	[SerializeField] private GameObject fromObj;
	[SerializeField] private GameObject toObj;
	[SerializeField] private float time = 1f;
	
	void OnEnable()
	{
		fromObj.SetActive(true);
		toObj.SetActive(false);
		StartCoroutine("ChangeCoroutine");
	}
	
	void OnDisable()
	{
		fromObj.SetActive(false);
		toObj.SetActive(false);
		StopCoroutine("ChangeCoroutine");
		
	}
	
	IEnumerator ChangeCoroutine()
	{
		yield return new WaitForSeconds(time);
		fromObj.SetActive(false);
		toObj.SetActive(true);
	}
}
