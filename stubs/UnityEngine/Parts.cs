// Stands in for the Unity engine's physics, rendering, particle and animation parts, written for this project: they hold state only (no simulation, no drawing).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;

        public void AddForce(Vector3 force) { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            var shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    /// <summary>Keeps every value set on it, by property name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "Material";
        }

        T Get<T>(string key, T fallback) { object v; return values.TryGetValue(key, out v) ? (T)v : fallback; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public void SetFloat(string name, float value) { values["float:" + name] = value; }
        public float GetFloat(string name) { return Get("float:" + name, 0f); }
        public void SetColor(string name, Color value) { values["color:" + name] = value; }
        public Color GetColor(string name) { return Get("color:" + name, Color.white); }
        public void SetTextureOffset(string name, Vector2 value) { values["offset:" + name] = value; }
        public Vector2 GetTextureOffset(string name) { return Get("offset:" + name, Vector2.zero); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;

        // One material per renderer here (the engine would copy it for `material`).
        public Material sharedMaterial
        {
            get { if (shared == null) shared = new Material(Shader.Find("Standard")); return shared; }
            set { shared = value; }
        }
        public Material material { get { return sharedMaterial; } set { shared = value; } }
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        /// <summary>A view on its system, as the engine's module structs are: setting through a copy changes the system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient startColor { get { return system.startColorValue; } set { system.startColorValue = value; } }
        }

        MinMaxGradient startColorValue = new MinMaxGradient(Color.white);
        bool playing;
        bool paused;

        public MainModule main { get { return new MainModule(this); } }
        public bool isPlaying { get { return playing && !paused; } }

        public void Play(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) { p.playing = true; p.paused = false; } }
        public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) { p.playing = false; p.paused = false; } }
        public void Pause(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) if (p.playing) p.paused = true; }
        public void Clear(bool withChildren = true) { }

        // Played when its object becomes active (play on awake), stopped when it goes inactive.
        void OnEnable() { Play(false); }
        void OnDisable() { Stop(false); }

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            if (!withChildren) return new[] { this };
            return gameObject.GetComponentsInChildren<ParticleSystem>();
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last given to Play (stand-in only; the engine would read it from the state machine).</summary>
        public string stateName { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { this.stateName = stateName; }
    }
}
