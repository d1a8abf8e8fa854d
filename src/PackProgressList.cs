/*
 * Serializable class holding no data; its Start and Update bodies are empty.
 */
using UnityEngine;

[System.Serializable]
public class PackProgressList
{
    void Start () {
		
	}
	
	void Update () {
		
	}
}
