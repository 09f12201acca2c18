// Stand-in for the Unity player loop: the host's API (scenes, frames, reset) and the lifecycle, coroutine and Invoke scheduling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int deferDepth;
        static readonly List<Component> deferred = new List<Component>();
        static string pendingScene;
        static float fixedAccumulator;
        internal static string activeScene = "";
        internal static int activeSceneIndex = -1;

        /// <summary>Exceptions thrown by scripts (logged as Unity would, and kept here for hosts and tests).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Stand-ins with static state subscribe here to be cleared by Reset.</summary>
        public static event Action OnReset;

        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        public static void RegisterScene(string name, Action build) { scenes.RemoveAll(s => s.name == name); scenes.Add((name, build)); }
        public static IEnumerable<string> SceneNames { get { return scenes.Select(s => s.name); } }
        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }
        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : null; }
        internal static void RequestScene(string name)
        {
            // Unity only logs an error for a scene missing from the build and does not throw. Here
            // the ArgumentException reaches the caller, and any earlier pendingScene request stays
            // in place.
            if (SceneIndex(name) < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            pendingScene = name;
        }
        /// <summary>Loads a registered scene at once (as the player does for the first scene).</summary>
        public static void LoadScene(string name) { RequestScene(name); LoadPendingScene(); }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var go in objects.Where(g => !g.destroyed && g.transform.parent == null && !g.keptOnLoad).ToList()) DestroyNow(go, true);
            activeScene = name;
            activeSceneIndex = SceneIndex(name);
            Time.levelLoadTime = Time.time;
            Build(scenes[activeSceneIndex].build);
        }

        /// <summary>Runs build with Awake/OnEnable held back until it returns, as a scene load does.</summary>
        public static void Build(Action build) { using (Deferred()) build(); }

        internal static IDisposable Deferred() { deferDepth++; return new EndDefer(); }
        sealed class EndDefer : IDisposable
        {
            public void Dispose()
            {
                if (--deferDepth > 0) return;
                var list = deferred.ToList();
                deferred.Clear();
                foreach (var c in list) if (c is MonoBehaviour b) Sync(b);
            }
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Added(Component c)
        {
            if (deferDepth > 0) { deferred.Add(c); return; }
            if (c is MonoBehaviour b) Sync(b);
        }

        public static IEnumerable<T> Live<T>() where T : class
        {
            foreach (var go in objects.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToList())
                        if (!c.destroyed && c is T t) yield return t;
        }

        internal static void SyncTree(GameObject go)
        {
            if (deferDepth > 0) { deferred.AddRange(go.GetComponentsInChildren<Component>(true)); return; }
            foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true)) Sync(b);
        }

        internal static void Sync(MonoBehaviour b)
        {
            if (deferDepth > 0) { deferred.Add(b); return; }
            bool active = !b.destroyed && b.gameObject.activeInHierarchy;
            if (active && !b.awoken) { b.awoken = true; Call(b, "Awake"); active = !b.destroyed && b.gameObject.activeInHierarchy; }
            bool want = active && b.enabled;
            if (want && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable"); }
            else if (!want && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
            if (!active) StopCoroutines(c => c.owner == b);
        }

        internal static void ScheduleDestroy(Object obj, float t) { destroyQueue.Add((obj, Time.time + t)); }

        // unload: the object goes with its scene (a load or a reset), and its contacts end without Exit.
        internal static void DestroyNow(Object obj, bool unload = false)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject, unload);
                if (!unload) Physics2D.Detach(go);
                // Every script is disabled before any component goes, so OnDisable still finds its siblings.
                foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.onEnabled).ToList()) { b.onEnabled = false; Call(b, "OnDisable"); }
                foreach (var c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component c) { DestroyComponent(c); c.owner.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                if (b.awoken) Call(b, "OnDestroy");
                StopCoroutines(x => x.owner == b);
                invokes.RemoveAll(i => i.owner == b);
            }
            c.destroyed = true;
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methods.TryGetValue(key, out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount && !x.IsGenericMethodDefinition);
            return methods[key] = m;
        }

        static void Call(MonoBehaviour b, string name)
        {
            var m = FindMethod(b.GetType(), name, 0);
            if (m == null) return;
            object result = Invoke(b, m, null);
            if (result is IEnumerator routine && !b.destroyed) StartCoroutine(b, routine, null);
        }

        internal static bool CallMessage(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = null;
            if (value != null) m = FindMethod(b.GetType(), name, 1);
            if (m != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) m = null;
            if (m == null) m = FindMethod(b.GetType(), name, 0);
            if (m == null && value == null && (m = FindMethod(b.GetType(), name, 1)) != null && m.GetParameters()[0].ParameterType.IsValueType) m = null;
            if (m == null) return false;
            object result = Invoke(b, m, m.GetParameters().Length == 0 ? null : new[] { value });
            if (result is IEnumerator routine && !b.destroyed) StartCoroutine(b, routine, null);
            return true;
        }

        static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var c in coroutines.Where(c => match(c))) c.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more || c.done) { c.done = true; coroutines.Remove(c); return; }
            object y = c.routine.Current;
            if (y is IEnumerator nested && !(y is CustomYieldInstruction)) y = StartCoroutine(c.owner, nested, null);
            if (y is WaitForSeconds w) y = w.seconds + Time.time;
            c.waitingOn = y;
            c.yieldFrame = Time.frameCount;
        }

        static bool Ready(Coroutine c, string phase)
        {
            object y = c.waitingOn;
            if (y is WaitForEndOfFrame) return phase == "end";
            if (y is WaitForFixedUpdate) return phase == "fixed";
            if (phase != "update" || c.yieldFrame == Time.frameCount) return false;
            if (y is float at) return Time.time >= at;
            if (y is Coroutine inner) return inner.done;
            if (y is CustomYieldInstruction cy) return !cy.keepWaiting;
            return true;
        }

        static void RunCoroutines(string phase)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c, phase)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void Each(string method, Func<MonoBehaviour, bool> when)
        {
            foreach (var b in Live<MonoBehaviour>().ToList())
                if (!b.destroyed && b.onEnabled && when(b)) Call(b, method);
        }

        // Destroys queued by the time given end that frame; those queued since the last frame's end (a scene load's
        // Awake, a host's call) go before the next frame starts, so an object destroyed in Awake never starts.
        static void DestroyDue()
        {
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
        }

        public static void Frame(float dt = 1f / 60f)
        {
            DestroyDue();
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            // Unlike Unity's real clock, this is only the sum of the dt values passed to Frame.
            // For example, calling Run(1) with the default dt gives about one second of real time,
            // whatever wall-clock time the calls took.
            Time.realtimeSinceStartup += dt;
            float scaled = Mathf.Min(dt, Time.maximumDeltaTime) * Time.timeScale;
            Time.deltaTime = scaled;
            Time.time += scaled;

            foreach (var b in Live<MonoBehaviour>().ToList())
                if (!b.destroyed && b.onEnabled && !b.started) { b.started = true; Call(b, "Start"); }

            fixedAccumulator += scaled;
            while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    Each("FixedUpdate", b => b.started);
                    Physics2D.Step(Time.fixedDeltaTime);
                    RunCoroutines("fixed");
                }
                finally { Time.inFixedStep = false; }
            }

            Each("Update", b => b.started);
            RunCoroutines("update");
            foreach (var i in invokes.ToList())
            {
                if (!invokes.Contains(i) || Time.time < i.at) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.rate < 0) invokes.Remove(i); else i.at += Mathf.Max(i.rate, 0.0001f);
                var m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else if (i.owner.gameObject.activeInHierarchy || i.rate < 0) Invoke(i.owner, m, null);
            }
            Each("LateUpdate", b => b.started);
            foreach (var e in Event.TakeFrameEvents())
            {
                Event.current = e;
                Each("OnGUI", b => true);
            }
            Event.current = null;
            RunCoroutines("end");

            DestroyDue();
            if (pendingScene != null) LoadPendingScene();
            Input.EndFrame();
        }

        /// <summary>Runs frames of dt until the given seconds of unscaled time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += dt) Frame(dt);
        }

        /// <summary>Destroys every object and clears the engine's and the stand-ins' static state, for a fresh start.</summary>
        public static void Reset()
        {
            deferDepth = 0; deferred.Clear();
            foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go, true);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); scenes.Clear();
            pendingScene = null; fixedAccumulator = 0; activeScene = ""; activeSceneIndex = -1;
            Exceptions.Clear();
            Time.ResetState();
            OnReset?.Invoke();
        }
    }
}
