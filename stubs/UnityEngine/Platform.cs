// Stand-in for the Unity engine (not the engine itself): saved values (PlayerPrefs, kept in a file whose path
// is a setting), data loading (Resources, from the JSON files under src/Resources), the application and
// device services (recorded and said on the console, not performed), logging and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    /// <summary>Saved values, written to the file named by the GAME_PREFS setting (default saved-values.json
    /// in the working directory) at every change, so a second start remembers the first.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string path;

        /// <summary>Host/tests: use this file from now on (re-read at the next access).</summary>
        public static string FilePath
        {
            get { return path ?? Environment.GetEnvironmentVariable("GAME_PREFS") ?? "saved-values.json"; }
            set { path = value; values = null; }
        }

        internal static void Reload() { values = null; }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // Every change is written to the file at once. Unity keeps changes in memory until
            // Save is called or the application quits.
            Save();
        }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        /// <summary>A missing key or one of another kind reads as the default, as in the engine.</summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
    }

    /// <summary>Loads the data assets: Resources.Load("Default/BallData") reads Resources/Default/BallData.json
    /// (next to the program, or under the folder named by GAME_RESOURCES); the type is the file's name.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static string Root
        {
            get { return Environment.GetEnvironmentVariable("GAME_RESOURCES") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object found)) return found;
            string file = Path.Combine(Root, path + ".json");
            // Only JSON files whose name matches a ScriptableObject class load here; Unity's
            // Resources.Load loads any asset type kept under a Resources folder.
            if (!File.Exists(file)) return null;
            string typeName = Path.GetFileName(path);
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == typeName && typeof(ScriptableObject).IsAssignableFrom(t));
            if (type == null) return null;
            var asset = (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, Options);
            asset.name = typeName;
            return cache[path] = asset;
        }

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            Converters = { new JsonStringEnumConverter(), new ColorConverter(), new NamedConverter<Sprite>(n => new Sprite(n)), new NamedConverter<Texture>(n => new Texture(n)), new NamedConverter<GameObject>(n => null) },
        };

        /// <summary>Colours are written "#RRGGBB" or "#RRGGBBAA".</summary>
        sealed class ColorConverter : JsonConverter<Color>
        {
            public override Color Read(ref Utf8JsonReader reader, Type t, JsonSerializerOptions o)
            {
                string s = reader.GetString().TrimStart('#');
                float C(int i) { return int.Parse(s.Substring(i, 2), NumberStyles.HexNumber) / 255f; }
                return new Color(C(0), C(2), C(4), s.Length >= 8 ? C(6) : 1f);
            }
            public override void Write(Utf8JsonWriter w, Color c, JsonSerializerOptions o)
            {
                Color32 k = c;
                w.WriteStringValue("#" + k.r.ToString("X2") + k.g.ToString("X2") + k.b.ToString("X2") + k.a.ToString("X2"));
            }
        }

        /// <summary>Pictures are named placeholders; prefab references are set by the scene.</summary>
        sealed class NamedConverter<T> : JsonConverter<T> where T : Object
        {
            readonly Func<string, T> make;
            public NamedConverter(Func<string, T> make) { this.make = make; }
            public override T Read(ref Utf8JsonReader reader, Type t, JsonSerializerOptions o)
            {
                return reader.TokenType == JsonTokenType.Null ? null : make(reader.GetString());
            }
            public override void Write(Utf8JsonWriter w, T v, JsonSerializerOptions o) { w.WriteStringValue(v == null ? null : v.name); }
        }
    }

    public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

    /// <summary>Application services, recorded: OpenURL keeps the address, Quit is noted.</summary>
    public static class Application
    {
        /// <summary>
        /// The platform can be set here, whereas in Unity Application.platform is read-only and
        /// reflects the running player.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string identifier { get; set; } = "com.example.game";
        public static bool runInBackground { get; set; }
        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitRequested { get; private set; }
        public static void OpenURL(string url) { openedUrls.Add(url); Console.WriteLine("[device] opened " + url); }
        /// <summary>
        /// Only a flag is set and the program keeps running; Unity's Quit closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; Console.WriteLine("[device] the app is asked to quit"); }
        internal static void Reset()
        {
            openedUrls.Clear();
            quitRequested = false;
            platform = RuntimePlatform.Android;
        }
    }

    public static class Handheld
    {
        public static int vibrations { get; private set; }
        /// <summary>
        /// This only counts calls; Unity vibrates the device.
        /// </summary>
        public static void Vibrate() { vibrations++; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The same fixed text is always returned; Unity reports the real device model.
        /// </summary>
        public static string deviceModel { get { return "Desktop stand-in"; } }
    }

    public static class Social
    {
        public static int leaderboardShown { get; private set; }
        /// <summary>
        /// This only counts and prints; Unity opens the platform's leaderboard view.
        /// </summary>
        public static void ShowLeaderboardUI() { leaderboardShown++; Console.WriteLine("[device] leaderboard shown"); }
    }

    /// <summary>Android's Java bridge: calls are recorded and said on the console.</summary>
    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();
        protected readonly string className;
        /// <summary>
        /// The constructor arguments are ignored, and no Java object is made here, unlike Unity,
        /// which creates one through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public T GetStatic<T>(string fieldName)
        {
            calls.Add(className + "." + fieldName);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            // No Java field is read; every type except AndroidJavaObject gives its default value.
            return default(T);
        }
        /// <summary>
        /// The Java method is never run, so the result is always the type's default.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
        public void Call(string methodName, params object[] args)
        {
            calls.Add(className + "." + methodName);
            Console.WriteLine("[device] " + className + "." + methodName + (methodName == "moveTaskToBack" ? ": the app moves to the background" : ""));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        sealed class Logger : ILogger { public bool logEnabled { get; set; } = true; }
        public static ILogger unityLogger { get; } = new Logger();
        static void Write(string kind, object message)
        {
            // Messages go to standard error, whatever their kind, with no stack trace.
            if (unityLogger.logEnabled) Console.Error.WriteLine(kind + message);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogError(object message) { Write("error: ", message); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here; Unity's RangeAttribute keeps them in its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so nothing adds the named component as Unity's AddComponent does.
        /// </summary>
        public RequireComponent(Type type) { }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILeaderboard { }
}

namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}
