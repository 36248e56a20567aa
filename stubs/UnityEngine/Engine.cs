// Stand-in for the Unity engine (UnityEngine): the frame loop that the start drives, with time,
// scene loads, input and player prefs. Not Unity's code; only what the scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The start builds the named scene's objects, with their fields set, when it is loaded.
        public static Action<string> BuildScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator steps)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<(Object target, float time)> timedDestroys = new List<(Object, float)>();
        static readonly HashSet<(Collider2D trigger, Collider2D other)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static string pendingScene;

        // A scene object by name, active or not; a prefab is not in the scene.
        public static GameObject Find(string name) => objects.Find(g => g.name == name);
        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name);
            objects.Remove(g);
            return g;
        }

        public static void Load(string scene)
        {
            pendingScene = null;
            foreach (GameObject g in objects.ToList())
                if (!g.keep) Destroy(g, 0);
            touching.Clear();
            BuildScene(scene);
            Begin();
        }

        // Ends the launch: every object goes, prefs stay on disk.
        public static void Quit()
        {
            foreach (GameObject g in objects.ToList()) Destroy(g, 0);
            coroutines.Clear();
            timedDestroys.Clear();
            touching.Clear();
            pendingScene = null;
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Begin();
            // Scripts get Update before this frame's trigger messages and Rigidbody2D movement;
            // Unity runs its physics step and OnTrigger messages before Update.
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
                if (m.started && m.enabled && !m.destroyed) Call(m, "Update");
            foreach (var c in coroutines.ToList())
                if (c.owner.destroyed || !Step(c.steps)) coroutines.Remove(c);
            Triggers();
            foreach (var d in timedDestroys.ToList())
                if (Time.time >= d.time)
                {
                    timedDestroys.Remove(d);
                    Destroy(d.target, 0);
                }
            // Bodies move by their velocity alone; Unity also applies gravity to a dynamic
            // Rigidbody2D.
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
                if (!body.isKinematic) body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            if (pendingScene != null) Load(pendingScene);
        }

        // Awake for every script not yet awake, then Start for those not yet started.
        static void Begin()
        {
            List<MonoBehaviour> scripts = Live<MonoBehaviour>();
            scripts.ForEach(Wake);
            foreach (MonoBehaviour m in scripts)
                if (!m.started && !m.destroyed)
                {
                    m.started = true;
                    Call(m, "Start");
                }
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (m.awoken || m.destroyed) return;
            m.awoken = true;
            Call(m, "Awake");
        }

        internal static List<T> Live<T>() where T : Component =>
            objects.Where(g => g.active).SelectMany(g => g.components).OfType<T>().ToList();

        internal static bool Overlap(Bounds a, Bounds b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

        static void Triggers()
        {
            List<Collider2D> colliders = Live<Collider2D>();
            foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider2D other in colliders.Where(c => c.gameObject != trigger.gameObject))
                {
                    bool now = Overlap(trigger.bounds, other.bounds);
                    if (now == touching.Contains((trigger, other))) continue;
                    if (now) touching.Add((trigger, other)); else touching.Remove((trigger, other));
                    foreach (MonoBehaviour m in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Call(m, now ? "OnTriggerEnter2D" : "OnTriggerExit2D", other);
                }
        }

        internal static void Destroy(Object target, float t)
        {
            if (t > 0)
            {
                timedDestroys.Add((target, Time.time + t));
                return;
            }
            // With no delay the object and its components go at once; Unity defers destruction
            // until after the current frame's update loop.
            if (target is null || target.destroyed) return;
            target.destroyed = true;
            if (target is GameObject g)
            {
                objects.Remove(g);
                foreach (Component c in g.components.ToList()) Destroy(c, 0);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, string method)
        {
            if (Call(owner, method) is IEnumerator steps && Step(steps)) coroutines.Add((owner, steps));
        }

        static bool Step(IEnumerator steps)
        {
            try { return steps.MoveNext(); }
            catch (Exception e) { Report(e); return false; }
        }

        // Calls a script's message by name, if it has one; what it throws is printed as one line.
        static object Call(MonoBehaviour m, string method, params object[] args)
        {
            MethodInfo info = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { return info?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Report(e); return null; }
        }

        static void Report(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step of 1/60 s; in Unity deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        // The scene is swapped at the end of the frame.
        public static void LoadLevel(string name) => Engine.pendingScene = name;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, int> downFrames = new Dictionary<string, int>();

        /// <summary>
        /// An axis or button that was never set reads as 0 or not down; Unity throws
        /// ArgumentException for a name not defined in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => downFrames.GetValueOrDefault(buttonName, -1) == Time.frameCount;
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public static bool anyKeyDown => downFrames.ContainsValue(Time.frameCount);

        // Fed by the start: an axis is held until changed; a button or key is down in the next frame only.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void Press(string name) => downFrames[name] = Time.frameCount + 1;
    }

    public static class PlayerPrefs
    {
        static string file = "playerprefs.txt";
        static Dictionary<string, string> values;

        // The file on disk that holds the prefs, one "key<TAB>value" a line.
        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
        static void Set(string key, string value)
        {
            Values[key] = value;
            // Each change is written to the file at once; Unity keeps prefs in memory and writes
            // them to a platform store on PlayerPrefs.Save or on quit.
            Save();
        }

        public static int GetInt(string key) => int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
        public static float GetFloat(string key) => float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
        public static string GetString(string key) => Values.GetValueOrDefault(key, "");
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }
    }
}
