// Stand-in for the engine (not the engine itself): time, screen, input as the host sets it, saved
// preferences, and the application's level loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float timeSinceLevelLoad { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, where Unity reports the real screen size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; } = -2;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { Space, Escape, E }
    public enum TouchPhase { Began, Moved, Stationary, Ended }
    public enum RuntimePlatform { Android, WindowsEditor }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        static HashSet<string> buttonsBefore = new HashSet<string>();
        internal static readonly bool[] mouse = new bool[3];
        static bool[] mouseBefore = new bool[3];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static string[] joysticks = new string[0];

        public static Vector3 acceleration { get; internal set; }
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysBefore.Contains(key);
        public static bool GetButton(string name) => buttons.Contains(name);
        public static bool GetButtonDown(string name) => buttons.Contains(name) && !buttonsBefore.Contains(name);
        public static bool GetMouseButtonDown(int button) => mouse[button] && !mouseBefore[button];
        public static float GetAxisRaw(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static string[] GetJoystickNames() => joysticks;

        internal static void EndFrame()
        {
            keysBefore = new HashSet<KeyCode>(keys);
            buttonsBefore = new HashSet<string>(buttons);
            mouseBefore = (bool[])mouse.Clone();
        }

        internal static void Clear()
        {
            keys.Clear();
            buttons.Clear();
            Array.Clear(mouse, 0, 3);
            axes.Clear();
            touches.Clear();
            joysticks = new string[0];
            acceleration = Vector3.zero;
            EndFrame();
        }
    }

    // Kept in a file outside the checkout, as the engine's desktop player keeps them in the user's
    // config folder; Host.UsePrefs points it elsewhere.
    public static class PlayerPrefs
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "RacingGame", "prefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        internal static void Use(string file)
        {
            path = file;
            values = null;
        }

        public static string GetString(string key) => Values.TryGetValue("s:" + key, out var v) ? v : "";
        public static int GetInt(string key) => Values.TryGetValue("i:" + key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static void SetString(string key, string value) => Values["s:" + key] = value;
        public static void SetInt(string key, int value) => Values["i:" + key] = value.ToString(CultureInfo.InvariantCulture);

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + kv.Value));
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string levelName;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; }
        // The device is the default; the host may set WindowsEditor to take the scripts' keyboard paths.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        // The switch happens after the current frame.
        public static void LoadLevel(string name) => Host.Request(name);
        public static void LoadLevel(int index) => Host.Request(Host.LevelName(index));

        public static AsyncOperation LoadLevelAsync(string name)
        {
            if (Host.loading == null) Host.loading = new AsyncOperation { levelName = name };
            return Host.loading;
        }

        /// <summary>
        /// This stub only logs the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Host.Log("OpenURL: " + url);

        /// <summary>
        /// Unity closes the player; this stub only logs and sets a flag for the host.
        /// </summary>
        public static void Quit()
        {
            Host.Log("Quit");
            Host.QuitRequested = true;
        }
    }
}
