// Stand-in for Unity's Time, Input, Screen, Application, Debug and Touch: values read from what
// the host (Host.cs) sets. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps time, input, screen and application state in static members that Host fills in and
    /// reads, and hands level loads and quits to Host.
    /// </summary>
    public enum KeyCode { None, A, D, E, Q, S, W, Escape }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static float maximumDeltaTime = 1f / 3f;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool[] mouse = new bool[3], mouseUp = new bool[3];

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0f; }
        public static bool GetMouseButton(int b) { return mouse[b]; }
        public static bool GetMouseButtonUp(int b) { return mouseUp[b]; }
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static bool showCursor = true;
    }

    public static class Application
    {
        public static string dataPath = AppContext.BaseDirectory;
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index)
        {
            Host.LevelAsked = index;
            if (!Host.InFrame) Host.Load();
        }

        public static void Quit() { Host.QuitAsked = true; }
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
    }
}
