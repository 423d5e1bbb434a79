// Stand-in for the Unity engine's UnityEngine.SceneManagement (scenes built by host-registered builders), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Additive exists here, while Unity also has Single, with value 0.
    /// </summary>
    public enum LoadSceneMode { Additive = 1 }

    internal sealed class SceneData
    {
        public string name;
        public int buildIndex;
        public bool loaded;
    }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }

        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data != null && data.loaded;
    }

    public static class SceneManager
    {
        sealed class Op
        {
            public AsyncOperation op;
            public int builder = -1;
            public SceneData unload;
            public int createdFrame;
        }

        static readonly List<(string name, Action build)> builders = new List<(string, Action)>();
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        static readonly List<Op> ops = new List<Op>();
        static SceneData active, buildingScene;

        internal static void ResetAll()
        {
            builders.Clear(); loaded.Clear(); ops.Clear();
            active = buildingScene = null;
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
        public static Scene GetSceneByName(string name) => new Scene(loaded.Find(s => s.name == name));
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded || !loaded.Contains(scene.data)) throw new ArgumentException("SceneManager.SetActiveScene failed; scene is not loaded and therefore cannot be set active");
            active = scene.data;
            return true;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            int i = builders.FindIndex(b => b.name == sceneName);
            if (i < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            return Queue(new Op { builder = i });
        }

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            SceneData scene = loaded.Find(s => s.buildIndex == sceneBuildIndex);
            // Unloading the last loaded scene is accepted here, while Unity refuses it and returns
            // null.
            if (scene == null) throw new ArgumentException("Scene to unload is invalid");
            return Queue(new Op { unload = scene });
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
                if (!o.op.allowSceneActivation) return;
                ops.RemoveAt(0);
                Build(o.builder);
                o.op.Complete();
            }
        }

        // Loads additively: the first scene loaded becomes the active one.
        static void Build(int index)
        {
            var (name, build) = builders[index];
            var scene = new SceneData { name = name, buildIndex = index };
            loaded.Add(scene);
            if (active == null) active = scene;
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
    }
}
