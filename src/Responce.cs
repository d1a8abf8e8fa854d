/*
 * Logger that prepends a fixed path to each message and writes to the Unity console only while on
 * is true.
 */
using UnityEngine;

[System.Serializable]
public class Responce
{
	[SerializeField]
	private string path = string.Empty;
	[SerializeField]
	private bool on = true;

	public Responce(string path, bool on = true)
	{
		this.path = path;
		this.on = on;
	}

	public void Log(string message)
	{
		if (on) Debug.Log (path+message);
	}

	public void LogError(string message)
	{
		if (on) Debug.LogError (path+message);
	}

	public void LogWarning(string message)
	{
		if (on) Debug.LogWarning(path+message);
	}
}
