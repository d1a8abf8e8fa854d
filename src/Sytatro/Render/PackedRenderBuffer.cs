/*
 * Holds the combined quad mesh for one material. StartUpdate empties the vertex, UV and colour
 * lists. UpdateElement lets each element append four vertices per quad, and FinishUpdate turns the
 * lists into a mesh. SetupRenderer has to run first, because Material and FinishUpdate use the
 * renderer and filter it sets. Two meshes are used in turn: each FinishUpdate fills the other one
 * and assigns it to the MeshFilter.
 */
using UnityEngine;

namespace Sytatro.Render
{
    public class PackedRenderBuffer : XBehaviour
    {
        private MeshFilter _meshFilter;
        private MeshRenderer _renderer;

        private int meshIndex;
        /// <summary>
        /// Two meshes: the one written next is always the one not currently assigned.
        /// </summary>
        private Mesh[] _meshes = new Mesh[2];
        private OptimizedList<int> _indexes = new OptimizedList<int>();

        private OptimizedList<Vector3> _verts = new OptimizedList<Vector3>();
        private OptimizedList<Color> _colors = new OptimizedList<Color>();
        private OptimizedList<Vector2> _uvs = new OptimizedList<Vector2>();

        internal void SetupRenderer()
        {
            _meshFilter = GetComponent<MeshFilter>();
            _renderer = GetComponent<MeshRenderer>();

            if (_meshFilter == null)
            {
                _meshFilter = gameObject.AddComponent<MeshFilter>();
            }

            if (_renderer == null)
            {
                _renderer = gameObject.AddComponent<MeshRenderer>();
                _renderer.castShadows = false;
                _renderer.receiveShadows = false;
            }
            meshIndex = 0;
        }

        private Mesh GetCurrentMesh()
        {
            return _meshes[meshIndex];
        }

        private Mesh GetNextMesh()
        {
            // Toggles between 0 and 1. On first use it creates the mesh with DontSave and the
            // dynamic hint.
            meshIndex = 1 - meshIndex;
            var mesh = _meshes[meshIndex];
            if (mesh == null)
            {
                mesh = new Mesh();
                mesh.hideFlags = HideFlags.DontSave;
                mesh.MarkDynamic();
                _meshes[meshIndex] = mesh;
            }

            return mesh;
        }

        internal Material Material
        {
            get
            {
                return _renderer.sharedMaterial;
            }

            set
            {
                _renderer.sharedMaterial = value;
            }
        }

        internal void StartUpdate()
        {
            _colors.SetSizeDirty(0);
            _verts.SetSizeDirty(0);
            _uvs.SetSizeDirty(0);
        }

        internal void UpdateElement(PackedRenderElementBase element)
        {
            element.FillBuffer(_verts, _uvs, _colors);
        }

        internal void FinishUpdate()
        {
            // Four vertices make one quad, and each quad needs six indices. Example: 12 vertices
            // give 3 quads and 18 indices.
            int count = _verts.Count >> 2;
            int oldCount = _indexes.Count / 6;

            bool sizeChanged = (count != oldCount);
            if (sizeChanged)
            {                
                // Only quads beyond the old count get their indices written; earlier entries keep
                // theirs, since the pattern depends only on i. Quad 1 gets 4, 6, 5 and 5, 6, 7.
                _indexes.Resize(count * 6, false);
                for (int i = oldCount; i < count; ++i)
                {
                    int index = i * 6;
                    int quad = i * 4;
                    _indexes[index++] = (quad);
                    _indexes[index++] = (quad + 2);
                    _indexes[index++] = (quad + 1);

                    _indexes[index++] = (quad + 1);
                    _indexes[index++] = (quad + 2);
                    _indexes[index++] = (quad + 3);
                }
            }

            var mesh = GetNextMesh();
            // The alternate mesh may still hold data from two updates ago, so a vertex count that
            // differs from the new one also forces a clear. Clearing first keeps the old triangles
            // from pointing past a shorter vertex array. Triangles are uploaded only when the size
            // changed.
            sizeChanged |= mesh.vertexCount != (count * 4);
            if (sizeChanged)
            {
                mesh.Clear();
            }
            mesh.vertices = _verts.ToArray();
            mesh.colors = _colors.ToArray();
            mesh.uv = _uvs.ToArray();
            if (sizeChanged)
            {
                mesh.triangles = _indexes.ToArray();
            }

            mesh.RecalculateBounds();
            _meshFilter.mesh = mesh;
        }

        /// <summary>
        /// Both meshes are created here at run time with DontSave, so this buffer destroys them
        /// itself.
        /// </summary>
        private void OnDestroy()
        {
            Utils.DestroyObject(_meshes[0]);
            Utils.DestroyObject( _meshes[1]);
        }
    }
}
