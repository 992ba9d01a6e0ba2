// Stand-in for Unity's core services (UnityEngine.Time, Input, Application, SystemInfo, PlayerPrefs, Debug,
// Resources, the yield instructions, WWW and the attributes): simulated time from the frame loop in Engine.cs,
// key states set by the host, PlayerPrefs kept in a file under Application.persistentDataPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Time
    {
        public static float time => (float)(Engine.InFixedStep ? Engine.FixedTime : Engine.GameTime);
        public static float deltaTime => Engine.InFixedStep ? fixedDeltaTime : Engine.DeltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Advances by 1/60 s per simulated frame and does not follow the wall clock as Unity's
        /// does, so it stands still between frames and ignores how long each frame really takes.
        /// </summary>
        public static float realtimeSinceStartup => (float)Engine.RealTime;
    }

    /// <summary>
    /// This is a small subset of Unity's key codes. The values match Unity's, so a cast from an int
    /// gives the same key.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304
    }

    public class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldLastFrame.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && heldLastFrame.Contains(key);

        internal static void Set(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }

        internal static void EndFrame()
        {
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
        }

        internal static void Clear()
        {
            held.Clear();
            heldLastFrame.Clear();
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string identifier { get; internal set; } = string.Empty;
        public static string version { get; internal set; } = string.Empty;

        /// <summary>From the machine's network interfaces: NotReachable when none is up, as on a device without a network.</summary>
        public static NetworkReachability internetReachability => NetworkInterface.GetAllNetworkInterfaces().Any(n =>
            n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.OperationalStatus == OperationalStatus.Up)
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        /// <summary>The folder named by GAME_DATA_DIR, else a folder in the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>There is no browser: the URL is logged.</summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            string prefix = type == LogType.Log ? string.Empty : type + ": ";
            Console.WriteLine(prefix + condition);
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public sealed class SystemInfo
    {
        /// <summary>A stable id of this machine: its machine-id, else a hash of its name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (File.Exists("/etc/machine-id")) return File.ReadAllText("/etc/machine-id").Trim();
                using (var sha = System.Security.Cryptography.SHA1.Create())
                {
                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName));
                    return string.Concat(hash.Select(b => b.ToString("x2")));
                }
            }
        }
    }

    public class Debug
    {
        /// <summary>
        /// A null message logs an empty line here, where Unity logs the word Null.
        /// </summary>
        public static void Log(object message) => Application.Log(Convert.ToString(message, CultureInfo.InvariantCulture), string.Empty, LogType.Log);
        public static void LogWarning(object message) => Application.Log(Convert.ToString(message, CultureInfo.InvariantCulture), string.Empty, LogType.Warning);
        public static void LogError(object message) => Application.Log(Convert.ToString(message, CultureInfo.InvariantCulture), string.Empty, LogType.Error);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(CultureInfo.InvariantCulture, format, args));
        public static void LogException(Exception exception)
            => Application.Log(exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? string.Empty, LogType.Exception);

        /// <summary>Nothing is drawn.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public sealed class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            Object asset = Engine.LoadResource(path);
            if (asset is T found) return found;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return (T)(Object)go.GetComponent(typeof(T));
            return null;
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in Application.persistentDataPath; written on every change.</summary>
    public class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedFrom;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    values = new Dictionary<string, object>();
                    loadedFrom = path;
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3) continue;
                            string key = Unescape(parts[1]), raw = Unescape(parts[2]);
                            if (parts[0] == "i") values[key] = int.Parse(raw, CultureInfo.InvariantCulture);
                            else values[key] = raw;
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? string.Empty);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            var lines = Values.Select(pair =>
            {
                string kind = pair.Value is int ? "i" : "s";
                string raw = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                return kind + "\t" + Escape(pair.Key) + "\t" + Escape(raw);
            });
            File.WriteAllLines(FilePath, lines.ToArray(), new UTF8Encoding(false));
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        internal static void Unload() => values = null;

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    #region Yield instructions
    public class YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly double until;
        public WaitForSecondsRealtime(float time) { until = Engine.RealTime + time - 1e-6; }
        public override bool keepWaiting => Engine.RealTime < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame, waitStep;
        internal double waitUntil;
        internal bool done;
    }

    /// <summary>
    /// Only isDone is kept. Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and a completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>Reads a file:// URL or an http server's answer on a worker thread.</summary>
    public class WWW : CustomYieldInstruction
    {
        private readonly Task<string> request;

        public WWW(string url)
        {
            request = Task.Run(() =>
            {
                var uri = new Uri(url);
                if (uri.IsFile) return File.ReadAllText(uri.LocalPath, Encoding.UTF8);
                using (var client = new WebClient { Encoding = Encoding.UTF8 }) return client.DownloadString(uri);
            });
        }

        public override bool keepWaiting => !request.IsCompleted;
        public string text => request.Status == TaskStatus.RanToCompletion ? request.Result : string.Empty;
        public string error => request.IsFaulted ? request.Exception.InnerException.Message : null;
    }
    #endregion

    #region Attributes
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    /// <summary>
    /// Only the one-type constructor is here. Unity's RequireComponent also takes two or three
    /// types into m_Type1 and m_Type2.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    #endregion
}
