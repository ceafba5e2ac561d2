// Stand-in for the engine's services (Time, Input, PlayerPrefs, Application, Screen, Debug); not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeExact;

        // Scaled by timeScale.
        public static float deltaTime { get; private set; }
        public static float time => (float)timeExact;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            deltaTime = frameTime * timeScale;
            timeExact += deltaTime;
        }

        internal static void Reset()
        {
            timeExact = 0;
            deltaTime = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    // One virtual input state, read by Input and by CrossPlatformInputManager alike.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>(), upFrame = new Dictionary<string, int>();

        // Set by the host: where the mouse is, the device's tilt and the touches on the screen.
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>
        /// An axis that was never set reads 0 here, unlike Unity, which throws for an axis name
        /// that is not set up. The same holds for buttons.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetButton(string name) => held.Contains(name);

        // True for the one frame after the press or the release.
        public static bool GetButtonDown(string name) => downFrame.TryGetValue(name, out int f) && f == Time.frameCount;
        public static bool GetButtonUp(string name) => upFrame.TryGetValue(name, out int f) && f == Time.frameCount;

        public static bool GetMouseButton(int button) => GetButton("mouse " + button);
        public static bool GetMouseButtonDown(int button) => GetButtonDown("mouse " + button);
        public static bool GetMouseButtonUp(int button) => GetButtonUp("mouse " + button);

        internal static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void SetButtonDown(string name)
        {
            held.Add(name);
            downFrame[name] = Time.frameCount + 1;
        }

        internal static void SetButtonUp(string name)
        {
            held.Remove(name);
            upFrame[name] = Time.frameCount + 1;
        }

        public static void SetMouseButtonDown(int button) => SetButtonDown("mouse " + button);
        public static void SetMouseButtonUp(int button) => SetButtonUp("mouse " + button);

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            downFrame.Clear();
            upFrame.Clear();
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
            touches = new Touch[0];
        }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        internal static bool pendingLoad;

        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; }

        // Recorded for the host to read.
        public static bool quitRequested { get; private set; }
        public static List<string> openedURLs { get; } = new List<string>();

        // The scene ends at the end of the frame: what DontDestroyOnLoad did not keep is destroyed.
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            loadedLevelName = "";
            pendingLoad = true;
        }

        public static void LoadLevel(string name)
        {
            loadedLevel = -1;
            loadedLevelName = name;
            pendingLoad = true;
        }

        public static void Quit() { quitRequested = true; }
        public static void OpenURL(string url) { openedURLs.Add(url); }

        internal static void Reset()
        {
            pendingLoad = false;
            loadedLevel = 0;
            loadedLevelName = "";
            quitRequested = false;
            openedURLs.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values that the host may set, unlike Unity, which reports the size of the real
        /// screen or window.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    // Keeps what is logged, for the host to read or print.
    public static class Debug
    {
        public static readonly List<string> logs = new List<string>();
        public static readonly List<string> errors = new List<string>();

        public static void Log(object message) { logs.Add(message?.ToString() ?? "Null"); }
        internal static void LogError(object message) { errors.Add(message?.ToString()); }
        internal static void LogException(Exception e) { errors.Add(e.ToString()); }
        /// <summary>
        /// The empty body draws nothing, unlike Unity, which shows the ray in the scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
