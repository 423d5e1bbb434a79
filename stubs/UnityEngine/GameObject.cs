// Stand-in for the Unity engine's GameObject, written for this project.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool activeSelfField = true;
        internal SceneData sceneData;
        internal bool beingDestroyed;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            objName = name;
            bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            comps.Add(tr);
            Engine.Register(this);
            if (components != null)
                foreach (var t in components)
                    if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => !destroyed && activeSelfField && (tr.parentT == null || tr.parentT.go.activeInHierarchy);
        public Scene scene => new Scene(tr.root.go.sceneData);

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfField == value) return;
            activeSelfField = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (destroyed) return null;
            if (type == typeof(RectTransform)) return tr is RectTransform rt0 ? rt0 : ToRectTransform();
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            Engine.RegisterComponent(c);
            Engine.Refresh(c);
            return c;
        }

        RectTransform ToRectTransform()
        {
            var rt = new RectTransform { go = this, parentT = tr.parentT, lp = tr.lp, lr = tr.lr, ls = tr.ls };
            rt.children.AddRange(tr.children);
            foreach (var ch in rt.children) ch.parentT = rt;
            if (tr.parentT != null) tr.parentT.children[tr.parentT.children.IndexOf(tr)] = rt;
            comps[comps.IndexOf(tr)] = rt;
            Engine.ReplaceComponent(tr, rt);
            tr = rt;
            return rt;
        }

        static bool Live(Component c) => !c.destroyed;

        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (Live(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (var c in comps) if (Live(c) && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in comps.ToArray()) if (Live(c) && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (var ch in tr.children.ToArray())
            {
                var r = ch.go.GetComponentInChildren(type, includeInactive);
                if (r != null) return r;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            CollectInChildren(list, includeInactive);
            return list.FindAll(c => type.IsInstanceOfType(c)).ToArray();
        }
        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in comps.ToArray()) if (Live(c) && c is T t) list.Add(t);
            foreach (var ch in tr.children.ToArray()) ch.go.CollectInChildren(list, includeInactive);
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
        public Component GetComponentInParent(Type type) => GetComponentInParent(type, false);
        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (var t = tr; t != null; t = t.parentT)
            {
                if (!includeInactive && !t.go.activeInHierarchy) continue;
                var c = t.go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = tr; t != null; t = t.parentT)
                if (includeInactive || t.go.activeInHierarchy) list.AddRange(t.go.GetComponents<T>());
            return list.ToArray();
        }
    }
}
