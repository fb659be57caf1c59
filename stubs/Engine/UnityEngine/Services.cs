// Stand-in for the Unity engine: services - Application (the editor's play mode: isEditor, an editor platform,
// LoadLevel through Player's scene registry, OpenURL printed), Debug (to the console), PlayerPrefs (kept in a file),
// Resources (text files as TextAssets, placeholders for prefabs, blank art), Screen, Input (the host's mouse),
// SystemInfo and the Android bridge (dummy objects, default answers).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static LogCallback logCallback;

        /// <summary>
        /// Fixed at true in this stub, even outside the editor; Unity reports true only when
        /// running inside the editor, so code that branches on it always takes the editor branch
        /// here.
        /// </summary>
        public static bool isEditor => true;
        public static bool isPlaying => true;
        public static bool isWebPlayer => false;
        public static bool isMobilePlatform => false;
        /// <summary>
        /// Always OSXEditor in this stub, whatever the host system is; Unity reports the platform
        /// it actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.OSXEditor;
        public static string unityVersion => "4.6.9f1";
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string dataPath => Player.ResourcesRoot == null ? Player.DataFolder : Path.GetDirectoryName(Player.ResourcesRoot);
        public static string temporaryCachePath => Folder("Cache");
        public static string persistentDataPath => Folder("Persistent");
        public static string loadedLevelName => Player.levelName;
        public static int loadedLevel => Player.LevelIndex(Player.levelName);
        public static int levelCount => Player.LevelCount;
        public static bool isLoadingLevel => Player.LevelPending;

        private static string Folder(string name)
        {
            var path = Path.Combine(Player.DataFolder, name);
            Directory.CreateDirectory(path);
            return path;
        }

        // The level loads at the end of the current frame (see Player.Frame).
        public static void LoadLevel(string name) => Player.RequestLevel(name);

        public static void LoadLevel(int index) => Player.RequestLevel(Player.LevelName(index) ?? ("#" + index));

        /// <summary>
        /// Only prints the address to the console; Unity opens it with the system's default
        /// handler, such as a browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        // Ignored in the editor, as in Unity; the host may read Player.QuitRequested.
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Player.QuitRequested = true;
        }

        public static void RegisterLogCallback(LogCallback handler) => logCallback = handler;

        public static void RegisterLogCallbackThreaded(LogCallback handler) => logCallback = handler;

        internal static void ClearLogCallbacks() => logCallback = null;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            var handler = logCallback;
            if (handler != null)
            {
                handler(condition, stackTrace, type);
            }
        }
    }

    public sealed class Debug
    {
        [ThreadStatic]
        private static bool logging;

        public static bool isDebugBuild => true;

        private static void Write(LogType type, string prefix, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(prefix + text);
            if (!logging)
            {
                logging = true;
                try
                {
                    Application.RaiseLog(text, stackTrace ?? "", type);
                }
                finally
                {
                    logging = false;
                }
            }
        }

        public static void Log(object message) => Write(LogType.Log, "", message, null);
        /// <summary>
        /// The context object is dropped in this stub, as in the other overloads taking one; in
        /// Unity it names the object the editor highlights when the console entry is selected.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Write(LogType.Warning, "[Warning] ", message, null);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Write(LogType.Error, "[Error] ", message, null);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Write(LogType.Exception, "[Exception] ", exception, exception == null ? null : exception.StackTrace);
        public static void LogException(Exception exception, Object context) => LogException(exception);
        /// <summary>
        /// Does nothing here; Unity pauses the editor.
        /// </summary>
        public static void Break() { }
        /// <summary>
        /// Draws nothing here; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    // Kept in memory and written to Player.PlayerPrefsPath at each change; read from it at first use.
    public sealed class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        internal static void Unload() => values = null;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    var path = Player.PlayerPrefsPath;
                    if (File.Exists(path))
                    {
                        foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
                        {
                            var parts = line.Split('\t');
                            if (parts.Length == 3)
                            {
                                var key = Uri.UnescapeDataString(parts[1]);
                                var text = Uri.UnescapeDataString(parts[2]);
                                values[key] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                                    : parts[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                            }
                        }
                    }
                }
                return values;
            }
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Saving on every change differs from Unity, which keeps changes in memory and writes
            // them only when Save is called or the application quits.
            Save();
        }

        private static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var value) && value is T ? (T)value : defaultValue;

        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            var path = Player.PlayerPrefsPath;
            var dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            var sb = new StringBuilder();
            foreach (var pair in Values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(Uri.EscapeDataString(text)).Append('\n');
            }
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            data = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            data = bytes;
        }

        public string text => Decode(data);

        // UTF-8 without its byte order mark.
        internal static string Decode(byte[] data)
        {
            int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, skip, data.Length - skip);
        }

        public byte[] bytes => data;

        public override string ToString() => text;
    }

    // Resources.Load: a text file under Player.ResourcesRoot (same path, any extension) gives a TextAsset; otherwise
    // a GameObject path gives a placeholder prefab (inactive, out of the scene), a Component type gives that
    // component on it, and other types (Material, Texture2D, AudioClip...) a blank instance. An untyped Load guesses
    // the type from a folder named Materials, Textures, Sounds/Audio, Fonts or Animations.
    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            foreach (var prefab in cache.Values.OfType<GameObject>().ToList())
            {
                Player.DestroyNow(prefab);
            }
            cache.Clear();
        }

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            Type type = systemTypeInstance ?? typeof(Object);
            path = path.Replace('\\', '/').Trim('/');
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                var file = FindFile(path);
                if (file != null)
                {
                    return Cached(path, typeof(TextAsset), () => new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file)));
                }
                if (type == typeof(TextAsset))
                {
                    return null;
                }
            }
            if (type == typeof(Object))
            {
                type = GuessType(path);
            }
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var prefab = (GameObject)Cached(path, typeof(GameObject), () => NewPrefab(name));
                return type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            return Cached(path, type, () =>
            {
                var blank = (Object)Activator.CreateInstance(type, true);
                blank.name = name;
                return blank;
            });
        }

        private static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name, false);
            go.isPlaceholder = true;
            go.isAsset = true;
            return go;
        }

        private static Object Cached(string path, Type type, Func<Object> create)
        {
            string key = type.FullName + ":" + path;
            if (!cache.TryGetValue(key, out var asset) || Object.IsNull(asset))
            {
                asset = create();
                cache[key] = asset;
            }
            return asset;
        }

        private static Type GuessType(string path)
        {
            foreach (var part in path.Split('/'))
            {
                switch (part)
                {
                    case "Materials": return typeof(Material);
                    case "Textures": return typeof(Texture2D);
                    case "Sounds":
                    case "Audio": return typeof(AudioClip);
                    case "Fonts": return typeof(Font);
                    case "Animations": return typeof(AnimationClip);
                }
            }
            return typeof(GameObject);
        }

        // The data files of a folder under ResourcesRoot (not .cs or .meta), sorted.
        private static string[] Files(string folder)
        {
            var dir = Player.ResourcesRoot == null ? null : Path.Combine(Player.ResourcesRoot, folder);
            if (dir == null || !Directory.Exists(dir))
            {
                return new string[0];
            }
            var files = Directory.GetFiles(dir).Where(f => Path.GetExtension(f) != ".cs" && Path.GetExtension(f) != ".meta").ToArray();
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        private static string FindFile(string path)
        {
            int slash = path.LastIndexOf('/');
            string name = path.Substring(slash + 1);
            return Files(slash < 0 ? "" : path.Substring(0, slash))
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));

        // Every file of the folder, loaded as the given type.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            path = path.Trim('/');
            return Files(path).Select(f => Load(path + "/" + Path.GetFileNameWithoutExtension(f), systemTypeInstance)).Where(a => a != null).ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object => Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o);

        // Editor-only in Unity; here an "Assets/Resources/..." or any other asset path loads like Resources.Load.
        public static Object LoadAssetAtPath(string assetPath, Type type)
        {
            var path = assetPath.Replace('\\', '/');
            const string prefix = "Assets/Resources/";
            if (path.StartsWith(prefix, StringComparison.Ordinal))
            {
                path = path.Substring(prefix.Length);
            }
            var ext = Path.GetExtension(path);
            return Load(ext.Length > 0 ? path.Substring(0, path.Length - ext.Length) : path, type);
        }

        /// <summary>
        /// Unloads nothing and hands back a fresh operation; Unity frees assets that are no longer
        /// referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        /// <summary>
        /// Empty in this stub; Unity frees the given asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public sealed class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 960;
        /// <summary>
        /// Fixed at 320 here; Unity reports the display's dpi, or 0 when it cannot tell.
        /// </summary>
        public static float dpi => 320f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    // No touches and no keys; taps come through EZ GUI. The mouse (the editor's pointer, which the game's own touch
    // layer reads) moves and presses its left button only when the host drags (SetMouse).
    public sealed class Input
    {
        internal static bool mouseHeld;
        internal static int mouseChangedFrame = -1;

        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static bool multiTouchEnabled { get; set; }
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Always zero here; Unity reads the device's accelerometer.
        /// </summary>
        public static Vector3 acceleration => Vector3.zero;
        public static bool anyKey => false;
        public static Touch GetTouch(int index) => new Touch();
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && mouseChangedFrame == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && mouseChangedFrame == Time.frameCount;

        // Host-facing: moves the pointer (screen = world here) and holds or releases the left button from the next frame.
        public static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            if (held != mouseHeld)
            {
                mouseHeld = held;
                mouseChangedFrame = Time.frameCount + 1;
            }
        }

        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyUp(KeyCode key) => false;
        public static float GetAxis(string axisName) => 0f;
    }

    public sealed class SystemInfo
    {
        public static string deviceUniqueIdentifier => "00000000-0000-0000-0000-000000000000";
        /// <summary>
        /// Fixed values in this stub; Unity reads the device model, operating system and memory
        /// size from the machine it runs on.
        /// </summary>
        public static string deviceModel => "Editor";
        public static string operatingSystem => "Headless";
        public static int systemMemorySize => 2048;
    }

    // The Android bridge: nothing runs; GetStatic/Call/CallStatic answer a dummy object for AndroidJavaObject
    // types and default(T) otherwise; nothing throws.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
        }

        internal string ClassName { get; private set; }

        private static T Answer<T>()
        {
            if (typeof(T) == typeof(AndroidJavaClass))
            {
                return (T)(object)new AndroidJavaClass("dummy");
            }
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("dummy") : default(T);
        }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => Answer<T>();
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>();
        public T Get<T>(string fieldName) => Answer<T>();
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName) => Answer<T>();
        public void SetStatic<T>(string fieldName, T val) { }
        public IntPtr GetRawObject() => IntPtr.Zero;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
