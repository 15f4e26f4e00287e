// Stand-in for the Unity engine's services: Time, scripted Input, Debug, Gizmos, PlayerPrefs,
// Application, Screen and QualitySettings. Written for this project; it is not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Every frame is one fixed step.</summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time => (float)Engine.now;
    }

    public enum KeyCode
    {
        None, Space, Return, LeftShift, RightShift, UpArrow, DownArrow, LeftArrow, RightArrow,
        A, D, E, M, O, P, R, S, W, Mouse0, Mouse1
    }

    /// <summary>Reads the keys the host holds; Down and Up come from the change since the last frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> current = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();

        internal static void Reset()
        {
            held.Clear();
            current.Clear();
            previous.Clear();
        }

        internal static void NextFrame()
        {
            previous = current;
            current = new HashSet<KeyCode>(held);
        }

        public static bool GetKey(KeyCode key) => current.Contains(key);
        public static bool GetKeyDown(KeyCode key) => current.Contains(key) && !previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !current.Contains(key) && previous.Contains(key);
        public static bool anyKeyDown => current.Any(k => !previous.Contains(k));
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        /// <summary>
        /// Unlike Unity, whose GetAxis eases keyboard input toward its target over several frames,
        /// this gives -1, 0 or 1 at once, the same as GetAxisRaw.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Axis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A),
            "Vertical" => Axis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S),
            _ => throw new ArgumentException("Input Axis " + axisName + " is not setup")
        };

        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        private static float Axis(KeyCode plus, KeyCode altPlus, KeyCode minus, KeyCode altMinus) =>
            (GetKey(plus) || GetKey(altPlus) ? 1f : 0f) - (GetKey(minus) || GetKey(altMinus) ? 1f : 0f);

        public static bool GetButton(string buttonName) => GetKey(Button(buttonName));
        public static bool GetButtonDown(string buttonName) => GetKeyDown(Button(buttonName));
        public static bool GetButtonUp(string buttonName) => GetKeyUp(Button(buttonName));

        private static KeyCode Button(string buttonName) =>
            buttonName == "Jump" ? KeyCode.Space : throw new ArgumentException("Input Button " + buttonName + " is not setup");
    }

    /// <summary>Writes to the console; drawing helpers draw nothing, since no renderer is rebuilt.</summary>
    public static class Debug
    {
        public static void Log(object message, Object context = null) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(Path.GetTempPath(), "GameData");

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            internal set => dataPath = value;
        }

        public static int targetFrameRate = -1;
        internal static bool quitRequested;

        /// <summary>
        /// Unity's Quit closes a built player; here it only sets quitRequested and the run carries
        /// on.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    /// <summary>Records the resolution asked for.</summary>
    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        /// <summary>
        /// Unity applies a new resolution after the current frame; here width, height and
        /// fullScreen change at once.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        private static int level;
        public static int vSyncCount;

        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }
}
