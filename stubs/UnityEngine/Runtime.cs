// Stand-in for the Unity engine: time, application, screen, logging, input, saved values,
// resources, scenes, JSON, movies and screenshots. Not the engine: game time only, no renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>The platform this runs on; a host may set it.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>Reachable; a host may set it.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// The data path here is a "persistent" folder under the current working directory, whereas
        /// Unity gives a per-application folder chosen by the platform, independent of the working
        /// directory.
        /// </summary>
        public static string persistentDataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "persistent"); } }
        /// <summary>
        /// The language here comes only from the LANG variable, and anything but the four Chinese
        /// locales listed reports English, whereas Unity reports the operating system's language
        /// across its whole SystemLanguage list.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("zh_CN") || lang.StartsWith("zh_SG")) return SystemLanguage.ChineseSimplified;
                if (lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK")) return SystemLanguage.ChineseTraditional;
                return SystemLanguage.English;
            }
        }
        /// <summary>The browser is not rebuilt: prints the address.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static void Quit()
        {
            if (Engine.quit) return;
            Engine.quit = true;
            foreach (GameObject go in Engine.SceneObjects())
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour b) Engine.Send(b, "OnApplicationQuit");
            Console.WriteLine("Application.Quit");
        }
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1334 by 750 here, whereas Unity reports the current window
        /// or display resolution.
        /// </summary>
        public static int width { get { return 1334; } }
        public static int height { get { return 750; } }
        public static int sleepTimeout { get; set; }
    }

    public class Display
    {
        public static Display main { get; } = new Display();
        public int systemWidth { get { return Screen.width; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
        public static void LogException(Exception e) { Console.WriteLine("[Exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>The key counts as pressed in the next frame.</summary>
        internal static void Press(KeyCode key) { down.Add(key); }
        internal static void EndFrame() { down.Clear(); }
    }

    /// <summary>Values kept in one file under Application.persistentDataPath, lasting from run to run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loaded;
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null || loaded != File)
                {
                    loaded = File;
                    values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, int>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, int>();
                }
                return values;
            }
        }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
        /// <summary>
        /// Each SetInt writes the file at once here, whereas Unity keeps changes in memory until
        /// Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void Clear() { prefabs.Clear(); cache.Clear(); }
        internal static void Register(string path, Func<GameObject> build) { prefabs[path] = build; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            if (cache.TryGetValue(path + "|" + type.Name, out Object o) && o != null) return o;
            o = Build(path, type);
            if (o != null) cache[path + "|" + type.Name] = o;
            return o;
        }

        static Object Build(string path, Type type)
        {
            if (prefabs.TryGetValue(path, out Func<GameObject> build) && type.IsAssignableFrom(typeof(GameObject)))
            {
                Engine.prefabDepth++;
                try { return build(); } finally { Engine.prefabDepth--; }
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (System.IO.File.Exists(file + ".txt") && type.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset(System.IO.File.ReadAllText(file + ".txt")) { name = name };
            if (System.IO.File.Exists(file + ".png") && type.IsAssignableFrom(typeof(Sprite)))
            {
                byte[] png = System.IO.File.ReadAllBytes(file + ".png");
                return new Sprite { name = name, rect = new Rect(0, 0, BigEndian(png, 16), BigEndian(png, 20)) };
            }
            if (System.IO.File.Exists(file + ".wav") && type.IsAssignableFrom(typeof(AudioClip)))
            {
                byte[] wav = System.IO.File.ReadAllBytes(file + ".wav");
                int byteRate = BitConverter.ToInt32(wav, 28);
                // The clip length here assumes a 44-byte header, with the byte rate at offset 28
                // and everything after the header as audio, whereas Unity decodes the file and
                // reports its real duration.
                return new AudioClip { name = name, length = byteRate > 0 ? (wav.Length - 44f) / byteRate : 0 };
            }
            if (System.IO.File.Exists(file + ".json") && typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var so = (ScriptableObject)JsonUtility.FromJson(System.IO.File.ReadAllText(file + ".json"), type);
                if (so != null) so.name = name;
                return so;
            }
            return null;
        }

        static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        /// <summary>
        /// Public fields and public properties are filled here, with names matched
        /// case-sensitively, whereas Unity's JsonUtility fills public fields and fields marked
        /// SerializeField and ignores properties.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            // As the engine: text that is not JSON throws ArgumentException.
            try { return JsonSerializer.Deserialize(json, type, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }

    /// <summary>No movie is decoded: prints what it would play.</summary>
    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Console.WriteLine("PlayFullScreenMovie " + path + " " + controlMode + " " + scalingMode);
        }
    }

    /// <summary>The renderer is not rebuilt: writes a blank PNG of the screen's size.</summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            int w = Screen.width, h = Screen.height;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + w * 3];
                for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", new byte[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w, (byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, 8, 2, 0, 0, 0 });
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            System.IO.File.WriteAllBytes(filename, png.ToArray());
            Console.WriteLine("CaptureScreenshot " + filename);
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = Encoding.ASCII.GetBytes(type);
            s.Write(new[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length });
            s.Write(head); s.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in head.Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            crc ^= 0xFFFFFFFF;
            s.Write(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc });
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Sprite : Object { public Rect rect; }
    public class AudioClip : Object { public float length; }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        /// <summary>
        /// Only the constructor runs here, whereas Unity's ScriptableObject.CreateInstance also
        /// calls the new object's Awake and OnEnable.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string active;
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        /// <summary>The switch waits while allowSceneActivation is false; an unknown name gives null.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Engine.scenes.ContainsKey(sceneName)) { Engine.LoadScene(sceneName); return null; }
            return Engine.pendingAsync = new AsyncOperation { sceneName = sceneName };
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static bool enabled { get; set; } = true;
        public static bool deviceStatsEnabled { get; set; } = true;
        public static bool initializeOnStartup { get; set; } = true;
        public static bool limitUserTracking { get; set; }
    }

    public static class PerformanceReporting
    {
        public static bool enabled { get; set; } = true;
    }
}
