// Stands in for the Unity engine: its player loop, Time, Input, Debug, Application and
// WaitForSeconds. A frame runs Start where due, FixedUpdate, the trigger check, Update, then the
// Invoke calls and coroutines that are due, 50 frames a second.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frameCount;

        class Timer
        {
            public GameObject owner;
            public float due;
            public float rate;
            public System.Action action;
        }

        /// <summary>
        /// Runs one frame with these keys going down in it.
        /// </summary>
        public static void Frame(params KeyCode[] keys)
        {
            Input.down = keys;
            foreach (MonoBehaviour b in Running())
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in Running())
                if (b.started && Runs(b))
                    Send(b, "FixedUpdate");
            Triggers();
            foreach (MonoBehaviour b in Running())
                if (b.started && Runs(b))
                    Send(b, "Update");
            Input.down = new KeyCode[0];
            Time.time = ++frameCount * Time.deltaTime;
            foreach (Timer t in timers.ToArray())
            {
                if (t.owner != null && t.owner.destroyed)
                    timers.Remove(t);
                else if (Time.time >= t.due - 0.001f)
                {
                    if (t.rate > 0f)
                        t.due += t.rate;
                    else
                        timers.Remove(t);
                    t.action();
                }
            }
        }

        /// <summary>
        /// Runs frames with no key for this many seconds.
        /// </summary>
        public static void Wait(float seconds)
        {
            for (int i = 0; i < System.Math.Round(seconds / Time.deltaTime); i++)
                Frame();
        }

        // The scripts as the phase begins; each runs only while it is still active then.
        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                running.AddRange(go.GetComponents<MonoBehaviour>());
            return running;
        }

        static bool Runs(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy;
        }

        // OnTriggerEnter goes to both objects when two Colliders come within one unit.
        static void Triggers()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Only distance is checked, unlike Unity, which needs isTrigger set and a
                    // Rigidbody on one side, and which also sends OnTriggerExit when the two part.
                    if (Vector3.Distance(a.transform.position, b.transform.position) > 1f)
                        touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b);
                        b.gameObject.SendMessage("OnTriggerEnter", a);
                    }
                }
        }

        internal static void Schedule(GameObject owner, float delay, float rate, System.Action action)
        {
            timers.Add(new Timer { owner = owner, due = Time.time + delay, rate = rate, action = action });
        }

        internal static void Step(GameObject owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Schedule(owner, wait == null ? 0f : wait.seconds, 0f, () => Step(owner, routine));
            }
        }

        // Calls a script's own message by name, as Unity does, logging what it throws.
        internal static object Send(Component c, string method, object value = null)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Always 0.02, unlike Unity, where deltaTime is each frame's measured duration. Here every
        /// frame advances Time.time by exactly 0.02 and runs FixedUpdate exactly once.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float unscaledDeltaTime { get { return 0.02f; } }
    }

    /// <summary>
    /// Only these eleven keys exist, valued 0 to 10 in this order, unlike Unity's KeyCode, where
    /// for example Return is 13 and Space is 32.
    /// </summary>
    public enum KeyCode { Return, Escape, Space, Alpha1, Alpha2, Alpha3, I, O, Q, W, Z }

    public static class Input
    {
        internal static KeyCode[] down = new KeyCode[0];

        public static bool GetKeyDown(KeyCode key)
        {
            return System.Array.IndexOf(down, key) >= 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static event System.Action quitting;

        public static void Quit()
        {
            System.Console.WriteLine("Application.Quit");
            quitting?.Invoke();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
