// Stand-in for the Unity engine's Time, Input, KeyCode, Screen, Debug, PlayerPrefs, Application and QualitySettings, written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, levelLoadTime;
        public static float time => (float)timeD;
        public static float deltaTime => Engine.FrameTime * timeScale;
        public static float timeSinceLevelLoad => (float)(timeD - levelLoadTime);
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt) { frameCount++; timeD = frameCount * (double)dt; }
        internal static void LevelLoaded() { levelLoadTime = timeD; }
        internal static void ResetClock() { timeD = 0; levelLoadTime = 0; frameCount = 0; timeScale = 1f; }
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
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Menu = 319, Mouse0 = 323, Mouse1, Mouse2,
    }

    public static class Screen
    {
        // Settable by the host; 1920x1080 by default.
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Debug
    {
        public static bool isDebugBuild => false;
        public static void Log(object message) => Console.Out.WriteLine("[log] " + (message ?? "Null"));
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.Out.WriteLine("[warning] " + (message ?? "Null"));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.Out.WriteLine("[error] " + (message ?? "Null"));
        public static void LogError(object message, Object context) => LogError(message);
    }

    // In memory; Engine.Reset clears it.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
        public static void Save() { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20,
        PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32,
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
        Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42,
    }

    public static class Application
    {
        // platform and systemLanguage are settable by the host.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) => Console.Out.WriteLine("[url] " + url);
        public static void Quit() { Console.Out.WriteLine("[quit]"); Engine.hasQuit = true; }

        internal static void ResetSettings()
        {
            platform = RuntimePlatform.Android;
            systemLanguage = SystemLanguage.English;
            targetFrameRate = -1;
        }
    }

    public static class QualitySettings
    {
        internal static int level = 3;
        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        internal static void Reset() => level = 3;
    }
}
