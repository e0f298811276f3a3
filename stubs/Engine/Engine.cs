// Stand-in for the engine's services (UnityEngine): Time, Input, Application, Screen,
// SystemInfo, PlayerPrefs (kept in a file), Resources (blank placeholders beside the program),
// Debug, TouchScreenKeyboard and WWW (a real HTTP request).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        static float scale = 1f, delta;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return delta; } }
        public static float timeScale { get { return scale; } set { scale = value; } }
        internal static void Reset() { now = 0; scale = 1f; delta = 0; }
        /// <summary>
        /// Each frame lasts one fixed step times timeScale here, so deltaTime is the same every
        /// frame, while Unity measures the time the frame took.
        /// </summary>
        internal static void Advance() { delta = Runtime.FixedStep * scale; now += delta; }
    }

    public enum KeyCode { None = 0, Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        internal int id, taps;
        internal TouchPhase touchPhase;
        internal Vector2 pos;
        public int fingerId { get { return id; } }
        public int tapCount { get { return taps; } }
        public TouchPhase phase { get { return touchPhase; } }
        public Vector2 position { get { return pos; } }
    }

    public sealed class Gyroscope
    {
        internal Vector3 acceleration;
        public Vector3 userAcceleration { get { return acceleration; } }
    }

    /// Input is set per frame by the player's script or by a test; a press is down for one frame
    /// and up the next.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>(), buttonsHeld = new HashSet<string>(), buttonsUp = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        internal static Vector3 mouse;
        internal static List<Touch> touchList = new List<Touch>();
        internal static Vector3 accel;
        internal static Gyroscope gyroscope = new Gyroscope();
        internal static string[] joysticks = new string[0];
        internal static bool touchScreen;
        static readonly List<string> releaseNext = new List<string>();

        internal static void Reset()
        {
            keysDown.Clear(); buttonsDown.Clear(); buttonsHeld.Clear(); buttonsUp.Clear(); axes.Clear(); releaseNext.Clear();
            for (int i = 0; i < 3; i++) mouseHeld[i] = mouseDown[i] = mouseUp[i] = false;
            mouse = Vector3.zero; touchList.Clear(); accel = Vector3.zero; gyroscope = new Gyroscope();
            joysticks = new string[0]; touchScreen = false;
        }

        internal static void PressButton(string name)
        {
            buttonsDown.Add(name); buttonsHeld.Add(name); releaseNext.Add(name);
        }

        /// <summary>
        /// Every touch added here has a tap count of 1 and its place in the list as its finger id,
        /// while Unity reports the device's own tap count and id.
        /// </summary>
        internal static void Touch(float x, float y)
        {
            touchList.Add(new Touch { id = touchList.Count, taps = 1, touchPhase = TouchPhase.Began, pos = new Vector2(x, y) });
        }

        /// Ends a frame: presses of this frame are let go, and touches that began now end.
        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
            foreach (string b in releaseNext) { buttonsHeld.Remove(b); buttonsUp.Add(b); }
            releaseNext.Clear();
            for (int i = 0; i < 3; i++) { mouseDown[i] = false; mouseUp[i] = false; }
            var next = new List<Touch>();
            foreach (Touch t in touchList)
                if (t.touchPhase == TouchPhase.Began) { Touch e = t; e.touchPhase = TouchPhase.Ended; next.Add(e); }
            touchList = next;
        }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetButton(string buttonName) { return buttonsHeld.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static bool GetMouseButton(int button) { return mouseHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool touchSupported { get { return touchScreen; } }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static Vector3 acceleration { get { return accel; } }
        public static Gyroscope gyro { get { return gyroscope; } }
        public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public class AsyncOperation : YieldInstruction
    {
        internal bool isDone = true;
    }

    /// A player on LinuxPlayer, never the editor. The genuine check is available and fails, always.
    public static class Application
    {
        internal static RuntimePlatform runtimePlatform = RuntimePlatform.LinuxPlayer;
        internal static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        internal static readonly List<int> loadedLevels = new List<int>();
        internal static readonly List<string> openedURLs = new List<string>();
        static int frameRate = -1;

        internal static void Reset()
        {
            runtimePlatform = RuntimePlatform.LinuxPlayer;
            reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            loadedLevels.Clear(); loadedLevels.Add(0); openedURLs.Clear(); frameRate = -1;
        }

        public static RuntimePlatform platform { get { return runtimePlatform; } }
        public static bool isEditor { get { return false; } }
        public static bool genuine { get { return false; } }
        public static bool genuineCheckAvailable { get { return true; } }
        public static int targetFrameRate { get { return frameRate; } set { frameRate = value; } }
        public static NetworkReachability internetReachability { get { return reachability; } }
        /// <summary>
        /// Only raises the runner's quit flag, while Unity closes the player.
        /// </summary>
        public static void Quit() { Runtime.quitRequested = true; }

        /// The blank scenes hold nothing of their own, so loading one adds no object.
        public static AsyncOperation LoadLevelAdditiveAsync(int index)
        {
            // The returned operation is already marked done, while Unity's finishes only once the
            // scene has loaded over later frames.
            loadedLevels.Add(index);
            return new AsyncOperation();
        }

        public static bool UnloadLevel(int index) { return loadedLevels.Remove(index); }

        /// <summary>
        /// Records and logs the address without opening it, while Unity hands it to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Runtime.log("OpenURL " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720 pixels and 96 dpi here, while Unity reports the real
        /// display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 96f; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        internal static bool accelerometer, gyroscope;
        public static bool supportsAccelerometer { get { return accelerometer; } }
        public static bool supportsGyroscope { get { return gyroscope; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// A fixed string here, while Unity reports the device's model.
        /// </summary>
        public static string deviceModel { get { return "PC"; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Runtime.log(Convert.ToString(message)); }
    }

    /// Kept in a file, prefs.txt, in a folder that can be set (one per test).
    public static class PlayerPrefs
    {
        /// <summary>
        /// The file is prefs.txt under the user's .config folder, while Unity's Linux player keeps
        /// its prefs in a folder named after the company and product.
        /// </summary>
        internal static string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "game-prefs");
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(folder, "prefs.txt"); } }

        internal static void Reset() { values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Unescape(p[1]);
                        if (p[0] == "i") values[key] = int.Parse(p[2]);
                        else values[key] = Unescape(p[2]);
                    }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { i++; sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// This stub stores only ints and strings, with no GetFloat or SetFloat as Unity has.
        /// </summary>
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllLines(FilePath, Values.Select(kv => kv.Value is int
                ? "i\t" + Escape(kv.Key) + "\t" + kv.Value
                : "s\t" + Escape(kv.Key) + "\t" + Escape((string)kv.Value)));
        }
    }

    /// Loads the blank placeholder files of Resources/ beside the program: the file's ending
    /// names the type, and a path with no file loads null.
    public static class Resources
    {
        internal static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Reset() { loaded.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.Name;
            Object o;
            if (loaded.TryGetValue(key, out o) && !o.destroyed) return o;
            string dir = Path.GetDirectoryName(Path.Combine(folder, path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            string name = Path.GetFileName(path);
            switch (Path.GetExtension(file))
            {
                case ".prefab": o = Blank.Prefab(name); break;
                case ".png": o = systemTypeInstance == typeof(Sprite) ? (Object)new Sprite() : new Texture2D(); break;
                case ".wav": o = new AudioClip(); break;
                default: return null;
            }
            o.objectName = name;
            o.isBlank = true;
            if (!systemTypeInstance.IsInstanceOfType(o)) return null;
            loaded[key] = o;
            return o;
        }

        /// <summary>
        /// Frees nothing and returns an operation already marked done, while Unity unloads assets
        /// that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public enum TouchScreenKeyboardType { Default = 0 }

    /// The on-screen keyboard: the player's script or a test types its text and closes it.
    public sealed class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard current;
        internal string typed;
        internal bool isDone;

        internal static void Reset() { current = null; }

        /// <summary>
        /// Every argument but the starting text is ignored and nothing is shown, while Unity opens
        /// the system keyboard with those settings.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            current = new TouchScreenKeyboard { typed = text };
            return current;
        }

        public static bool visible { get { return current != null && !current.isDone; } }
        public string text { get { return typed; } set { typed = value; } }
        public bool done { get { return isDone; } }

        internal static void Type(string text)
        {
            if (current == null) return;
            current.typed = text;
            current.isDone = true;
        }
    }

    public sealed class WWWForm
    {
        readonly Dictionary<string, string> formHeaders = new Dictionary<string, string>();
        public Dictionary<string, string> headers { get { return formHeaders; } }
    }

    /// A real HTTP request: POST when there is a body, GET when there is none; to this machine only.
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        /// Rewrites the start of a URL (a setting: "from=to;from2=to2"), so that the address
        /// written in the code can be pointed at a server on this machine.
        internal static string hostMap = Environment.GetEnvironmentVariable("WWW_HOST_MAP");
        readonly Task<Tuple<string, string>> request;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            url = MapUrl(url);
            // The stand-in's network is this machine only, and none when the player takes it away.
            Uri uri;
            if (Application.reachability == NetworkReachability.NotReachable || !Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.IsLoopback)
            {
                request = Task.FromResult(Tuple.Create("", "Cannot reach " + url + ": no network but this machine"));
                return;
            }
            var msg = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) msg.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (var h in headers)
                {
                    if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        if (msg.Content != null) msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            request = Send(msg);
        }

        /// <summary>
        /// Not part of Unity: the first pair whose left side begins the URL swaps that beginning
        /// for the right side, so the map ab=xy turns abc into xyc; a pair with no '=' or an empty
        /// left side is skipped.
        /// </summary>
        internal static string MapUrl(string url)
        {
            if (string.IsNullOrEmpty(hostMap)) return url;
            foreach (string pair in hostMap.Split(';'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && url.StartsWith(pair.Substring(0, eq))) return pair.Substring(eq + 1) + url.Substring(eq);
            }
            return url;
        }

        static async Task<Tuple<string, string>> Send(HttpRequestMessage msg)
        {
            try
            {
                using (HttpResponseMessage r = await client.SendAsync(msg).ConfigureAwait(false))
                {
                    string body = await r.Content.ReadAsStringAsync().ConfigureAwait(false);
                    return Tuple.Create(body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
                }
            }
            catch (Exception e) { return Tuple.Create("", e.Message); }
        }

        internal bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.Result.Item1; } }
        public string error { get { return request.Result.Item2; } }
        /// <summary>
        /// Does nothing here, while Unity's Dispose stops a download still in progress.
        /// </summary>
        public void Dispose() { }
    }
}
