using UnityEngine;
using System.Collections;

/// <summary>
/// Уничтожить объект через заданое в Editor время
/// </summary>
public class DestroyInTime : MonoBehaviour 
{
	/// <summary>
	/// Время в секундах
	/// </summary>
	[SerializeField]
	private float seconds = 1f;
	
	/// <summary>
	/// The timer starts in Awake, so it runs from instantiation even if the object is disabled
	/// later.
	/// </summary>
	void Awake()
	{
		StartCoroutine("DestroyCoroutine");
	}
	
	IEnumerator DestroyCoroutine()
	{
		yield return new WaitForSeconds (seconds);
		Destroy (gameObject);
	}
}
