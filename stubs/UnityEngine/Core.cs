// Stand-in for UnityEngine's static services: Time, Input, Screen, Debug, PlayerPrefs (kept in a
// file in the data folder), JsonUtility (on System.Text.Json), Resources (files under the build's
// Resources folder and the prefabs the host registers), Application and AsyncOperation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        private static float frameDelta;
        internal static bool inFixedStep;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta * timeScale; } }
        public static float unscaledDeltaTime { get { return frameDelta; } }
        public static float time { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameDelta = dt;
            time += dt * timeScale;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = 0;
            frameDelta = 0;
        }
    }

    /// <summary>The pointer, as the host sets it each frame: a position in screen pixels and the left button.</summary>
    public static class Input
    {
        private static bool held;
        private static bool heldBefore;
        private static bool down;
        private static bool up;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0, the left one, is ever reported; Unity also reports the right and middle
        /// buttons as 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        /// <summary>Called by the host before a frame.</summary>
        public static void SetPointer(Vector3 screenPosition, bool buttonHeld)
        {
            mousePosition = new Vector3(screenPosition.x, screenPosition.y, 0);
            held = buttonHeld;
        }

        internal static void BeginFrame()
        {
            down = held && !heldBefore;
            up = !held && heldBefore;
            heldBefore = held;
        }

        internal static void Reset()
        {
            held = heldBefore = down = up = false;
            mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 and writable by any code, whereas Unity's Screen.width and
        /// Screen.height are read-only and follow the real display or window.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Debug
    {
        private static readonly object gate = new object();

        public static void Log(object message)
        {
            lock (gate)
            {
                Host.Log.WriteLine("log: " + message);
            }
        }

    }

    /// <summary>Kept in prefs.json in the data folder, written at every change so it outlasts the run.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

        private static string FilePath { get { return Path.Combine(Host.DataPath, "prefs.json"); } }

        internal static void Load()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }

        public static void Save()
        {
            lock (values)
            {
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        private static void Set(string key, object value)
        {
            lock (values)
            {
                values[key] = JsonSerializer.SerializeToElement(value);
            }
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static string GetString(string key) { return GetString(key, ""); }

        public static int GetInt(string key, int defaultValue)
        {
            JsonElement e;
            lock (values)
            {
                return values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : defaultValue;
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            JsonElement e;
            lock (values)
            {
                return values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
            }
        }

    }

    /// <summary>
    /// Public fields only (and [SerializeField] private ones), no properties, as Unity's serializer
    /// writes them; a null string is written as "", a missing field keeps its initial value.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = MakeOptions();

        private static JsonSerializerOptions MakeOptions()
        {
            DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(FieldsOnly);
            return new JsonSerializerOptions
            {
                TypeInfoResolver = resolver,
                IncludeFields = true,
                NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals
            };
        }

        private static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                JsonPropertyInfo p = info.Properties[i];
                if (!(p.AttributeProvider is FieldInfo f) || f.IsDefined(typeof(NonSerializedAttribute), false))
                {
                    info.Properties.RemoveAt(i);
                }
                else if (f.FieldType == typeof(string))
                {
                    Func<object, object> get = p.Get;
                    p.Get = o => get(o) ?? "";
                }
                else if (f.FieldType == typeof(string[]))
                {
                    // Unity writes a null element of a string array as "" too.
                    Func<object, object> get = p.Get;
                    p.Get = o => get(o) is string[] a ? Array.ConvertAll(a, s => s ?? "") : null;
                }
            }
            foreach (FieldInfo f in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (f.IsDefined(typeof(SerializeField), true))
                {
                    JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    p.Get = f.GetValue;
                    p.Set = f.SetValue;
                    info.Properties.Add(p);
                }
            }
        }

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, options); }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>The folder the build copies src/Resources to.</summary>
        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            Object asset = Host.FindAsset(path);
            if (asset != null && type.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
                string stem = Path.GetFileName(path);
                if (Directory.Exists(dir))
                {
                    // Any file whose name without extension matches is read as text, whatever its
                    // extension; Unity makes TextAssets only from its known text formats such as
                    // .txt, .json or .bytes.
                    string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem);
                    if (file != null)
                    {
                        return new TextAsset(File.ReadAllText(file)) { name = stem };
                    }
                }
            }
            return null;
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        English = 10,
        Russian = 30
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>The game runs as on an Android phone.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string dataPath { get { return Host.DataPath; } }
        /// <summary>
        /// The same folder as dataPath here; in Unity the two are different places, and only the
        /// persistent one is meant for writing.
        /// </summary>
        public static string persistentDataPath { get { return Host.DataPath; } }

        /// <summary>From the LANG environment variable: ru... is Russian.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("ru", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Russian : SystemLanguage.English;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return Host.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url)
        {
            // The link is only recorded and logged here; Unity passes it to the system to open.
            Host.Urls.Add(url);
            Debug.Log("open " + url);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        internal bool done;

        public bool allowSceneActivation = true;
        public bool isDone { get { return done; } }
    }
}
