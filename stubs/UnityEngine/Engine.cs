// Stand-in for the Unity engine's player loop and object registry: the host API (Engine) written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long, while Unity's frame time varies.
        /// </summary>
        internal const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Component> pendingStart = new List<Component>();
        static readonly List<Timer> timers = new List<Timer>();
        static long nextSeq;
        internal static int building;

        class Timer { public double due; public MonoBehaviour owner; public string method; }

        // ---------------- host API ----------------

        public static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (var c in go.comps) c.destroyed = true;
            }
            objects.Clear(); components.Clear(); pendingAwake.Clear(); pendingStart.Clear(); timers.Clear();
            building = 0;
            Coroutines.Clear();
            SceneManager.ResetAll();
            Time.ResetClock();
            PlayerPrefs.Clear();
            Input.Clear();
            Screen.width = 1920; Screen.height = 1080;
            Application.ResetSettings();
            Random.Seed(0);
            DG.Tweening.TweenRunner.Reset();
            UnityEngine.EventSystems.Pointer.Reset();
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            SceneManager.ProcessOperations();
            FlushPendingAwake();
            RunStarts();
            // Only Update runs here. Unity also calls LateUpdate after Update, and FixedUpdate on
            // its own step.
            foreach (var c in components.ToArray())
                if (!c.destroyed && c.started && c.enabledState) Call(c, "Update");
            RunTimers();
            Coroutines.Step();
            DG.Tweening.TweenRunner.Tick(Time.deltaTime);
            Coroutines.EndOfFrame();
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void PressKey(KeyCode key) => Input.Press(key);
        public static void Seed(int seed) => Random.Seed(seed);

        // Path of names from a scene root, e.g. "Lobby/ATM"; roots of loaded scenes first, then any other root.
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string[] parts = path.Split('/');
            var roots = new List<GameObject>();
            foreach (var s in SceneManager.loaded) roots.AddRange(RootsOf(s));
            var seen = new HashSet<GameObject>(roots);
            foreach (var go in objects) if (!go.destroyed && go.tr.parentT == null && !seen.Contains(go)) roots.Add(go);
            foreach (var r in roots)
            {
                var hit = FindPath(r.tr, parts, 0);
                if (hit != null) return hit.go;
            }
            return null;
        }
        static Transform FindPath(Transform t, string[] parts, int i)
        {
            if (t.go.objName != parts[i]) return null;
            if (i == parts.Length - 1) return t;
            foreach (var c in t.children.ToArray())
            {
                var hit = FindPath(c, parts, i + 1);
                if (hit != null) return hit;
            }
            return null;
        }

        // ---------------- registry ----------------

        internal static void Register(GameObject go)
        {
            go.sceneData = SceneManager.SceneForNewObject();
            objects.Add(go);
            RegisterComponent(go.tr);
        }
        internal static void RegisterComponent(Component c)
        {
            c.seq = ++nextSeq;
            components.Add(c);
        }
        internal static List<GameObject> RootsOf(SceneData s)
        {
            var list = new List<GameObject>();
            foreach (var go in objects) if (!go.destroyed && go.tr.parentT == null && go.sceneData == s) list.Add(go);
            return list;
        }

        // ---------------- life cycle ----------------

        internal static void RefreshTree(GameObject go)
        {
            foreach (var c in go.comps.ToArray()) Refresh(c);
            foreach (var ch in go.tr.children.ToArray()) RefreshTree(ch.go);
        }

        // Brings a component's Awake/OnEnable/OnDisable in line with its object's state.
        internal static void Refresh(Component c)
        {
            if (c.destroyed || c.go == null || c.go.beingDestroyed) return;
            var go = c.go;
            bool active = go.activeInHierarchy;
            if (active && !c.awoken)
            {
                if (building > 0)
                {
                    if (!c.pendingAwake) { c.pendingAwake = true; pendingAwake.Add(c); }
                    return;
                }
                c.awoken = true;
                Call(c, "Awake");
                if (c.destroyed) return;
                active = go.activeInHierarchy;
            }
            if (!c.awoken) return;
            bool want = active && c.LifeEnabled;
            if (want && !c.enabledState)
            {
                c.enabledState = true;
                if (!c.started && !c.queuedStart) { c.queuedStart = true; pendingStart.Add(c); }
                Call(c, "OnEnable");
            }
            else if (!want && c.enabledState)
            {
                c.enabledState = false;
                Call(c, "OnDisable");
            }
            if (!go.activeInHierarchy && c is MonoBehaviour mb) Coroutines.StopAll(mb);
        }

        // Runs the Awake/OnEnable held back while a scene was being built, in creation order.
        internal static void FlushPendingAwake()
        {
            if (building > 0 || pendingAwake.Count == 0) return;
            var list = pendingAwake.ToArray();
            pendingAwake.Clear();
            Array.Sort(list, (a, b) => a.seq.CompareTo(b.seq));
            foreach (var c in list) { c.pendingAwake = false; Refresh(c); }
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var c in list)
                {
                    c.queuedStart = false;
                    if (c.destroyed || c.started || !c.enabledState) continue;
                    c.started = true;
                    Call(c, "Start");
                }
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed || go.beingDestroyed) return;
            var tree = new List<GameObject>();
            Collect(go, tree);
            foreach (var g in tree) foreach (var c in g.comps.ToArray())
                    if (c.enabledState && !c.destroyed) { c.enabledState = false; Call(c, "OnDisable"); }
            foreach (var g in tree) g.beingDestroyed = true;
            foreach (var g in tree) foreach (var c in g.comps.ToArray())
                    if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
            go.tr.parentT?.children.Remove(go.tr);
            foreach (var g in tree)
            {
                foreach (var c in g.comps) Forget(c);
                g.destroyed = true;
            }
            Compact();
        }
        static void Compact()
        {
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
            pendingStart.RemoveAll(c => c.destroyed);
            pendingAwake.RemoveAll(c => c.destroyed);
        }
        static void Collect(GameObject go, List<GameObject> into)
        {
            if (go.destroyed || go.beingDestroyed) return;
            into.Add(go);
            foreach (var ch in go.tr.children.ToArray()) Collect(ch.go, into);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            c.enabledState = false;
            if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); CancelInvoke(mb); }
        }

        // ---------------- messages ----------------

        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        // The most derived parameterless method of that name, private ones of base classes included.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m != null) break;
            }
            methodCache[(type, name)] = m;
            return m;
        }

        internal static void Call(Component c, string name)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null) return;
            object r = Invoke(m, c);
            // Any message returning an IEnumerator becomes a coroutine here. Unity allows that for
            // Start but rejects it for Awake and Update.
            if (r is IEnumerator e && c is MonoBehaviour mb) Coroutines.Start(mb, e);
        }
        static object Invoke(MethodInfo m, object target)
        {
            try { return m.Invoke(target, null); }
            catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); }
            return null;
        }

        // As the engine does: an exception in game code is logged and the frame goes on.
        internal static void LogException(Exception ex)
        {
            Console.Out.WriteLine("[error] " + ex.GetType().Name + ": " + ex.Message);
            Console.Error.WriteLine(ex);
        }

        // ---------------- Invoke ----------------

        internal static void Schedule(float delay, MonoBehaviour owner, string method)
            => timers.Add(new Timer { due = Time.timeD + delay, owner = owner, method = method });

        internal static void CancelInvoke(MonoBehaviour owner) => timers.RemoveAll(t => t.owner == (object)owner);

        static void RunTimers()
        {
            var due = timers.FindAll(t => t.due <= Time.timeD + 1e-6);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (var t in due)
            {
                if (!timers.Remove(t)) continue;
                if (t.owner == null) continue;
                var m = FindMethod(t.owner.GetType(), t.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                else Invoke(m, t.owner);
            }
        }
    }
}
