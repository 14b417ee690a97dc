// Stand-in for the Unity engine: Debug, Application, PlayerPrefs, Screen, Resources, TextAsset, attributes and enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine;

public enum Space
{
    World = 0,
    Self = 1,
}

public enum SendMessageOptions
{
    RequireReceiver = 0,
    DontRequireReceiver = 1,
}

public enum NetworkReachability
{
    NotReachable = 0,
    ReachableViaCarrierDataNetwork = 1,
    ReachableViaLocalAreaNetwork = 2,
}

public enum TextAnchor
{
    UpperLeft = 0,
    UpperCenter = 1,
    UpperRight = 2,
    MiddleLeft = 3,
    MiddleCenter = 4,
    MiddleRight = 5,
    LowerLeft = 6,
    LowerCenter = 7,
    LowerRight = 8,
}

public class Debug
{
    private static readonly object sync = new object();

    public static void Log(object message) => Write("", message);
    /// <summary>
    /// The context argument is ignored here, unlike Unity, which links the message to that object.
    /// </summary>
    public static void Log(object message, Object context) => Write("", message);
    public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
    public static void LogWarning(object message) => Write("Warning: ", message);
    public static void LogWarning(object message, Object context) => Write("Warning: ", message);
    public static void LogError(object message) => Write("Error: ", message);
    public static void LogError(object message, Object context) => Write("Error: ", message);
    public static void LogException(Exception exception) => Write("Exception: ", exception);

    private static void Write(string prefix, object message)
    {
        lock (sync) EngineHost.LogWriter?.WriteLine(prefix + (message ?? "Null"));
    }
}

public class Application
{
    private static string persistentPath;

    public static string persistentDataPath
    {
        get
        {
            string path = persistentPath ?? Path.Combine(Path.GetTempPath(), "UnityEngineStandIn", "persistent");
            Directory.CreateDirectory(path);
            return path;
        }
        set => persistentPath = value;
    }

    public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

    public static bool isEditor => false;

    /// <summary>
    /// Empty here, whereas Unity closes the running player.
    /// </summary>
    public static void Quit() { }
}

public class PlayerPrefs
{
    private sealed class Store
    {
        public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
        public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
        public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
    }

    private static readonly object sync = new object();
    private static Store store;
    private static string loadedFrom;

    private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

    private static Store Data
    {
        get
        {
            string path = FilePath;
            if (store == null || loadedFrom != path)
            {
                store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                loadedFrom = path;
            }
            return store;
        }
    }

    internal static void Forget()
    {
        lock (sync)
        {
            store = null;
            loadedFrom = null;
        }
    }

    private static void Write()
        => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));

    /// <summary>
    /// Every set rewrites the whole file at once, whereas Unity keeps changes in memory until Save
    /// or quit.
    /// </summary>
    private static void Set<T>(Func<Store, Dictionary<string, T>> table, string key, T value)
    {
        lock (sync)
        {
            Store s = Data;
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings.Remove(key);
            table(s)[key] = value;
            Write();
        }
    }

    private static T Get<T>(Func<Store, Dictionary<string, T>> table, string key, T defaultValue)
    {
        lock (sync) return table(Data).TryGetValue(key, out T value) ? value : defaultValue;
    }

    public static void SetInt(string key, int value) => Set(s => s.ints, key, value);
    public static int GetInt(string key, int defaultValue) => Get(s => s.ints, key, defaultValue);
    public static int GetInt(string key) => GetInt(key, 0);
    public static void SetFloat(string key, float value) => Set(s => s.floats, key, value);
    public static float GetFloat(string key, float defaultValue) => Get(s => s.floats, key, defaultValue);
    public static float GetFloat(string key) => GetFloat(key, 0f);
    public static void SetString(string key, string value) => Set(s => s.strings, key, value);
    public static string GetString(string key, string defaultValue) => Get(s => s.strings, key, defaultValue);
    public static string GetString(string key) => GetString(key, "");

    public static bool HasKey(string key)
    {
        lock (sync)
        {
            Store s = Data;
            return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
        }
    }

    public static void DeleteKey(string key)
    {
        lock (sync)
        {
            Store s = Data;
            if (s.ints.Remove(key) | s.floats.Remove(key) | s.strings.Remove(key)) Write();
        }
    }

    public static void DeleteAll()
    {
        lock (sync)
        {
            store = new Store();
            loadedFrom = FilePath;
            Write();
        }
    }

    public static void Save()
    {
        lock (sync) Write();
    }
}

public class Screen
{
    /// <summary>
    /// Fixed, settable defaults, whereas Unity reports the current display size and makes these
    /// read-only.
    /// </summary>
    public static int width { get; set; } = 1080;
    public static int height { get; set; } = 1920;
}

public class TextAsset : Object
{
    private readonly byte[] data;

    public TextAsset() : this("") { }

    public TextAsset(string text) => data = Encoding.UTF8.GetBytes(text ?? "");

    internal TextAsset(byte[] bytes) => data = bytes;

    public string text
    {
        get
        {
            int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, skip, data.Length - skip);
        }
    }

    public byte[] bytes => (byte[])data.Clone();

    public override string ToString() => text;
}

public static class Resources
{
    private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

    internal static void ClearCache()
    {
        lock (cache) cache.Clear();
    }

    public static Object Load(string path) => Load(path, typeof(Object));

    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

    public static Object Load(string path, Type systemTypeInstance)
    {
        path = (path ?? "").Replace('\\', '/').Trim('/');
        string key = systemTypeInstance.FullName + ":" + path;
        lock (cache)
        {
            if (cache.TryGetValue(key, out Object cached) && cached) return cached;
            Object loaded = Create(path, systemTypeInstance);
            if (loaded != null)
            {
                loaded.name = Path.GetFileName(path);
                cache[key] = loaded;
            }
            return loaded;
        }
    }

    private static Object Create(string path, Type type)
    {
        if (type.IsAssignableFrom(typeof(TextAsset)))
        {
            string file = FindFile(path);
            return file != null ? new TextAsset(File.ReadAllBytes(file)) : null;
        }
        // Any path gives a new 1x1 placeholder sprite or texture, never null, whereas Unity
        // returns null when no asset exists at the path.
        if (type == typeof(Sprite))
            return Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
        if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1);
        return null;
    }

    private static string FindFile(string path)
    {
        string basePath = Path.Combine(EngineHost.ResourcesPath, path.Replace('/', Path.DirectorySeparatorChar));
        foreach (string ext in new[] { "", ".json", ".txt", ".bytes" })
        {
            if (File.Exists(basePath + ext)) return basePath + ext;
        }
        string dir = Path.GetDirectoryName(basePath);
        if (Directory.Exists(dir))
        {
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(basePath) + ".*"))
            {
                if (!file.EndsWith(".meta", StringComparison.Ordinal)) return file;
            }
        }
        return null;
    }
}

// ---- Attributes (inspector markers; no effect here except RequireComponent) ----

public abstract class PropertyAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute { }

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute : PropertyAttribute
{
    public readonly string header;

    public HeaderAttribute(string header) => this.header = header;
}

[AttributeUsage(AttributeTargets.Field)]
public class TooltipAttribute : PropertyAttribute
{
    public readonly string tooltip;

    public TooltipAttribute(string tooltip) => this.tooltip = tooltip;
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0;
    public Type m_Type1;
    public Type m_Type2;

    public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;

    public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) => m_Type1 = requiredComponent2;

    public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2)
        => m_Type2 = requiredComponent3;
}
