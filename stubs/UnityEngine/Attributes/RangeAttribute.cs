// Stand-in for the Unity engine (UnityEngine.dll): RangeAttribute, limits a number field to min..max in the inspector.
using System;
namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
