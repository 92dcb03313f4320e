// Plain stand-in for Unity's player loop: the host's part (scene objects, frames, keys, contacts),
// driven by example/ and tests/.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float frameSeconds = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        static MainThreadContext context = new MainThreadContext();
        static readonly Stopwatch frameClock = Stopwatch.StartNew();

        // A fresh start: no objects, keys, preferences, listeners or pending continuations.
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            coroutines.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            PlayerPrefs.DeleteAll();
            SceneManager.requested = null;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.quitting = null;
            Application.logMessageReceived = null;
            context = new MainThreadContext();
            SynchronizationContext.SetSynchronizationContext(context);
            frameClock.Restart();
        }

        // One frame: Start of new behaviours, Update, coroutine steps, then the continuations posted by awaits.
        public static void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Time.deltaTime = (float)frameClock.Elapsed.TotalSeconds;
            frameClock.Restart();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                if (behaviour != null && Call(behaviour, "Start") is IEnumerator routine) coroutines.Add(routine);
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).ToList())
            {
                if (behaviour != null) Call(behaviour, "Update");
            }
            foreach (IEnumerator routine in coroutines.ToList())
            {
                // Any other yielded value resumes on the next frame, whereas Unity would wait out
                // instructions such as WaitForSeconds.
                if (routine.Current is AsyncOperation { isDone: false }) continue;
                if (!Guard(routine.MoveNext)) coroutines.Remove(routine);
            }
            while (context.posted.TryDequeue(out (SendOrPostCallback callback, object state) post))
            {
                Guard(() => { post.callback(post.state); return true; });
            }
            Input.down.Clear();
            Input.up.Clear();
            Thread.Sleep((int)(frameSeconds * 1000));
        }

        public static void Run(float seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            do Frame(); while (clock.Elapsed.TotalSeconds < seconds);
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }

        // A key pressed in one frame and released in the next.
        public static void Tap(KeyCode key)
        {
            Press(key);
            Frame();
            Release(key);
            Frame();
        }

        // A contact delivered to both objects, as the physics would; normal is the one that a sees.
        public static void Collide(GameObject a, GameObject b, Vector2 normal)
        {
            // Delivered at once with a single contact, unlike Unity, which sends these during its
            // physics step.
            a.SendMessage("OnCollisionEnter2D", new Collision2D(b, normal));
            b.SendMessage("OnCollisionEnter2D", new Collision2D(a, normal * -1));
        }

        // The end of a contact, delivered to both objects.
        public static void Separate(GameObject a, GameObject b)
        {
            a.SendMessage("OnCollisionExit2D", new Collision2D(b, default));
            b.SendMessage("OnCollisionExit2D", new Collision2D(a, default));
        }

        // message: OnTriggerEnter2D, OnTriggerStay2D or OnTriggerExit2D, delivered to both objects.
        public static void Trigger(string message, GameObject a, GameObject b)
        {
            a.SendMessage(message, b.GetComponent<Collider2D>());
            b.SendMessage(message, a.GetComponent<Collider2D>());
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled);

        // Calls a method whatever its access; an exception in it is logged, as Unity does.
        internal static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return info?.Invoke(target, info.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        static bool Guard(Func<bool> step)
        {
            try
            {
                return step();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }

        // Unity's main-thread context: what an await posts runs inside a frame, on this thread.
        class MainThreadContext : SynchronizationContext
        {
            internal readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));
        }
    }
}
