/*
 * Names three sprite scale modes: World, Pixel and ScreenRelative.
 */
using UnityEngine;

public enum SpriteScale {
	World,
	Pixel,
	ScreenRelative
}
