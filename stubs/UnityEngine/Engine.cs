// Stand-in for the Unity engine: what Unity's player does around the scripts — the frame loop,
// script messages, invokes, coroutines, destroys and scene loading. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Networking;
using UnityEngine.Playables;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time that one frame adds (Unity's default fixed step).</summary>
        public const float step = 0.02f;
        public static TextWriter Out = Console.Out;
        public static string sceneName { get; private set; }
        public static bool quit { get; internal set; }

        internal static float time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static bool building;

        internal record Invocation(MonoBehaviour owner, string method, float at);

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Clears every object, invoke and coroutine, the clock and the input.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray()) MarkDestroyed(o);
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear();
            time = 0; quit = false; pendingScene = null; sceneName = null;
            Input.anyKey = false; Input.horizontal = 0;
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Loads a scene now: destroys what DontDestroyOnLoad did not keep, builds the scene, then wakes it.</summary>
        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Out.WriteLine($"Error: scene '{name}' couldn't be loaded: no builder holds it.");
                return;
            }
            Out.WriteLine($"Loading scene {name}");
            foreach (GameObject o in objects.Where(o => !o.transform.root.gameObject.kept).ToArray()) MarkDestroyed(o);
            sceneName = name;
            building = true;
            try { build(); } finally { building = false; }
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToArray()) Activated(o);
            ProcessDestroys();
        }

        /// <summary>
        /// Each frame here runs exactly one FixedUpdate and one Update, both with the same fixed
        /// 0.02 s step. In Unity, Update follows the rendered frame rate, and FixedUpdate may run
        /// zero, one or several times per frame.
        /// </summary>
        public static void Frame()
        {
            time += step;
            StartPending();
            foreach (MonoBehaviour m in Active<MonoBehaviour>().ToArray()) Send(m, "FixedUpdate");
            foreach (Rigidbody body in Active<Rigidbody>()) body.Move(step);
            foreach (MonoBehaviour m in Active<MonoBehaviour>().ToArray()) Send(m, "Update");
            foreach (PlayableDirector d in Active<PlayableDirector>()) if (d.playing) d.time += step;
            foreach (Invocation inv in invokes.Where(i => i.at <= time + 1e-4f).ToArray())
            {
                invokes.Remove(inv);
                if (Alive(inv.owner)) Call(inv.owner, inv.method);
            }
            foreach (Coroutine co in coroutines.Where(c => c.resumeAt <= time + 1e-4f).ToArray()) Step(co);
            foreach (MonoBehaviour m in Active<MonoBehaviour>().ToArray()) Send(m, "LateUpdate");
            ProcessDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        static void StartPending()
        {
            foreach (MonoBehaviour m in Active<MonoBehaviour>().Where(m => m.awoken && !m.started).ToArray()) { m.started = true; Send(m, "Start"); }
        }

        public static void RunFor(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / step); i < n && !quit; i++) Frame();
        }

        /// <summary>Runs a coroutine up to its next yield and sets when it resumes.</summary>
        internal static void Step(Coroutine co)
        {
            if (co.done) return;
            if (!Alive(co.owner) || !co.routine.MoveNext())
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.resumeAt = co.routine.Current is WaitForSeconds w ? time + w.seconds : time + step;
        }

        /// <summary>Wakes (Awake) the scripts of an object and its children once they are active.</summary>
        internal static void Activated(GameObject o)
        {
            if (building || o.destroyed || !o.activeInHierarchy) return;
            foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToArray())
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            foreach (Transform child in o.transform.children.ToArray()) Activated(child.gameObject);
        }

        /// <summary>The host's report of a contact: other enters target's trigger and collider.</summary>
        public static void Touch(GameObject target, GameObject other)
        {
            Collider collider = other.GetComponent<Collider>();
            if (collider == null) { Out.WriteLine($"{other.name} has no collider."); return; }
            StartPending();
            // Here both OnTriggerEnter and OnCollisionEnter go to the target's scripts only. Unity
            // sends just one of the two, chosen by whether a collider is a trigger, and sends it
            // to the scripts of both objects. Method lookup here also needs the exact argument
            // count, so a parameterless OnCollisionEnter, which Unity does call, is skipped.
            foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(m, "OnTriggerEnter", collider);
                Send(m, "OnCollisionEnter", new Collision(other));
            }
        }

        /// <summary>What an animation event or timeline signal does: calls a method on the object's scripts.</summary>
        public static bool SendEvent(GameObject target, string method)
        {
            bool found = false;
            foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToArray())
                if (Method(m.GetType(), method, 0) != null)
                {
                    found = true;
                    if (Call(m, method) is IEnumerator routine) m.StartCoroutine(routine);
                }
            return found;
        }

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        internal static IEnumerable<T> Active<T>() where T : Component =>
            objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();


        static bool Alive(MonoBehaviour m) => !m.destroyed && !m.gameObject.destroyed && m.gameObject.activeInHierarchy;

        static MethodInfo Method(Type type, string name, int args) =>
            type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);

        static object Call(MonoBehaviour m, string name, params object[] args)
        {
            MethodInfo mi = Method(m.GetType(), name, args.Length);
            if (mi == null) return null;
            try { return mi.Invoke(m, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static void Send(MonoBehaviour m, string message, params object[] args)
        {
            if (!m.destroyed && !m.gameObject.destroyed) Call(m, message, args);
        }

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
                else if (o is GameObject g) { g.transform.SetParent(null); MarkDestroyed(g); }
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
        }
    }
}
