// Stand-in for the Unity engine's player loop: frames, messages, coroutines, timers and scene loads.
// The public members are host members: the example and the tests play the engine's part with them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double now;
        internal static int frame;
        internal static string pendingScene;
        internal static string activeScene = "";

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(double at, Action action)> timers = new List<(double, Action)>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static List<MonoBehaviour> building;

        /// <summary>Host: starts a fresh, empty world (objects, time, prefs, scenes).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList())
                go.DestroyNow();
            coroutines.Clear();
            timers.Clear();
            builders.Clear();
            PlayerPrefs.DeleteAll();
            now = 0;
            frame = 0;
            pendingScene = null;
            activeScene = "";
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Random.Seed(0);
        }

        /// <summary>Host: registers the builder that makes a scene's objects when it is loaded.</summary>
        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        /// <summary>Host: one frame: Start for new scripts, Update, coroutines and timers, bodies and contacts, a pending scene load.</summary>
        public static void Step(float seconds = 1f / 60)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Input.NextFrame();
            foreach (var mb in Live().Where(b => b.awoken && !b.started).ToList())
            {
                if (mb.Live)
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            }
            foreach (var mb in Live().Where(b => b.started).ToList())
            {
                if (mb.Live)
                    mb.Send("Update");
            }
            foreach (var c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && frame > c.frame && now >= c.resumeAt - 1e-6)
                    Resume(c);
            }
            foreach (var t in timers.Where(t => now >= t.at - 1e-6).ToList())
            {
                timers.Remove(t);
                Guard(t.action);
            }
            // Physics and contacts run here, once per frame, after Update, coroutines and timers.
            // Unity instead steps physics on its fixed timestep, before Update.
            Physics2D.Simulate();
            if (pendingScene != null)
                Load();
        }

        /// <summary>Host: runs frames for that many seconds.</summary>
        public static void Run(float seconds, float frameSeconds = 1f / 60)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frameSeconds)
                Step(frameSeconds);
        }

        // The enabled behaviours on active objects; an earlier script of the frame may have turned one off.
        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.Live);
        }

        static void Load()
        {
            var name = pendingScene;
            pendingScene = null;
            if (!builders.TryGetValue(name, out var build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: no builder registered");
                return;
            }
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
                go.DestroyNow();
            activeScene = name;
            // As in a scene load, every object is made first and then woken.
            building = new List<MonoBehaviour>();
            Guard(build);
            var made = building;
            building = null;
            foreach (var mb in made)
                Wake(mb);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (building != null)
                building.Add(mb);
            else if (!mb.awoken && mb && mb.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                mb.Send("Awake");
            }
        }

        internal static void Schedule(float seconds, Action action)
        {
            timers.Add((now + seconds, action));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string method, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, method = method, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        // Runs the coroutine to its next yield: null waits a frame, WaitForSeconds that many scaled seconds.
        static void Resume(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            // An inactive owner is only noticed here, after MoveNext has already run the routine
            // to its next yield. Unity stops an object's coroutines as soon as the object is
            // deactivated.
            if (!more || !c.owner || !c.owner.gameObject.activeInHierarchy)
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = frame;
            c.resumeAt = now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string method)
        {
            coroutines.RemoveAll(c => c.owner == owner && (method == null || c.method == method));
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                methods[key] = m;
            }
            return m;
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Debug.Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }
    }
}
