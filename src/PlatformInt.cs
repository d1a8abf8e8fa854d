/*
 * Int set per platform in the Inspector; Value returns the current build's.
 */
using UnityEngine;

[System.Serializable]
public class PlatformInt : PlatformValue<int>
{
	
}
