// Stand-in for the Unity engine's Component, Behaviour, MonoBehaviour and ScriptableObject, written for this project.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        // Life-cycle state kept by Engine.
        internal long seq;
        internal bool awoken, started, enabledState, pendingAwake, queuedStart;

        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        internal override string GetName() => go != null ? go.name : objName;
        internal override void SetName(string value) { if (go != null) go.name = value; else objName = value; }
        internal virtual bool LifeEnabled => true;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set { if (enabledField == value) return; enabledField = value; if (go != null && !destroyed) Engine.Refresh(this); }
        }
        internal override bool LifeEnabled => enabledField;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);

        public void Invoke(string methodName, float time) => Engine.Schedule(time, this, methodName);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unlike Unity, this never calls Awake or OnEnable on the new object.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }
}
