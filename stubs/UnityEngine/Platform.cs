// Stand-in for the Unity engine's static services: Time, Debug, Application, Screen, Input, QualitySettings,
// LayerMask and the project's layer and tag settings (read from ProjectSettings beside the program), Gizmos.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message?.ToString() ?? "Null"); }
        public static void LogError(object message) { Host.Write("Error: " + message); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        /// <summary>
        /// Settable, with a fixed Android default, where Unity's platform is read-only and reports
        /// the running player.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Only logs the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        /// <summary>
        /// Logs and sets a host flag instead of closing the player as Unity does.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Host.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed portrait 1080 × 1920 and settable, unlike Unity's read-only size of the real
        /// screen.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, A = 97 }

    public static class Input
    {
        static bool mouseHeld, mouseDown, mouseUp;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; }
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is tracked; other buttons always read false, where Unity also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            if (held && !mouseHeld) mouseDown = true;
            if (!held && mouseHeld) mouseUp = true;
            mouseHeld = held;
        }

        internal static void PressKey(KeyCode key) { keysDown.Add(key); }
        internal static void EndFrame() { mouseDown = mouseUp = false; keysDown.Clear(); }
        internal static void Reset() { EndFrame(); mouseHeld = false; mousePosition = Vector3.zero; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static int NameToLayer(string layerName) { return ProjectSettings.Layers.TryGetValue(layerName, out int layer) ? layer : -1; }
    }

    internal static class ProjectSettings
    {
        static string File(string name) { return Path.Combine(AppContext.BaseDirectory, "ProjectSettings", name); }

        internal static readonly Dictionary<string, int> Layers = System.IO.File.ReadAllLines(File("Layers.txt"))
            .Select(l => l.Split(' ')).Where(p => p.Length == 2).ToDictionary(p => p[1], p => int.Parse(p[0]));

        internal static readonly HashSet<string> Tags = new HashSet<string>(System.IO.File.ReadAllLines(File("Tags.txt")).Select(l => l.Trim()).Where(l => l != ""));
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
