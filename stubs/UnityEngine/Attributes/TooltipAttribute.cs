// Stand-in for the Unity engine (UnityEngine.dll): TooltipAttribute, an inspector hint for a field.
using System;
namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
