/*
 * Engine stand-in, not the engine: the frame loop and the host interface that example/ and the
 * tests drive (scenes, frames, touches, what was drawn, screen size, PlayerPrefs file), with Time,
 * Application, Screen, Input and PlayerPrefs as the game's scripts call them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        internal class Coroutine {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Queue<Touch[]> touchFrames = new Queue<Touch[]>();
        static Action<int> builder;
        internal static int frame;
        internal static int levelToLoad = -1;

        // What the last frame drew, for the host to read.
        public static readonly List<Drawn> drawn = new List<Drawn>();
        // Set by Application.Quit.
        public static bool quit;

        // Starts a new game: an empty world at time 0 whose scene i is made by build(i).
        public static void Begin(int sceneCount, Action<int> build) {
            foreach (var go in objects.ToArray()) go.DestroyNow();
            destroys.Clear();
            coroutines.Clear();
            touchFrames.Clear();
            drawn.Clear();
            Input.touches = new Touch[0];
            frame = 0;
            quit = false;
            levelToLoad = -1;
            Application.levelCount = sceneCount;
            builder = build;
        }

        public static void SetScreen(int width, int height) {
            Screen.width = width;
            Screen.height = height;
        }

        public static string prefsFile {
            set {
                PlayerPrefs.file = value;
                PlayerPrefs.values.Clear();
                if (!File.Exists(value)) return;
                foreach (var line in File.ReadAllLines(value)) {
                    var i = line.LastIndexOf('=');
                    if (i > 0) PlayerPrefs.values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
                }
            }
        }

        // Keeps a GameObject out of the scene until it is instantiated.
        public static GameObject Prefab(GameObject go) {
            go.prefab = true;
            return go;
        }

        public static IEnumerable<GameObject> Objects() { return objects.Where(o => o.live); }

        // A finger goes down at from (pixels from the bottom left) in one frame and lifts at to in
        // the next.
        public static void Touch(Vector2 from, Vector2 to) {
            touchFrames.Enqueue(new[] { new Touch { position = from, phase = TouchPhase.Began } });
            touchFrames.Enqueue(new[] { new Touch { position = to, phase = TouchPhase.Ended } });
        }

        public static void Load(int index) {
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) go.DestroyNow();
            Application.loadedLevel = index;
            builder(index);
        }

        public static void Step() {
            Input.touches = touchFrames.Count > 0 ? touchFrames.Dequeue() : new Touch[0];
            var scripts = Scripts();
            foreach (var s in scripts.Where(s => !s.awoken)) {
                s.awoken = true;
                Call(s, "Awake");
            }
            foreach (var s in scripts.Where(s => !s.started && s.enabled && s.gameObject.live)) {
                s.started = true;
                Call(s, "Start");
            }
            foreach (var s in Scripts()) if (s.started && s.enabled && s.gameObject.live) Call(s, "Update");
            foreach (var c in coroutines.ToArray()) {
                if (c.frame == frame) continue;
                if (!c.owner.gameObject.live || !Resume(c.owner, c.routine)) coroutines.Remove(c);
            }
            drawn.Clear();
            if (Input.touches.Any(t => t.phase == TouchPhase.Began)) GUI.held.Clear();
            foreach (var go in Objects().ToArray()) {
                var texture = go.guiTexture;
                if (texture == null || !texture.enabled) continue;
                var r = texture.pixelRect;
                drawn.Add(new Drawn("GUITexture", new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height), texture.texture ? texture.texture.name : "", null, texture.color.a));
            }
            foreach (var s in Scripts()) {
                if (!s.started || !s.enabled || !s.gameObject.live) continue;
                GUI.color = Color.white;
                GUI.skin = null;
                Call(s, "OnGUI");
            }
            foreach (var go in Objects().ToArray()) {
                var body = go.rigidbody;
                if (body != null) body.Simulate();
            }
            foreach (var d in destroys.ToArray())
                if (d.Value <= Time.time) {
                    destroys.Remove(d);
                    d.Key.DestroyNow();
                }
            if (levelToLoad >= 0) {
                var level = levelToLoad;
                levelToLoad = -1;
                Load(level);
            }
            frame++;
        }

        static List<MonoBehaviour> Scripts() {
            return Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Call(MonoBehaviour script, string methodName) {
            var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null && !script.destroyed) Call(script, method, new object[0]);
        }

        // An exception in a script is printed and the frame goes on.
        internal static void Call(object target, MethodInfo method, object[] args) {
            try {
                method.Invoke(target, args);
            } catch (TargetInvocationException e) {
                Report(target, method.Name, e.InnerException);
            }
        }

        /// <summary>
        /// Only advances the routine and ignores what it yields, so a yielded wait such as
        /// WaitForSeconds lasts a single frame here. In Unity it holds the coroutine for its time.
        /// </summary>
        internal static bool Resume(MonoBehaviour owner, IEnumerator routine) {
            try {
                return routine.MoveNext();
            } catch (Exception e) {
                Report(owner, "coroutine", e);
                return false;
            }
        }

        static void Report(object target, string where, Exception e) {
            Console.WriteLine(e.GetType().Name + " in " + target.GetType().Name + "." + where + ": " + e.Message);
        }
    }

    public static class Time {
        /// <summary>
        /// A fixed 30 frames a second, whatever the real time: deltaTime is always 1/30 and time
        /// counts frames, so 90 frames give 3 seconds. In Unity both follow the real frame times.
        /// </summary>
        public static float deltaTime { get { return 1 / 30f; } }
        public static float time { get { return Engine.frame / 30f; } }
    }

    public static class Application {
        public static int loadedLevel { get; internal set; }
        public static int levelCount { get; internal set; }

        public static void LoadLevel(int index) { Engine.levelToLoad = index; }
        public static void Quit() { Engine.quit = true; }
        /// <summary>
        /// Prints the address instead of opening it, unlike Unity, which opens it in the system's
        /// browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }

    public static class Screen {
        /// <summary>
        /// The screen is 800 by 480 unless SetScreen changes it, whereas Unity reports the device's
        /// display size.
        /// </summary>
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 480;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    public enum TouchPhase { Began, Ended }

    public struct Touch {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input {
        public static Touch[] touches { get; internal set; } = new Touch[0];
    }

    public static class PlayerPrefs {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        internal static string file;

        public static int GetInt(string key, int defaultValue) {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void Save() {
            if (file != null) File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
        }
    }
}
