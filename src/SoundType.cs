/*
 * Sorts sounds into music, UI and effects categories.
 */
using UnityEngine;

public enum SoundType {
	Music,
	UI,
	Effects
}
