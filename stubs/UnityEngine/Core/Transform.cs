// Stand-in for the Unity engine (UnityEngine.dll): Transform, the object hierarchy and local/world space.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTf;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal void CopyFrom(Transform other)
        {
            gameObject = other.gameObject;
            localPos = other.localPos; localRot = other.localRot; localScl = other.localScl;
            parentTf = other.parentTf;
            if (parentTf != null) parentTf.children[parentTf.children.IndexOf(other)] = this;
            children.AddRange(other.children);
            foreach (var c in children) c.parentTf = this;
        }

        bool changed = true;

        /// <summary>Set by every change of this transform or of one above it; the code clears it.</summary>
        public bool hasChanged { get { return changed; } set { changed = value; } }

        void Changed() { foreach (var t in Engine.Below(this)) t.changed = true; }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; Changed(); } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; Changed(); } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; Changed(); } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentTf == null ? localPos : parentTf.TransformPoint(localPos); }
            set { localPosition = parentTf == null ? value : parentTf.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTf == null ? localRot : parentTf.rotation * localRot; }
            set { localRotation = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale { get { return parentTf == null ? localScl : Vector3.Scale(parentTf.lossyScale, localScl); } }

        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = FromTo(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = FromTo(Vector3.up, value); } }
        /// <summary>
        /// There is no setter here, unlike Unity, where assigning forward turns the transform to
        /// face that direction.
        /// </summary>
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform parent { get { return parentTf; } set { SetParent(value); } }

        public Transform root { get { var t = this; while (t.parentTf != null) t = t.parentTf; return t; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTf) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (parentTf != null) parentTf.children.Remove(this);
            parentTf = p;
            if (p != null) p.children.Add(this);
            Changed();
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) Engine.ActivationChanged(gameObject, nowActive);
        }

        public void SetAsLastSibling() { if (parentTf != null) { parentTf.children.Remove(this); parentTf.children.Add(this); } }
        public void SetAsFirstSibling() { if (parentTf != null) { parentTf.children.Remove(this); parentTf.children.Insert(0, this); } }
        /// <summary>
        /// A root object is never reordered here and always reports index 0, unlike Unity, where
        /// SetAsFirstSibling, SetAsLastSibling and GetSiblingIndex work on the order of root
        /// objects in the scene.
        /// </summary>
        public int GetSiblingIndex() { return parentTf == null ? 0 : parentTf.children.IndexOf(this); }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentTf) if (t == p) return true; return false; }

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localPos + localRot * Vector3.Scale(localScl, p);
            return parentTf == null ? local : parentTf.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = parentTf == null ? p : parentTf.InverseTransformPoint(p);
            var r = Quaternion.Inverse(localRot) * (q - localPos);
            return new Vector3(Div(r.x, localScl.x), Div(r.y, localScl.y), Div(r.z, localScl.z));
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space space) { position += space == Space.Self ? TransformDirection(t) : t; }

        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(Vector3 euler, Space space)
        {
            var q = Quaternion.Euler(euler);
            if (space == Space.Self) localRotation = localRot * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var m = Matrix4x4.TRS(localPos, localRot, localScl);
                return parentTf == null ? m : parentTf.localToWorldMatrix * m;
            }
        }

        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        static Quaternion FromTo(Vector3 from, Vector3 to)
        {
            var axis = Vector3.Cross(from, to);
            if (axis.sqrMagnitude < 1e-12f) axis = Vector3.Dot(from, to) < 0 ? (from == Vector3.right ? Vector3.up : Vector3.forward) : Vector3.forward;
            return Quaternion.AngleAxis(Vector3.Angle(from, to), axis);
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
