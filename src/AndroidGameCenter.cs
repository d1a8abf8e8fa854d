using UnityEngine;

/// <summary>
/// Empty on purpose, so the scene can reference it on every platform.
/// </summary>
public class AndroidGameCenter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
