// Stand-in for UnityEngine's Time, Debug, Input (with KeyCode, Touch, TouchPhase), Screen, Application, RuntimePlatform, PlayerPrefs and LayerMask, with the project settings file (headless engine stand-in).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // Fixed frame step (Engine.FrameStep), never the wall clock.
    public static class Time
    {
        internal static double timeD, fixedTimeD;
        internal static bool inFixed;
        private static float dt = Engine.FrameStep, scale = 1f;

        public static float timeScale
        {
            get { return scale; }
            set
            {
                if (value < 0f || value > 100f) { Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); return; }
                scale = value;
            }
        }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
        /// <summary>
        /// Always the fixed frame step, ignoring timeScale, where Unity measures the real time that
        /// has passed.
        /// </summary>
        public static float unscaledDeltaTime { get { return Engine.FrameStep; } }
        /// <summary>
        /// A fixed 0.02 with no setter, where Unity's value can be set and 0.02 is only its
        /// default.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)Now; } }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Frame count times the frame step rather than wall time as in Unity, so it stands still
        /// within a frame and restarts at 0 after ResetClock.
        /// </summary>
        public static float realtimeSinceStartup { get { return frameCount * Engine.FrameStep; } }
        internal static double Now { get { return inFixed ? fixedTimeD : timeD; } }

        internal static void BeginFrame()
        {
            frameCount++;
            dt = Engine.FrameStep * scale;
            timeD += dt;
        }

        internal static void ResetClock()
        {
            timeD = fixedTimeD = 0;
            inFixed = false;
            scale = 1f;
            dt = Engine.FrameStep;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }
        public static void LogException(Exception e) { Console.Out.WriteLine("Error: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace); }
        private static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // Fed by the host and tests: PressKey (down during the next frame) and SetMouse. There are no touches.
    public static class Input
    {
        private static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        private static Vector3 mouse;
        private static bool held, pressedSince, releasedSince, downFrame, upFrame;

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Only button 0 is tracked; buttons 1 and 2, which Unity reports, always give false here.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && (held || downFrame); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && downFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && upFrame; }
        /// <summary>
        /// Always 0 here, so no caller ever sees a touch, unlike Unity on touch devices.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

        public static void PressKey(KeyCode key) { pending.Add(key); }
        public static void SetMouse(Vector3 screenPos, bool buttonDown)
        {
            mouse = screenPos;
            if (buttonDown && !held) pressedSince = true;
            if (!buttonDown && held) releasedSince = true;
            held = buttonDown;
        }

        internal static void BeginFrame()
        {
            down = pending;
            pending = new HashSet<KeyCode>();
            downFrame = pressedSince; upFrame = releasedSince;
            pressedSince = releasedSince = false;
        }

        internal static void ResetState()
        {
            pending.Clear(); down.Clear();
            mouse = Vector3.zero;
            held = pressedSince = releasedSince = downFrame = upFrame = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Read from the project settings (1920 by 1080 unless the file says otherwise), not from a
        /// real window as in Unity.
        /// </summary>
        public static int width { get { return ProjectSettings.Current.screenWidth; } }
        public static int height { get { return ProjectSettings.Current.screenHeight; } }
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, LinuxPlayer = 13 }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                // Comes from GAME_DATA_PATH or a GameData folder beside the program, created on
                // each read, instead of the per-platform folder Unity picks.
                if (string.IsNullOrEmpty(p)) p = Path.Combine(AppContext.BaseDirectory, "GameData");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string identifier { get { return ProjectSettings.Current.identifier; } }
        public static string productName { get { return ProjectSettings.Current.productName; } }
        /// <summary>
        /// Fixed to LinuxPlayer whatever the host, where Unity reports the platform that is
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Only logs the URL; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    // Kept in <persistentDataPath>/PlayerPrefs.json, written on every change.
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints;
        private static Dictionary<string, string> strings;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            ints = new Dictionary<string, int>(); strings = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
            {
                JsonElement e;
                if (doc.RootElement.TryGetProperty("ints", out e)) foreach (JsonProperty p in e.EnumerateObject()) ints[p.Name] = p.Value.GetInt32();
                if (doc.RootElement.TryGetProperty("strings", out e)) foreach (JsonProperty p in e.EnumerateObject()) strings[p.Name] = p.Value.GetString();
            }
        }

        private static void Loaded() { if (ints == null) Load(); }

        public static void Save()
        {
            Loaded();
            File.WriteAllText(FilePath, JsonSerializer.Serialize(new { ints, strings }, new JsonSerializerOptions { WriteIndented = true }));
        }

        private static void Remove(string key) { ints.Remove(key); strings.Remove(key); }

        public static int GetInt(string key, int defaultValue = 0) { Loaded(); return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { Loaded(); return strings.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Each Set writes the whole file at once, where Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Loaded(); Remove(key); ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Loaded(); Remove(key); strings[key] = value; Save(); }
        public static bool HasKey(string key) { Loaded(); return ints.ContainsKey(key) || strings.ContainsKey(key); }
        public static void DeleteAll() { Loaded(); ints.Clear(); strings.Clear(); Save(); }
    }

    public struct LayerMask
    {
        private int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(ProjectSettings.Current.layers, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int i = NameToLayer(n); if (i >= 0) m |= 1 << i; }
            return m;
        }
    }

    // ProjectSettings.json beside the Resources folder (else beside the program): layers, tags, sorting layers, screen size, identifier.
    internal sealed class ProjectSettings
    {
        public string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public string[] tags = { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };
        public string[] sortingLayers = { "Default" };
        public int screenWidth = 1920, screenHeight = 1080;
        public string identifier = "com.zendara.defence", productName = "Defence";

        private static ProjectSettings current;
        private static string currentRoot;

        internal static ProjectSettings Current
        {
            get
            {
                if (current != null && currentRoot == Engine.ResourcesRoot) return current;
                currentRoot = Engine.ResourcesRoot;
                current = new ProjectSettings();
                string file = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Engine.ResourcesRoot).TrimEnd('/', '\\')), "ProjectSettings.json");
                if (!File.Exists(file)) file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings.json");
                if (!File.Exists(file)) return current;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    JsonElement r = doc.RootElement, e;
                    if (r.TryGetProperty("layers", out e)) current.layers = Strings(e);
                    if (r.TryGetProperty("tags", out e)) current.tags = Strings(e);
                    if (r.TryGetProperty("sortingLayers", out e)) current.sortingLayers = Strings(e);
                    if (r.TryGetProperty("screenWidth", out e)) current.screenWidth = e.GetInt32();
                    if (r.TryGetProperty("screenHeight", out e)) current.screenHeight = e.GetInt32();
                    if (r.TryGetProperty("identifier", out e)) current.identifier = e.GetString();
                    if (r.TryGetProperty("productName", out e)) current.productName = e.GetString();
                }
                return current;
            }
        }

        private static string[] Strings(JsonElement e)
        {
            var list = new List<string>();
            foreach (JsonElement s in e.EnumerateArray()) list.Add(s.GetString());
            return list.ToArray();
        }
    }
}
