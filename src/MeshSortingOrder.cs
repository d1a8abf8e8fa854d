using UnityEngine;

/// <summary>
/// Класс для обозначения сортировки слоев и их порядка прорисовки на экране
/// </summary>
public class MeshSortingOrder : MonoBehaviour
{
    /// <summary>
    /// Имя слоя
    /// </summary>
    public string layerName;

    /// <summary>
    /// Порядок прорисовки слоев по возрастанию
    /// </summary>
    public int order;

    private SkinnedMeshRenderer rend;

    /// <summary>
    /// Requires a SkinnedMeshRenderer on the same object. Without one, these calls throw.
    /// </summary>
    void Awake()
    {
        rend = GetComponent<SkinnedMeshRenderer>();
        rend.sortingLayerName = layerName;
        rend.sortingOrder = order;
    }

    /// <summary>
    /// Reapplies the values if anything else changes them at runtime.
    /// </summary>
    public void Update()
    {
        if (rend.sortingLayerName != layerName)
        {
            rend.sortingLayerName = layerName;
        }
        if (rend.sortingOrder != order)
        {
            rend.sortingOrder = order;
        }
    }

    /// <summary>
    /// Applies Inspector changes in the Editor without entering play mode.
    /// </summary>
    public void OnValidate()
    {
        rend = GetComponent<SkinnedMeshRenderer>();
        rend.sortingLayerName = layerName;
        rend.sortingOrder = order;
    }
}
