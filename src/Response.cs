/*
 * Prefixes each message with the format string given at construction and writes it to the Unity
 * console at the matching level.
 */
using UnityEngine;


public class Response {
	protected string format;

	public Response(string format) {
		this.format = format;
	}

	public void Log(string message) {
		Debug.Log(format + message);
	}

	public void LogError(string message) {
		Debug.LogError(format + message);
	}

	public void LogWarning(string message) {
		Debug.LogWarning(format + message);
	}
}
