// Stand-in for the Unity engine: the frame loop, coroutines, scenes, prefabs, input, prefs and the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<string> reported = new HashSet<string>();
        static int holdAwake;
        internal static double now;
        internal static int frame;

        internal static List<GameObject> SceneObjects() => objects.Where(g => g.InScene).ToList();

        internal static void Clear()
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            scenes.Clear();
            prefabs.Clear();
            pendingAwake.Clear();
            reported.Clear();
            holdAwake = 0;
            now = 0;
            frame = 0;
        }

        // Awake waits while a scene or a clone is being put together, so that all of it exists first.
        internal static void HoldAwake() => holdAwake++;

        internal static void ReleaseAwake()
        {
            if (--holdAwake > 0) return;
            while (pendingAwake.Count > 0)
            {
                var batch = pendingAwake.ToList();
                pendingAwake.Clear();
                batch.ForEach(Awaken);
            }
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (holdAwake > 0) pendingAwake.Add(mb);
            else if (mb && !mb.awoken && mb.go.InScene && mb.go.activeInHierarchy)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            return m;
        }

        // Calls a script's method by name; what it throws is printed and the caller goes on, as in Unity.
        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        internal static void Report(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message;
            // Each distinct message is printed once until a reset, whereas Unity logs every time
            // the exception is thrown.
            if (reported.Add(text)) Console.WriteLine(text);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Advance(c)) coroutines.Add(c);
            return c;
        }

        static bool Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            c.frame = frame;
            // Any other yield, such as a nested routine, waits only one frame here, whereas Unity
            // would wait for that routine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
            c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
            return true;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.go.activeInHierarchy) coroutines.Remove(c);
                else if (c.endOfFrame == endOfFrame && (endOfFrame || c.frame < frame && now + 1e-6 >= c.resumeAt) && !Advance(c))
                    coroutines.Remove(c);
            }
        }

        // The frame's behaviours come from scene objects, so only what was destroyed since can have left the scene.
        static bool Runs(MonoBehaviour mb) => mb && mb.enabled && mb.awoken && mb.go.activeInHierarchy;

        internal static void Step(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            Input.NextFrame();
            var behaviours = SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in behaviours)
                if (Runs(mb) && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (MonoBehaviour mb in behaviours)
                if (Runs(mb)) Call(mb, "Update");
            Resume(false);
            foreach (var invoke in invokes.Where(i => i.due <= now + 1e-6).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner && invoke.owner.go.activeInHierarchy) Call(invoke.owner, invoke.method);
            }
            foreach (MonoBehaviour mb in behaviours)
                if (Runs(mb)) Call(mb, "LateUpdate");
            Resume(true);
            foreach (var d in destroys.Where(d => d.due <= now + 1e-6).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
        }

        internal static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject g)
            {
                foreach (Transform child in g.tr.children.ToList()) DestroyNow(child.go);
                g.components.ForEach(c => c.destroyed = true);
                g.tr.SetParent(null);
                objects.Remove(g);
            }
            else if (target is Component c && !(c is Transform))
                c.go.components.Remove(c);
            target.destroyed = true;
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: it is not in the build.");
                return;
            }
            foreach (GameObject g in SceneObjects().Where(g => !g.tr.parentT && !g.keep)) DestroyNow(g);
            Application.loadedLevelName = name;
            HoldAwake();
            try
            {
                build();
            }
            finally
            {
                ReleaseAwake();
            }
        }
    }

    /// <summary>What the host program (example/ or a test) does in Unity's place: scenes, prefabs, frames, input, contacts.</summary>
    public static class Host
    {
        internal static readonly HashSet<string> installedApps = new HashSet<string>();

        /// <summary>Every address Application.OpenURL was given.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>Destroys everything and forgets scenes, prefabs, prefs, time, input, installed apps and opened addresses.</summary>
        public static void Reset()
        {
            Engine.Clear();
            PlayerPrefs.store.Clear();
            Input.Clear();
            installedApps.Clear();
            OpenedUrls.Clear();
            Random.generator = new System.Random(1);
            Application.loadedLevelName = null;
            RenderSettings.fogColor = default;
        }

        /// <summary>The builder that Application.LoadLevel(name) runs; Awake of what it builds runs after it returns.</summary>
        public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;

        /// <summary>A new prefab: an asset that Resources.Load(path) returns, never woken nor found; objects parented under it are assets too.</summary>
        public static GameObject NewPrefab(string path)
        {
            var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { isAsset = true };
            Engine.prefabs[path] = prefab;
            return prefab;
        }

        /// <summary>One frame of 1/60 s.</summary>
        public static void Step() => Engine.Step(1f / 60);

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Step();
        }

        /// <summary>Mouse position and button 0 from the next frame on.</summary>
        public static void SetMouse(Vector3 position, bool pressed)
        {
            Input.nextPosition = position;
            Input.nextHeld = pressed;
        }

        /// <summary>The axes "Mouse X" and "Mouse Y" for the next frame.</summary>
        public static void SetAxes(float mouseX, float mouseY) => (Input.nextMouseX, Input.nextMouseY) = (mouseX, mouseY);

        /// <summary>A key press in the next frame.</summary>
        public static void PressKey(KeyCode key) => Input.nextKey = key;

        /// <summary>
        /// A contact between two objects: OnTriggerEnter(the other's collider) to both when either collider is a trigger,
        /// else OnCollisionEnter. Returns why it can't happen, or null.
        /// </summary>
        public static string Contact(GameObject a, GameObject b)
        {
            if (!a || !b || !a.activeInHierarchy || !b.activeInHierarchy) return "an object is missing or hidden";
            Collider[] ca = a.components.OfType<Collider>().ToArray(), cb = b.components.OfType<Collider>().ToArray();
            if (ca.Length == 0 || cb.Length == 0) return (ca.Length == 0 ? a : b).name + " has no collider";
            bool trigger = ca.Concat(cb).Any(c => c.isTrigger);
            foreach (var (self, other) in new[] { (a, cb), (b, ca) })
            {
                Collider otherCollider = other.FirstOrDefault(c => c.isTrigger) ?? other[0];
                foreach (MonoBehaviour mb in self.components.OfType<MonoBehaviour>().ToList())
                    if (trigger) Engine.Call(mb, "OnTriggerEnter", otherCollider);
                    else Engine.Call(mb, "OnCollisionEnter", new Collision(otherCollider));
            }
            return null;
        }

        /// <summary>The stored pref, or null.</summary>
        public static object Pref(string key) => PlayerPrefs.store.TryGetValue(key, out object v) ? v : null;

        /// <summary>For tests alone: the Android stand-in reports this app as installed.</summary>
        public static void InstallApp(string bundleId) => installedApps.Add(bundleId);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
        internal bool endOfFrame;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Escape, Space, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        internal static Vector3 nextPosition;
        internal static bool nextHeld;
        internal static float nextMouseX, nextMouseY;
        internal static KeyCode nextKey;
        static bool held, wasHeld;
        static float mouseX, mouseY;
        static KeyCode key;

        public static Vector3 mousePosition { get; private set; }

        internal static void NextFrame()
        {
            wasHeld = held;
            held = nextHeld;
            mousePosition = nextPosition;
            (mouseX, mouseY, key) = (nextMouseX, nextMouseY, nextKey);
            (nextMouseX, nextMouseY, nextKey) = (0, 0, KeyCode.None);
        }

        internal static void Clear()
        {
            nextPosition = Vector3.zero;
            nextHeld = held = wasHeld = false;
            nextMouseX = nextMouseY = 0;
            nextKey = KeyCode.None;
            NextFrame();
        }

        /// <summary>
        /// Only button 0 is modelled; any other button reads as not pressed.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        /// <summary>
        /// Only the two mouse axes exist here, and any other name gives 0, whereas Unity throws for
        /// an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
        /// <summary>
        /// Only one key can be down in a frame here, the one set by Host.PressKey.
        /// </summary>
        public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && key == k;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 screen, unlike Unity, which reports the real one.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => store[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => store.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => store[key] = value;
        public static bool HasKey(string key) => store.ContainsKey(key);

        // Prefs live in memory here, so there is nothing to write.
        public static void Save() { }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.prefabs.TryGetValue(path, out Object o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) => Engine.LoadScene(name);

        // Stand-in for the device's browser and store: prints and records the address.
        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
            Host.OpenedUrls.Add(url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1, so every run draws the same numbers; Unity seeds differently on each run.
        /// </summary>
        internal static System.Random generator = new System.Random(1);

        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
        /// <summary>
        /// NextDouble stays below 1, so max is never returned, unlike Unity, whose float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
    }
}
