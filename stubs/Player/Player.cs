// Stand-in for the engine's player: the start. It loads the first scene (a blank object carrying
// LoopHandler, one carrying AudioManager), runs 60 frames a simulated second, feeds the input of
// a script and prints what the screen would show. The tests start the game through this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace StandIn
{
    public sealed class Player
    {
        public const int FramesPerSecond = 60;
        public TextWriter Out = Console.Out, Err = Console.Error;

        /// A fresh start of the program: the engine and the game's static state are new, and
        /// PlayerPrefs are read from the given folder (the default one when null).
        public Player(string prefsFolder = null, int? seed = null)
        {
            Runtime.Reset();
            Runtime.log = line => Out.WriteLine(line);
            Runtime.errorLog = line => Err.WriteLine(line);
            if (prefsFolder != null) PlayerPrefs.folder = prefsFolder;
            UnityEngine.Random.rng = seed.HasValue ? new System.Random(seed.Value) : new System.Random();
            RestoreStatics();
        }

        static List<KeyValuePair<FieldInfo, object>> initialStatics;

        /// The game's static fields as the program's start gives them: their first values are
        /// kept once, and each new start puts copies of them back.
        static void RestoreStatics()
        {
            if (initialStatics == null)
            {
                initialStatics = new List<KeyValuePair<FieldInfo, object>>();
                foreach (Type t in typeof(LoopHandler).Assembly.GetTypes())
                {
                    if (t.ContainsGenericParameters) continue;
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
                }
            }
            foreach (var kv in initialStatics) kv.Key.SetValue(null, Copy(kv.Value));
        }

        static object Copy(object value)
        {
            var array = value as Array;
            if (array == null) return value;
            var copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length && copy.Rank == 1; i++)
                if (copy.GetValue(i) is Array) copy.SetValue(Copy(copy.GetValue(i)), i);
            return copy;
        }

        /// The platform that the stand-in Application reports (LinuxPlayer unless set).
        public RuntimePlatform Platform { get { return Application.platform; } set { Application.runtimePlatform = value; } }
        public NetworkReachability Network { set { Application.reachability = value; } }
        /// Where the WWW requests go: "from=to;..." rewrites the start of a URL (the setting
        /// WWW_HOST_MAP gives it at the program's start).
        public string HostMap { set { WWW.hostMap = value; } }
        public bool TouchScreen { set { Input.touchScreen = value; } }
        public bool Accelerometer { set { SystemInfo.accelerometer = value; } }
        public bool Quit { get { return Runtime.quitRequested; } }
        public int Frames { get { return Runtime.frameCount; } }
        public IReadOnlyList<string> Errors { get { return Runtime.errors; } }
        public IReadOnlyList<string> OpenedURLs { get { return Application.openedURLs; } }

        /// Loads the first scene and wakes its scripts.
        public void LoadScene() { Runtime.LoadScene(FirstScene.Hold, typeof(LoopHandler), typeof(AudioManager)); }

        public void Frame() { if (!Runtime.quitRequested) Runtime.Frame(); }

        public void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds * FramesPerSecond);
            for (int i = 0; i < frames && !Runtime.quitRequested; i++) Runtime.Frame();
        }

        // ---- Input for the next frame ----
        public void Key(KeyCode key) { Input.keysDown.Add(key); }
        public void Button(string name) { Input.PressButton(name); }
        /// A button held down from this frame on (held), or let go this frame (not held).
        public void HoldButton(string name, bool held)
        {
            if (held) { Input.buttonsDown.Add(name); Input.buttonsHeld.Add(name); }
            else { Input.buttonsHeld.Remove(name); Input.buttonsUp.Add(name); }
        }
        public void Axis(string name, float value) { Input.axes[name] = value; }
        public void Touch(float x, float y) { Input.Touch(x, y); }
        public void Joystick(params string[] names) { Input.joysticks = names; }
        public void Type(string text) { TouchScreenKeyboard.Type(text); }
        public void Acceleration(Vector3 a) { Input.accel = a; }

        public void Mouse(float x, float y, bool held)
        {
            Input.mouse = new Vector3(x, y, 0);
            if (held && !Input.mouseHeld[0]) Input.mouseDown[0] = true;
            if (!held && Input.mouseHeld[0]) Input.mouseUp[0] = true;
            Input.mouseHeld[0] = held;
        }

        /// The tag and layer of an object: what the scene or a prefab would have given it.
        public static void Tag(GameObject go, string tag) { go.tag = tag; }
        public static void Layer(GameObject go, int layer) { go.layer = layer; }
        /// A blank that holds what its prefab would give it and no more: for a type it lacks it
        /// answers null, as the engine does.
        public static void Built(GameObject go) { go.isBlank = false; }

        /// The active objects that would be drawn: those with a text, and those with an enabled renderer.
        public string Show()
        {
            var sb = new StringBuilder();
            foreach (GameObject go in Runtime.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                var text = go.components.OfType<TextMesh>().FirstOrDefault();
                var renderer = go.components.OfType<Renderer>().FirstOrDefault(r => r.enabled);
                if (text != null) sb.AppendLine(PathOf(go) + ": \"" + text.text + "\"");
                else if (renderer != null) sb.AppendLine(PathOf(go));
            }
            return sb.ToString();
        }

        static string PathOf(GameObject go)
        {
            Transform p = go.transform.parentTransform;
            return p == null ? go.name : PathOf(p.gameObject) + "/" + go.name;
        }

        /// The end of the program: the scripts hear that the application quits and PlayerPrefs are saved.
        public void Exit()
        {
            Runtime.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// Runs script lines (DESIGN.md) until they end, `quit` or the game quits.
        public void Run(TextReader script)
        {
            string line;
            while (!Runtime.quitRequested && (line = script.ReadLine()) != null)
            {
                string[] p = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 0 || p[0].StartsWith("#")) continue;
                string arg = p.Length > 1 ? p[1] : "";
                switch (p[0])
                {
                    case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
                    case "button": Button(arg); break;
                    case "axis":
                        string[] a = arg.Split(' ');
                        Axis(a[0], float.Parse(a[1], System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "touch":
                        string[] t = arg.Split(' ');
                        Touch(float.Parse(t[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(t[1], System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "joystick": Joystick(arg); break;
                    case "type": Type(arg); break;
                    case "show": Out.Write(Show()); Out.WriteLine("--"); break;
                    case "quit": Application.Quit(); break;
                    default: Out.WriteLine("unknown line: " + line); break;
                }
            }
        }

        public static int Main(string[] args)
        {
            var player = new Player();
            player.LoadScene();
            using (TextReader script = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
                player.Run(script);
            player.Exit();
            return 0;
        }
    }
}
