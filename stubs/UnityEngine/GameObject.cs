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

        public GameObject(string name) : this(name, null) { }
        /// <summary>components: only typeof(RectTransform) is passed here, for a RectTransform in place of the Transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            objName = name;
            // Any other type in components is ignored here, unlike Unity, which adds each one as a
            // component.
            bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            comps.Add(tr);
            Engine.Register(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => !destroyed && activeSelfField && (tr.parentT == null || tr.parentT.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfField == value) return;
            activeSelfField = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            if (destroyed) return null;
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.go = this;
            comps.Add(c);
            Engine.RegisterComponent(c);
            Engine.Refresh(c);
            return c;
        }

        static bool Live(Component c) => !c.destroyed;

        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (Live(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in comps.ToArray()) if (Live(c) && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
        Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (var ch in tr.children.ToArray())
            {
                var r = ch.go.GetComponentInChildren(type);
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
        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in comps.ToArray()) if (Live(c) && c is T t) list.Add(t);
            foreach (var ch in tr.children.ToArray()) ch.go.CollectInChildren(list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = tr; t != null; t = t.parentT)
            {
                if (!t.go.activeInHierarchy) continue;
                var c = t.go.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }
        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (var t = tr; t != null; t = t.parentT)
                if (t.go.activeInHierarchy) list.AddRange(t.go.GetComponents<T>());
            return list.ToArray();
        }
    }
}
