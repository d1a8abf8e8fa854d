// Stand-in for the Unity engine (UnityEngine.dll): renderers. Nothing is drawn; they keep what the code sets.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material _shared;
        [System.NonSerialized] bool _ownsMaterial;   // true once `material` has made this renderer its own copy

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get { return _shared; }
            set { _shared = value; _ownsMaterial = false; }
        }

        // As in Unity: reading `material` gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (_shared != null && !_ownsMaterial)
                {
                    _shared = new Material(_shared) { name = _shared.name + " (Instance)" };
                    _ownsMaterial = true;
                }
                return _shared;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] _positions = new Vector3[2];

        public void SetVertexCount(int count)
        {
            var p = new Vector3[System.Math.Max(0, count)];
            System.Array.Copy(_positions, p, System.Math.Min(p.Length, _positions.Length));
            _positions = p;
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= _positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            _positions[index] = position;
        }

        // Stand-in only (not Unity's API): the points set so far, so they can be read back.
        public Vector3[] Positions { get { return (Vector3[])_positions.Clone(); } }
    }
}
