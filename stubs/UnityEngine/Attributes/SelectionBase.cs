// Stand-in for the Unity engine (UnityEngine.dll): SelectionBase, makes an object the one picked in the scene view.
using System;
namespace UnityEngine;

[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class SelectionBase : Attribute { }
