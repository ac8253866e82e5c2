// Stand-ins for the Unity engine's static services: Time, Input, PlayerPrefs (kept in a file), Resources
// (read from the Resources folder beside the program), JsonUtility, Debug, Application, layers, scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; private set; }
        public static float time { get { return (float)now; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt) { deltaTime = dt; now += dt; frameCount++; }

        internal static void Reset() { now = 0; deltaTime = 0f; frameCount = 0; }
    }

    public enum KeyCode { D }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Vector2 scroll;

        public static Vector2 mouseScrollDelta { get { return scroll; } }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        internal static void Clear() { keys.Clear(); scroll = new Vector2(0f, 0f); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        internal static void Open(string path)
        {
            values.Clear();
            file = path;
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int split = line.LastIndexOf('=');
                if (split > 0) values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }

        /// <summary>
        /// Rewrites the whole file on every SetInt. Unity keeps the change in memory and writes it
        /// only on PlayerPrefs.Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(file, lines);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(TextAsset))
            {
                foreach (string ext in new[] { ".json", ".txt" })
                    if (File.Exists(full + ext)) return (T)(Object)new TextAsset(File.ReadAllText(full + ext)) { name = Path.GetFileName(path) };
                return null;
            }
            // For any T other than TextAsset, this makes an AudioClip whenever a file with that
            // name exists. Unity loads the real asset and gives null when it is not a T.
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(full) + ".*").Length == 0) return null;
            return (T)(Object)new AudioClip { name = Path.GetFileName(path) };
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // System.Text.Json with IncludeFields reads only public fields. Unity's JsonUtility
            // also fills private fields marked SerializeField.
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void OpenURL(string url) { Console.WriteLine("[link] " + url); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) { return Engine.layers.TryGetValue(layerName, out int i) ? i : -1; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class Header : Attribute
    {
        public Header(string header) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
        long value { get; }
    }
}

namespace UnityEngine.Purchasing
{
    /// <summary>Only here so that the code's using line resolves.</summary>
    public class Product { }
}

namespace UnityEngine.Assertions
{
    /// <summary>Only here so that the code's using line resolves.</summary>
    public static class Assert { }
}
