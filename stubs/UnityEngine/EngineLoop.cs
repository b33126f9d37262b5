// Stand-in for the engine's player loop: script messages by name, activation, coroutines, 2D
// triggers and end-of-frame destroys. Frame() runs one frame of 1/60 s; the start program and the
// tests call it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static int building;
        static int frameCount;
        static double fixedTime;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Answers due from the SDK side, fixed steps with trigger checks, Update, coroutines, OnGUI,
        /// end-of-frame destroys; then the input set for this frame is cleared.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            var calls = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (var call in calls)
                Guard(call);
            RunStarts();
            while (fixedTime + 0.02 <= Time.time + 1e-6)
            {
                fixedTime += 0.02;
                Broadcast("FixedUpdate");
                Triggers();
            }
            RunStarts();
            Broadcast("Update");
            foreach (var c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.frame < frameCount && c.resumeAt <= Time.time + 1e-6)
                    Step(c);
            // OnGUI is sent once a frame here, while Unity calls it several times a frame, once
            // for each GUI event.
            Broadcast("OnGUI");
            foreach (var go in destroyQueue.ToArray())
                DestroyNow(go);
            destroyQueue.Clear();
            Input.EndFrame();
        }

        /// <summary>Sends a message to every live script of every active object.</summary>
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var c in components.ToArray())
                if (c.started && Live(c))
                    Send(c, message, args);
        }

        /// <summary>Sends a message to the scripts of one active object, as UnitySendMessage does.</summary>
        internal static void SendMessage(string objectName, string message, object arg)
        {
            var go = GameObject.Find(objectName);
            if (go != null)
                foreach (var c in go.components.ToArray())
                    if (Live(c))
                        Send(c, message, arg);
        }

        static bool Live(Component c)
        {
            return c.awoken && !c.gameObject.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        static void RunStarts()
        {
            foreach (var c in components.ToArray())
                if (!c.started && Live(c))
                {
                    c.started = true;
                    Send(c, "Start");
                }
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = c.GetType(); method == null && t != typeof(Component); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message);
                methods[key] = method;
            }
            if (method != null)
                Guard(() => method.Invoke(c, method.GetParameters().Length == 0 ? null : args));
        }

        /// <summary>An exception in a script is logged with its stack and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
                Send(c, "OnEnable");
        }

        /// <summary>Awake/OnEnable or OnDisable for a subtree that became active or inactive.</summary>
        internal static void Activation(GameObject go, bool active)
        {
            foreach (var c in go.components.ToArray())
            {
                if (active)
                    Wake(c);
                else
                {
                    coroutines.RemoveAll(r => r.owner == c);
                    if (c.awoken && c is Behaviour b && b.enabled)
                        Send(c, "OnDisable");
                }
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Activation(child.gameObject, active);
        }

        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more)
                return;
            c.frame = frameCount;
            // Any yielded value other than WaitForSeconds resumes on the next frame here. Unity
            // instead waits for a yielded coroutine to finish and resumes WaitForEndOfFrame within
            // the same frame.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            coroutines.Add(c);
        }

        /// <summary>
        /// Any two overlapping live Collider2Ds send OnTriggerEnter2D to both, with no Rigidbody2D
        /// needed and no stay or exit messages. Unity needs a Rigidbody2D on one of them and also
        /// sends OnTriggerStay2D and OnTriggerExit2D.
        /// </summary>
        static void Triggers()
        {
            var cols = components.OfType<Collider2D>().Where(Live).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    var pair = (cols[i], cols[j]);
                    if (!cols[i].Overlaps(cols[j]))
                        continue;
                    now.Add(pair);
                    if (touching.Contains(pair))
                        continue;
                    foreach (var (self, other) in new[] { pair, (cols[j], cols[i]) })
                        foreach (var c in self.gameObject.components.ToArray())
                            if (Live(c) && Live(other))
                                Send(c, "OnTriggerEnter2D", other);
                }
            touching = now;
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            if (go.activeInHierarchy)
                Activation(go, false);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            Remove(go);
        }

        static void Remove(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray())
                Remove(child.gameObject);
            foreach (var c in go.components)
                if (c.awoken)
                    Send(c, "OnDestroy");
            go.destroyed = true;
            objects.Remove(go);
            components.RemoveAll(go.components.Contains);
        }
    }
}
