using UnityEngine;

/// <summary>
/// Editor level instance
/// </summary>
[ExecuteInEditMode]
public class PrefabInstance : MonoBehaviour 
{
	/// <summary>
	/// Prefab this placed instance stands for. The component also runs in edit mode.
	/// </summary>
	public GameObject prefab;
}
