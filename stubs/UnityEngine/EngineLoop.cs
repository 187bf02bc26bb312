// Stand-in for the Unity engine's player loop: the scene's objects, the scripts' lifecycle methods
// (found by name, as Unity does), coroutines, and the end of the run. The host calls Step for each
// frame and Quit at the end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool inFrame;
        static int frame;

        /// <summary>
        /// One frame: time moves on, new behaviours wake and start, the updates run, then the
        /// coroutines, and the frame's input is cleared.
        /// </summary>
        public static void Step(float seconds)
        {
            inFrame = true;
            frame++;
            Time.advance(seconds);
            Input.beginFrame();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && !b.awoken && b.gameObject.activeInHierarchy)
                {
                    wake(b);
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awoken && !b.started && running(b))
                {
                    b.started = true;
                    call(b, "Start");
                }
            }
            update("FixedUpdate");
            update("Update");
            update("LateUpdate");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!(c.routine.Current is WaitForEndOfFrame) && c.frame < frame)
                {
                    resume(c);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.routine.Current is WaitForEndOfFrame)
                {
                    resume(c);
                }
            }
            Input.endFrame();
            inFrame = false;
        }

        /// <summary>
        /// OnApplicationQuit and then OnDestroy on every behaviour; the scene is emptied, the
        /// preferences saved, and time and input start again.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awoken && !b.destroyed)
                {
                    call(b, "OnApplicationQuit");
                }
            }
            foreach (GameObject g in objects.ToArray())
            {
                Object.Destroy(g);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            PlayerPrefs.Save();
            PlayerPrefs.unload();
            Time.reset();
            Input.endFrame();
        }

        static bool running(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void update(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && running(b))
                {
                    call(b, method);
                }
            }
        }

        static void wake(MonoBehaviour b)
        {
            b.awoken = true;
            call(b, "Awake");
            if (running(b))
            {
                call(b, "OnEnable");
            }
        }

        /// <summary>
        /// A behaviour added while a scene is built wakes at the next Step, after its fields are
        /// wired; one added during a frame wakes at once.
        /// </summary>
        internal static void added(MonoBehaviour b)
        {
            behaviours.Add(b);
            if (inFrame && b.gameObject.activeInHierarchy)
            {
                wake(b);
            }
        }

        internal static void activated(GameObject g)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy || !isUnder(b.transform, g.transform))
                {
                    continue;
                }
                if (!b.awoken)
                {
                    if (inFrame)
                    {
                        wake(b);
                    }
                }
                else if (b.enabled)
                {
                    call(b, "OnEnable");
                }
            }
        }

        internal static void enabled(MonoBehaviour b)
        {
            if (b.awoken && b.gameObject.activeInHierarchy)
            {
                call(b, "OnEnable");
            }
        }

        static bool isUnder(Transform t, Transform top)
        {
            for (; t != null; t = t.parent)
            {
                if (t == top)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the coroutine to its first yield, as StartCoroutine does.
        /// </summary>
        internal static void runCoroutine(Coroutine c)
        {
            coroutines.Add(c);
            resume(c);
        }

        static void resume(Coroutine c)
        {
            if (!coroutines.Contains(c))
            {
                return;
            }
            c.frame = frame;
            if (c.owner.destroyed || !c.routine.MoveNext())
            {
                coroutines.Remove(c);
            }
        }

        internal static void stopCoroutines(MonoBehaviour owner)
        {
            coroutines.RemoveAll(delegate(Coroutine c) { return c.owner == owner; });
        }

        /// <summary>
        /// Calls a lifecycle method by name, public or not: only the most derived declaration.
        /// </summary>
        internal static void call(MonoBehaviour b, string name)
        {
            Type type = b.GetType();
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(b, null);
                if (result is IEnumerator)
                {
                    b.StartCoroutine((IEnumerator)result);
                }
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;

        internal static void advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void reset()
        {
            time = 0;
            deltaTime = 0;
            timeScale = 1;
        }
    }
}
