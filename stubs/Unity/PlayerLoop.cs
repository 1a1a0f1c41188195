// Stand-in for Unity's player loop (PlayerLoop.Tick runs one frame), Time, coroutines and yield instructions (the Unity engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Host entry point: not Unity API.
    public static class PlayerLoop
    {
        // One frame: scene loads, Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, OnGUI, end-of-frame coroutines, deferred destroys.
        public static void Tick(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            // Time.deltaTime is not capped here. Unity limits it to Time.maximumDeltaTime. In this
            // stub a large deltaTime passed to Tick advances Time.time by the whole amount, and
            // the FixedUpdate loop below then runs every step needed to catch up.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            SceneManagement.SceneManager.LoadPending();
            Engine.RunStarts();

            float frameDelta = Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Engine.Broadcast("FixedUpdate");
                Physics2D.Simulate();
            }
            Time.deltaTime = frameDelta;

            Engine.Broadcast("Update");
            Engine.StepCoroutines(false);
            Engine.RunInvokes();
            Animator.Advance(Time.deltaTime);
            Engine.Broadcast("LateUpdate");
            // OnGUI runs once per frame here. Unity calls it once for each GUI event, which can be
            // several times in one frame.
            Engine.Broadcast("OnGUI");
            Engine.StepCoroutines(true);
            Engine.RunDestroys();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A coroutine waiting on it resumes once isDone is true.
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Only this done flag is modelled. Unity's AsyncOperation also has progress,
        /// allowSceneActivation and a completed event, and none of them exist in this stub.
        /// </summary>
        bool done;

        public virtual bool isDone => done;

        internal void SetDone() => done = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float until;
        internal int minFrame;
        internal bool done;

        internal Coroutine() { }
    }

    // The engine's bookkeeping: loaded objects, live behaviours, coroutines, Invoke timers, pending destroys.
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        internal sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due;
            internal int minFrame;
        }

        // Marks a hierarchy as loaded (in the scene) or as a template.
        internal static void EnterScene(GameObject go, bool inScene)
        {
            if (go.inScene != inScene)
            {
                go.inScene = inScene;
                if (inScene) objects.Add(go);
                else objects.Remove(go);
            }
            foreach (Transform c in go.transformField.children) EnterScene(c.go, inScene);
        }

        // Brings Awake/OnEnable/OnDisable up to date with the active state, depth first.
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray()) RefreshComponent(c);
            foreach (Transform t in go.transformField.children.ToArray()) Refresh(t.go);
        }

        internal static void RefreshComponent(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken && mb.go.activeInHierarchy)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Send(mb, "Awake");
            }
            bool active = mb.go.activeInHierarchy;
            bool want = active && mb.enabledField;
            if (want && !mb.enabledFired)
            {
                mb.enabledFired = true;
                Send(mb, "OnEnable");
            }
            else if (!want && mb.enabledFired)
            {
                mb.enabledFired = false;
                Send(mb, "OnDisable");
                if (!active) StopCoroutines(mb);
            }
        }

        internal static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (!mb.started && mb.enabledFired)
                    {
                        mb.started = true;
                        again = true;
                        Send(mb, "Start");
                    }
            }
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.enabledFired) Send(mb, message);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // A method of that name, private ones and those of base classes included; with arg != null one taking a parameter is allowed.
        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            var key = (type, name, arg == null ? 0 : 1);
            if (methods.TryGetValue(key, out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = mi.GetParameters().Length;
                    if (mi.Name == name && (n == 0 || (n == 1 && arg != null)))
                    {
                        m = mi;
                        if (n == key.Item3) break;
                    }
                }
            return methods[key] = m;
        }

        // A Unity message: a method that returns IEnumerator runs as a coroutine; exceptions are logged.
        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, null);
            if (m != null) Invoke(mb, m, null);
        }

        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb && mb.go.activeInHierarchy) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == owner) c.done = true;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                more = false;
            }
            if (!more || c.done)
            {
                c.done = true;
                return;
            }
            object y = c.routine.Current;
            c.minFrame = Time.frameCount + 1;
            if (y is WaitForEndOfFrame) c.minFrame = 0;
            if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
            c.waitFor = y;
        }

        static bool Ready(Coroutine c)
        {
            if (Time.frameCount < c.minFrame) return false;
            switch (c.waitFor)
            {
                case WaitForSeconds _: return Time.time >= c.until;
                case AsyncOperation op: return op.isDone;
                // Any other yielded value resumes on the next frame. That includes a Coroutine,
                // which in Unity makes the caller wait until that coroutine has finished.
                default: return true;
            }
        }

        internal static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner.go.activeInHierarchy) c.done = true;
                if (c.done || (c.waitFor is WaitForEndOfFrame) != endOfFrame || !Ready(c)) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (Time.frameCount < e.minFrame || Time.time < e.due || !invokes.Contains(e)) continue;
                invokes.Remove(e);
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, null);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Invoke(e.owner, m, null);
            }
        }

        internal static void RunDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        // OnDisable then OnDestroy over the hierarchy; the objects then compare equal to null.
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Gather(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabledFired)
                        {
                            mb.enabledFired = false;
                            Send(mb, "OnDisable");
                        }
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components) Forget(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transformField.parentT?.children.Remove(go.transformField);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                    return;
                }
                if (comp is MonoBehaviour mb)
                {
                    if (mb.enabledFired)
                    {
                        mb.enabledFired = false;
                        Send(mb, "OnDisable");
                    }
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
                Forget(comp);
                comp.go.components.Remove(comp);
            }
            else
                obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                StopCoroutines(mb);
                invokes.RemoveAll(e => e.owner == mb);
            }
        }

        static void Gather(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transformField.children.ToArray()) Gather(t.go, all);
        }
    }
}
