using UnityEngine;
using System.Runtime.Remoting.Metadata.W3cXsd2001;

/// <summary>
/// Hint is 0, so an unassigned BoostType field reads as Hint.
/// </summary>
public enum BoostType
{
    Hint, Parachute, Fire
}
