// Unity engine stand-in (not Unity): the player's services — application, time, input, screen,
// saved preferences, resources, web requests, textures, audio (plays nothing) and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Unity sets these by platform; here they sit under LANTATIX_DATA or PlayerData, made on
        /// first read.
        /// </summary>
        static string DataRoot => Environment.GetEnvironmentVariable("LANTATIX_DATA") is string s && s != "" ? s : "PlayerData";
        static string Folder(string name) { var p = Path.GetFullPath(Path.Combine(DataRoot, name)); Directory.CreateDirectory(p); return p; }
        public static string persistentDataPath => Folder("persistent");
        public static string dataPath => Folder("data");
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Fixed at LAN whatever the network; Unity reports the real connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void LoadLevel(string name) => Engine.RequestLevel(name);
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.RequestLevel(name);
            return Engine.pendingOperation = new AsyncOperation();
        }
        public static void Quit() { Engine.QuitRequested = true; Console.WriteLine("quit"); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static float levelStart, last;
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Read from the clock on each call, so it moves within a frame; Unity's holds for the
        /// frame.
        /// </summary>
        public static float timeSinceLevelLoad => realtimeSinceStartup - levelStart;
        internal static void Tick()
        {
            time = realtimeSinceStartup;
            // Steps over 0.1 s count as 0.1 s; Unity's default cap is about 0.33 s.
            deltaTime = Math.Min(time - last, 0.1f);
            last = time;
            frameCount++;
        }
        internal static void LevelLoaded() => levelStart = realtimeSinceStartup;
    }

    public enum KeyCode { None, Escape, Return, Space, Home, Menu }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        /// <summary>The player tells of a key; it reads as down for the next frame.</summary>
        public static void Press(KeyCode key) { lock (next) next.Add(key); }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// True for one frame only, like GetKeyDown; Unity's GetKey stays true while the key is
        /// held.
        /// </summary>
        public static bool GetKey(KeyCode key) => down.Contains(key);
        internal static void EndFrame()
        {
            down.Clear();
            lock (next) { down.UnionWith(next); next.Clear(); }
        }
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 480;
        public static int sleepTimeout { get; set; }
    }

    public static class iPhoneSettings
    {
        public static bool screenCanDarken { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.GetEnvironmentVariable("LANTATIX_DEVICE_ID") is string s && s != "" ? s : "device-" + Environment.MachineName.ToLowerInvariant();
    }

    /// <summary>Preferences kept in a JSON file in Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        static void Set(string key, object v)
        {
            lock (Engine.Sync)
            {
                Values[key] = JsonSerializer.SerializeToElement(v);
                File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
            }
        }

        static bool TryGet(string key, JsonValueKind kind, out JsonElement e)
        {
            lock (Engine.Sync) return Values.TryGetValue(key, out e) && e.ValueKind == kind;
        }

        public static void SetInt(string key, int v) => Set(key, v);
        public static void SetFloat(string key, float v) => Set(key, v);
        public static void SetString(string key, string v) => Set(key, v);
        public static int GetInt(string key, int d = 0) => TryGet(key, JsonValueKind.Number, out var e) && e.TryGetInt32(out int i) ? i : d;
        public static float GetFloat(string key, float d = 0) => TryGet(key, JsonValueKind.Number, out var e) ? e.GetSingle() : d;
        public static string GetString(string key, string d = "") => TryGet(key, JsonValueKind.String, out var e) ? e.GetString() : d;
        public static bool HasKey(string key) { lock (Engine.Sync) return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (Engine.Sync) { Values.Remove(key); File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); } }
        /// <summary>
        /// Empty, as each Set and DeleteKey writes the file at once; in Unity, Save writes pending
        /// changes to disk.
        /// </summary>
        public static void Save() { }
        /// <summary>Forgets what was read, so that the file is read again (a new run of the player).</summary>
        public static void Reload() { lock (Engine.Sync) values = null; }
    }

    public static class Debug
    {
        public static Action<string> Output = Console.WriteLine;
        public static void Log(object message) => Output(message?.ToString());
        public static void LogWarning(object message) => Output("warning: " + message);
        public static void LogError(object message) => Output("error: " + message);
        public static void LogException(Exception e) => Output("exception: " + e);
    }

    public static class Resources
    {
        /// <summary>
        /// What a prefab holds where a script relies on its layout (a child and its components, by
        /// path; "" is the prefab itself), as the player's scene map says.
        /// </summary>
        public static Dictionary<string, (string Child, Type[] Components)[]> Prefabs = new();

        /// <summary>A prefab named after the path's last part: blank, or as Prefabs says.</summary>
        public static Object Load(string path)
        {
            // Unity gives null for a path with no asset; this always gives a new GameObject,
            // outside the scene list, that Instantiate can copy in.
            var go = new GameObject(path.Split('/').Last(), false);
            if (Prefabs.TryGetValue(path, out var parts))
                foreach (var (child, types) in parts)
                {
                    var c = go;
                    foreach (var name in child.Split('/', StringSplitOptions.RemoveEmptyEntries))
                    {
                        var next = c.transform.children.FirstOrDefault(t => t.name == name)?.gameObject;
                        if (next is null) { next = new GameObject(name, false); next.transform.parent = c.transform; }
                        c = next;
                    }
                    foreach (var t in types) c.AddComponent(t);
                }
            return go;
        }
        public static Object Load(string path, Type type) => Load(path);
    }

    /// <summary>A real HTTP GET in the background; file:// reads the file, as Unity's does.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        public string url { get; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string error { get; private set; }
        public bool isDone => done;
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        /// <summary>
        /// Stays 2 by 2, where Unity's LoadImage resizes to the image.
        /// </summary>
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }

        public WWW(string url)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    bytes = url.StartsWith("file://") ? File.ReadAllBytes(new Uri(url).LocalPath) : await http.GetByteArrayAsync(url);
                }
                catch (Exception e) { error = e.Message; }
                done = true;
            });
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>Keeps the image bytes it is given; nothing is drawn.</summary>
    public class Texture2D : Texture
    {
        byte[] data = new byte[0];
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] bytes) { data = bytes ?? new byte[0]; return true; }
        public byte[] EncodeToPNG() => data;
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class AudioClip : Object { }

    /// <summary>Audio plays nothing; it keeps its settings.</summary>
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity looks for the first enabled camera tagged MainCamera and may give null; this finds
        /// or makes an object named Camera and gives, or adds, its Camera.
        /// </summary>
        public static Camera main => GameObject.Find("Camera").GetComponent<Camera>();
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float orthographicSize { get; set; } = 1;
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
