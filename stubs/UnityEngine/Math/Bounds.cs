// Stand-in for the Unity engine (UnityEngine.dll): Bounds, an axis-aligned 3D box (center and extents).
using System;
namespace UnityEngine;

public struct Bounds : IEquatable<Bounds>
{
    Vector3 m_center, m_extents;
    public Bounds(Vector3 center, Vector3 size) { m_center = center; m_extents = size * 0.5f; }

    public Vector3 center { get => m_center; set => m_center = value; }
    public Vector3 extents { get => m_extents; set => m_extents = value; }
    public Vector3 size { get => m_extents * 2f; set => m_extents = value * 0.5f; }
    public Vector3 min { get => m_center - m_extents; set => SetMinMax(value, max); }
    public Vector3 max { get => m_center + m_extents; set => SetMinMax(min, value); }

    public void SetMinMax(Vector3 min, Vector3 max) { m_extents = (max - min) * 0.5f; m_center = min + m_extents; }
    public void Encapsulate(Vector3 p)
    {
        Vector3 a = min, b = max;
        SetMinMax(new Vector3(Math.Min(a.x, p.x), Math.Min(a.y, p.y), Math.Min(a.z, p.z)),
                  new Vector3(Math.Max(b.x, p.x), Math.Max(b.y, p.y), Math.Max(b.z, p.z)));
    }
    public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
    public void Expand(float amount) => m_extents += new Vector3(amount, amount, amount) * 0.5f;
    public bool Contains(Vector3 p)
    {
        Vector3 a = min, b = max;
        return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
    }
    public bool Intersects(Bounds o)
    {
        Vector3 a = min, b = max, c = o.min, d = o.max;
        return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
    }

    public static bool operator ==(Bounds a, Bounds b) => a.m_center == b.m_center && a.m_extents == b.m_extents;
    public static bool operator !=(Bounds a, Bounds b) => !(a == b);
    public bool Equals(Bounds o) => m_center.Equals(o.m_center) && m_extents.Equals(o.m_extents);
    public override bool Equals(object o) => o is Bounds b && Equals(b);
    public override int GetHashCode() => m_center.GetHashCode() ^ (m_extents.GetHashCode() << 2);
    public override string ToString() => $"Center: {m_center}, Extents: {m_extents}";
}
