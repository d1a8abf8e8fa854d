using UnityEngine;

/// <summary>
/// Inspector marker: the field is shown but not edited. It has no effect at run time.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
}
