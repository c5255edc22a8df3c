// Stand-in for Unity's engine services (Application, Screen, Camera, Input, Time, Debug, PlayerPrefs,
// Resources, clipboard, touch keyboard, yield instructions, attributes): only what the game's scripts
// call, plus setters for the host. Not the Unity engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int targetFrameRate;
        /// <summary>No web page hosts the game here: always empty.</summary>
        public static string absoluteURL => "";
        static string dataPath;
        /// <summary>The data folder: the setting JUMPHOBIA_DATA, else ~/.jumphobia; a host may set it.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Environment.GetEnvironmentVariable("JUMPHOBIA_DATA");
                    if (string.IsNullOrEmpty(dataPath)) dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".jumphobia");
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // Unity's persistentDataPath has no setter; this one also makes PlayerPrefs reread its
            // file from the new folder.
            set { dataPath = value; PlayerPrefs.Reload(); }
        }
        public static void LoadLevel(string name) => Host.RequestScene(name);
        /// <summary>
        /// Unity calls the hosting page or opens a browser; here these three only record the text
        /// in Host.Calls and log it.
        /// </summary>
        public static void ExternalCall(string function, params object[] args) => Record("ExternalCall " + function + "(" + string.Join(", ", args) + ")");
        public static void ExternalEval(string script) => Record("ExternalEval " + script);
        public static void OpenURL(string url) => Record("OpenURL " + url);
        static void Record(string s) { Host.Calls.Add(s); Debug.Log("[browser] " + s); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields here, while Unity's Screen.width and height are
        /// read-only and follow the real window.
        /// </summary>
        public static int width = 1920, height = 1080;
        public static bool fullScreen;
    }

    public static class Time
    {
        /// <summary>
        /// Unity measures deltaTime and lets only fixedDeltaTime (default 0.02) be set; here
        /// deltaTime is a setting and fixedDeltaTime is fixed at 1/60.
        /// </summary>
        public static float deltaTime { get; set; } = 1f / 60;
        public static float fixedDeltaTime => 1f / 60;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string s = message?.ToString() ?? "Null";
            Host.Log.Add(s);
            if (!Host.Quiet) Console.WriteLine(s);
        }
    }

    public class Camera : Behaviour
    {
        internal static Camera mainCamera;
        public float orthographicSize = 5;
        /// <summary>The active camera tagged MainCamera, or null.</summary>
        public static Camera main
        {
            get
            {
                if (mainCamera && mainCamera.gameObject.activeInHierarchy) return mainCamera;
                foreach (GameObject g in Host.ActiveObjects())
                    if (g.tag == "MainCamera" && g.GetComponent<Camera>() is Camera c) return mainCamera = c;
                return null;
            }
        }
        /// <summary>
        /// This handles only an orthographic, unrotated camera, unlike Unity: pixels per unit is
        /// height over twice the size, so 1080 / 10 = 108 at size 5.
        /// </summary>
        float Scale => Screen.height / (2 * orthographicSize);
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            new Vector3(transform.position.x + (p.x - Screen.width / 2f) / Scale, transform.position.y + (p.y - Screen.height / 2f) / Scale, p.z);
        public Vector3 WorldToScreenPoint(Vector3 p) =>
            new Vector3((p.x - transform.position.x) * Scale + Screen.width / 2f, (p.y - transform.position.y) * Scale + Screen.height / 2f, p.z - transform.position.z);
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, A = 97, D = 100, F = 102, R = 114, Z = 122, RightArrow = 275, LeftArrow = 276, RightControl = 305, LeftControl = 306, RightCommand = 309, LeftCommand = 310 }

    /// <summary>Input state; the host sets keys, buttons, the mouse position and typed text before a frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3], buttonsUp = new bool[3];
        public static Vector3 mousePosition;
        public static string inputString = "";
        public static Vector3 acceleration;
        public static float scrollWheel;

        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        public static bool GetMouseButton(int b) => buttons[b];
        public static bool GetMouseButtonDown(int b) => buttonsDown[b];
        public static bool GetMouseButtonUp(int b) => buttonsUp[b];
        /// <summary>
        /// Axes other than the scroll wheel read 0 here; Unity reads them from its input settings.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Mouse ScrollWheel" ? scrollWheel : 0;

        public static void SetKey(KeyCode k, bool pressed)
        {
            if (pressed && held.Add(k)) down.Add(k);
            if (!pressed && held.Remove(k)) up.Add(k);
        }
        public static void SetMouseButton(int b, bool pressed)
        {
            if (buttons[b] == pressed) return;
            buttons[b] = pressed;
            (pressed ? buttonsDown : buttonsUp)[b] = true;
        }
        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            for (int i = 0; i < 3; i++) buttonsDown[i] = buttonsUp[i] = false;
            inputString = "";
        }
        internal static void Clear()
        {
            held.Clear(); EndFrame();
            for (int i = 0; i < 3; i++) buttons[i] = false;
            mousePosition = Vector3.zero; acceleration = Vector3.zero; scrollWheel = 0;
        }
    }

    /// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
                return values;
            }
        }
        public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";
        /// <summary>
        /// Each call writes the file at once; Unity keeps changes in memory until PlayerPrefs.Save
        /// or quitting.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }
        internal static void Reload() => values = null;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads the game's data files shipped under src/Resources (copied beside the program).</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                return new TextAsset { name = Path.GetFileName(path), text = System.IO.File.ReadAllText(f) };
            return null;
        }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer = "";
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class TextEditor
    {
        public GUIContent content = new GUIContent("");
        bool selected;
        public void SelectAll() => selected = true;
        public void Copy() { if (selected) GUIUtility.systemCopyBuffer = content.text; }
    }

    public enum TouchScreenKeyboardType { Default }

    /// <summary>The host types into the last opened keyboard (TouchScreenKeyboard.last) and sets done.</summary>
    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard last;
        public string text;
        public bool done;
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default) =>
            last = new TouchScreenKeyboard { text = text };
    }

    public class WaitForSeconds
    {
        internal float seconds, until = -1;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
}

namespace UnityEngine.UI { internal static class Namespace { } }
namespace UnityEngine.SceneManagement { internal static class Namespace { } }
