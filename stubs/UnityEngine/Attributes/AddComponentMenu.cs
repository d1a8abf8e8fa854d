// Stand-in for the Unity engine (UnityEngine.dll): AddComponentMenu, the menu path of a component in the editor.
using System;
namespace UnityEngine;

[AttributeUsage(AttributeTargets.Class)]
public sealed class AddComponentMenu : Attribute
{
    public string componentMenu { get; }
    public int componentOrder { get; }
    public AddComponentMenu(string menuName) : this(menuName, 0) { }
    public AddComponentMenu(string menuName, int order) { componentMenu = menuName; componentOrder = order; }
}
