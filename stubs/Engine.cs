// Stand-in for the Unity engine's player loop (not rebuilt), kept small for a host to drive: the
// host registers a builder for each scene, loads one and steps frames; the scripts' messages,
// coroutines and timers run from here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float at;
            public bool endOfFrame;
        }

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int? pendingLevel;
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float time;
        static int frame;
        static bool loading;

        public static void Register(int level, Action build) => builders[level] = build;

        /// <summary>
        /// Ends the scene (every object that DontDestroyOnLoad did not keep is destroyed) and builds
        /// the new one; its scripts wake once it is whole.
        /// </summary>
        public static void Load(int level)
        {
            foreach (var g in objects.ToList())
                if (g.transform.parent == null && !g.kept)
                    Object.Destroy(g);
            Application.loadedLevel = level;
            loading = true;
            builders[level]();
            loading = false;
            foreach (var g in objects.ToList())
                Awaken(g);
        }

        /// <summary>
        /// Ends the run as a new start of the program would: every object goes, and the saved
        /// preferences are read again from disk.
        /// </summary>
        public static void Restart()
        {
            foreach (var g in objects.ToList())
                Object.Destroy(g);
            routines.Clear();
            timers.Clear();
            pendingLevel = null;
            PlayerPrefs.loadedFrom = null;
            Application.hasQuit = false;
        }

        /// <summary>
        /// A prefab is kept out of the scene: it does not run, is not found, and Instantiate copies it.
        /// </summary>
        public static GameObject ToPrefab(GameObject root)
        {
            root.inScene = false;
            foreach (var child in root.transform.children)
                ToPrefab(child.gameObject);
            return root;
        }

        /// <summary>
        /// Plays that many seconds in frames of 0.02 s.
        /// </summary>
        public static void Play(float seconds)
        {
            for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--)
                Step(0.02f);
        }

        /// <summary>
        /// One frame: Start, Update, coroutines and timers, LateUpdate, the end of the frame, then
        /// the scene load that was asked for.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            frame++;
            var live = Active().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (var b in live)
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            foreach (var b in live)
                if (b.started && Runs(b))
                    Call(b, "Update", null);
            Resume(false);
            foreach (var t in timers.ToList())
            {
                if (!t.owner)
                    timers.Remove(t);
                else if (t.at <= time)
                {
                    if (t.rate > 0)
                        t.at += t.rate;
                    else
                        timers.Remove(t);
                    Call(t.owner, t.method, null);
                }
            }
            foreach (var b in live)
                if (b.started && Runs(b))
                    Call(b, "LateUpdate", null);
            Resume(true);
            if (pendingLevel is int level)
            {
                pendingLevel = null;
                Load(level);
            }
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        internal static void SendToAll(string method)
        {
            foreach (var g in Active())
                g.SendMessage(method, null);
        }

        /// <summary>
        /// Calls a method of the script by name, private ones included; a script without it is
        /// left alone.
        /// </summary>
        internal static object Call(MonoBehaviour target, string name, object arg)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null)
                return null;
            var args = m.GetParameters().Length == 0 ? null : new[] { arg };
            return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Awake, once, for every script of an active object and its children.
        /// </summary>
        internal static void Awaken(GameObject g)
        {
            if (loading || !g.activeInHierarchy)
                return;
            foreach (var b in g.GetComponents<MonoBehaviour>())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
            foreach (var child in g.transform.children.ToList())
                Awaken(child.gameObject);
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var g = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
            g.activeSelf = original.activeSelf;
            g.transform.parent = parent;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = c.Copy();
                copy.gameObject = g;
                if (copy is MonoBehaviour b)
                    b.awoken = b.started = false;
                g.components.Add(copy);
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, g.transform);
            return g;
        }

        /// <summary>
        /// Runs the routine to its first wait, as StartCoroutine does.
        /// </summary>
        internal static void Run(MonoBehaviour owner, IEnumerator steps) => Advance(new Routine { owner = owner, steps = steps });

        static void Advance(Routine r)
        {
            if (!r.steps.MoveNext())
                return;
            r.frame = frame;
            r.endOfFrame = r.steps.Current is WaitForEndOfFrame;
            r.at = r.steps.Current is WaitForSeconds w ? time + w.seconds : 0;
            routines.Add(r);
        }

        /// <summary>
        /// A routine goes on in a later frame (null), once its scaled seconds have passed
        /// (WaitForSeconds), or at the end of this frame (WaitForEndOfFrame); it ends with its
        /// object.
        /// </summary>
        static void Resume(bool endOfFrame)
        {
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.endOfFrame == endOfFrame && (endOfFrame || r.frame < frame) && r.at <= time)
                {
                    routines.Remove(r);
                    Advance(r);
                }
            }
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay, float rate) =>
            timers.Add(new Timer { owner = owner, method = method, at = time + delay, rate = rate });
    }
}
