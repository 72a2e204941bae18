// Stand-in for the Unity engine, not the engine: the frame loop that the host calls once a frame,
// the coroutines it advances, and the game clock.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<(Object obj, double due)> destroys = new List<(Object obj, double due)>();
        static List<Routine> routines = new List<Routine>();
        internal static double now;
        static int frame;

        class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int lastFrame;
        }

        /// <summary>
        /// Empties the scene and sets the clock back, as loading a new scene would.
        /// </summary>
        public static void Clear()
        {
            GameObject.all.Clear();
            destroys.Clear();
            routines.Clear();
            now = 0;
            Time.timeScale = 1;
        }

        /// <summary>
        /// One frame: Start once before a script's first Update, Update on the enabled scripts of
        /// active objects, then the coroutines that are due, then the due Destroys.
        /// </summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is MonoBehaviour script && script.enabled)
                        {
                            scripts.Add(script);
                        }
                    }
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started)
                {
                    script.started = true;
                    script.Call("Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                script.Call("Update");
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.lastFrame < frame && now >= routine.resumeAt - 1e-6)
                {
                    Advance(routine);
                }
            }
            foreach ((Object obj, double due) in destroys.ToArray())
            {
                if (now >= due - 1e-6)
                {
                    destroys.Remove((obj, due));
                    DestroyNow(obj);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
            return routine;
        }

        internal static void StopCoroutine(Coroutine routine)
        {
            routines.Remove(routine as Routine);
        }

        /// <summary>
        /// Runs a coroutine up to its next yield; a WaitForSeconds counts game time, anything else
        /// waits for the next frame. Like the engine, a coroutine stops with its object.
        /// </summary>
        static void Advance(Routine routine)
        {
            if (!routine.owner.gameObject.activeInHierarchy || !routine.owner || !routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.lastFrame = frame;
            routine.resumeAt = routine.body.Current is WaitForSeconds wait ? now + wait.seconds : now;
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                go.Remove();
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class Coroutine
    {
    }
}
