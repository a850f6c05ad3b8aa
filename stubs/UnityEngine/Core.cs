// Stand-in for Unity's Time, Debug, Application, PlayerPrefs, coroutine yields, AsyncOperation and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// This only moves when the engine advances a frame. Unity's value is real elapsed time,
        /// which also changes within a frame, so realtime waits here count whole frames.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - s_LevelLoadTime;
        /// <summary>
        /// Returns the raw delta; Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedTime => time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => unscaledDeltaTime;
        public static float maximumDeltaTime { get; set; } = 0.333f;
        public static int frameCount { get; private set; }
        public static int captureFramerate { get; set; }
        public static float timeScale { get; set; } = 1f;
        static float s_LevelLoadTime;
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt;
            // Unity caps deltaTime at maximumDeltaTime, but no cap is applied here, so one long
            // step passes through whole.
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void LevelLoaded() { s_LevelLoadTime = time; }
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0f; frameCount = 0; timeScale = 1f; s_LevelLoadTime = 0f; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static bool developerConsoleVisible { get; set; }
        static void Write(LogType type, string text, string stack = "")
        {
            string prefix = type == LogType.Log ? "[Log] " : type == LogType.Warning ? "[Warning] " : type == LogType.Exception ? "[Exception] " : "[Error] ";
            Console.Out.WriteLine(prefix + text);
            Application.RaiseLog(text, stack, type);
        }
        static string S(object o) => o == null ? "Null" : o.ToString();
        public static void Log(object message) { Write(LogType.Log, S(message)); }
        /// <summary>
        /// The context object is ignored here, and so are all the context arguments below; Unity
        /// uses it to highlight the object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, S(message)); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogFormat(Object context, string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, S(message)); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, S(message)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, S(message)); }
        public static void LogError(object message, Object context) { Write(LogType.Error, S(message)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { LogException(exception, null); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace, exception.StackTrace ?? ""); }
        public static void LogAssertion(object message) { Write(LogType.Assert, S(message)); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, S(message)); }
        public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        /// <summary>
        /// A no-op here; Unity pauses the editor.
        /// </summary>
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18 }

    public static class Application
    {
        internal static bool m_QuitRequested;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        public static event Action<string> deepLinkActivated;
        internal static void RaiseLog(string c, string s, LogType t) { logMessageReceived?.Invoke(c, s, t); logMessageReceivedThreaded?.Invoke(c, s, t); }

        public static string persistentDataPath
        {
            get
            {
                // Unity picks a platform-specific folder. Here the folder comes from this
                // environment variable or the system temp folder, and it is created on every read.
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "RalnerexPlayer");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string temporaryCachePath { get { string p = Path.Combine(persistentDataPath, "cache"); Directory.CreateDirectory(p); return p; } }
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string absoluteURL => "";
        /// <summary>
        /// A fixed value here, whatever the host really is.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => true;
        public static bool isFocused => true;
        public static bool runInBackground { get; set; }
        public static string identifier => Env("UNITY_APP_IDENTIFIER", "com.ralnerex.player");
        public static string productName => "RALNEREX";
        public static string companyName => "RALNEREX";
        public static string version => Env("UNITY_APP_VERSION", "1.0.0");
        public static string unityVersion => "2018.4.0f1";
        public static string installerName => "com.android.vending";
        public static bool genuine => true;
        public static bool genuineCheckAvailable => true;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// A fixed value, not read from the host system.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static NetworkReachability internetReachability
            => Env("UNITY_INTERNET", "1") == "0" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        static string Env(string name, string def) { string v = Environment.GetEnvironmentVariable(name); return string.IsNullOrEmpty(v) ? def : v; }

        public static void Quit() { Quit(0); }
        /// <summary>
        /// The process keeps running here: the call only sets m_QuitRequested and raises quitting,
        /// and any later call is ignored. Unity shuts the player down.
        /// </summary>
        public static void Quit(int exitCode)
        {
            if (m_QuitRequested) return;
            Debug.Log("Application.Quit(" + exitCode + ")");
            m_QuitRequested = true;
            quitting?.Invoke();
        }
        /// <summary>
        /// Only logs the address. Unity opens it in the browser or another app.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        internal static void RaiseDeepLink(string url) { deepLinkActivated?.Invoke(url); }
    }

    /// <summary>Player preferences kept in persistentDataPath/playerprefs.json.</summary>
    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, float> floats { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
        static Store s_Store;
        static bool s_Dirty;
        static readonly object s_Lock = new object();
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        static Store S
        {
            get
            {
                if (s_Store != null) return s_Store;
                try { s_Store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null; }
                catch (Exception e) { Console.Out.WriteLine("[Warning] PlayerPrefs file unreadable: " + e.Message); }
                return s_Store ??= new Store();
            }
        }
        internal static void Reload() { lock (s_Lock) { s_Store = null; s_Dirty = false; } }
        static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); s_Dirty = true; }
        public static void SetInt(string key, int value) { lock (s_Lock) { Remove(key); S.ints[key] = value; } }
        public static void SetFloat(string key, float value) { lock (s_Lock) { Remove(key); S.floats[key] = value; } }
        public static void SetString(string key, string value) { lock (s_Lock) { Remove(key); S.strings[key] = value ?? ""; } }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { lock (s_Lock) return S.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { lock (s_Lock) return S.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { lock (s_Lock) return S.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static bool HasKey(string key) { lock (s_Lock) return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (s_Lock) Remove(key); }
        public static void DeleteAll() { lock (s_Lock) { s_Store = new Store(); s_Dirty = true; } }
        public static void Save() { lock (s_Lock) { s_Dirty = true; FlushIfDirty(); } }
        internal static void FlushIfDirty()
        {
            lock (s_Lock)
            {
                if (!s_Dirty) return;
                s_Dirty = false;
                File.WriteAllText(FilePath, JsonSerializer.Serialize(S));
            }
        }
    }

    // ---------- coroutines and yields ----------
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal bool m_WaitEnd, m_Done;
        internal float m_WaitUntil;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        float m_End = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_End < 0f) m_End = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < m_End) return true;
                m_End = -1f; return false;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    /// <summary>An operation that finishes over frames; subclasses override Tick (called once a frame until isDone).</summary>
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;
        public bool isDone { get; private set; }
        public float progress { get; protected set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }
        public AsyncOperation() { Engine.AddOperation(this); }
        /// <summary>Called once a frame by the engine while not done.</summary>
        protected internal virtual void Tick() { }
        /// <summary>Marks the operation done (progress 1) and raises completed.</summary>
        protected internal void Complete()
        {
            if (isDone) return;
            progress = 1f; isDone = true;
            m_Completed?.Invoke(this);
        }
    }

    // ---------- attributes ----------
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeReference : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8f; } public SpaceAttribute(float height) { this.height = height; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MinAttribute : PropertyAttribute { public readonly float min; public MinAttribute(float min) { this.min = min; } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : PropertyAttribute { public readonly int minLines, maxLines; public TextAreaAttribute() { minLines = 3; maxLines = 3; } public TextAreaAttribute(int minLines, int maxLines) { this.minLines = minLines; this.maxLines = maxLines; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : PropertyAttribute { public readonly int lines; public MultilineAttribute() { lines = 3; } public MultilineAttribute(int lines) { this.lines = lines; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class ColorUsageAttribute : PropertyAttribute { public ColorUsageAttribute(bool showAlpha) { } public ColorUsageAttribute(bool showAlpha, bool hdr) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class ContextMenuItemAttribute : PropertyAttribute { public ContextMenuItemAttribute(string name, string function) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } public string fileName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class SelectionBaseAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DefaultExecutionOrder : Attribute { public int order { get; } public DefaultExecutionOrder(int order) { this.order = order; } }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } public ContextMenu(string itemName, bool isValidateFunction) { } }
    /// <summary>
    /// The load type is dropped, so this attribute cannot say when the method runs, unlike Unity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)] public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { public RuntimeInitializeOnLoadMethodAttribute() { } public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { } }
    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Delegate | AttributeTargets.Event)]
    public sealed class PreserveAttribute : Attribute { }
}

namespace UnityEngine.Scripting
{
    public sealed class PreserveAttribute : System.Attribute { }
}

namespace UnityEngine.Serialization
{
    /// <summary>
    /// The old name is dropped, so it cannot be used to map saved data to a renamed field as Unity
    /// does.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : System.Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
