/*
 * Declares a toggled object type that adds nothing to ToggledObjectBase.
 */
using UnityEngine;

public class FirePlatform : ToggledObjectBase
{
}
