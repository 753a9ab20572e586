// Stand-in for Unity's static services: Input, Debug, Gizmos, Screen, PlayerPrefs (a plain text
// file), Resources (prefabs the host registers), RenderSettings and AudioListener.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        // The host presses a key; GetKeyDown is true for it during the next frame.
        public static void Press(KeyCode key) { pressed.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Debug
    {
        static string last;
        static int repeats;

        // Prints a line; a line that repeats the one before is counted, as the console's collapse does.
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            if (line == last) { repeats++; return; }
            Flush();
            last = line;
            Console.WriteLine(line);
        }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void Flush()
        {
            if (repeats > 0) Console.WriteLine("(the line above " + repeats + " more times)");
            repeats = 0;
            last = null;
        }
        /// <summary>
        /// Both overloads draw nothing here, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Gizmos
    {
        public static Color color;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        // Set by the host: the file the values are read from now and written to by Save.
        public static string FilePath
        {
            get { return file; }
            set
            {
                file = value;
                values.Clear();
                if (!File.Exists(file)) return;
                foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    values[p[0]] = p[1] == "f" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : int.Parse(p[2], CultureInfo.InvariantCulture);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is float ? "f" : "i") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        // The host registers the prefabs that Load finds.
        public static void Add(string path, Object prefab) { prefabs[path] = prefab; }
        public static Object Load(string path) { return prefabs.TryGetValue(path, out Object o) ? o : null; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static float ambientIntensity;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
