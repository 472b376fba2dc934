// Stand-in for Unity's engine: application settings, player preferences, logging, time, input, the
// attributes the scripts carry, and the things a coroutine can wait for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage { English = 10, Japanese = 22 }

    public static class Application
    {
        /// <summary>Settings of the stand-in: the folders and the platform come from whoever starts the engine.</summary>
        public static string persistentDataPath { get; set; } = Path.GetFullPath("data");

        public static string temporaryCachePath { get; set; } = Path.GetFullPath(Path.Combine("data", "cache"));

        public static string streamingAssetsPath { get; set; } = Path.GetFullPath("StreamingAssets");

        public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); } }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// isEditor and systemLanguage are fixed at false and Japanese in this stub. Unity reports
        /// whether the game runs in the editor and what language the device uses.
        /// </summary>
        public static bool isEditor { get { return false; } }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }

        internal static bool quitRequested;

        /// <summary>Quits at the end of the frame, after OnApplicationQuit.</summary>
        public static void Quit() { quitRequested = true; }

        /// <summary>Does what a desktop would: hands the URL on, here to the log.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        /// <summary>Writes a blank 1x1 PNG image at the path, relative to the data folder as on a device.</summary>
        public static void CaptureScreenshot(string filename, int superSize = 0)
        {
            var path = Path.Combine(persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This stub returns a fixed text. Unity returns the model of the device the game runs on.
        /// </summary>
        public static string deviceModel { get { return "Stand-in device"; } }

        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    /// <summary>Preferences kept in a file under the data folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                // Unity keeps preferences in a platform store and writes them on Save or at quit.
                // This stub keeps a file under persistentDataPath, rereads it whenever that path
                // changes, and writes it on every change.
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var parts = line.Split(new[] { '\t' }, 3);
                        if (parts.Length < 3) continue;
                        var value = Uri.UnescapeDataString(parts[2]);
                        values[Uri.UnescapeDataString(parts[1])] =
                            parts[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
                            : parts[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
                    }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }

        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }

        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(pair =>
                (pair.Value is int ? "i" : pair.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(pair.Key) + "\t"
                + Uri.EscapeDataString(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))));
        }
    }

    /// <summary>Prints to the console.</summary>
    public static class Debug
    {
        /// <summary>
        /// This stub always returns false. Unity gives true in development builds and in the
        /// editor.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }

        public static void LogWarning(object message) { Log("Warning: " + message); }

        public static void LogError(object message) { Log("Error: " + message); }

        public static void LogException(Exception exception) { Log("Exception: " + exception); }
    }

    /// <summary>Game time: a fixed step a frame.</summary>
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get { return Player.DeltaTime; } }

        public static int frameCount { get; internal set; }

    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>A key pressed between frames is down in the next frame and up in the one after.</summary>
        internal static void NextFrame()
        {
            up = down;
            down = new HashSet<KeyCode>(pressed);
            pressed.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

    }

    public static class Screen
    {
        /// <summary>
        /// This stub returns a fixed portrait size. Unity returns the current screen or window size
        /// in pixels.
        /// </summary>
        public static int width { get { return 1080; } }

        public static int height { get { return 1920; } }
    }

    public static class LayerMask
    {
        /// <summary>
        /// A fixed list stands in for the project's layer settings, which Unity reads. A name
        /// missing from the list gives -1, as it does in Unity.
        /// </summary>
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Pickup" };

        public static int NameToLayer(string layerName) { return layers.IndexOf(layerName); }
    }

    /// <summary>The player holds no Resources folder: every look-up finds nothing.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return null; }

        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest(); }
    }

    /// <summary>The bundle cache: a folder under the cache path, filled by WWW.LoadFromCacheOrDownload.</summary>
    public static class Caching
    {
        public static bool ready { get { return true; } }

        internal static string Folder { get { return Path.Combine(Application.temporaryCachePath, "UnityCache"); } }

        public static bool CleanCache()
        {
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;

        /// <summary>
        /// This stub has only the one-type constructor. Unity also takes two or three types,
        /// filling m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }

        internal IEnumerable<Type> Types() { return new[] { m_Type0, m_Type1, m_Type2 }.Where(t => t != null); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Waits while keepWaiting is true; yielded, it runs like a nested routine.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;

        public virtual bool isDone { get { return done; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        public ResourceRequest() { done = true; }

        public Object asset { get { return null; } }
    }
}
