// Plain stand-in for the Unity engine (no engine here): its loop over the live objects, Time,
// Screen, Application, PlayerPrefs, Resources, Debug, WaitForSeconds and AddComponentMenu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part that a host drives: every live object, one frame at a time, and what
    /// physics would report.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Each running coroutine, with the game time it resumes at.</summary>
        private static readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>One frame: Awake and Start where due, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, OnDrawGizmos.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in Live().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            if (Time.timeScale > 0)
                SendAll("FixedUpdate");
            SendAll("Update");
            foreach (IEnumerator routine in routines.Keys.ToList())
                if (Time.time >= routines[routine] - 0.0001f)
                    Advance(routine);
            SendAll("LateUpdate");
            GUI.drawn.Clear();
            Gizmos.drawn.Clear();
            SendAll("OnGUI");
            SendAll("OnDrawGizmos");
            Time.Tick();
            Input.EndFrame();
        }

        /// <summary>A collision that physics would report, delivered to the target's behaviours.</summary>
        public static void Collide(GameObject target, GameObject other)
        {
            Collision collision = new Collision { gameObject = other, contacts = new[] { new ContactPoint { otherCollider = other.GetComponent<Collider>() } } };
            foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
                Send(behaviour, "OnCollisionEnter", collision);
        }

        public static void Trigger(GameObject target, GameObject other)
        {
            foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
                Send(behaviour, "OnTriggerEnter", other.GetComponent<Collider>());
        }

        /// <summary>Ends the scene: its objects and their coroutines are gone.</summary>
        public static void Clear()
        {
            objects.Clear();
            routines.Clear();
            GUI.drawn.Clear();
            Gizmos.drawn.Clear();
        }

        /// <summary>A new run: no scene, time at 0, no saved prefs, no input.</summary>
        public static void Reset()
        {
            Clear();
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Application.loadingLevel = null;
        }

        /// <summary>Runs a coroutine to its next yield and notes when it resumes; a finished one is dropped.</summary>
        internal static void Advance(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines[routine] = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            else
                routines.Remove(routine);
        }

        internal static void Stop(IEnumerator routine)
        {
            routines.Remove(routine);
        }

        /// <summary>The behaviours on active objects, as the frame step starts.</summary>
        private static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
        }

        private static void SendAll(string message)
        {
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, message);
        }

        /// <summary>Calls the method of that name, whatever its access; an error is logged, as the engine does.</summary>
        private static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " (" + key.Item1.Name + "." + message + ")");
            }
        }
    }

    public static class Time
    {
        private static double now;

        public static float time
        {
            get { return (float)now; }
            internal set { now = value; }
        }

        internal static void Tick()
        {
            now += deltaTime;
        }

        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width { get; set; }

        public static int height { get; set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static bool isEditor { get; set; }

        /// <summary>The level asked for in this frame, which the host loads after it.</summary>
        public static string loadingLevel { get; set; }

        public static void LoadLevel(string name)
        {
            loadingLevel = name;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Resources
    {
        /// <summary>There is no art here: a blank placeholder texture named by its path.</summary>
        public static Object Load(string path)
        {
            return new Texture2D { name = path };
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
