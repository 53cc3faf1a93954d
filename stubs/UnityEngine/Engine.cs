// Stand-in for the Unity player's frame loop: Awake, Start and Update messages, coroutines,
// Time and Input. Engine is the host's side of it, which Unity keeps to itself: the example
// calls Step once a frame, presses keys and looks objects up by name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every object of the scene, in the order they were made.
        /// </summary>
        internal static readonly List<GameObject> Scene = new List<GameObject>();

        /// <summary>
        /// Takes an object and its children out of the scene, as a prefab that only Instantiate
        /// uses.
        /// </summary>
        public static void KeepOutOfScene(GameObject prefab)
        {
            foreach (GameObject part in prefab.SelfAndDescendants())
                Scene.Remove(part);
        }

        /// <summary>
        /// The object with this name, preferring one that is active.
        /// </summary>
        public static GameObject Find(string name)
        {
            return GameObject.Find(name) ?? Scene.FirstOrDefault(o => o.name == name);
        }

        public static IEnumerable<GameObject> Children(GameObject parent) => parent.children;

        public static IEnumerable<Component> Components(GameObject owner) => owner.Components;

        /// <summary>
        /// One frame of the given length: Awake, Start, Update, then the coroutines that are due.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.now += deltaTime;
            Time.deltaTime = deltaTime;
            Input.NextFrame();
            foreach (GameObject root in Scene.Where(o => o.parent == null).ToArray())
                Wake(root);
            MonoBehaviour[] behaviours = Scene.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "Update");
            Coroutine.ResumeDue();
        }

        /// <summary>
        /// Awake for each behaviour under this object that is active and has not had it yet.
        /// </summary>
        internal static void Wake(GameObject root)
        {
            foreach (GameObject part in root.SelfAndDescendants().Where(o => o.activeInHierarchy).ToArray())
            {
                foreach (MonoBehaviour behaviour in part.Components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!behaviour.awake)
                    {
                        behaviour.awake = true;
                        Send(behaviour, "Awake");
                    }
                }
            }
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            for (System.Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(behaviour, null);
                    return;
                }
            }
        }
    }

    public class Coroutine
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        int frame;
        double dueAt;
        bool stopped;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            running.Add(this);
        }

        /// <summary>
        /// Runs to the next yield; null waits for the next frame, WaitForSeconds for the first
        /// frame at or past its time.
        /// </summary>
        internal void Advance()
        {
            if (!routine.MoveNext() || stopped)
            {
                stopped = true;
                running.Remove(this);
                return;
            }
            frame = Time.frameCount;
            dueAt = routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }

        internal static void ResumeDue()
        {
            foreach (Coroutine coroutine in running.ToArray())
                if (!coroutine.stopped && Time.frameCount > coroutine.frame && Time.now + 1e-9 >= coroutine.dueAt)
                    coroutine.Advance();
        }

        /// <summary>
        /// Stops the coroutines of behaviours whose object is no longer active in the scene.
        /// </summary>
        internal static void StopInactive()
        {
            foreach (Coroutine coroutine in running.Where(c => !c.owner.gameObject.activeInHierarchy).ToArray())
            {
                coroutine.stopped = true;
                running.Remove(coroutine);
            }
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

    public static class Time
    {
        public static float deltaTime;
        internal static int frameCount;
        internal static double now;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>
        /// The host's key press: the key is down during the next frame only.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }
    }
}
