/*
 * Exposes a PushNextDay setting for editing in the Unity inspector.
 */
using UnityEngine;

public class PushNotifications : MonoBehaviour {	
	[SerializeField]
	PushNextDay pushNextDay;

	public PushNotifications() {
	}	
}
