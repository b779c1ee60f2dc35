// Stand-in for the Unity engine: the frame loop, scene loading, time, input, the screen and the log hook,
// with the few calls (marked "host") through which the host program plays the editor's and the player's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Host {
        public const float deltaTime = 1 / 60f;
        /// <summary>host: a line for each thing a player would see or hear change.</summary>
        public static event Action<string> Log;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        internal static readonly HashSet<string> tags = new HashSet<string> { "Untagged" };
        internal static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int frame, activeScene = -1, pendingScene = -1;
        internal static double now;
        internal static bool building, quit;

        internal static void Say(string line) {
            if (!building) Log?.Invoke(line);
        }

        internal static void Error(Exception e) =>
            Say($"error {e.GetType().Name}: {e.Message} in {e.TargetSite?.DeclaringType?.Name}.{e.TargetSite?.Name}");

        /// <summary>host: the project settings' own layers, numbered from 8 as in Unity.</summary>
        public static void Layers(params string[] names) => layers.AddRange(names.Except(layers));
        /// <summary>host: the project settings' tags.</summary>
        public static void Tags(params string[] names) => tags.UnionWith(names);
        /// <summary>host: the next scene in build order and the code that builds it.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        /// <summary>host: true once Application.Quit was called.</summary>
        public static bool Quit => quit;
        /// <summary>host: any object of the scene by name, active or not.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name);

        /// <summary>host: loads the scene at once, as Play in the editor does.</summary>
        public static void Play(string scene) {
            quit = false;
            Load(SceneIndex(scene));
        }

        /// <summary>host: takes a built object and its children out of the scene, as an asset that Instantiate clones.</summary>
        public static void Prefab(GameObject root) {
            foreach (var g in Tree(root)) {
                g.prefab = true;
                objects.Remove(g);
            }
        }

        /// <summary>host: steps the frames that fill the given game time.</summary>
        public static void Run(float seconds) {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0 && !quit; i--) Step();
        }

        /// <summary>host: one frame.</summary>
        public static void Step() {
            frame++;
            now = frame * (double)deltaTime;
            Input.NextFrame();
            foreach (var b in Behaviours()) {
                if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy) {
                    b.started = true;
                    b.Send("Start");
                }
            }
            Physics2D.Simulate(deltaTime);
            foreach (var b in Behaviours()) {
                if (!b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy) b.Send("Update");
            }
            foreach (var r in routines.ToList()) r.Tick();
            routines.RemoveAll(r => r.done);
            foreach (var d in doomed.Where(d => d.at <= now + 1e-6).ToList()) {
                doomed.Remove(d);
                DestroyNow(d.target, true);
            }
            if (pendingScene >= 0) Load(pendingScene);
        }

        static List<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static void RequestScene(int index) {
            if (index < 0 || index >= scenes.Count) Say($"error: scene {index} is not in the build");
            else pendingScene = index;
        }

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        /// <summary>Destroys the current scene, builds the new one, then runs OnValidate and Awake on it, as the editor does.</summary>
        static void Load(int index) {
            if (index < 0) throw new ArgumentException("no such scene in the build");
            pendingScene = -1;
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) DestroyNow(g, false);
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            Physics2D.contacts.Clear();
            activeScene = index;
            building = true;
            scenes[index].build();
            var loaded = objects.ToList();
            foreach (var b in loaded.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) b.Send("OnValidate");
            building = false;
            Say($"scene {scenes[index].name} loaded");
            foreach (var g in loaded) Awaken(g);
        }

        internal static void Awaken(GameObject g) {
            if (g.prefab || !g.activeInHierarchy) return;
            foreach (var c in g.components.ToList()) Wake(c);
            foreach (var child in g.transform.children.ToList()) Awaken(child.gameObject);
        }

        internal static void Wake(Component c) {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            (c as MonoBehaviour)?.Send("Awake");
        }

        /// <summary>Trigger contacts end first, then OnDestroy runs, then the objects are gone.</summary>
        internal static void DestroyNow(Object target, bool live) {
            if (target is null || target.destroyed) return;
            var root = target as GameObject;
            var tree = root is null ? new List<GameObject>() : Tree(root).ToList();
            var parts = root is null ? new List<Component> { (Component)target } : tree.SelectMany(g => g.components).ToList();
            if (live) {
                if (root != null) Say("destroyed " + root.name);
                foreach (var c in parts.OfType<Collider2D>()) Physics2D.Forget(c);
            }
            foreach (var b in parts.OfType<MonoBehaviour>().Where(b => b.awoken)) b.Send("OnDestroy");
            if (root is null) parts[0].gameObject.components.Remove(parts[0]);
            else root.transform.Attach(null);
            foreach (var g in tree) objects.Remove(g);
            foreach (var o in parts.Concat<Object>(tree)) o.destroyed = true;
        }

        /// <summary>Clones the object with its children, points references inside it at the clones, and wakes the clone.</summary>
        internal static T Instantiate<T>(T original, Vector3 position) where T : Object {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(source, null, map);
            foreach (var c in map.Values.OfType<Component>()) {
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType) {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var clone)) f.SetValue(c, clone);
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            if (copy.activeSelf) Say("shown " + copy.name);
            Awaken(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
            var g = new GameObject(source.name) { layer = source.layer, tag = source.tag, activeSelf = source.activeSelf };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.Attach(parent);
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localAngle = source.transform.localAngle;
            g.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform))) {
                var n = (Component)c.Clone();
                n.gameObject = g;
                n.awoken = n.started = false;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var child in source.transform.children) Clone(child.gameObject, g.transform, map);
            return g;
        }
    }

    public static class Time {
        public static float deltaTime => Host.deltaTime;
        public static float time => (float)Host.now;
    }

    public enum KeyCode {
        A = 97,
        D = 100,
        E = 101,
        LeftShift = 304,
        Mouse0 = 323,
    }

    public static class Input {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> thisFrame = new HashSet<KeyCode>(), lastFrame = new HashSet<KeyCode>();
        /// <summary>In screen pixels; the host moves the pointer.</summary>
        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode key) => thisFrame.Contains(key);
        /// <summary>Only in the frame the key goes down.</summary>
        public static bool GetKeyDown(KeyCode key) => thisFrame.Contains(key) && !lastFrame.Contains(key);
        /// <summary>Only in the frame the key comes up.</summary>
        public static bool GetKeyUp(KeyCode key) => !thisFrame.Contains(key) && lastFrame.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        /// <summary>host: holds or releases a key or mouse button from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool down) {
            if (down) held.Add(key);
            else held.Remove(key);
        }

        internal static void NextFrame() {
            lastFrame = thisFrame;
            thisFrame = new HashSet<KeyCode>(held);
        }
    }

    public static class Screen {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; private set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            Host.Say($"window {width}x{height} {(fullscreen ? "fullscreen" : "windowed")}");
        }
    }

    public static class Application {
        public static void Quit() {
            Host.quit = true;
            Host.Say("quit");
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex { get; internal set; }
    }

    /// <summary>Loads take effect at the end of the frame.</summary>
    public static class SceneManager {
        public static void LoadScene(string sceneName) => Host.RequestScene(Host.SceneIndex(sceneName));
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
    }
}
