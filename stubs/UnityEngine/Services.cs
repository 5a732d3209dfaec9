// Stand-in for the Unity engine (not Unity's code): time, input, screen, console, settings, JSON,
// resources, scenes and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        /// <summary>
        /// The frame's step times timeScale; fixedDeltaTime inside FixedUpdate.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        JoystickButton0
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    /// <summary>
    /// Keys, axes and touches, all set by the host. An axis must be declared in the scene's Input
    /// Manager.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Touch> touchList = new List<Touch>();

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            if (!axes.TryGetValue(axisName, out var value))
            {
                throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
            return value;
        }

        public static int touchCount
        {
            get { return touchList.Count; }
        }

        public static Touch[] touches
        {
            get { return touchList.ToArray(); }
        }

        internal static void Reset()
        {
            keys.Clear();
            axes.Clear();
            touchList.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub; Unity's Screen.width and Screen.height give the
        /// current size of the game window.
        /// </summary>
        public static int width { get; } = 1920;
        public static int height { get; } = 1080;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            // This stub writes to standard output with an "Error: " prefix, which the tests match
            // in the printed text; Unity records the message in its own console as an error entry.
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Kept in the JSON file that PLAYERPREFS_FILE names, else PlayerPrefs.json in the working
    /// directory; each change is written at once.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json"; }
        }

        internal static Dictionary<string, object> Values
        {
            get
            {
                return values ??= File.Exists(FilePath)
                    ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, object>();
            }
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        public static void SetInt(string key, int value) { Set(key, (long) value); }
        public static void SetFloat(string key, float value) { Set(key, (double) value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && v is long l ? (int) l : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && v is double d ? (float) d : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.WriteAllText(FilePath, "{}");
        }
    }

    /// <summary>
    /// The engine's rules on Newtonsoft.Json: public and [SerializeField] fields, no properties.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        private class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Engine.SerializedFields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }
    }

    /// <summary>
    /// The assets that the host registered under a path.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        internal static void Add(string path, Object asset)
        {
            assets[path] = Engine.Asset(asset);
        }

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out var asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped in this stub; Unity draws it as a label above the field in
        /// the inspector.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored in this stub; in Unity, adding a component that carries this
        /// attribute also adds the required component if it is missing.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are the host's builders, in build order; a load happens at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        internal static string pending;

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = scenes[sceneBuildIndex].name;
        }

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}
