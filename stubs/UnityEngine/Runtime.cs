// Stand-in for the UnityEngine runtime services: Time, Input, Screen, Application, Debug, PlayerPrefs, JsonUtility, Resources, SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow, fixedTimeD, levelLoadTime;
        internal static bool inFixedStep;
        private static float delta, unscaledDelta;

        public static float time { get { return (float)(inFixedStep ? fixedTimeD : now); } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : delta; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float unscaledTime { get { return (float)unscaledNow; } }
        public static float timeSinceLevelLoad { get { return (float)(now - levelLoadTime); } }
        /// <summary>
        /// This is always 0.02 and read-only here. 0.02 is Unity's default, but Unity lets scripts
        /// set it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDelta = dt;
            unscaledNow += dt;
            delta = dt * timeScale;
            now += delta;
        }

        internal static void ResetClock()
        {
            now = unscaledNow = fixedTimeD = levelLoadTime = 0;
            delta = unscaledDelta = 0;
            inFixedStep = false;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(),
            up = new HashSet<KeyCode>(), releaseAfterFrame = new HashSet<KeyCode>();

        /// <summary>
        /// This is always the origin here, while Unity reports the cursor position in screen
        /// pixels.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static string inputString { get; private set; } = "";

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }

        /// <summary>
        /// The value jumps straight to -1, 0 or 1 from the keys held, and any other axis name gives
        /// 0. Unity's default Horizontal and Vertical axes ease toward the target over a few
        /// frames, and an axis name that is not set up throws an exception.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
            if (axisName == "Vertical") return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
            return 0;
        }

        private static float Axis(KeyCode a, KeyCode b) { return held.Contains(a) || held.Contains(b) ? 1 : 0; }

        internal static void Press(KeyCode k)
        {
            Set(k, true);
            releaseAfterFrame.Add(k);
            if (k >= KeyCode.A && k <= KeyCode.Z || k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9 || k == KeyCode.Space) inputString += (char)k;
        }

        internal static void Set(KeyCode k, bool isHeld)
        {
            if (isHeld && held.Add(k)) down.Add(k);
            else if (!isHeld && held.Remove(k)) up.Add(k);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            inputString = "";
            foreach (KeyCode k in releaseAfterFrame) Set(k, false);
            releaseAfterFrame.Clear();
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); releaseAfterFrame.Clear();
            inputString = "";
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 here, while Unity reports the actual window or screen
        /// size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Application
    {
        public static string companyName { get { return "DefaultCompany"; } }
        public static string bundleIdentifier { get { return "com.Company.ProductName"; } }
        /// <summary>The game's own folder (what it ships with).</summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
        /// <summary>Where the game keeps its saved data.</summary>
        public static string persistentDataPath { get { return EngineHost.DataFolder; } }
        /// <summary>
        /// This only prints a line here, while Unity opens the URL with the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.Print("url: " + url); }
        /// <summary>
        /// This only prints a line here, while Unity closes the player and ignores the call in the
        /// Editor.
        /// </summary>
        public static void Quit() { EngineHost.Print("quit"); }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild { get { return false; } }
        private static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        public static void Log(object message) { EngineHost.Print("log: " + Text(message)); }
        public static void LogWarning(object message) { EngineHost.Print("warning: " + Text(message)); }
        public static void LogError(object message) { EngineHost.Print("error: " + Text(message)); }
        /// <summary>
        /// This does nothing here, while in the Unity Editor it pauses play mode.
        /// </summary>
        public static void Break() { }
    }

    // Values live in DataFolder/PlayerPrefs.json, written at each change.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();
        private static string FilePath { get { return Path.Combine(EngineHost.DataFolder, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (var p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
                values[p.Name] = p.Value.Type == JTokenType.Integer ? (object)p.Value.Value<int>() : p.Value.Value<string>();
        }

        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.DataFolder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        /// <summary>
        /// Every set writes the whole file at once. Unity holds changes in memory until
        /// PlayerPrefs.Save or a normal quit writes them.
        /// </summary>
        private static void Set(string key, object value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
    }

    // Public and [SerializeField] fields, as the engine's serializer sees them.
    public static class JsonUtility
    {
        private sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var list = new List<MemberInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                            && !typeof(Object).IsAssignableFrom(f.FieldType))
                            list.Add(f);
                return list;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
    }

    // Resources come from builders the host registers (EngineHost.RegisterResource); missing art is a blank placeholder.
    public static class Resources
    {
        public static Object Load(string path)
        {
            Object o;
            if (EngineHost.resourceCache.TryGetValue(path, out o) && o) return o;
            o = EngineHost.LoadResource(path);
            if (o != null) EngineHost.resourceCache[path] = o;
            return o;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o is T found) return found;
            if (o is GameObject go) return go.GetComponent<T>();
            if (o is Component c && c.gameObject is T owner) return owner;
            if (o != null || typeof(T).IsAbstract || typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(GameObject)) return null;
            // A path with no resource gives a new blank asset of type T, named after the last part
            // of the path and cached for later loads. Unity's Resources.Load returns null for a
            // missing path.
            var blank = (T)Object.CreateInstance(typeof(T));
            blank.name = Path.GetFileName(path);
            EngineHost.resourceCache[path] = blank;
            return blank;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        private EngineHost.SceneInfo Info { get { int h = handle; return EngineHost.scenes.Find(s => s.handle == h); } }
        public string name { get { return handle == EngineHost.DontDestroyHandle ? "DontDestroyOnLoad" : Info?.name; } }
        public bool IsValid() { return handle != 0; }
        /// <summary>The scene's place in the build: the order in which the start registered the scenes.</summary>
        public int buildIndex { get { string n = name; return EngineHost.sceneBuilders.FindIndex(s => s.Key == n); } }
        public GameObject[] GetRootGameObjects() { int h = handle; return EngineHost.RootObjects().Where(g => g.sceneHandle == h).ToArray(); }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(EngineHost.activeScene.handle); }
        public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
    }
}
