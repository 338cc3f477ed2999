// Unity engine stand-in: MonoBehaviour life cycle, coroutines, the host-driven frame loop (EngineHost), Time, Random, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, live; // live: OnEnable called, OnDisable not yet
        [NonSerialized] internal Action updateFn, lateUpdateFn;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (go == null || !go.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            EngineHost.coroutines.Add(co);
            EngineHost.Step(co);
            return co;
        }
        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object wait;
        internal float until;
        internal int frame;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
    }
    public class AsyncOperation : YieldInstruction
    {
    }

    // Finds and calls the engine messages (Awake, Start, Update, ...) by name, private ones too.
    static class Life
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        internal static MethodInfo[] Find(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> d;
            lock (cache) if (!cache.TryGetValue(type, out d)) cache[type] = d = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] m;
            lock (d)
            {
                if (d.TryGetValue(name, out m)) return m;
                m = new MethodInfo[0];
                for (var t = type; m.Length == 0 && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                         .OrderBy(x => x.GetParameters().Length).ToArray();
                d[name] = m;
            }
            return m;
        }

        internal static void Call(MonoBehaviour mb, string name) { Invoke(mb, name, null, false); }

        // Calls name on mb; with withArg a one-parameter method gets arg. Returns whether mb had the method.
        internal static bool Invoke(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            var ms = Find(mb.GetType(), name);
            if (ms.Length == 0) return false;
            var m = ms[0];
            if (withArg && arg != null)
                m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) ?? m;
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                if (!withArg) return false;
                var pt = ps[0].ParameterType;
                args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try
            {
                var r = m.Invoke(mb, args);
                if (r is IEnumerator e && mb.go != null && mb.go.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { EngineHost.Report(e.InnerException); }
            catch (ArgumentException e) { EngineHost.Report(e); }
            return true;
        }

        static Action Bind(MonoBehaviour mb, string name)
        {
            var m = Find(mb.GetType(), name).FirstOrDefault();
            if (m == null || m.GetParameters().Length != 0 || m.ReturnType != typeof(void)) return null;
            return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
        }

        // Awake (once) then OnEnable, for a component whose object is active in the hierarchy.
        internal static void Activate(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.updateFn = Bind(mb, "Update");
                mb.lateUpdateFn = Bind(mb, "LateUpdate");
                EngineHost.behaviours.Add(mb);
                Call(mb, "Awake");
            }
            SetLive(mb, mb.enabledFlag && !mb.destroyed && mb.go.activeInHierarchy);
        }

        internal static void SetLive(MonoBehaviour mb, bool on)
        {
            if (mb.live == on) return;
            mb.live = on;
            Call(mb, on ? "OnEnable" : "OnDisable");
        }

        internal static void ActivateTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray()) Activate(c);
            foreach (var ch in g.transform.children.ToArray()) ActivateTree(ch.go);
        }

        // After g's active state (or parent) changed: runs Awake/OnEnable or OnDisable over the subtree.
        internal static void Propagate(GameObject g, bool was)
        {
            if (!g.inScene || SceneBuilder.building) return;
            bool now = g.activeInHierarchy;
            if (was == now) return;
            if (now) ActivateTree(g); else Deactivate(g);
        }

        static void Deactivate(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                {
                    Life.SetLive(mb, false);
                    EngineHost.StopAll(mb);
                }
            foreach (var ch in g.transform.children.ToArray()) if (ch.go.activeFlag) Deactivate(ch.go);
        }
    }

    // The host's side of the engine: runs frames, destroys, and resets the stand-in.
    public static class EngineHost
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested;
        /// <summary>Exceptions thrown by scripts during engine calls (each is also printed to stderr).</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        internal static void Report(Exception e)
        {
            lock (errors) errors.Add(e);
            Console.Error.WriteLine("[engine] script exception: " + e);
        }

        /// <summary>Advances the clock by deltaTime (scaled by Time.timeScale) and runs one frame;
        /// realtimeSinceStartup advances by realTime where the host gives the wall time that passed.</summary>
        public static void Frame(float deltaTime, float realTime = -1f)
        {
            Input.BeginFrame();
            Time.Advance(deltaTime, realTime < 0f ? deltaTime : realTime);
            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (var mb in behaviours.ToArray())
                    if (!mb.started && Live(mb))
                    {
                        mb.started = any = true;
                        Life.Call(mb, "Start");
                    }
                if (!any) break;
            }
            foreach (var mb in behaviours.ToArray())
                if (mb.started && mb.updateFn != null && Live(mb)) Run(mb.updateFn);
            RunCoroutines(false);
            foreach (var mb in behaviours.ToArray())
                if (mb.started && mb.lateUpdateFn != null && Live(mb)) Run(mb.lateUpdateFn);
            RunCoroutines(true);
            for (int pass = 0; pass < 8; pass++)
            {
                var due = destroyQueue.Where(kv => kv.Value <= Time.time).ToList();
                if (due.Count == 0) break;
                destroyQueue.RemoveAll(kv => kv.Value <= Time.time);
                foreach (var kv in due) DestroyNow(kv.Key);
            }
            behaviours.RemoveAll(mb => mb.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Runs frames of dt until done() holds or timeoutRealSeconds of wall-clock time pass;
        /// sleeps 1 ms between frames so replies from other threads can arrive.</summary>
        public static bool RunUntil(Func<bool> done, float timeoutRealSeconds, float dt = 1f / 30f)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.Elapsed.TotalSeconds > timeoutRealSeconds) return false;
                Frame(dt);
                Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Destroys every object (OnDisable/OnDestroy run) and clears the stand-in's statics.
        /// The clocks keep running (Time.realtimeSinceStartup never goes back).</summary>
        public static void Reset()
        {
            SceneBuilder.building = false;
            for (int pass = 0; pass < 4 && GameObject.all.Count > 0; pass++)
                foreach (var g in GameObject.all.Where(g => g.transform.parentT == null).ToArray()) DestroyNow(g);
            foreach (var g in GameObject.all) g.destroyed = true;
            GameObject.all.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            lock (errors) errors.Clear();
            quitRequested = false;
            Time.timeScale = 1f;
            Input.Reset();
            Screen.width = 1280; Screen.height = 720;
            PlayerPrefs.Unload();
            Random.InitState(0);
            RenderSettings.Reset();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabledFlag && mb.go.activeInHierarchy; }
        static void Run(Action a)
        {
            try { a(); } catch (Exception e) { Report(e); }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { Stop(co); continue; }
                if ((co.wait is WaitForEndOfFrame) != endOfFrame) continue;
                bool ready;
                // A yielded AsyncOperation reaches the last branch and resumes on the next frame,
                // unlike Unity, which resumes the coroutine only when the operation has completed.
                if (co.wait is Coroutine || co.wait is IEnumerator) ready = false;
                else if (co.wait is WaitForSeconds) ready = Time.time >= co.until && Time.frameCount > co.frame;
                else if (co.wait is WWW w) ready = w.isDone;
                else ready = Time.frameCount > co.frame;
                if (ready) Step(co);
            }
        }

        internal static void Step(Coroutine co)
        {
            if (co.done) return;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { Finish(co); return; }
            var y = co.routine.Current;
            co.frame = Time.frameCount;
            if (y is IEnumerator e2) y = co.owner.StartCoroutine(e2);
            co.wait = y;
            if (y is WaitForSeconds ws) co.until = Time.time + ws.seconds;
            else if (y is Coroutine inner)
            {
                if (inner.done) co.wait = null;
                else inner.waiters.Add(co);
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            foreach (var w in co.waiters) if (!w.done && w.wait == co) Step(w);
            co.waiters.Clear();
        }

        internal static void Stop(Coroutine co) { co.done = true; co.waiters.Clear(); }
        internal static void StopAll(MonoBehaviour mb)
        {
            foreach (var co in coroutines) if (co.owner == mb) Stop(co);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                DestroyTree(g);
                var p = g.transform.parentT;
                if (p != null) p.children.Remove(g.transform);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component c)
            {
                Kill(c);
                if (c.go != null) c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Kill(c);
            g.destroyed = true;
            GameObject.all.Remove(g);
            foreach (var ch in g.transform.children.ToArray()) DestroyTree(ch.go);
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                Life.SetLive(mb, false);
                Life.Call(mb, "OnDestroy");
                StopAll(mb);
            }
            c.destroyed = true;
        }
    }

    public static class Time
    {
        static long micros; // host clock, read from any thread
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; } = 1f / 30f;
        public static float unscaledDeltaTime { get; private set; } = 1f / 30f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// This moves only when EngineHost.Frame hands in a real-time step, so it stays the same
        /// for the whole frame, unlike Unity, where it reads the wall clock and can differ between
        /// two reads in one frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return Interlocked.Read(ref micros) / 1e6f; } }

        internal static void Advance(float dt, float real)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            Interlocked.Add(ref micros, (long)Math.Round(real * 1e6));
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random(0);
        static int seedValue;
        public static void InitState(int s) { seedValue = s; rng = new System.Random(s); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned, unlike Unity's float Range,
        /// which can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        /// <summary>Host switch: Debug.Log output to stderr.</summary>
        public static bool echo = true;
        /// <summary>
        /// This is always false in this stub, unlike Unity, where it is true in the Editor and in
        /// development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        static void Write(string kind, object message)
        {
            if (echo) Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }
        public static void Log(object message) { Write("", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }
}
