// Stand-in for the Unity engine (UnityEngine): Time, Random, Input, Screen, Application, Debug,
// PlayerPrefs and JsonUtility. Not Unity's code; written for this project.
#pragma warning disable SYSLIB0050 // [Serializable] and [NonSerialized] are what Unity serializes by
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    /// <summary>
    /// Simulated time: every frame is a fixed step of 0.02 s (scaled by timeScale).
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Every frame is a fixed 0.02 s here, unlike Unity, where deltaTime is the measured time
        /// of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random(EngineHost.RandomSeed);

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        // max is exclusive; min is returned when max <= min.
        public static int Range(int min, int max) => max <= min ? min : s_Random.Next(min, max);

        /// <summary>
        /// NextDouble is below 1, so max is never returned here, unlike Unity, where the float
        /// Range includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)s_Random.NextDouble();
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        LeftShift = 304,
        Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>
    /// Keys and one touch, set by EngineHost.PressKey and EngineHost.Drag for the frames they run;
    /// the mouse mirrors the touch.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        internal static bool s_HasTouch;
        internal static Touch s_Touch;
        internal static Vector3 s_MousePosition;

        // A key is held for one frame only, so a held key went down on this frame.
        public static bool GetKeyDown(KeyCode key) => s_Held.Contains(key);

        public static int touchCount => s_HasTouch ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            if (!s_HasTouch || index != 0)
            {
                throw new ArgumentException("GetTouch: there is no touch at index " + index + ".");
            }
            return s_Touch;
        }

        public static Vector3 mousePosition => s_MousePosition;

        /// <summary>
        /// Buttons other than 0 are always false here, unlike Unity, which reads the right and
        /// middle mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && s_HasTouch && s_Touch.phase != TouchPhase.Ended;

        public static bool GetMouseButtonDown(int button) => button == 0 && s_HasTouch && s_Touch.phase == TouchPhase.Began;

        public static bool GetMouseButtonUp(int button) => button == 0 && s_HasTouch && s_Touch.phase == TouchPhase.Ended;

        internal static void Clear()
        {
            s_Held.Clear();
            s_HasTouch = false;
            s_Touch = default;
            s_MousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720 by 1280 here, unlike Unity, which reports the size of the actual display.
        /// </summary>
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
    }

    public static class Application
    {
        /// <summary>
        /// A fixed string here, unlike Unity, which returns the version set for the built project.
        /// </summary>
        public static string version => "1.0.0";

        public static void Quit()
        {
            // Only sets a flag read by EngineHost, unlike Unity, where Quit closes the player.
            EngineHost.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string text = message?.ToString() ?? "Null";
            Console.Out.WriteLine(text);
        }

        public static void LogWarning(object message)
        {
            string text = message?.ToString() ?? "Null";
            Console.Out.WriteLine(text);
        }

        public static void LogError(object message)
        {
            string text = message?.ToString() ?? "Null";
            EngineHost.Errors.Add(text);
            Console.Error.WriteLine(text);
        }

        public static void LogException(Exception exception)
        {
            string text = exception.ToString();
            EngineHost.Errors.Add(text);
            Console.Error.WriteLine(text);
        }
    }

    /// <summary>
    /// Kept in "playerprefs.json" in EngineHost.DataFolder, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        static Store s_Store = new Store();

        static string FilePath => EngineHost.DataFolder == null ? null : Path.Combine(EngineHost.DataFolder, "playerprefs.json");

        internal static void Load()
        {
            string path = FilePath;
            s_Store = path != null && File.Exists(path)
                ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), s_Options) ?? new Store()
                : new Store();
        }

        static void Write()
        {
            string path = FilePath;
            if (path != null)
            {
                File.WriteAllText(path, JsonSerializer.Serialize(s_Store, s_Options));
            }
        }

        public static bool HasKey(string key) => s_Store.strings.ContainsKey(key);

        public static string GetString(string key, string defaultValue = "") => s_Store.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            s_Store.strings[key] = value;
            Write();
        }
    }

    /// <summary>
    /// Hands on to System.Text.Json: public fields only (no properties), enums as numbers; classes
    /// without a parameterless constructor are created uninitialised.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = Options();

        static JsonSerializerOptions Options()
        {
            var resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(FieldsOnly);
            return new JsonSerializerOptions { IncludeFields = true, TypeInfoResolver = resolver };
        }

        /// <summary>
        /// Private fields marked SerializeField are not kept by this resolver, unlike Unity's
        /// JsonUtility, which serializes them.
        /// </summary>
        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                object member = info.Properties[i].AttributeProvider;
                if (member is PropertyInfo || (member is FieldInfo f && (f.Attributes & FieldAttributes.NotSerialized) != 0))
                {
                    info.Properties.RemoveAt(i);
                }
            }
            Type type = info.Type;
            if (info.CreateObject == null && !type.IsAbstract && !type.IsInterface
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null)
            {
                info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return (T)(object)null;
            }
            return (T)JsonSerializer.Deserialize(json, typeof(T), s_Options);
        }
    }
}
