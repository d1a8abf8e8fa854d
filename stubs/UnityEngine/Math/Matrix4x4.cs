// Stand-in for the Unity engine (UnityEngine.dll): Matrix4x4, a 4x4 float matrix (column-major storage, column vectors).
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
namespace UnityEngine;

public struct Matrix4x4 : IEquatable<Matrix4x4>
{
    // Field order is column-major so that this[index] = this[index % 4, index / 4].
    public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

    public float this[int index]
    {
        get { if ((uint)index > 15) throw new IndexOutOfRangeException("Invalid matrix index!"); return Unsafe.Add(ref m00, index); }
        set { if ((uint)index > 15) throw new IndexOutOfRangeException("Invalid matrix index!"); Unsafe.Add(ref m00, index) = value; }
    }
    public float this[int row, int column] { get => this[row + column * 4]; set => this[row + column * 4] = value; }

    public static Matrix4x4 zero => new Matrix4x4();
    public static Matrix4x4 identity => new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 };

    public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
    {
        var r = new Matrix4x4();
        for (int i = 0; i < 4; i++)
            for (int j = 0; j < 4; j++)
                r[i, j] = a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j] + a[i, 3] * b[3, j];
        return r;
    }

    // Translation * Rotation * Scale.
    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
    {
        float x = q.x, y = q.y, z = q.z, w = q.w;
        return new Matrix4x4
        {
            m00 = (1 - 2 * (y * y + z * z)) * s.x, m01 = 2 * (x * y - w * z) * s.y, m02 = 2 * (x * z + w * y) * s.z, m03 = pos.x,
            m10 = 2 * (x * y + w * z) * s.x, m11 = (1 - 2 * (x * x + z * z)) * s.y, m12 = 2 * (y * z - w * x) * s.z, m13 = pos.y,
            m20 = 2 * (x * z - w * y) * s.x, m21 = 2 * (y * z + w * x) * s.y, m22 = (1 - 2 * (x * x + y * y)) * s.z, m23 = pos.z,
            m33 = 1
        };
    }

    // OpenGL-style orthographic projection, as a camera's projectionMatrix.
    public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar) => new Matrix4x4
    {
        m00 = 2f / (right - left), m03 = -(right + left) / (right - left),
        m11 = 2f / (top - bottom), m13 = -(top + bottom) / (top - bottom),
        m22 = -2f / (zFar - zNear), m23 = -(zFar + zNear) / (zFar - zNear), m33 = 1
    };

    public Matrix4x4 transpose { get { var r = new Matrix4x4(); for (int i = 0; i < 16; i++) r[i / 4, i % 4] = this[i % 4, i / 4]; return r; } }

    // Gauss-Jordan elimination with partial pivoting; a singular matrix gives zero.
    public Matrix4x4 inverse
    {
        get
        {
            var a = new double[4, 8];
            for (int i = 0; i < 4; i++) { for (int j = 0; j < 4; j++) a[i, j] = this[i, j]; a[i, i + 4] = 1; }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int i = c + 1; i < 4; i++) if (Math.Abs(a[i, c]) > Math.Abs(a[p, c])) p = i;
                if (Math.Abs(a[p, c]) < 1e-12) return zero;
                for (int j = 0; j < 8; j++) (a[c, j], a[p, j]) = (a[p, j], a[c, j]);
                double d = a[c, c];
                for (int j = 0; j < 8; j++) a[c, j] /= d;
                for (int i = 0; i < 4; i++)
                {
                    if (i == c || a[i, c] == 0) continue;
                    double f = a[i, c];
                    for (int j = 0; j < 8; j++) a[i, j] -= f * a[c, j];
                }
            }
            var r = new Matrix4x4();
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) r[i, j] = (float)a[i, j + 4];
            return r;
        }
    }

    public Vector3 MultiplyPoint(Vector3 p)
    {
        Vector3 v = MultiplyPoint3x4(p);
        float w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
        // A w of exactly zero returns the point without the divide in this stub, while Unity
        // always multiplies by 1/w there and so gets infinities or NaN.
        return w == 0f ? v : v / w;
    }
    public Vector3 MultiplyPoint3x4(Vector3 p) => new Vector3(
        m00 * p.x + m01 * p.y + m02 * p.z + m03,
        m10 * p.x + m11 * p.y + m12 * p.z + m13,
        m20 * p.x + m21 * p.y + m22 * p.z + m23);
    public Vector3 MultiplyVector(Vector3 v) => new Vector3(
        m00 * v.x + m01 * v.y + m02 * v.z,
        m10 * v.x + m11 * v.y + m12 * v.z,
        m20 * v.x + m21 * v.y + m22 * v.z);

    /// <summary>
    /// Both == and != compare all 16 elements exactly here, while Unity's == compares the four
    /// columns as Vector4 values within a small tolerance, so matrices that differ only by rounding
    /// are equal in Unity but not in this stub.
    /// </summary>
    public static bool operator ==(Matrix4x4 a, Matrix4x4 b) => a.Equals(b);
    public static bool operator !=(Matrix4x4 a, Matrix4x4 b) => !a.Equals(b);
    public bool Equals(Matrix4x4 o) { for (int i = 0; i < 16; i++) if (!this[i].Equals(o[i])) return false; return true; }
    public override bool Equals(object o) => o is Matrix4x4 m && Equals(m);
    public override int GetHashCode() { var h = new HashCode(); for (int i = 0; i < 16; i++) h.Add(this[i]); return h.ToHashCode(); }
    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        for (int i = 0; i < 4; i++)
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n", this[i, 0], this[i, 1], this[i, 2], this[i, 3]);
        return sb.ToString();
    }
}
