// Stand-in for Unity's services: PlayerPrefs (kept in memory), Application (scene loads are recorded,
// as there are no scene files), Input and Screen (a device that the host sets), AudioListener,
// WaitForSeconds and AsyncOperation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A background scene load: progress rises each frame, holds at 0.9 until activation is allowed.</summary>
    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation = true;

        internal void Advance()
        {
            if (progress < 0.9f) progress = Mathf.Min(0.9f, progress + 0.3f);
            else if (allowSceneActivation)
            {
                progress = 1;
                isDone = true;
                Engine.loads.Remove(this);
                Application.LoadLevel(scene);
            }
        }
    }

    public static class Application
    {
        static readonly List<string> build = new List<string>();
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; }

        internal static void Reset()
        {
            build.Clear();
            loadedLevel = 0;
            loadedLevelName = "";
        }

        /// <summary>Records the scene as loaded; the host builds what it shows.</summary>
        public static void LoadLevel(string name)
        {
            // Any name is accepted and recorded, while Unity refuses a scene missing from its
            // build settings.
            if (!build.Contains(name)) build.Add(name);
            loadedLevel = build.IndexOf(name);
            loadedLevelName = name;
            Engine.Scenes.Add(name);
            Debug.Log("Scene loaded: " + name);
        }

        /// <summary>
        /// An index beyond the recorded list loads a made-up name, where Unity logs an error and
        /// loads nothing.
        /// </summary>
        public static void LoadLevel(int index) => LoadLevel(index < build.Count ? build[index] : "Scene " + index);

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            Engine.loads.Add(op);
            return op;
        }

        /// <summary>
        /// Only logs the link, while Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() => Debug.Log("Application.Quit");
    }

    public enum KeyCode { W, A, S, D, UpArrow, Space }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
    }

    /// <summary>The host sets what is held; down and up compare with the last frame.</summary>
    public static class Input
    {
        public static readonly bool[] mouse = new bool[3];
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;
        static readonly bool[] lastMouse = new bool[3];
        static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) => mouse[button];
        public static bool GetMouseButtonDown(int button) => mouse[button] && !lastMouse[button];
        public static bool GetMouseButtonUp(int button) => !mouse[button] && lastMouse[button];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && lastKeys.Contains(key);
        /// <summary>
        /// An axis that was never set reads 0, while Unity throws for an axis not set up in its
        /// input manager.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        internal static void EndFrame()
        {
            mouse.CopyTo(lastMouse, 0);
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
        }

        internal static void Reset()
        {
            System.Array.Clear(mouse);
            keys.Clear(); axes.Clear(); touches.Clear();
            mousePosition = Vector3.zero;
            EndFrame();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are writable fixed values, while Unity's are read-only and follow the real window.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
