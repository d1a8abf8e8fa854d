// Stand-in for the Unity engine (UnityEngine.dll): HeaderAttribute, a caption above a field in the inspector.
using System;
namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
