using System.Collections.Generic;
using UnityEngine;

namespace Sytatro
{
    /// <summary>
    /// Convex polygon on the plane, used to cut a box into debris. Box gives the points
    /// counter-clockwise; Transform and Split keep the order.
    /// </summary>
    public class Polygon2D
    {
        private readonly List<Vector2> _points;

        private Polygon2D(List<Vector2> points)
        {
            _points = points;
        }

        /// <summary>
        /// Rectangle of the given size centred on the origin.
        /// </summary>
        internal static Polygon2D Box(Vector2 size)
        {
            float hw = size.x / 2f, hh = size.y / 2f;
            return new Polygon2D(new List<Vector2>
            {
                new Vector2(-hw, -hh), new Vector2(hw, -hh), new Vector2(hw, hh), new Vector2(-hw, hh)
            });
        }

        internal int Count
        {
            get { return _points.Count; }
        }

        internal Vector2 this[int index]
        {
            get { return _points[index]; }
        }

        /// <summary>
        /// Signed shoelace area: positive for counter-clockwise points.
        /// </summary>
        private float SignedArea
        {
            get
            {
                float sum = 0f;
                for (int i = 0, j = _points.Count - 1; i < _points.Count; j = i++)
                    sum += _points[j].x * _points[i].y - _points[i].x * _points[j].y;
                return sum / 2f;
            }
        }

        internal float Area
        {
            get { return Mathf.Abs(SignedArea); }
        }

        /// <summary>
        /// Centroid of the area; a degenerate (flat) polygon gives the mean of its points.
        /// </summary>
        internal Vector2 Center
        {
            get
            {
                float area = SignedArea;
                Vector2 sum = Vector2.zero;
                if (Mathf.Abs(area) < 1e-6f)
                {
                    foreach (var p in _points)
                        sum += p;
                    return _points.Count > 0 ? sum / _points.Count : sum;
                }
                for (int i = 0, j = _points.Count - 1; i < _points.Count; j = i++)
                {
                    float cross = _points[j].x * _points[i].y - _points[i].x * _points[j].y;
                    sum += (_points[j] + _points[i]) * cross;
                }
                return sum / (6f * area);
            }
        }

        /// <summary>
        /// Moves every point from the transform's local space to world space, in place.
        /// </summary>
        internal void Transform(Transform trans)
        {
            for (int i = 0; i < _points.Count; i++)
                _points[i] = trans.TransformPoint(_points[i]);
        }

        /// <summary>
        /// Cuts the polygon into two halves, results[0] and results[1], by the line through the
        /// centre across its longest diagonal (the two farthest points). This polygon is unchanged.
        /// </summary>
        internal void Split(Polygon2D[] results)
        {
            Vector2 axis = Vector2.right;
            float max = -1f;
            for (int i = 0; i < _points.Count; i++)
                for (int j = i + 1; j < _points.Count; j++)
                {
                    var d = _points[j] - _points[i];
                    if (d.sqrMagnitude > max)
                    {
                        max = d.sqrMagnitude;
                        axis = d;
                    }
                }

            // Точки с положительной проекцией на ось уходят в первую половину, остальные - во вторую.
            var center = Center;
            var front = new List<Vector2>();
            var back = new List<Vector2>();
            for (int i = 0; i < _points.Count; i++)
            {
                var a = _points[i];
                var b = _points[(i + 1) % _points.Count];
                float da = Vector2.Dot(a - center, axis);
                float db = Vector2.Dot(b - center, axis);
                if (da >= 0f) front.Add(a);
                if (da <= 0f) back.Add(a);
                if (da * db < 0f)
                {
                    var cut = a + (b - a) * (da / (da - db));
                    front.Add(cut);
                    back.Add(cut);
                }
            }
            results[0] = new Polygon2D(front);
            results[1] = new Polygon2D(back);
        }

        /// <summary>
        /// Fan of triangles from the first point, three points per triangle, each wound clockwise
        /// (the face Unity's 2D camera sees).
        /// </summary>
        internal Vector2[] ToTriangles()
        {
            int count = Mathf.Max(0, _points.Count - 2);
            var result = new Vector2[count * 3];
            bool ccw = SignedArea > 0f;
            for (int i = 0; i < count; i++)
            {
                result[i * 3] = _points[0];
                result[i * 3 + 1] = _points[ccw ? i + 2 : i + 1];
                result[i * 3 + 2] = _points[ccw ? i + 1 : i + 2];
            }
            return result;
        }
    }
}
