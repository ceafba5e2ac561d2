// Stand-in for the engine's host side: the scene, the frame loop, coroutines and messages; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int yieldFrame;
    }

    // What the engine does around the scripts: builds the scene, runs the frames, sends the messages.
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool inFrame;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Unscaled seconds each frame takes.
        public static float frameTime = 1f / 60f;

        // A fresh engine: an empty scene, no saved prefs, no input, time at 0.
        public static void Reset()
        {
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            inFrame = false;
            frameTime = 1f / 60f;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Application.Reset();
            Physics.Reset();
            Screen.width = 1280;
            Screen.height = 720;
            Screen.sleepTimeout = 0;
            Debug.logs.Clear();
            Debug.errors.Clear();
            Random.InitState(1);
        }

        // An object kept out of the scene, to be cloned by Instantiate: it gets no messages and Find does not see it.
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        // The running objects of the scene that have that name.
        public static GameObject[] FindAll(string name) => Live().Where(g => g.name == name).ToArray();

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.inScene && g.activeInHierarchy).ToList();

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour b) => !b.gameObject.destroyed && b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b);

        // Runs the frames that fill the given seconds of unscaled time.
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--) Step();
        }

        // One frame: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, OnPreCull, then the destroys and a level load.
        public static void Step()
        {
            inFrame = true;
            Time.Advance(frameTime);
            foreach (GameObject g in Live()) AwakeTree(g);
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started || !Runs(b)) continue;
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && Time.frameCount > c.yieldFrame && Time.timeExact >= c.resumeAt - 1e-4) Resume(c);
            SendAll("LateUpdate");
            foreach (MonoBehaviour b in Behaviours().Where(b => b.GetComponent<Camera>() != null)) Send(b, "OnPreCull");
            EndFrame();
            inFrame = false;
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Runs(b)) Send(b, message);
        }

        internal static void SendTo(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (Runs(b)) Send(b, message, arg);
        }

        // Sends OnApplicationPause(paused) to every running script, as the engine does when the app is paused or resumed.
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationPause", paused);
        }

        static void EndFrame()
        {
            while (pendingDestroy.Count > 0 || Application.pendingLoad)
            {
                if (pendingDestroy.Count == 0)
                {
                    Application.pendingLoad = false;
                    foreach (GameObject g in objects.Where(g => g.inScene && g.transform.parent is null && !g.keptOnLoad).ToList())
                        DestroyNow(g);
                    continue;
                }
                List<GameObject> list = pendingDestroy.Distinct().ToList();
                pendingDestroy.Clear();
                foreach (GameObject g in list) DestroyNow(g);
            }
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken) Send(b, "OnDestroy");
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
            coroutines.RemoveAll(c => c.owner.gameObject == (object)g);
        }

        // Awake for each running script of the object and its children that has not had it.
        internal static void AwakeTree(GameObject g)
        {
            if (!g.inScene || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken) continue;
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static void Resume(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.yieldFrame = Time.frameCount;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.timeExact + w.seconds : 0;
        }

        // Calls the script's method of that name, public or not, if it has one; what it throws is logged, as the engine does.
        internal static object Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(mi => mi.Name == message && mi.GetParameters().Length == args.Length);
                messages[(type, message)] = m;
            }
            if (m is null) return null;
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
