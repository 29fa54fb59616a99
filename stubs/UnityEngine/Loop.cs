// Stand-in for Unity's player loop: Time, the frame loop (EngineLoop, stand-in only), message dispatch by
// name through reflection, coroutines (Coroutine, WaitForEndOfFrame, WaitForSeconds), Invoke timers and
// the deferred destroy queue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal static float _time, _delta, fixedAccum;
        internal static bool inFixed;
        static float _timeScale = 1f;
        /// <summary>Scaled game time; inside FixedUpdate the fixed-step time, as in Unity.</summary>
        public static float time => inFixed ? fixedTime : _time;
        public static float deltaTime => inFixed ? fixedDeltaTime : _delta;
        internal static float fixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => _timeScale; set => _timeScale = Math.Max(0f, value); }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            EngineLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        bool Alive => !done && !Object.IsNull(owner) && owner.go != null && owner.go.activeInHierarchy;

        internal void Step()
        {
            if (!Alive) { done = true; return; }
            while (true)
            {
                bool moved;
                try { moved = stack.Peek().MoveNext(); }
                catch (Exception e) { EngineLoop.Report(e); done = true; return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; return; }
                    continue;
                }
                object y = stack.Peek().Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                wait = y; frame = Time.frameCount;
                if (y is WaitForSeconds w) resumeAt = Time._time + w.seconds;
                return;
            }
        }

        // phase 0: after Update (null, WaitForSeconds, Coroutine); phase 1: end of frame
        internal bool Ready(int phase)
        {
            if (done) return false;
            if (!Alive) { done = true; return false; }
            switch (wait)
            {
                case WaitForEndOfFrame _: return phase == 1;
                case WaitForSeconds _: return phase == 0 && Time._time >= resumeAt;
                case Coroutine other: return phase == 0 && other.done;
                default: return phase == 0 && Time.frameCount > frame;
            }
        }
    }

    /// <summary>Stand-in only: the frame loop that Unity's player runs.</summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Action> posted = new List<Action>();
        internal static event Action tick;
        internal static bool deferMessages;
        internal static long counter;

        internal class Timer { public MonoBehaviour owner; public string method; public float at; }

        /// <summary>Runs one frame: Start for new components, FixedUpdate steps, Update, Invoke timers, coroutines,
        /// tweens, LateUpdate, end-of-frame coroutines, the destroy queue and a pending scene load.</summary>
        public static void RunFrame(float deltaTime)
        {
            Input.BeginFrame();
            Time._delta = deltaTime * Time.timeScale; Time._time += Time._delta;
            Time.frameCount++;
            if (posted.Count > 0) { var p = posted.ToArray(); posted.Clear(); foreach (var a in p) Guard(a); }

            RunStarts();
            Time.fixedAccum += Time._delta;
            // Unity caps each frame's delta time with Time.maximumDeltaTime, which also bounds how
            // many fixed steps a long frame runs. This stub clamps neither the frame delta nor the
            // fixed-step catch-up, and only stops at 2000 steps. For example, a 0.05 s frame with
            // the 0.02 s step runs FixedUpdate twice and carries 0.01 s into the next frame.
            for (int n = 0; Time.fixedAccum >= Time.fixedDeltaTime - 1e-6f && n < 2000; n++)
            {
                Time.fixedAccum -= Time.fixedDeltaTime; Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixed = true;
                try { Each("FixedUpdate"); } finally { Time.inFixed = false; }
            }
            RunStarts();
            Each("Update");
            foreach (var t in invokes.ToArray())
                if (t.at <= Time._time && invokes.Remove(t) && !Object.IsNull(t.owner)) Call(t.owner, t.method);
            Resume(0);
            tick?.Invoke();
            Each("LateUpdate");
            Resume(1);
            foreach (var d in timedDestroys.ToArray())
                if (d.Value <= Time._time) { timedDestroys.Remove(d); Object.Destroy(d.Key); }
            FlushDestroys();
            SceneManagement.SceneManager.RunPending();
        }

        /// <summary>Runs frames of frameDelta until `seconds` of unscaled time have passed.</summary>
        public static void Run(float seconds, float frameDelta = 0.02f)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / frameDelta - 1e-4));
            for (int i = 0; i < frames; i++) RunFrame(frameDelta);
        }

        internal static void Post(Action a) => posted.Add(a);

        static void Guard(Action a) { try { a(); } catch (Exception e) { Report(e); } }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var todo = behaviours.Where(b => !b.started && b.enableSent && !b.destroyed).ToList();
                if (todo.Count == 0) return;
                foreach (var b in todo)
                {
                    if (b.started || !b.enableSent || b.destroyed) continue;
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                }
            }
        }

        static void Each(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && b.enableSent && !b.destroyed) Call(b, message);
        }

        static void Resume(int phase)
        {
            foreach (var c in coroutines.ToArray()) if (c.Ready(phase)) c.Step();
            coroutines.RemoveAll(c => c.done);
        }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var q = destroyQueue.ToArray(); destroyQueue.Clear();
                foreach (var o in q) DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(t => t.owner.destroyed);
        }

        // ---- lifecycle ----
        /// <summary>Awake (first time) and OnEnable for a component whose object is active in the hierarchy.</summary>
        internal static void Wake(MonoBehaviour m)
        {
            if (deferMessages || m.destroyed || !m.go.activeInHierarchy) return;
            if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
            if (m.enabledField && !m.enableSent && !m.destroyed && m.go.activeInHierarchy) { m.enableSent = true; Call(m, "OnEnable"); }
        }
        internal static void Disable(MonoBehaviour m)
        {
            if (m.enableSent) { m.enableSent = false; Call(m, "OnDisable"); }
        }
        /// <summary>g just became active in the hierarchy: Awake/OnEnable for it and its active children.</summary>
        internal static void Activate(GameObject g)
        {
            if (deferMessages) return;
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m) Wake(m);
            foreach (var ch in g.transform.children.ToArray()) if (ch.go.active && ch.go.activeInHierarchy) Activate(ch.go);
        }
        /// <summary>g just stopped being active in the hierarchy: OnDisable and coroutines end, for it and its children.</summary>
        internal static void Deactivate(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m) { Disable(m); m.StopAllCoroutines(); }
            foreach (var ch in g.transform.children.ToArray()) if (ch.go.active) Deactivate(ch.go);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                SendDestroy(g);
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
                MarkDestroyed(g);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour m) { Disable(m); m.StopAllCoroutines(); if (m.awoken) Call(m, "OnDestroy"); }
                c.destroyed = true;
                c.go?.comps.Remove(c);
            }
            else o.destroyed = true;
        }
        static void SendDestroy(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m && m.awoken && !m.destroyed) Call(m, "OnDestroy");
            foreach (var ch in g.transform.children.ToArray()) SendDestroy(ch.go);
        }
        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.comps) { c.destroyed = true; if (c is MonoBehaviour m) m.StopAllCoroutines(); }
            foreach (var ch in g.transform.children) MarkDestroyed(ch.go);
        }

        // ---- messages by name ----
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue(type, out var byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
            if (byName.TryGetValue(name, out var mi)) return mi;
            for (var k = type; k != null && k != typeof(MonoBehaviour) && mi == null; k = k.BaseType)
                mi = k.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return byName[name] = mi;
        }

        /// <summary>Calls a parameterless message method by name; exceptions are printed as Unity logs them.</summary>
        internal static object Call(MonoBehaviour m, string name)
        {
            var mi = FindMethod(m.GetType(), name);
            if (mi == null) return null;
            try { return mi.Invoke(m, null); }
            catch (Exception e) { Report(e); return null; }
        }

        /// <summary>Sends a message to every active component (e.g. OnApplicationQuit).</summary>
        internal static void Broadcast(string name)
        {
            foreach (var b in behaviours.ToArray()) if (b.enableSent && !b.destroyed) Call(b, name);
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.Error.WriteLine("Exception: " + e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
    }
}
