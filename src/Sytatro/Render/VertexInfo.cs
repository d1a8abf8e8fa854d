/*
 * Turns a Polygon2D into an unshared triangle list: each triangle corner gets its own vertex, and
 * index i points at vertex i. Positions are optionally made relative to the polygon's centre and
 * all get the given z. UVs come from the corner's position in trans's local space: shifting it by
 * 0.5 maps a local span of -0.5 to 0.5 onto the originalUV rect.
 */
using UnityEngine;

namespace Sytatro.Render
{
    public class VertexInfo
    {
        private Vector3[] _vertexes;
        private Vector2[] _uvs;
        private int[] _indexes;

        internal VertexInfo(Polygon2D poly, Transform trans, Rect originalUV, float z, bool relativePolyCenter)
        {
            var polyVertexes = poly.ToTriangles();
            _vertexes = new Vector3[polyVertexes.Length];
            _uvs = new Vector2[polyVertexes.Length];
            _indexes = new int[polyVertexes.Length];

            var centerPoly = relativePolyCenter ? poly.Center : Vector2.zero;

            float imageUVWidth = originalUV.width;
            float imageUVHeight = originalUV.height;

            for (int i = 0; i < polyVertexes.Length; i++)
            {
                // Positions use the raw points, minus the centre when relativePolyCenter is set;
                // trans does not affect them.
                var item = polyVertexes[i] - centerPoly;
                _vertexes[i] = item;
                _vertexes[i].z = z;

                var itemTransed = trans.InverseTransformPoint(polyVertexes[i]);
                // Each point is treated as a world point. Example: local x -0.5 maps to xMin and
                // local x 0.5 maps to xMin + width.
                _uvs[i].x = (itemTransed.x + .5f) * imageUVWidth + originalUV.xMin;
                _uvs[i].y = (itemTransed.y + .5f) * imageUVHeight + originalUV.yMin;

                _indexes[i] = i;
            }
        }

        internal Vector3[] Vertexes
        {
            get { return _vertexes; }
        }

        internal Vector2[] UVs
        {
            get { return _uvs; }
        }

        internal int[] Indexes
        {
            get { return _indexes; }
        }
    }
}
