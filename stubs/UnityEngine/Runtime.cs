// A stand-in for the Unity engine, not the engine: time, input that the host sets, the console
// log, player prefs, scenes, quitting and resources. Gizmos and Color draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        /// <summary>
        /// A frame is 0.02 s of game time times timeScale.
        /// </summary>
        public static float timeScale = 1;

        public static float fixedDeltaTime => 0.02f;

        public static float deltaTime { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        W,
        A,
        S,
        D,
        F,
        Escape,
        Mouse0
    }

    /// <summary>
    /// The host holds keys down and lets them go, and sets the pointer on an 800×600 screen.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get; set; }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key))
                downFrame[key] = Time.frameCount + 1;
            if (!down)
                held.Remove(key);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>
        /// True during the frame in which the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => downFrame.TryGetValue(key, out int frame) && frame == Time.frameCount;

        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Horizontal")
                return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
            if (axisName == "Vertical")
                return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
            return 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public struct Color
    {
        public static Color cyan => new Color();
        public static Color black => new Color();
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    /// <summary>
    /// Int values kept for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Host.QuitRequested = true;
        }
    }

    /// <summary>
    /// There are no assets here: nothing is found.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path) => null;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene that the host registered under the index at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.LoadAtFrameEnd(sceneBuildIndex);
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
    }
}
