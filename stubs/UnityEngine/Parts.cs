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

        public Material(Shader shader)
        {
            name = shader != null ? shader.name : "Material";
        }

        T Get<T>(string key, T fallback) { object v; return values.TryGetValue(key, out v) ? (T)v : fallback; }

        public void SetFloat(string name, float value) { values["float:" + name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { values["offset:" + name] = value; }
        public Vector2 GetTextureOffset(string name) { return Get("offset:" + name, Vector2.zero); }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; }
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
            public bool playOnAwake { get { return system.playOnAwakeValue; } set { system.playOnAwakeValue = value; } }
        }

        MinMaxGradient startColorValue = new MinMaxGradient(Color.white);
        bool playOnAwakeValue = true;
        bool playing;

        public MainModule main { get { return new MainModule(this); } }
        public bool isPlaying { get { return playing; } }

        public void Play(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) p.playing = true; }
        public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) p.playing = false; }

        // Played when its object becomes active while playOnAwake is set, stopped when it goes inactive.
        void OnEnable() { if (playOnAwakeValue) Play(false); }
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

        readonly List<(string state, float time, string function)> events = new List<(string, float, string)>();

        /// <summary>Stand-in only: an animation event the scene gives a state (the engine reads them from its clip).</summary>
        public void AddEvent(string stateName, float time, string functionName) { events.Add((stateName, time, functionName)); }

        /// <summary>Keeps the state name; each event of that state calls its method, after its time, on the behaviours of this GameObject.</summary>
        public void Play(string stateName)
        {
            this.stateName = stateName;
            foreach (var animationEvent in events.FindAll(e => e.state == stateName))
            {
                foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                {
                    if (Engine.FindMethod(behaviour.GetType(), animationEvent.function) != null)
                        Engine.Schedule(animationEvent.time, behaviour, animationEvent.function);
                }
            }
        }
    }
}
