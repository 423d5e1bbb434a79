// Stand-in for the Unity engine's UnityEngine.Object, written for this project.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal string objName = "";

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objName;
        internal virtual void SetName(string value) { objName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : (o == null && IsNull(this));
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        // Destroyed at once: the object compares == null right after.
        public static void Destroy(Object obj) { if (obj is GameObject go) Engine.DestroyGameObject(go); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.comps)
                        if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }
}
