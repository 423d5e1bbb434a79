// Stand-in for the Unity engine's Time, Input, KeyCode, Screen, Debug, PlayerPrefs, Application and QualitySettings, written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        public static float time => (float)timeD;
        public static float deltaTime => Engine.FrameTime;
        public static int frameCount { get; private set; }
        // No scene here is loaded other than additively, so the level loaded with the first frame.
        public static float timeSinceLevelLoad => time;

        internal static void Advance(float dt) { frameCount++; timeD = frameCount * (double)dt; }
        internal static void ResetClock() { timeD = 0; frameCount = 0; }
    }

    public static class Input
    {
        static HashSet<KeyCode> next = new HashSet<KeyCode>(), now = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => now.Contains(key);
        internal static void Press(KeyCode key) => next.Add(key);
        internal static void BeginFrame() { now = next; next = new HashSet<KeyCode>(); }
        internal static void EndFrame() => now.Clear();
        internal static void Clear() { next.Clear(); now.Clear(); }
    }

    public enum KeyCode
    {
        Escape = 27, U = 117,
    }

    public static class Screen
    {
        // Settable by the host; 1920x1080 by default.
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Debug
    {
        /// <summary>
        /// Always false here, while in Unity it is true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        public static void Log(object message) => Console.Out.WriteLine("[log] " + (message ?? "Null"));
        public static void LogError(object message) => Console.Out.WriteLine("[error] " + (message ?? "Null"));
    }

    // In memory; Engine.Reset clears it.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        internal static void Clear() => values.Clear();
        public static void Save() { }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1, IPhonePlayer = 8, Android = 11,
    }

    public enum SystemLanguage
    {
        Basque = 2, Catalan = 5, Chinese = 6, Dutch = 9, English = 10, French = 14, German = 15, Italian = 21,
        Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30, Spanish = 34, ChineseSimplified = 40,
        ChineseTraditional = 41, Unknown = 42,
    }

    public static class Application
    {
        // platform and systemLanguage are settable by the host.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; }

        /// <summary>
        /// Prints the url instead of opening it, as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("[url] " + url);

        internal static void ResetSettings()
        {
            platform = RuntimePlatform.Android;
            systemLanguage = SystemLanguage.English;
        }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which switches the quality level.
        /// </summary>
        public static void SetQualityLevel(int index) { }
    }
}
