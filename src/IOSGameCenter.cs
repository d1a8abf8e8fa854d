using UnityEngine;

/// <summary>
/// Empty on purpose, the iOS counterpart of AndroidGameCenter.
/// </summary>
public class IOSGameCenter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
