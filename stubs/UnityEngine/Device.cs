// Stands in for the Unity engine (not run here): time, input, the application, the screen,
// PlayerPrefs, Resources and the log of an Android device at 1280x800.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// One frame is 1/30 s of real time.
        /// </summary>
        public static float deltaTime => timeScale / 30f;
    }

    public enum TouchPhase
    {
        Began,
        Ended,
    }

    public struct Touch
    {
        /// <summary>
        /// In Unity's screen space: y counts up from the bottom.
        /// </summary>
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        Escape,
    }

    /// <summary>
    /// The player sets the frame's touch and back key; a device has no mouse.
    /// </summary>
    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        internal static bool back;

        public static int touchCount => touches.Length;
        public static Vector3 mousePosition => Vector3.zero;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && back;

        public static bool GetMouseButtonDown(int button) => false;

        public static bool GetMouseButtonUp(int button) => false;
    }

    public enum RuntimePlatform
    {
        Android,
    }

    public static class Application
    {
        internal static string levelToLoad;
        internal static int levelCalledInFrame;
        internal static bool quit;

        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// The player swaps the scene after the next frame, as Unity does.
        /// </summary>
        public static void LoadLevel(string name)
        {
            levelToLoad = name;
            levelCalledInFrame = PlayerLoop.frame;
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            quit = true;
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 800;
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working directory, one key=value a line.
    /// </summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        internal static void Load()
        {
            values = new Dictionary<string, int>();
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path))
                    values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
        }

        public static int GetInt(string key)
        {
            if (values == null)
                Load();
            int value;
            values.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            // Loads the file the first time.
            GetInt(key);
            values[key] = value;
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance) => new Texture(path, 256, 256);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log " + message);
        }
    }
}
