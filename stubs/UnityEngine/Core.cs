// Stand-in for the Unity engine (UnityEngine): Time, Debug, Application, PlayerPrefs, JsonUtility, Resources and the
// inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Unlike Unity, where deltaTime and unscaledDeltaTime are read-only, here they are plain
        /// fields; the engine loop resets them to Step scaled by timeScale each frame.
        /// </summary>
        public static float deltaTime = EngineLoop.Step, unscaledDeltaTime = EngineLoop.Step;
        public static float timeScale = 1;
        /// <summary>
        /// Fixed at the loop's step, unlike Unity, where fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime => EngineLoop.Step;
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();
        /// <summary>
        /// Messages go to standard error with a text prefix, not to the Unity console; with
        /// logEnabled false nothing is written.
        /// </summary>
        static void Write(string kind, object message) { if (unityLogger.logEnabled) Console.Error.WriteLine(kind + message); }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
    }

    public static class Application
    {
        /// <summary>
        /// A fixed string here; Unity reads it from the player settings.
        /// </summary>
        public static string version => "1.0.0";
        /// <summary>GAME_PERSISTENT_DATA_PATH points it elsewhere (tests do).</summary>
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")
                        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>Links that were opened, newest last.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested { get; private set; }
        /// <summary>
        /// OpenURL only records the link and Quit only sets a flag; nothing is opened or closed.
        /// </summary>
        public static void OpenURL(string url) => openedURLs.Add(url);
        public static void Quit() => quitRequested = true;
        internal static void Reset() { openedURLs.Clear(); quitRequested = false; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonNode> _values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, JsonNode> Values => _values ??= File.Exists(FilePath)
            ? JsonNode.Parse(File.ReadAllText(FilePath)).AsObject().ToDictionary(p => p.Key, p => p.Value?.DeepClone())
            : new Dictionary<string, JsonNode>();
        internal static void Reload() => _values = null;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) ? v.GetValue<float>() : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v.GetValue<int>() : defaultValue;
        /// <summary>
        /// Values reach the file only through Save; Unity also writes them when the application
        /// quits.
        /// </summary>
        public static void Save() => File.WriteAllText(FilePath, new JsonObject(Values.Select(p => KeyValuePair.Create(p.Key, p.Value?.DeepClone()))).ToJsonString());
    }

    /// <summary>JSON over public and [SerializeField] fields; engine assets (clips, sprites) are written as their names.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) =>
            ToNode(obj).ToJsonString(new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            // Unity's FromJson rejects types derived from UnityEngine.Object; this stub builds
            // ScriptableObjects through CreateInstance and fills them.
            var o = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, o);
            return o;
        }
        public static void FromJsonOverwrite(string json, object target) => Fill(JsonNode.Parse(json), target);

        static JsonNode ToNode(object v)
        {
            switch (v)
            {
                case null: return null;
                case string s: return s;
                case bool b: return b;
                case Enum e: return Convert.ToInt32(e);
                case float f: return f;
                case double d: return d;
                case int or long or short or byte: return Convert.ToInt64(v);
                // Engine objects are written as their names, where Unity writes instance IDs.
                case Object o: return o ? o.name : null;
                case IList l: return new JsonArray(l.Cast<object>().Select(ToNode).ToArray());
            }
            var obj = new JsonObject();
            foreach (var f in Fields(v.GetType())) obj[f.Name] = ToNode(f.GetValue(v));
            return obj;
        }

        static System.Reflection.FieldInfo[] Fields(Type t) =>
            t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
             .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && (f.Attributes & System.Reflection.FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly).ToArray();

        static void Fill(JsonNode node, object target)
        {
            if (!(node is JsonObject o)) return;
            foreach (var f in Fields(target.GetType()))
                if (o.TryGetPropertyValue(f.Name, out var v)) f.SetValue(target, Read(v, f.FieldType));
        }

        static object Read(JsonNode v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.GetValue<string>();
            if (t.IsEnum) return Enum.ToObject(t, v.GetValue<int>());
            if (t == typeof(bool)) return v.GetValue<bool>();
            if (t.IsPrimitive) return Convert.ChangeType(v.GetValue<double>(), t);
            // A component named in an asset's values: a placeholder object of that name holding it.
            if (typeof(Component).IsAssignableFrom(t)) return Placeholders.Create(t, v.GetValue<string>(), true);
            if (typeof(Object).IsAssignableFrom(t))
            {
                var a = (Object)Activator.CreateInstance(t, true);
                a.name = v.GetValue<string>();
                return a;
            }
            if (t.IsArray)
            {
                var items = v.AsArray().Select(x => Read(x, t.GetElementType())).ToArray();
                var arr = Array.CreateInstance(t.GetElementType(), items.Length);
                Array.Copy(items, arr, items.Length);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in v.AsArray()) list.Add(Read(x, t.GetGenericArguments()[0]));
                return list;
            }
            var r = Activator.CreateInstance(t, true);
            Fill(v, r);
            return r;
        }
    }

    /// <summary>Data objects come from Resources/&lt;path&gt;.json beside the game's assembly; components from placeholder prefabs.</summary>
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> _loaded = new Dictionary<(Type, string), Object>();
        internal static void Clear() => _loaded.Clear();
        internal static string FilePath(string path) => Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");

        public static T Load<T>(string path) where T : Object
        {
            if (_loaded.TryGetValue((typeof(T), path), out var done)) return (T)done;
            Object r = null;
            var file = FilePath(path);
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
            {
                if (File.Exists(file)) r = (Object)JsonUtility.FromJson(File.ReadAllText(file), typeof(T));
            }
            else if (typeof(Component).IsAssignableFrom(typeof(T)))
            {
                var name = path.Split('/').Last();
                // A missing file still gives a placeholder component here, unlike Unity, which
                // returns null for an asset that is not found.
                r = File.Exists(file) ? PrefabView.Create(typeof(T), name, File.ReadAllText(file)) : Placeholders.Create(typeof(T), name, true);
            }
            if (r != null) { r.name = path.Split('/').Last(); _loaded[(typeof(T), path)] = r; }
            return (T)r;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
