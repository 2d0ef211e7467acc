// Stand-in for the engine's player loop (engine core): the scene's objects, the script messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines,
// Invoke, end-of-frame destruction and scene loading. The host program and tests drive it with Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each Step advances the clock and runs Start for newly awoken scripts. It then runs fixed
    /// steps with physics, Update, coroutines and Invoke timers, and LateUpdate. Due destruction
    /// and any requested scene load come last. Frame-start and frame-end events wrap the whole
    /// frame. Scripts are called by reflection on their method names, and Awake and OnEnable are
    /// held back while Build runs.
    /// </summary>
    public static class EngineHost
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, Action>> s_scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        static int s_loading;
        internal static bool s_buildingAsset;
        internal static int s_activeScene = -1;
        static int s_pendingLoad = -1;
        static float s_fixedAccumulator;

        public static event Action FrameStarted, AfterUpdate, FrameEnded, ResetAll;
        public static bool QuitRequested;

        internal static GameObject[] SceneObjects { get { return s_objects.ToArray(); } }
        internal static IReadOnlyList<KeyValuePair<string, Action>> Scenes { get { return s_scenes; } }

        public static void RegisterScene(string name, Action build) { s_scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        // Resets every object, timer and registered subsystem, as a fresh start of the player.
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray()) DestroyNow(go);
            s_objects.Clear(); s_pendingDestroy.Clear(); s_scenes.Clear();
            s_activeScene = -1; s_pendingLoad = -1; s_fixedAccumulator = 0; QuitRequested = false;
            Time.ResetClock();
            Resources.UnloadAll();
            Debug.ErrorCount = 0;
            ResetAll?.Invoke();
        }

        // Runs build with Awake/OnEnable held back until it returns, as a scene or a prefab is loaded
        // with its fields already set.
        public static void Build(Action build)
        {
            int first = s_objects.Count;
            s_loading++;
            try { build(); } finally { s_loading--; }
            if (s_loading == 0) WakeAll(s_objects.Skip(first).ToList());
        }

        // Builds objects that stay out of the scene, as the engine's prefab assets do.
        public static T Asset<T>(Func<T> build)
        {
            bool was = s_buildingAsset;
            s_buildingAsset = true;
            try { return build(); } finally { s_buildingAsset = was; }
        }

        public static void LoadScene(int index)
        {
            foreach (GameObject go in s_objects.ToArray())
                if (go && go.transform.parent == null && !go.m_keepOnLoad) DestroyNow(go);
            s_activeScene = index;
            Build(s_scenes[index].Value);
        }
        internal static void RequestLoad(int index) { s_pendingLoad = index; }

        public static void Run(float seconds, float frameTime = 1f / 30f)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / frameTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Step(frameTime);
        }

        public static void Step(float dt)
        {
            Time.Advance(dt);
            FrameStarted?.Invoke();
            Physics.UpdateMouseOver();

            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour mb in all)
                if (mb && !mb.m_started && mb.m_awoken && mb.isActiveAndEnabled)
                {
                    mb.m_started = true;
                    object r = Call(mb, "Start");
                    if (r is IEnumerator e) mb.StartCoroutine(e);
                }

            s_fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // Unlike Unity, which caps a frame's catch-up at Time.maximumDeltaTime, nothing here
            // limits how many fixed steps one long frame runs: a dt of 1 s with a fixedDeltaTime
            // of 0.02 s gives 50 FixedUpdate calls.
            while (Time.fixedDeltaTime > 0 && s_fixedAccumulator >= Time.fixedDeltaTime)
            {
                s_fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in all) if (mb && mb.m_started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.deltaTime = frameDelta;
            }

            foreach (MonoBehaviour mb in all) if (mb && mb.m_started && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (MonoBehaviour mb in all) if (mb) RunTimers(mb);
            AfterUpdate?.Invoke();
            foreach (MonoBehaviour mb in all) if (mb && mb.m_started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");

            foreach (var d in s_pendingDestroy.ToArray())
                if (d.Value <= Time.time) { s_pendingDestroy.Remove(d); DestroyNow(d.Key); }
            if (s_pendingLoad >= 0)
            {
                int index = s_pendingLoad;
                s_pendingLoad = -1;
                LoadScene(index);
            }
            FrameEnded?.Invoke();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in s_objects.ToArray())
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void RunTimers(MonoBehaviour mb)
        {
            foreach (Coroutine co in mb.m_coroutines.ToArray())
                if (!co.m_done && Ready(co)) Advance(co, false);
            foreach (InvokeEntry inv in mb.m_invokes.ToArray())
                if (mb && inv.frame < Time.frameCount && inv.time <= Time.time && mb.m_invokes.Remove(inv)) Call(mb, inv.name);
        }

        static bool Ready(Coroutine co)
        {
            if (co.m_yieldFrame >= Time.frameCount) return false;
            switch (co.m_wait)
            {
                case WaitForSeconds _: return Time.time >= co.m_resumeAt;
                case Coroutine c: return c.m_done;
                // Any other yield value, such as WaitForEndOfFrame or WaitForFixedUpdate, resumes
                // on the next frame after Update in this stub, whereas Unity resumes those at the
                // frame's end or after a fixed step.
                default: return true;
            }
        }

        internal static void Advance(Coroutine co, bool first)
        {
            while (!co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; co.m_stack.Clear(); }
                if (co.m_done) return;
                if (!more)
                {
                    if (co.m_stack.Count > 0) co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { co.m_done = true; co.m_owner.m_coroutines.Remove(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
                co.m_wait = y;
                co.m_yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.m_resumeAt = Time.time + w.m_Seconds;
                return;
            }
        }

        internal static void Register(GameObject go) { if (!go.m_isAsset) s_objects.Add(go); }

        internal static void OnComponentAdded(Component c)
        {
            if (s_loading == 0 && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void WakeAll(List<GameObject> objects)
        {
            foreach (GameObject go in objects)
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour mb && mb && go.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_awoken) { mb.m_awoken = true; Call(mb, "Awake"); }
            if (mb && mb.m_enabled && !mb.m_enableSent && mb.gameObject.activeInHierarchy) { mb.m_enableSent = true; Call(mb, "OnEnable"); }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.m_enableSent) { mb.m_enableSent = false; Call(mb, "OnDisable"); }
        }

        internal static void OnActiveChanged(GameObject go, bool nowActive)
        {
            if (s_loading > 0 || go.m_isAsset) return;
            foreach (MonoBehaviour mb in go.transform.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (mb.gameObject.activeInHierarchy != nowActive) continue;
                if (nowActive) Wake(mb);
                else { Sleep(mb); mb.StopAllCoroutines(); }
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (s_loading > 0 || !(b is MonoBehaviour mb) || !mb.m_awoken || !b.gameObject.activeInHierarchy) return;
            if (b.m_enabled) Wake(mb); else Sleep(mb);
        }

        internal static void ScheduleDestroy(Object obj, float t) { s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
                go.transform.m_destroyed = true;
                go.m_destroyed = true;
                s_objects.Remove(go);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) return;
                if (comp is MonoBehaviour mb)
                {
                    Sleep(mb);
                    mb.StopAllCoroutines();
                    mb.CancelInvoke();
                    if (mb.m_awoken) Call(mb, "OnDestroy");
                }
                comp.m_destroyed = true;
                comp.gameObject.m_components.Remove(comp);
            }
            else obj.m_destroyed = true;
        }

        // Sends a message to every script on the object, as triggers and mouse events do.
        internal static void Send(GameObject go, string message, object arg)
        {
            if (!go || !go.activeInHierarchy) return;
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && mb && mb.m_awoken) Call(mb, message, arg);
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (s_methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            s_methods[key] = m;
            return m;
        }

        // Calls a script message by name, logging an exception and going on, as the engine does.
        internal static object Call(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), message, arg == null ? 0 : 1) ?? (arg != null ? Find(mb.GetType(), message, 0) : null);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }
    }
}
