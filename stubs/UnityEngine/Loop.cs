// Stand-in for the Unity engine (not a rebuild): the frame loop, scene loading, time, input and
// saved preferences. The host (example/ or a test) registers scene builders, loads a scene, runs
// frames and sets the input of each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's own part, driven by the host.</summary>
    public static class EngineLoop
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool building;
        static double time;
        static int frame;

        public static bool quit { get; internal set; }

        public static void RegisterScene(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);

        /// <summary>Runs one frame: Start where due, FixedUpdate, Update, then the coroutines.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)time;
            foreach (Behaviour behaviour in Live())
                if (!behaviour.started && Running(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            // FixedUpdate runs exactly once per frame here, with Time.deltaTime set to the frame's
            // step, unlike Unity, which runs it on its fixed timestep zero or more times per
            // frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (Behaviour behaviour in Live())
                    if (behaviour.started && Running(behaviour))
                        Send(behaviour, message);
            foreach (Routine routine in routines.ToList())
                if (!routine.done && routine.frame < frame && time >= routine.wakeAt - 1e-6)
                    Step(routine);
            routines.RemoveAll(r => r.done);
            Input.EndFrame();
        }

        /// <summary>Runs frames of FrameTime for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quit; i--)
                Frame(FrameTime);
        }

        /// <summary>Drops every object, coroutine and input, and sets the clock back to zero.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            time = frame = 0;
            Time.time = Time.deltaTime = 0;
            quit = false;
            Input.Clear();
        }

        static List<Behaviour> Live() => objects.SelectMany(o => o.components).OfType<Behaviour>().ToList();

        static bool Running(Behaviour behaviour) => behaviour.Alive && behaviour.awake && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static void Wake(Component component)
        {
            if (!(component is Behaviour behaviour))
                return;
            if (!behaviour.awake)
            {
                behaviour.awake = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.Alive && behaviour.gameObject.activeInHierarchy)
                Send(behaviour, "OnEnable");
        }

        /// <summary>Wakes what a scene builder made, once it is done, as a scene load does.</summary>
        internal static void WakeScene()
        {
            foreach (GameObject gameObject in objects.ToList())
                foreach (Component component in gameObject.components.ToList())
                    if (component is Behaviour behaviour && !behaviour.awake && behaviour.Alive && gameObject.activeInHierarchy)
                        Wake(behaviour);
        }

        internal static void SendAll(string message, params object[] args)
        {
            foreach (Behaviour behaviour in Live())
                if (Running(behaviour))
                    Send(behaviour, message, args);
        }

        internal static MethodInfo Find(Type type, string name, int parameters = 0)
        {
            if (!methods.TryGetValue((type, name, parameters), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                methods[(type, name, parameters)] = method;
            }
            return method;
        }

        /// <summary>Calls a message method if the script has one; an exception is logged and the game goes on.</summary>
        internal static void Send(Behaviour behaviour, string message, params object[] args)
        {
            try
            {
                Find(behaviour.GetType(), message, args.Length)?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Start(MonoBehaviour owner, string name, IEnumerator enumerator)
        {
            Routine routine = new Routine { owner = owner, name = name, enumerator = enumerator };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            routine.frame = frame;
            if (!routine.enumerator.MoveNext())
                routine.done = true;
            else
                routine.wakeAt = routine.enumerator.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator enumerator;
            public double wakeAt;
            public int frame;
            public bool done;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }
        /// <summary>
        /// Settable here, unlike Unity's read-only property; any culture other than the ones listed
        /// below gives English.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = Language(CultureInfo.CurrentUICulture);

        /// <summary>Destroys what is not kept, builds the named scene (none registered: an empty scene) and wakes it.</summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
            foreach (GameObject gameObject in EngineLoop.objects.ToList())
                if (gameObject.transform.parent is null && !gameObject.kept)
                    gameObject.Destroy();
            loadedLevelName = name;
            (int index, Action build) scene = EngineLoop.scenes.TryGetValue(name, out var found) ? found : (-1, null);
            EngineLoop.building = true;
            try
            {
                scene.build?.Invoke();
            }
            finally
            {
                EngineLoop.building = false;
            }
            EngineLoop.WakeScene();
            EngineLoop.SendAll("OnLevelWasLoaded", scene.index);
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("Quit");
            // Only sets the flag that stops Run; nothing ends the process, unlike Unity.
            EngineLoop.quit = true;
        }

        static SystemLanguage Language(CultureInfo culture)
        {
            switch (culture.TwoLetterISOLanguageName)
            {
                case "fr": return SystemLanguage.French;
                case "ko": return SystemLanguage.Korean;
                case "ru": return SystemLanguage.Russian;
                case "zh":
                    if (culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK"))
                        return SystemLanguage.ChineseTraditional;
                    return culture.Name.Contains("Hans") || culture.Name.EndsWith("CN") ? SystemLanguage.ChineseSimplified : SystemLanguage.Chinese;
                default: return SystemLanguage.English;
            }
        }
    }

    public enum SystemLanguage { English, French, Korean, Russian, Chinese, ChineseSimplified, ChineseTraditional }

    /// <summary>Saved values, kept in memory and, once the host opens a file, written back to it as key=value lines on Save.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                    values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }

        /// <summary>
        /// Values are stored as text, so GetInt reads a number saved with SetString, unlike Unity,
        /// which keeps ints and strings apart and gives the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : defaultValue;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetString(string key, string value) => values[key] = value;

        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum KeyCode { Escape, L }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>Input of the current frame, set by the host; what lasts one frame is cleared after it.</summary>
    public static class Input
    {
        static bool held, released;
        static float scroll;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touches.Length;

        /// <summary>
        /// The button and axis names are ignored: every button reads the one held flag and every
        /// axis the scroll amount, unlike Unity.
        /// </summary>
        public static bool GetButton(string buttonName) => held;
        public static bool GetButtonUp(string buttonName) => released;
        /// <summary>
        /// GetKey is true only in the frame the key is pressed, like GetKeyDown, unlike Unity,
        /// where it stays true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static float GetAxis(string axisName) => scroll;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Fire1 held at a screen point until Release.</summary>
        public static void Press(float x, float y)
        {
            held = true;
            mousePosition = new Vector3(x, y, 0);
        }

        public static void Release()
        {
            held = false;
            released = true;
        }

        public static void PressKey(KeyCode key) => keys.Add(key);

        public static void Scroll(float amount) => scroll = amount;

        public static void SetTouches(params Touch[] current) => touches = current;

        internal static void EndFrame()
        {
            released = false;
            scroll = 0;
            keys.Clear();
            touches = new Touch[0];
        }

        internal static void Clear()
        {
            EndFrame();
            held = false;
        }
    }
}
