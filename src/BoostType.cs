/*
 * Names the three boost kinds: hint, parachute and fire.
 */
using UnityEngine;

public enum BoostType
{
    Hint, Parachute, Fire
}
