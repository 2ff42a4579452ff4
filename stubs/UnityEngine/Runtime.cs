// Stand-in for the Unity engine's runtime services: Time, Debug (to the console), Application
// (paths under the project, quit with wantsToQuit/quitting), Screen, Random, LayerMask (layer
// names from ProjectSettings/Layers.json), Resources, JsonUtility (handed on to System.Text.Json)
// and the script attributes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// Time changes only through Advance, which clamps each frame's step to between 0 and
    /// maximumDeltaTime and scales it by timeScale; between NextFixedStep and EndFixedStep, time
    /// and deltaTime report the fixed clock instead. Debug writes to the error stream under a lock
    /// and then forwards the message to Application.logMessageReceived. Application.Quit lets any
    /// wantsToQuit handler cancel the quit; otherwise it raises quitting and sets QuitRequested.
    /// </summary>
    public static class Time
    {
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();
        private static float s_time, s_deltaTime, s_unscaledTime, s_unscaledDelta, s_fixedTime, s_levelLoadTime;
        private static bool s_inFixed;

        public static float time => s_inFixed ? s_fixedTime : s_time;
        public static float deltaTime => s_inFixed ? fixedDeltaTime : s_deltaTime;
        public static float unscaledTime => s_unscaledTime;
        public static float unscaledDeltaTime => s_unscaledDelta;
        public static float fixedTime => s_fixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => (float)s_clock.Elapsed.TotalSeconds;
        public static float timeSinceLevelLoad => s_time - s_levelLoadTime;
        /// <summary>
        /// There is no smoothing here, so this equals deltaTime; Unity averages it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;

        internal static void Advance(float dt)
        {
            dt = Math.Min(Math.Max(dt, 0f), maximumDeltaTime);
            frameCount++;
            s_unscaledDelta = dt;
            s_unscaledTime += dt;
            s_deltaTime = dt * timeScale;
            s_time += s_deltaTime;
        }

        internal static bool NextFixedStep()
        {
            if (fixedDeltaTime <= 0f || s_fixedTime + fixedDeltaTime > s_time) return false;
            s_fixedTime += fixedDeltaTime;
            s_inFixed = true;
            return true;
        }

        internal static void EndFixedStep() { s_inFixed = false; }

        internal static void LevelLoaded() { s_levelLoadTime = s_time; }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        private static readonly object s_lock = new object();

        /// <summary>
        /// This is always true in this stub, whereas Unity gives true only in the editor and in
        /// development builds.
        /// </summary>
        public static bool isDebugBuild => true;

        internal static void Write(LogType type, string message, string stack)
        {
            lock (s_lock)
            {
                string prefix = type == LogType.Log ? "" : "[" + type + "] ";
                Console.Error.WriteLine(prefix + message);
                if (!string.IsNullOrEmpty(stack) && type == LogType.Exception) Console.Error.WriteLine(stack);
            }
            Application.RaiseLog(message, stack ?? "", type);
        }

        public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null", null);
        /// <summary>
        /// The context object is dropped here; Unity uses it to highlight the object in the editor.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString() ?? "Null", null);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message?.ToString() ?? "Null", null);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) =>
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        public static void LogException(Exception exception, Object context) => LogException(exception);
        /// <summary>
        /// All Draw calls do nothing in this stub, whereas Unity draws the lines in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>The Unity project folder: the nearest folder up from the working directory, or
        /// from this program, that holds Assets/.</summary>
        private static string s_projectPath;

        internal static string ProjectPath
        {
            get
            {
                if (s_projectPath == null) s_projectPath = FindProject(Directory.GetCurrentDirectory()) ?? FindProject(AppContext.BaseDirectory) ?? Directory.GetCurrentDirectory();
                return s_projectPath;
            }
            set { s_projectPath = value; }
        }

        private static string FindProject(string start)
        {
            for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                if (Directory.Exists(System.IO.Path.Combine(d.FullName, "Assets"))) return d.FullName;
            }
            return null;
        }

        /// <summary>
        /// The platform and the editor and mobile flags are fixed here, whereas Unity reports the
        /// platform it actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform => false;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string dataPath => System.IO.Path.Combine(ProjectPath, "Assets").Replace('\\', '/');
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        /// <summary>
        /// Unity chooses a per-user folder from the company and product names; here the path is the
        /// UNITY_PERSISTENT_DATA_PATH variable or Temp/persistent under the project.
        /// </summary>
        public static string persistentDataPath => (Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? System.IO.Path.Combine(ProjectPath, "Temp", "persistent")).Replace('\\', '/');
        public static string temporaryCachePath => System.IO.Path.Combine(ProjectPath, "Temp", "cache").Replace('\\', '/');
        public static string version => "1.0";
        public static string identifier => "com.eel.pvsz";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static event Func<bool> wantsToQuit;
        public static event Action quitting;
        public static event LogCallback logMessageReceived;

        /// <summary>True once a quit went through; the host's loop then ends.</summary>
        internal static bool QuitRequested;

        internal static void RaiseLog(string message, string stack, LogType type)
        {
            try
            {
                logMessageReceived?.Invoke(message, stack, type);
            }
            catch
            {
            }
        }

        public static void Quit() => Quit(0);

        public static void Quit(int exitCode)
        {
            if (wantsToQuit != null)
            {
                foreach (Func<bool> handler in wantsToQuit.GetInvocationList())
                {
                    bool ok;
                    try
                    {
                        ok = handler();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        ok = true;
                    }
                    if (!ok) return;
                }
            }
            Engine.BroadcastAll("OnApplicationQuit", null);
            quitting?.Invoke();
            QuitRequested = true;
        }

        internal static void End()
        {
            Engine.BroadcastAll("OnApplicationQuit", null);
            try
            {
                quitting?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void ResetEvents()
        {
            wantsToQuit = null;
            quitting = null;
            QuitRequested = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1280 by 720 unless set internally, whereas Unity reports the real
        /// window size.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public static class Random
    {
        private static System.Random s_random = new System.Random();
        public static void InitState(int seed) { s_random = new System.Random(seed); }
        public static float value => (float)s_random.NextDouble();
        /// <summary>
        /// NextDouble stays below 1, so max is never returned here, whereas Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)s_random.NextDouble() * (max - min);
        public static int Range(int min, int max) => max <= min ? min : s_random.Next(min, max);
    }

    public struct LayerMask
    {
        private int m_Mask;
        private static string[] s_names;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        internal static string[] Names
        {
            get
            {
                if (s_names == null)
                {
                    var names = new string[32];
                    names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
                    string file = System.IO.Path.Combine(Application.ProjectPath, "ProjectSettings", "Layers.json");
                    if (File.Exists(file))
                    {
                        var doc = JsonNode.Parse(File.ReadAllText(file));
                        var layers = doc["layers"]?.AsArray();
                        if (layers != null)
                        {
                            for (int i = 0; i < layers.Count && i < 32; i++)
                            {
                                string n = (string)layers[i];
                                if (!string.IsNullOrEmpty(n)) names[i] = n;
                            }
                        }
                    }
                    s_names = names;
                }
                return s_names;
            }
        }

        public static int NameToLayer(string layerName) => Array.IndexOf(Names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? Names[layer] ?? "" : "";

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0) mask |= 1 << l;
            }
            return mask;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Neither call frees anything in this stub, whereas Unity unloads the assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new System.Text.Json.Serialization.Metadata.DefaultJsonTypeInfoResolver
            {
                Modifiers = { FieldsOnly }
            }
        };

        /// <summary>Unity serializes fields (public or [SerializeField]) and never properties.</summary>
        private static void FieldsOnly(System.Text.Json.Serialization.Metadata.JsonTypeInfo info)
        {
            if (info.Kind != System.Text.Json.Serialization.Metadata.JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                if (!(info.Properties[i].AttributeProvider is FieldInfo)) info.Properties.RemoveAt(i);
            }
            foreach (var f in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (f.GetCustomAttribute<SerializeField>() == null) continue;
                var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = o => f.GetValue(o);
                p.Set = (o, v) => f.SetValue(o, v);
                info.Properties.Add(p);
            }
        }

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var node = new JsonObject();
            foreach (var f in Fields(obj.GetType()))
            {
                node[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType, s_options);
            }
            return node.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            object obj = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            var node = JsonNode.Parse(json) as JsonObject;
            if (node == null) throw new ArgumentException("JSON parse error: not an object.");
            foreach (var f in Fields(objectToOverwrite.GetType()))
            {
                if (!node.TryGetPropertyValue(f.Name, out var value)) continue;
                f.SetValue(objectToOverwrite, value == null ? null : value.Deserialize(f.FieldType, s_options));
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            var seen = new HashSet<string>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (seen.Add(f.Name)) yield return f;
                }
            }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values last only as long as the process and Save does nothing, whereas Unity writes
        /// PlayerPrefs to persistent storage.
        /// </summary>
        private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => s_values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) { s_values[key] = value; }
        public static string GetString(string key, string defaultValue = "") => s_values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) { s_values[key] = value; }
        public static bool HasKey(string key) => s_values.ContainsKey(key);
        public static void Save() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
        public AddComponentMenu(string menuName, int order) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
