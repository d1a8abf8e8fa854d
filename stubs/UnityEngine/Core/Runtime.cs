// Stand-in for the Unity engine (UnityEngine.dll): Time, Application (scene loading, paths), PlayerPrefs, Resources,
// TextAsset, Debug and SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static float now, fixedNow, unscaled, delta, unscaledDelta, levelStart;
        internal static int frame;
        internal static bool inFixed;
        static float scale = 1f;

        public static float time { get { return inFixed ? fixedNow : now; } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
        public static float realtimeSinceStartup { get { return unscaled; } }
        public static float timeSinceLevelLoad { get { return now - levelStart; } }
        public static int frameCount { get { return frame; } }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        internal static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();

        public static int loadedLevel { get; private set; } = -1;
        public static string loadedLevelName { get; private set; } = "";
        /// <summary>
        /// Fixed values here, unlike Unity, which reports the real state and the platform the
        /// player runs on: isEditor is always false, isPlaying always true and platform always
        /// Android.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate { get; set; } = -1;

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Assembly-CSharp");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        internal static void LoadNow(object level)
        {
            Action build;
            if (!Host.Scenes.TryGetValue(level, out build)) { Debug.LogError("Level '" + level + "' couldn't be loaded: no scene is registered under it."); return; }
            foreach (var go in Engine.Objects.Where(g => g.transform.parent == null && !g.keepOnLoad && !g.isAsset).ToArray())
                Engine.DestroyNow(go);
            loadedLevel = level is int i ? i : sceneNames.FirstOrDefault(p => p.Value == (string)level).Key;
            loadedLevelName = sceneNames.TryGetValue(loadedLevel, out var n) ? n : level.ToString();
            Time.levelStart = Time.now;
            Host.BeginBuild();
            try { build(); }
            finally { Host.EndBuild(); }
            Engine.SendToAll("OnLevelWasLoaded", new object[] { loadedLevel });
        }

        /// <summary>
        /// Only logs the address here, unlike Unity, which opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }

        public static void CaptureScreenshot(string filename, int superSize)
        {
            var path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Writes an empty file here, unlike Unity, which saves a PNG of the rendered screen.
            File.WriteAllBytes(path, new byte[0]);
            Debug.Log("CaptureScreenshot: " + path + " (blank: nothing is drawn)");
        }

        public static void Quit() { Host.Quit(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values)); }
        public static void DeleteAll() { Values.Clear(); File.WriteAllText(loadedFrom, "{}"); }
        /// <summary>
        /// Does nothing here because Set, DeleteKey and DeleteAll already write the file each time,
        /// unlike Unity, which writes the stored values to disk on Save or on quit.
        /// </summary>
        public static void Save() { }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            // No type is kept with a value here: a float saved by SetFloat as a whole number, such
            // as 2f stored as 2, reads back through GetInt as 2, and GetFloat reads an int key
            // too, unlike Unity, which returns defaultValue when the key was set with another
            // type.
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(byte[] data) { this.data = data; }
        public string text { get { return new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd(); } }
        public byte[] bytes { get { return data; } }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            if (Host.Prefabs.TryGetValue(path, out var prefab)) return prefab;
            var full = Path.Combine(Application.dataPath, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path, Type type) { var o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        /// <summary>Stand-in only: every line the engine logs, for hosts that want to read them.</summary>
        public static event Action<string> Logged;

        static void Write(string kind, object message)
        {
            var line = kind + (message == null ? "Null" : message.ToString());
            Console.WriteLine(line);
            Logged?.Invoke(line);
        }

        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }

        /// <summary>
        /// These draw nothing here, unlike Unity, which shows the lines in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "deviceUniqueIdentifier");
                // A random hex id saved in a file under persistentDataPath stands in here, unlike
                // Unity, which derives the identifier from the device.
                if (!File.Exists(path)) File.WriteAllText(path, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(path);
            }
        }
    }
}
