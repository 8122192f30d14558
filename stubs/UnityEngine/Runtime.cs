// Stand-in for the Unity engine's services (UnityEngine), not the real engine: time, input, screen,
// scene loading, saved prefs, resources, logging and the device. The host feeds input through the
// stand-in's own setters.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset() { deltaTime = 0; time = 0; timeScale = 1; }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0
    }

    public struct AccelerationEvent
    {
        public Vector3 acceleration;
        public float deltaTime;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> before = new HashSet<KeyCode>();
        private static HashSet<KeyCode> last = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool multiTouchEnabled;
        /// <summary>The host sets the device's reading and its events.</summary>
        public static Vector3 acceleration;
        public static AccelerationEvent[] accelerationEvents = new AccelerationEvent[0];

        /// <summary>The stand-in's own: the host holds or lets go of a key (Mouse0 is the left button).</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key); else held.Remove(key);
        }

        /// <summary>The stand-in's own: the host sets a virtual axis such as "Horizontal".</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void NextFrame()
        {
            before = last;
            last = new HashSet<KeyCode>(held);
        }

        internal static void Reset()
        {
            held.Clear(); before.Clear(); last.Clear(); axes.Clear();
            acceleration = Vector3.zero;
            accelerationEvents = new AccelerationEvent[0];
        }

        public static bool GetKey(KeyCode key) { return last.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return last.Contains(key) && !before.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !last.Contains(key) && before.Contains(key); }
        public static bool GetMouseButton(int button) { return button == 0 && GetKey(KeyCode.Mouse0); }

        public static float GetAxis(string name)
        {
            float v;
            return axes.TryGetValue(name, out v) ? v : 0;
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer, IPhonePlayer, Android, WP8Player }

    public static class Application
    {
        public static string loadedLevelName = string.Empty;
        /// <summary>A desktop player, as the stand-in runs on a desktop.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get { return false; } }
        public static bool isWebPlayer { get { return false; } }
        public static bool isLoadingLevel { get { return Engine.pendingLevel != null; } }

        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
            Engine.pendingAdditive = false;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation();
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            Engine.pendingLevel = name;
            Engine.pendingAdditive = true;
            return new AsyncOperation();
        }
    }

    /// <summary>Kept in a file so that saved progress survives a restart: PLAYERPREFS_FILE names it,
    /// else playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.LastIndexOf('=');
                        int v;
                        if (eq > 0 && int.TryParse(line.Substring(eq + 1), out v)) values[line.Substring(0, eq)] = v;
                    }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> p in Values) lines.Add(p.Key + "=" + p.Value);
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The stand-in's own: the host gives an asset under a path; a GameObject becomes a prefab.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) Engine.MakePrefab(go);
            assets[path] = asset;
        }

        internal static void Reset() { assets.Clear(); }

        /// <summary>A path the host did not give loads a blank placeholder: missing art.</summary>
        public static Object Load(string path)
        {
            Object asset;
            if (assets.TryGetValue(path, out asset)) return asset;
            GameObject blank = Engine.MakePrefab(new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
            assets[path] = blank;
            return blank;
        }

        public static Object Load(string path, Type type) { return Load(path); }
    }

    public static class Debug
    {
        /// <summary>The stand-in's own record of what was logged; each line also goes to standard error.</summary>
        public static readonly List<string> messages = new List<string>();

        static void Write(string kind, object message)
        {
            string line = kind + message;
            messages.Add(line);
            Console.Error.WriteLine(line);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("warning: ", message); }
        public static void LogError(object message) { Write("error: ", message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    /// <summary>Device stand-in: nothing vibrates or plays; the calls return at once and are counted.</summary>
    public static class Handheld
    {
        public static int vibrations;
        public static string lastMovie;

        public static void Vibrate() { vibrations++; }

        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
        {
            lastMovie = path;
        }
    }
}
