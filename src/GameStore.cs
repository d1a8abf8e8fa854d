using UnityEngine;
using Soomla.Store;

/// <summary>
/// Component with empty Start and Update, so it does nothing each frame.
/// </summary>
public class GameStore : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
