// Stand-in for Unity's engine services (UnityEngine): time, input, screen, application, log and
// resources. The host (Host.cs) sets what the engine would.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        A,
        K,
        P,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Up = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> NextDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> NextUp = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Up.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; }

        //! a folder on this machine
        public static string persistentDataPath
        {
            get
            {
                // In this stub the path is a fixed folder under the system temporary directory,
                // created on each read, unlike Unity, which gives a data folder of the application
                // on the platform.
                string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin", "persistent");
                Directory.CreateDirectory(Path);
                return Path;
            }
        }

        //! writes a PNG of the screen, superSize times its size
        public static void CaptureScreenshot(string filename, int superSize)
        {
            // In this stub every pixel of the PNG is Host.ScreenColour and the file is written at
            // once, unlike Unity, which saves the rendered frame.
            int N = Math.Max(1, superSize);
            Texture2D Tex = new Texture2D(Screen.width * N, Screen.height * N, TextureFormat.RGB24, false);
            Color[] Pixels = new Color[Tex.width * Tex.height];
            for (int i = 0; i < Pixels.Length; i++)
            {
                Pixels[i] = Host.ScreenColour;
            }
            Tex.SetPixels(Pixels);
            File.WriteAllBytes(filename, Tex.EncodeToPNG());
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    //! holds the assets that the host registers by path
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object Asset;
            return Assets.TryGetValue(path, out Asset) ? Asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }
}
