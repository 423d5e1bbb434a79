// Stand-in for the Unity engine's UnityEngine.SceneManagement (scenes built by host-registered builders), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        public string name;
        public int buildIndex;
        public bool loaded;
        public int handle;
    }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }

        public string name => data?.name;
        public string path => data == null ? null : "Assets/Scenes/" + data.name + ".unity";
        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data != null && data.loaded;
        public int handle => data?.handle ?? 0;
        public bool IsValid() => data != null;
        public GameObject[] GetRootGameObjects() => data == null ? new GameObject[0] : Engine.RootsOf(data).ToArray();

        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => handle;
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        sealed class Op
        {
            public AsyncOperation op;
            public int builder = -1;
            public LoadSceneMode mode;
            public SceneData unload;
            public int createdFrame;
        }

        static readonly List<(string name, Action build)> builders = new List<(string, Action)>();
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        static readonly List<Op> ops = new List<Op>();
        static SceneData active, ddol, buildingScene;
        static int nextHandle;

        internal static void ResetAll()
        {
            builders.Clear(); loaded.Clear(); ops.Clear();
            active = ddol = buildingScene = null;
        }

        // Host API: the builder creates the scene's objects; its index is the registration order.
        public static void RegisterBuilder(string sceneName, Action build)
        {
            int i = builders.FindIndex(b => b.name == sceneName);
            if (i >= 0) builders[i] = (sceneName, build);
            else builders.Add((sceneName, build));
        }

        public static int sceneCount => loaded.Count;
        public static Scene GetSceneAt(int index)
        {
            if (index < 0 || index >= loaded.Count) throw new ArgumentException("Invalid scene index " + index);
            return new Scene(loaded[index]);
        }
        public static Scene GetSceneByName(string name)
        {
            foreach (var s in loaded) if (s.name == name) return new Scene(s);
            return new Scene(null);
        }
        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (var s in loaded) if (s.buildIndex == buildIndex) return new Scene(s);
            return new Scene(null);
        }
        public static Scene GetActiveScene() => new Scene(active);
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded || !loaded.Contains(scene.data)) throw new ArgumentException("SceneManager.SetActiveScene failed; scene is not loaded and therefore cannot be set active");
            active = scene.data;
            return true;
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            int i = IndexOf(sceneName);
            if (i >= 0) Build(i, mode);
        }
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (CheckIndex(sceneBuildIndex)) Build(sceneBuildIndex, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            int i = IndexOf(sceneName);
            return i < 0 ? null : Queue(new Op { builder = i, mode = mode });
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
            => CheckIndex(sceneBuildIndex) ? Queue(new Op { builder = sceneBuildIndex, mode = mode }) : null;

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));
        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.IsValid() || !loaded.Contains(scene.data)) throw new ArgumentException("Scene to unload is invalid");
            if (loaded.Count <= 1)
            {
                Debug.LogError("Unloading the last loaded scene " + scene.path + "(build index: " + scene.buildIndex + "), is not supported. Please use SceneManager.LoadScene()/EditorSceneManager.OpenScene() to switch to another scene.");
                return null;
            }
            return Queue(new Op { unload = scene.data });
        }

        static int IndexOf(string sceneName)
        {
            int i = builders.FindIndex(b => b.name == sceneName);
            if (i < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return i;
        }
        static bool CheckIndex(int i)
        {
            if (i >= 0 && i < builders.Count) return true;
            Debug.LogError("Cannot load scene: Invalid scene with build index " + i);
            return false;
        }
        static AsyncOperation Queue(Op o)
        {
            o.op = new AsyncOperation();
            o.createdFrame = Time.frameCount;
            ops.Add(o);
            return o.op;
        }

        // Called at the start of each frame: the queue runs in order; a load waiting for activation holds the rest.
        internal static void ProcessOperations()
        {
            while (ops.Count > 0)
            {
                var o = ops[0];
                if (o.createdFrame >= Time.frameCount) return;
                if (o.unload != null)
                {
                    ops.RemoveAt(0);
                    if (loaded.Contains(o.unload)) Unload(o.unload);
                    o.op.Complete();
                    continue;
                }
                if (o.op.progress < 0.9f) o.op.progress = 0.9f;
                if (!o.op.allowSceneActivation) return;
                ops.RemoveAt(0);
                Build(o.builder, o.mode);
                o.op.Complete();
            }
        }

        static void Build(int index, LoadSceneMode mode)
        {
            var (name, build) = builders[index];
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in loaded.ToArray()) Unload(s);
                foreach (var go in Engine.objects.ToArray())
                    if (!go.destroyed && go.tr.parentT == null && (ddol == null || go.sceneData != ddol)) Object.Destroy(go);
                Time.LevelLoaded();
            }
            var scene = new SceneData { name = name, buildIndex = index, handle = ++nextHandle };
            loaded.Add(scene);
            if (active == null || mode == LoadSceneMode.Single) active = scene;
            var previous = buildingScene;
            buildingScene = scene;
            Engine.building++;
            try { build?.Invoke(); }
            catch (Exception ex) { Engine.LogException(ex); }
            finally { Engine.building--; buildingScene = previous; }
            scene.loaded = true;
            Engine.FlushPendingAwake();
            Console.Out.WriteLine("[scene] loaded " + name);
        }

        static void Unload(SceneData s)
        {
            foreach (var go in Engine.RootsOf(s)) Object.Destroy(go);
            s.loaded = false;
            loaded.Remove(s);
            if (active == s) active = loaded.Count > 0 ? loaded[0] : null;
            Console.Out.WriteLine("[scene] unloaded " + s.name);
        }

        internal static SceneData SceneForNewObject() => buildingScene ?? active;

        internal static void MarkDontDestroy(GameObject root)
        {
            if (ddol == null) ddol = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true, handle = ++nextHandle };
            root.sceneData = ddol;
        }
    }
}
