// Stand-in for UnityEngine's Time, Application, Debug, Screen, Resources and PlayerPrefs: a fixed frame
// step chosen by the host, scene loading through EngineLoop, log lines to standard output, Resources
// from the host's prefab table, and PlayerPrefs kept in a file under GAME_DATA_DIR.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float levelStart;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Same as deltaTime here, unlike Unity, which smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float time { get; private set; }
        /// <summary>
        /// Advances by the host's frame step, not by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeSinceLevelLoad => time - levelStart;

        internal static void BeginFrame(float seconds)
        {
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
            realtimeSinceStartup += seconds;
            frameCount++;
        }
        internal static void LevelLoaded() => levelStart = time;
        internal static void Reset()
        {
            time = realtimeSinceStartup = levelStart = deltaTime = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel => Array.IndexOf(EngineLoop.LevelNames, loadedLevelName);
        public static int levelCount => EngineLoop.LevelNames.Length;
        public static bool isPlaying => true;
        public static bool isDebugBuild => Debug.isDebugBuild;
        /// <summary>
        /// Fixed to a local network here, unlike Unity, which reports the device's real connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = 30;
        /// <summary>True once Quit was called; the host stops playing.</summary>
        public static bool hasQuit { get; private set; }

        /// <summary>Opens an address: printed, nothing is reached.</summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void LoadLevel(string name) => EngineLoop.RequestLevel(name);
        public static void LoadLevel(int index) => EngineLoop.RequestLevel(EngineLoop.LevelNames[index]);
        public static void Quit()
        {
            hasQuit = true;
            Debug.Log("Application.Quit");
        }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the host prints them.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>
        /// Always true here, unlike Unity, where it is true only in the editor and development
        /// builds.
        /// </summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) => Output(Convert.ToString(message, CultureInfo.InvariantCulture));
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Output("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Output("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 960x640 here, unlike Unity, which gives the real screen size.
        /// </summary>
        public static int width => 960;
        public static int height => 640;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> table = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Registers what Resources.Load gives for a path (the host's prefab table).</summary>
        public static void Register(string path, Func<Object> build)
        {
            table[path] = build;
            loaded.Remove(path);
        }

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object o) && o) return o;
            if (!table.TryGetValue(path, out Func<Object> build))
            {
                // An art path (effects) with no prefab of its own gets a blank placeholder.
                if (!IsArtPath(path)) return null;
                build = () => new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            }
            return loaded[path] = EngineLoop.OutsideScene(build);
        }
        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            return type.IsInstanceOfType(o) ? o : null;
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        static bool IsArtPath(string path) =>
            path.StartsWith("Prefab/particles/", StringComparison.OrdinalIgnoreCase);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        public static string Folder => Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string dir && dir != "" ? dir : ".";
        static string FilePath => Path.Combine(Folder, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) =>
            int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        public static void SetFloat(string key, float value) => SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static float GetFloat(string key) => GetFloat(key, 0f);
        /// <summary>
        /// Values are kept as text, so a key set with SetString whose text parses is read as a
        /// number, unlike Unity, which keeps a type per key and gives the default for a key of
        /// another type.
        /// </summary>
        public static float GetFloat(string key, float defaultValue) =>
            float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;

        /// <summary>Writes every key to the file.</summary>
        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }
    }
}
