// Stand-in for the Unity engine's Transform and RectTransform, written for this project.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lp = Vector3.zero;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value.normalized; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? lr : (parentT.rotation * lr).normalized;
            set => lr = parentT == null ? value.normalized : (Quaternion.Inverse(parentT.rotation) * value).normalized;
        }
        /// <summary>
        /// Internal here, while Unity makes lossyScale, TransformPoint and InverseTransformPoint
        /// public.
        /// </summary>
        internal Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lr * Vector3.Scale(ls, p) + lp;
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
            v = Quaternion.Inverse(lr) * (v - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        // Hierarchy
        public Transform parent => parentT;
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, null) || p.destroyed) p = null;
            if (p == parentT || destroyed) return;
            for (var t = p; t != null; t = t.parentT) if (t == this) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            var scene = root.go.sceneData;
            parentT?.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this); else go.sceneData = scene;
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                if (p == null) ls = ws;
                else { var ps = p.lossyScale; ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z)); }
            }
            Engine.RefreshTree(go);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.go.objName == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        // Live, index-based, as the engine iterates children.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }
        /// <summary>
        /// This is the x and y of localPosition here. Unity measures it from the anchor reference
        /// point, so the two differ unless anchors and pivot coincide.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(lp.x, lp.y);
            set => lp = new Vector3(value.x, value.y, lp.z);
        }
    }

    public class UnityException : System.Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
