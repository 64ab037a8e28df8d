// Stand-in for the Unity engine's player loop (engine not available here): the host and tests advance frames with Tick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        const int AWAKE = 0, ONENABLE = 1, START = 2, FIXEDUPDATE = 3, UPDATE = 4, LATEUPDATE = 5, ONDISABLE = 6, ONDESTROY = 7, ONAPPQUIT = 8;
        static readonly string[] s_names = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy", "OnApplicationQuit" };
        static readonly Dictionary<Type, MethodInfo[]> s_methodCache = new Dictionary<Type, MethodInfo[]>();

        static List<GameObject> s_objects = new List<GameObject>();
        static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();
        static List<Coroutine> s_coroutines = new List<Coroutine>();
        static List<Invocation> s_invokes = new List<Invocation>();
        static List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        static List<KeyValuePair<float, Action>> s_timers = new List<KeyValuePair<float, Action>>();
        static float s_nextFixed;
        static int s_fixedSteps;
        static bool s_inTick, s_resetting;

        sealed class Invocation { public MonoBehaviour mb; public MethodInfo m; public float at, rate; public bool cancelled; }

        /// <summary>Set by Application.Quit; the host's frame loop stops on it.</summary>
        public static bool Quit { get; set; }
        /// <summary>When true, an exception thrown by a script callback is rethrown out of Tick (after being logged) instead of only logged as Unity does.</summary>
        public static bool ThrowOnException { get; set; }
        internal static bool InTick => s_inTick;

        /// <summary>Advances one frame: Start, FixedUpdate steps (Unity's fixed-step catch-up: Tick(Time.fixedDeltaTime) gives exactly one),
        /// Update, Invoke, coroutines, LateUpdate, WaitForEndOfFrame, then pending destroys.</summary>
        public static void Tick(float deltaTime = 1f / 60f)
        {
            if (s_inTick) throw new InvalidOperationException("EngineLoop.Tick called from inside a frame");
            s_inTick = true;
            try
            {
                Time.frameCount++;
                Time.s_unscaledDeltaTime = deltaTime;
                // Unlike Unity, deltaTime is not capped by a maximum delta time.
                Time.s_deltaTime = deltaTime * Time.timeScale;
                Time.s_time += Time.s_deltaTime;
                Time.s_realtime += deltaTime;
                RunStarts();
                float fdt = Time.fixedDeltaTime;
                for (int steps = 0; fdt > 0f && Time.timeScale > 0f && s_nextFixed <= Time.s_time; steps++)
                {
                    // Catch-up ends after 20 steps and drops the backlog; Unity limits it through
                    // Time.maximumDeltaTime.
                    if (steps == 20) { s_nextFixed = Time.s_time + fdt; break; }
                    Time.s_fixedTime = s_nextFixed;
                    s_nextFixed += fdt;
                    s_fixedSteps++;
                    Time.s_inFixed = true;
                    try { CallAll(FIXEDUPDATE); ResumeCoroutines(Coroutine.Wait.Fixed); }
                    finally { Time.s_inFixed = false; }
                    RunStarts();
                }
                RunStarts();
                CallAll(UPDATE);
                RunInvokes();
                ResumeCoroutines(Coroutine.Wait.Frame);
                RunStarts(); // objects made during Update start before LateUpdate
                CallAll(LATEUPDATE);
                ResumeCoroutines(Coroutine.Wait.EndOfFrame);
                ProcessDestroys();
                s_objects.RemoveAll(g => g.m_destroyed);
                s_behaviours.RemoveAll(b => b.m_destroyed);
                s_coroutines.RemoveAll(c => c.m_done);
                s_invokes.RemoveAll(i => i.cancelled);
            }
            finally { s_inTick = false; }
        }

        /// <summary>Destroys every object (DontDestroyOnLoad ones too) and clears time, input, scene and resource state.</summary>
        public static void Reset()
        {
            s_resetting = true;
            // an OnDestroy may make an object (a manager's getMe): destroy those too, or it outlives the reset unticked
            try { int n; do { n = s_objects.Count; DestroyScene(true); } while (s_objects.Count > n); }
            finally
            {
                s_resetting = false;
                s_objects = new List<GameObject>(); s_behaviours = new List<MonoBehaviour>(); s_startQueue = new List<MonoBehaviour>();
                s_coroutines = new List<Coroutine>(); s_invokes = new List<Invocation>(); s_destroys = new List<KeyValuePair<Object, float>>();
                s_timers = new List<KeyValuePair<float, Action>>();
                s_nextFixed = 0f; s_fixedSteps = 0; s_inTick = false; Quit = false;
                Time.s_deltaTime = Time.s_unscaledDeltaTime = Time.s_time = Time.s_realtime = Time.s_fixedTime = 0f;
                Time.s_inFixed = false; Time.frameCount = 0; Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
                Input.ResetState();
                Resources.ClearCache();
                SceneManagement.SceneManager.ResetState();
            }
        }

        internal static void RequestQuit()
        {
            if (Quit) return;
            // Unlike Unity, quitting destroys nothing: no OnDisable or OnDestroy follows; the
            // host's loop stops on Quit.
            Quit = true;
            foreach (var mb in s_behaviours.ToArray()) if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy) Call(mb, ONAPPQUIT);
        }

        // ---- registry ----
        internal static void Register(GameObject go)
        {
            if (go.m_registered) return;
            go.m_registered = true;
            s_objects.Add(go);
            foreach (var c in go.m_components) if (c is MonoBehaviour mb) s_behaviours.Add(mb);
        }
        internal static void RegisterTree(GameObject go)
        {
            Register(go);
            foreach (var ch in go.m_transform.m_children) RegisterTree(ch.m_gameObject);
        }
        internal static List<GameObject> SceneObjects()
        {
            var r = new List<GameObject>(s_objects.Count);
            foreach (var g in s_objects) if (g.InScene) r.Add(g);
            return r;
        }

        // ---- components and lifecycle ----
        internal static MethodInfo FindMethod(Type t, string name, int argc)
        {
            for (var x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                foreach (var m in x.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == argc && !m.ContainsGenericParameters) return m;
            return null;
        }
        static MethodInfo[] Methods(Type t)
        {
            if (s_methodCache.TryGetValue(t, out var a)) return a;
            a = new MethodInfo[s_names.Length];
            for (int i = 0; i < a.Length; i++) a[i] = FindMethod(t, s_names[i], 0);
            return s_methodCache[t] = a;
        }

        internal static Component AddComponentRaw(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent failed: '" + type + "' is not a concrete Component type.");
                return null;
            }
            // Only the first required type is added; Unity's RequireComponent also adds its second
            // and third.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != type && go.GetComponent(rc.m_Type0) == null) AddComponentRaw(go, rc.m_Type0);
            if (type == typeof(Transform)) return go.m_transform;
            if (type == typeof(RectTransform)) { SwapToRect(go); return go.m_transform; }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = go;
            go.m_components.Add(c);
            if (c is MonoBehaviour mb)
            {
                mb.m_methods = Methods(type);
                if (go.m_registered) s_behaviours.Add(mb);
            }
            return c;
        }

        internal static void SwapToRect(GameObject go)
        {
            var old = go.m_transform;
            if (old is RectTransform) return;
            var r = new RectTransform { m_gameObject = go, m_localPosition = old.m_localPosition, m_localRotation = old.m_localRotation, m_localScale = old.m_localScale };
            r.m_parent = old.m_parent;
            if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = r;
            r.m_children.AddRange(old.m_children);
            foreach (var ch in r.m_children) ch.m_parent = r;
            old.m_children.Clear();
            old.m_parent = null;
            old.m_destroyed = true;
            go.m_components[0] = r;
            go.m_transform = r;
        }

        /// <summary>Brings Awake/OnEnable/OnDisable up to date with the objects' active state.</summary>
        internal static void RefreshActive(GameObject go, bool subtree = true)
        {
            if (go.m_destroyed || !go.m_registered) return;
            foreach (var c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                if (!mb.m_awoken && go.activeInHierarchy)
                {
                    mb.m_awoken = true;
                    Call(mb, AWAKE);
                    if (mb.m_destroyed) continue;
                }
                bool should = mb.m_awoken && mb.m_enabled && go.activeInHierarchy;
                if (should && !mb.m_onEnabled)
                {
                    mb.m_onEnabled = true;
                    if (!mb.m_started && !mb.m_startQueued) { mb.m_startQueued = true; s_startQueue.Add(mb); }
                    Call(mb, ONENABLE);
                }
                else if (!should && mb.m_onEnabled)
                {
                    mb.m_onEnabled = false;
                    Call(mb, ONDISABLE);
                }
                if (!go.activeInHierarchy) StopCoroutines(mb, _ => true);
            }
            if (subtree) foreach (var ch in go.m_transform.m_children.ToArray()) RefreshActive(ch.m_gameObject, true);
        }

        static object Call(MonoBehaviour mb, int which)
        {
            var m = mb.m_methods?[which];
            return m == null ? null : Invoke(mb, m, null);
        }
        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            return null;
        }
        static void Report(Exception e)
        {
            Debug.LogException(e);
            if (ThrowOnException && !s_resetting) ExceptionDispatchInfo.Capture(e).Throw();
        }
        static bool Runnable(MonoBehaviour mb) => !mb.m_destroyed && mb.m_started && mb.m_onEnabled && mb.m_enabled && mb.m_gameObject.activeInHierarchy;

        static void CallAll(int which)
        {
            foreach (var mb in s_behaviours.ToArray())
                if (mb.m_methods[which] != null && Runnable(mb)) Call(mb, which);
        }

        static void RunStarts()
        {
            while (s_startQueue.Count > 0)
            {
                var list = s_startQueue;
                s_startQueue = new List<MonoBehaviour>();
                bool ran = false;
                foreach (var mb in list)
                {
                    if (mb.m_destroyed || mb.m_started) continue;
                    if (!(mb.m_onEnabled && mb.m_gameObject.activeInHierarchy)) { s_startQueue.Add(mb); continue; }
                    mb.m_started = true; mb.m_startQueued = false; ran = true;
                    if (Call(mb, START) is IEnumerator e && !mb.m_destroyed) StartCoroutine(mb, e, "Start");
                }
                if (!ran) break;
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.m_destroyed || mb.m_gameObject == null || !mb.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (mb.m_gameObject != null ? mb.m_gameObject.name : "") + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = mb, m_methodName = name };
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (!c.m_done)
            {
                var top = c.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Finish(c); Report(e); return; }
                if (c.m_done) return;
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                c.m_waitFrame = Time.frameCount;
                switch (top.Current)
                {
                    case IEnumerator inner: c.m_stack.Push(inner); continue;
                    case Coroutine child when !child.m_done: c.m_wait = Coroutine.Wait.Child; c.m_child = child; return;
                    case WaitForSeconds w: c.m_wait = Coroutine.Wait.Seconds; c.m_until = Time.time + w.m_Seconds; return;
                    case WaitForFixedUpdate _: c.m_wait = Coroutine.Wait.Fixed; c.m_waitFrame = s_fixedSteps; return;
                    case WaitForEndOfFrame _: c.m_wait = Coroutine.Wait.EndOfFrame; return;
                    default: c.m_wait = Coroutine.Wait.Frame; return;
                }
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_done = true;
            foreach (var w in s_coroutines.ToArray())
                if (!w.m_done && w.m_wait == Coroutine.Wait.Child && w.m_child == c && Alive(w)) Advance(w);
        }
        static bool Alive(Coroutine c)
        {
            var mb = c.m_owner;
            if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy) return true;
            c.m_done = true;
            return false;
        }

        static void ResumeCoroutines(Coroutine.Wait phase)
        {
            foreach (var c in s_coroutines.ToArray())
            {
                if (c.m_done || !Alive(c)) continue;
                bool go;
                switch (c.m_wait)
                {
                    case Coroutine.Wait.Fixed: go = phase == Coroutine.Wait.Fixed && s_fixedSteps > c.m_waitFrame; break;
                    case Coroutine.Wait.EndOfFrame: go = phase == Coroutine.Wait.EndOfFrame && Time.frameCount >= c.m_waitFrame; break;
                    case Coroutine.Wait.Seconds: go = phase == Coroutine.Wait.Frame && Time.frameCount > c.m_waitFrame && Time.time >= c.m_until; break;
                    case Coroutine.Wait.Child: go = phase == Coroutine.Wait.Frame && c.m_child.m_done; break;
                    default: go = phase == Coroutine.Wait.Frame && Time.frameCount > c.m_waitFrame; break;
                }
                if (go) Advance(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (var c in s_coroutines) if (c.m_owner == mb && !c.m_done && which(c)) c.m_done = true;
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
            s_invokes.Add(new Invocation { mb = mb, m = m, at = Time.time + time, rate = rate });
        }
        internal static void CancelInvokes(MonoBehaviour mb, string name)
        {
            foreach (var i in s_invokes) if (i.mb == mb && i.m.Name == name) i.cancelled = true;
        }
        static void RunInvokes()
        {
            foreach (var i in s_invokes.ToArray())
            {
                if (i.cancelled) continue;
                if (i.mb.m_destroyed) { i.cancelled = true; continue; }
                if (Time.time < i.at) continue;
                if (i.rate < 0f) i.cancelled = true; else i.at += i.rate;
                Invoke(i.mb, i.m, null);
            }
            foreach (var t in s_timers.ToArray())
                if (Time.time >= t.Key) { s_timers.Remove(t); t.Value(); }
        }

        // A plug-in's callback once its time is up (a tween's OnComplete), run with the invokes.
        internal static void After(float seconds, Action a) => s_timers.Add(new KeyValuePair<float, Action>(Time.time + seconds, a));

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float t) =>
            s_destroys.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : float.MinValue));

        static void ProcessDestroys()
        {
            for (int pass = 0; pass < 10 && s_destroys.Count > 0; pass++)
            {
                var list = s_destroys;
                s_destroys = new List<KeyValuePair<Object, float>>();
                bool any = false;
                foreach (var kv in list)
                {
                    if (kv.Value > Time.time) { s_destroys.Add(kv); continue; }
                    any = true;
                    if (!kv.Key.m_destroyed) DestroyNow(kv.Key);
                }
                if (!any) break;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (var g in all)
                    foreach (var c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_onEnabled) { mb.m_onEnabled = false; Call(mb, ONDISABLE); }
                foreach (var g in all)
                    foreach (var c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) { mb.m_awoken = false; Call(mb, ONDESTROY); }
                foreach (var g in all)
                {
                    g.m_destroyed = true;
                    foreach (var c in g.m_components) c.m_destroyed = true;
                }
                go.m_transform.m_parent?.m_children.Remove(go.m_transform);
                go.m_transform.m_parent = null;
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.m_onEnabled) { mb.m_onEnabled = false; Call(mb, ONDISABLE); }
                    if (mb.m_awoken) { mb.m_awoken = false; Call(mb, ONDESTROY); }
                }
                comp.m_destroyed = true;
                comp.m_gameObject?.m_components.Remove(comp);
            }
            else obj.m_destroyed = true;
        }
        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var ch in go.m_transform.m_children) Collect(ch.m_gameObject, all);
        }

        /// <summary>Destroys the scene's root objects at once (all of them, or those not marked DontDestroyOnLoad).</summary>
        internal static void DestroyScene(bool all)
        {
            foreach (var go in s_objects.ToArray())
                if (!go.m_destroyed && go.m_transform.m_parent == null && (all || !go.m_dontDestroy)) DestroyNow(go);
        }
    }
}
