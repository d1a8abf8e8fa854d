/*
 * Builds a mesh from a VertexInfo, assigns it to the MeshFilter, and can later set all of its
 * vertex colours to one value. Colorize uses the mesh that CreateMesh built, so CreateMesh has to
 * run first.
 */
using UnityEngine;

namespace Sytatro.Render
{
    [RequireComponent(typeof(MeshFilter))]
    public class Polygon2DRender : XBehaviour
    {
        private Mesh _mesh;

        internal void CreateMesh(VertexInfo vertexes)
        {
            _mesh = new Mesh();
            _mesh.MarkDynamic();
            _mesh.vertices = vertexes.Vertexes;
            _mesh.uv = vertexes.UVs;
            _mesh.triangles = vertexes.Indexes;
            _mesh.Optimize();
            _mesh.RecalculateBounds();

            GetComponent<MeshFilter>().mesh = _mesh;
        }

        internal void Colorize(Color newColor)
        {
            var meshColors = _mesh.colors;
            // && binds tighter than ||, so a new array is made when colours are missing or empty;
            // otherwise the existing array is reused.
            if (meshColors == null || meshColors.Length == 0 && meshColors.Length != _mesh.vertexCount)
            {
                meshColors = new Color[_mesh.vertexCount];
            }
            for (int i = 0; i < meshColors.Length; i++)
            {
                meshColors[i] = newColor;
            }
            _mesh.colors = meshColors;
        }
    }
}
