// Stand-in for the Unity engine (UnityEngine.dll): SerializeField, marks a private field that the scene serializes.
using System;
namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }
