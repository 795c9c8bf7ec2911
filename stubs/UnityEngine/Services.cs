// Stand-in of the Unity engine: static services (Debug, Application, Screen, SystemInfo, PlayerPrefs, JsonUtility).
// Settings come from environment variables, read when used.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());

        internal static void Error(string message) => Console.Error.WriteLine(message);
        internal static void Exception(System.Exception e) => Console.Error.WriteLine(e);
    }

    public static class Application
    {
        static string Env(string name, string fallback)
        {
            var v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : v;
        }

        public static string dataPath => Env("UNITY_DATA_PATH", Path.Combine(Directory.GetCurrentDirectory(), "Assets")).Replace('\\', '/');
        public static string version => Env("UNITY_VERSION", "1.0");
        public static string productName => Env("UNITY_PRODUCT_NAME", "Program");
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Quit only sets Engine.QuitRequested here, while Unity's player shuts the application
        /// down and the Unity Editor ignores the call.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
        /// <summary>
        /// The URL is only written to the console, unlike Unity, which opens it in the system's
        /// browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        static string Read(string path)
        {
            try { return File.Exists(path) ? File.ReadAllText(path).Trim() : null; } catch (IOException) { return null; } catch (UnauthorizedAccessException) { return null; }
        }

        // stable on one machine: a hash of its machine id
        public static string deviceUniqueIdentifier
        {
            get
            {
                var id = Read("/etc/machine-id") ?? Read("/var/lib/dbus/machine-id") ?? Environment.MachineName;
                using (var sha = SHA1.Create())
                    return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(id)).Select(b => b.ToString("x2")));
            }
        }

        // megabytes
        public static int systemMemorySize
        {
            get
            {
                var line = (Read("/proc/meminfo") ?? "").Split('\n').FirstOrDefault(l => l.StartsWith("MemTotal:"));
                if (line != null && long.TryParse(line.Substring(9).Trim().Split(' ')[0], out long kb)) return (int)(kb / 1024);
                return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
            }
        }

        public static string deviceModel => Read("/sys/class/dmi/id/product_name") is string m && m.Length > 0 ? m : "PC";
    }

    // kept in the JSON object file named by UNITY_PREFS_FILE (unset: in memory only)
    public static class PlayerPrefs
    {
        static JObject memory = new JObject();

        static JObject Load()
        {
            var file = Environment.GetEnvironmentVariable("UNITY_PREFS_FILE");
            if (string.IsNullOrEmpty(file)) return memory;
            try { return File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject(); }
            catch (JsonException) { return new JObject(); }
        }

        static void Save(JObject prefs)
        {
            var file = Environment.GetEnvironmentVariable("UNITY_PREFS_FILE");
            if (string.IsNullOrEmpty(file)) { memory = prefs; return; }
            var dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, prefs.ToString());
        }

        /// <summary>
        /// Each Set here reads the whole store and writes it back at once, and there is no Save or
        /// DeleteAll. Unity keeps changes in memory and writes them on PlayerPrefs.Save or when the
        /// application quits.
        /// </summary>
        static void Set(string key, JToken value) { var p = Load(); p[key] = value; Save(p); }
        static JToken Get(string key) => Load().TryGetValue(key, out var t) ? t : null;

        public static string GetString(string key) => GetString(key, "");
        /// <summary>
        /// The overloads that take a default value are private in this stub, while Unity's
        /// GetString, GetFloat and GetInt with a default are public.
        /// </summary>
        static string GetString(string key, string defaultValue) =>
            Get(key) is JToken t && t.Type == JTokenType.String ? (string)t : defaultValue;
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static float GetFloat(string key) => GetFloat(key, 0f);
        static float GetFloat(string key, float defaultValue) =>
            Get(key) is JToken t && (t.Type == JTokenType.Float || t.Type == JTokenType.Integer) ? (float)t : defaultValue;
        public static void SetFloat(string key, float value) => Set(key, new JValue(value));

        public static int GetInt(string key) => GetInt(key, 0);
        static int GetInt(string key, int defaultValue) =>
            Get(key) is JToken t && t.Type == JTokenType.Integer ? (int)t : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);

        public static bool HasKey(string key) => Get(key) != null;
        public static void DeleteKey(string key) { var p = Load(); if (p.Remove(key)) Save(p); }
    }

    // Unity's rules: public fields only (of [Serializable] classes below the top), names case-sensitive,
    // missing fields keep their defaults, unknown ones are ignored, the top level must be an object.
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) throw new ArgumentException("JSON parse error: The document is empty.");
            if (typeof(Object).IsAssignableFrom(typeof(T)))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + typeof(T).Name + ".'");
            JToken token;
            try
            {
                using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                {
                    token = JToken.ReadFrom(reader);
                    while (reader.Read())
                        if (reader.TokenType != JsonToken.Comment) throw new JsonReaderException("additional text");
                }
            }
            catch (JsonException) { throw new ArgumentException("JSON parse error: Invalid value."); }
            if (!(token is JObject obj)) throw new ArgumentException("JSON must represent an object type.");
            object result = New(typeof(T));
            Fill(result, obj);
            return (T)result;
        }

        public static string ToJson(object obj) =>
            obj == null ? "" : Write(obj).ToString(Formatting.None);

        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }

        /// <summary>
        /// Only public instance fields are read and written here. Unity also serializes private
        /// fields marked [SerializeField], which this stub skips.
        /// </summary>
        static IEnumerable<FieldInfo> Fields(Type t) =>
            t.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false));

        static void Fill(object target, JObject obj)
        {
            foreach (var f in Fields(target.GetType()))
                if (obj.TryGetValue(f.Name, out var token) && Read(token, f.FieldType, out var value))
                    f.SetValue(target, value);
        }

        static bool Serializable(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");

        static bool Read(JToken token, Type type, out object value)
        {
            value = null;
            if (token.Type == JTokenType.Null) return false;
            try
            {
                if (type == typeof(string))
                {
                    if (!(token is JValue v)) return false;
                    value = Convert.ToString(v.Value, CultureInfo.InvariantCulture);
                    return true;
                }
                if (type.IsPrimitive || type.IsEnum || type == typeof(decimal))
                {
                    if (!(token is JValue)) return false;
                    value = token.ToObject(type);
                    return true;
                }
                Type element = type.IsArray && type.GetArrayRank() == 1 ? type.GetElementType()
                    : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
                if (element != null)
                {
                    if (!(token is JArray array)) return false;
                    var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    foreach (var item in array)
                        items.Add(Read(item, element, out var e) ? e : (element.IsValueType ? Activator.CreateInstance(element) : null));
                    if (type.IsArray) { var a = Array.CreateInstance(element, items.Count); items.CopyTo(a, 0); value = a; }
                    else value = items;
                    return true;
                }
                if (Serializable(type) && token is JObject obj)
                {
                    value = New(type);
                    Fill(value, obj);
                    return true;
                }
            }
            catch (Exception e) when (e is JsonException || e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException) { }
            return false;
        }

        static JToken Write(object value)
        {
            var obj = new JObject();
            foreach (var f in Fields(value.GetType()))
            {
                var token = WriteValue(f.GetValue(value), f.FieldType);
                if (token != null) obj[f.Name] = token;
            }
            return obj;
        }

        static JToken WriteValue(object value, Type type)
        {
            if (type == typeof(string)) return (string)value ?? "";
            if (type.IsEnum) return Convert.ToInt32(value);
            if (type.IsPrimitive) return new JValue(value);
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                var array = new JArray();
                if (value != null) foreach (var item in (IEnumerable)value) { var t = WriteValue(item, element); if (t != null) array.Add(t); }
                return array;
            }
            if (Serializable(type)) return Write(value ?? New(type));
            return null;
        }
    }
}
