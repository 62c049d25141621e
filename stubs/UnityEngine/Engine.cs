// Unity engine stand-in (not Unity): the runtime that a Unity player would hold. It keeps the
// scene's objects, runs the frame (Start, Update, LateUpdate, coroutines, invokes, destroys) and
// swaps levels. The player stand-in (stubs/UnityPlayer) drives it and builds each scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Held while a frame runs and by every registry change: network callbacks touch objects.</summary>
        public static readonly object Sync = new object();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> mainThreadQueue = new List<Action>();
        static string pendingLevel;
        internal static AsyncOperation pendingOperation;

        /// <summary>Builds the named scene's objects and scripts; set by the player.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Called after each level load with the scene's name.</summary>
        public static Action<string> LevelLoaded;
        public static bool QuitRequested;

        class InvokeEntry { public MonoBehaviour target; public string method; public float next; public float interval; }

        public static IEnumerable<GameObject> AllObjects { get { lock (Sync) return Objects.ToList(); } }

        public static IEnumerable<MonoBehaviour> Scripts
        {
            get { lock (Sync) return Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }
        }

        /// <summary>Loads the first scene at once.</summary>
        public static void LoadFirst(string name)
        {
            lock (Sync) { pendingLevel = name; SwapLevel(); }
        }

        /// <summary>Ends the run: the objects go, so their connections close with the process.</summary>
        public static void Shutdown()
        {
            lock (Sync)
            {
                foreach (var o in Objects.Where(o => o.transform.parent == null).ToList()) Object.DestroyImmediate(o);
                coroutines.Clear();
                invokes.Clear();
                destroyQueue.Clear();
                pendingLevel = null;
                QuitRequested = false;
            }
        }

        internal static void RequestLevel(string name) { lock (Sync) pendingLevel = name; }

        /// <summary>Runs a job on the frame thread at the next frame (e.g. a phone's answer).</summary>
        public static void Post(Action a) { lock (mainThreadQueue) mainThreadQueue.Add(a); }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            lock (Sync)
            {
                Time.Tick();
                List<Action> posted;
                lock (mainThreadQueue) { posted = mainThreadQueue.ToList(); mainThreadQueue.Clear(); }
                foreach (var a in posted) Safe(a);
                // Only Start, Update and LateUpdate run each frame; FixedUpdate, OnGUI and the
                // other messages Unity sends are never called.
                var scripts = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
                foreach (var s in scripts)
                    if (!s.started && s.enabled && s.Alive) { s.started = true; Call(s, "Start"); }
                foreach (var s in scripts)
                    if (s.started && s.enabled && s.Alive && s.gameObject.activeInHierarchy) Call(s, "Update");
                foreach (var s in scripts)
                    if (s.started && s.enabled && s.Alive && s.gameObject.activeInHierarchy) Call(s, "LateUpdate");
                RunInvokes();
                // Coroutines resume here, after LateUpdate; in Unity a coroutine yielding null or
                // WaitForSeconds resumes after Update and before LateUpdate.
                RunCoroutines();
                Input.EndFrame();
                FlushDestroys();
                if (pendingLevel != null) SwapLevel();
            }
        }

        static void SwapLevel()
        {
            string name = pendingLevel;
            pendingLevel = null;
            foreach (var o in Objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Object.DestroyImmediate(o);
            coroutines.RemoveAll(c => !c.owner.Alive);
            invokes.RemoveAll(i => !i.target.Alive);
            Application.loadedLevelName = name;
            Time.LevelLoaded();
            if (pendingOperation != null) { pendingOperation.isDone = true; pendingOperation = null; }
            SceneBuilder?.Invoke(name);
            LevelLoaded?.Invoke(name);
        }

        static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Calls a script's method by name, any visibility, with no argument or the one given.</summary>
        public static bool Call(object target, string method, object arg = null, bool withArg = false)
        {
            var m = FindMethod(target.GetType(), method, withArg);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg };
            try
            {
                var r = m.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        static readonly System.Collections.Concurrent.ConcurrentDictionary<(Type, string, bool), MethodInfo> methods = new();

        /// <summary>Looked up once per script type: Update and the rest are called by name every frame.</summary>
        internal static MethodInfo FindMethod(Type t, string name, bool withArg) =>
            methods.GetOrAdd((t, name, withArg), key => LookUp(key.Item1, key.Item2, key.Item3));

        static MethodInfo LookUp(Type t, string name, bool withArg)
        {
            for (; t != null; t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
                var m = ms.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
                if (m != null) return m;
            }
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            lock (Sync)
            {
                coroutines.Add(c);
                Step(c);
            }
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string method = null)
        {
            lock (Sync) foreach (var c in coroutines.Where(c => c.owner == owner && (method == null || c.routine.GetType().Name.Contains("<" + method + ">")))) c.done = true;
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || !c.owner.Alive) { c.done = true; continue; }
                // On an inactive object a coroutine only waits and resumes on reactivation; Unity
                // stops a game object's coroutines when it is deactivated.
                if (!c.owner.gameObject.activeInHierarchy) continue;
                if (Ready(c.wait)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Ready(object wait)
        {
            switch (wait)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= w.until;
                case WWW w: return w.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                c.wait = c.routine.Current;
                if (c.wait is WaitForSeconds w) w.until = Time.time + w.seconds;
                if (c.wait is IEnumerator inner) c.wait = StartCoroutine(c.owner, inner);
            }
            catch (Exception e) { c.done = true; Debug.LogException(e); }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float interval)
        {
            lock (Sync) invokes.Add(new InvokeEntry { target = target, method = method, next = Time.time + delay, interval = interval });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            lock (Sync) invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            lock (Sync) return invokes.Any(i => i.target == target && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToList())
            {
                if (!i.target.Alive) { invokes.Remove(i); continue; }
                if (Time.time < i.next || !invokes.Contains(i)) continue;
                if (i.interval > 0) i.next = Time.time + i.interval; else invokes.Remove(i);
                if (i.target.gameObject.activeInHierarchy || i.interval <= 0) Call(i.target, i.method);
            }
        }

        internal static void QueueDestroy(Object o) { lock (Sync) if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

        /// <summary>Destroys what was queued; the player also calls it after a command, since in Unity a
        /// click's frame ends (and its Destroy takes effect) before the next frame.</summary>
        public static void FlushDestroys()
        {
            var list = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in list) Object.DestroyImmediate(o);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds, until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Jumps from 0 to 1 when the level swaps, where Unity reports progress as the load goes.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }
}
