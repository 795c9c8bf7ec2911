// Stand-in of the Unity engine: the player loop (Engine, driven by the host), messages sent by reflection,
// coroutines and their yield instructions, Invoke, delayed Destroy, trigger overlaps, Time, scenes and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, (string name, Action build)> scenesByIndex = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<string, (int index, Action build)> scenesByName = new Dictionary<string, (int, Action)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due, int frame)> invokes = new List<(MonoBehaviour, string, float, int)>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static HashSet<(Component, Component)> overlaps = new HashSet<(Component, Component)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool building;
        internal static int frame;
        internal static object pendingScene;
        internal static Scene activeScene = new Scene("", -1);

        public static bool QuitRequested { get; internal set; }
        public static IEnumerable<GameObject> Objects => objects.ToArray();

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            scenesByIndex[buildIndex] = (name, build);
            scenesByName[name] = (buildIndex, build);
        }

        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();

            foreach (var b in Behaviours())
                if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (var b in Behaviours())
                if (b.live && b.started) Send(b, "Update");

            var selected = EventSystem.current.currentSelectedGameObject;
            if (selected != null && selected.activeInHierarchy)
                foreach (var c in selected.components.ToArray())
                    if (c is IUpdateSelectedHandler h && c is Behaviour b && b.live)
                        Guard(() => h.OnUpdateSelected(new BaseEventData(EventSystem.current)));

            foreach (var co in coroutines.ToArray())
                if (!co.done && co.Ready()) co.Resume();
            coroutines.RemoveAll(c => c.done);

            foreach (var inv in invokes.ToArray())
            {
                if (inv.due > Time.time || inv.frame >= frame) continue;
                invokes.Remove(inv);
                if (!Dead(inv.owner)) CallInvoke(inv.owner, inv.method);
            }

            Triggers<CircleCollider2D>("OnTriggerEnter2D", c => c.radius, true);
            Triggers<SphereCollider>("OnTriggerEnter", c => c.radius, false);

            foreach (var d in destroys.ToArray())
                if (d.due <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }

            Input.EndFrame();
            if (pendingScene != null)
            {
                var target = pendingScene;
                pendingScene = null;
                LoadNow(target);
            }
        }

        public static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            overlaps.Clear();
            pendingScene = null;
            building = false;
            activeScene = new Scene("", -1);
            frame = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Input.Clear();
            EventSystem.current.SetSelectedGameObject(null);
            QuitRequested = false;
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (var b in Behaviours())
                if (b.awoken && b.gameObject.activeInHierarchy) Send(b, "OnApplicationPause", paused);
        }

        static Behaviour[] Behaviours() =>
            objects.ToArray().SelectMany(o => o.components.OfType<Behaviour>()).ToArray();

        static bool Dead(Component c) => c.destroyed || c.gameObject == null || c.gameObject.destroyed;

        // Awake / OnEnable / OnDisable as the behaviour's object and its enabled flag change (deferred while a scene is built)
        internal static void Refresh(Behaviour b)
        {
            if (Dead(b)) return;
            bool active = b.gameObject.activeInHierarchy;
            if (!active && b is MonoBehaviour mb)
                foreach (var co in coroutines) if (co.owner == mb) co.done = true; // deactivating stops coroutines
            if (building) return;
            if (active && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
            bool on = !Dead(b) && b.gameObject.activeInHierarchy && b.enabled;
            if (on && !b.live) { b.live = true; Send(b, "OnEnable"); }
            else if (!on && b.live) { b.live = false; Send(b, "OnDisable"); }
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b) Refresh(b);
            foreach (var child in go.transform.children.ToArray())
                RefreshTree(child.gameObject);
        }

        // a message: the method of that name (any accessibility) taking the given arguments, or none
        internal static void Send(Behaviour b, string message, params object[] args)
        {
            var m = FindMethod(b.GetType(), message, args.Length);
            if (m == null) return;
            object result = null;
            try { result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.Exception(e.InnerException); }
            if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var found)) return found;
            for (int n = argc; n >= 0 && found == null; n = n == 0 ? -1 : 0)
                for (var t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == n);
            methods[(type, name, argc)] = found;
            return found;
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.Exception(e); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Error("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            co.Resume();
            return co;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) =>
            invokes.Add((owner, method, Time.time + time, frame));

        static void CallInvoke(MonoBehaviour owner, string method)
        {
            var m = FindMethod(owner.GetType(), method, 0);
            if (m == null || m.GetParameters().Length != 0)
            {
                Debug.Error("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            try { m.Invoke(owner, null); }
            catch (TargetInvocationException e) { Debug.Exception(e.InnerException); }
        }

        internal static void QueueDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.destroyed) return;
                go.transform.Attach(null);
                DestroyTree(go);
            }
            else if (obj is Component c && !(c is Transform) && !Dead(c))
            {
                c.gameObject.components.Remove(c);
                DestroyComponent(c);
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (var c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            objects.Remove(go);
            if (EventSystem.current.currentSelectedGameObject == go) EventSystem.current.SetSelectedGameObject(null);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.live) { b.live = false; Send(b, "OnDisable"); }
                if (b.awoken) Send(b, "OnDestroy");
            }
            c.destroyed = true;
            foreach (var co in coroutines) if (co.owner == c) co.done = true;
        }

        /// <summary>
        /// Only enter messages are sent, once when a pair first overlaps. Unlike Unity, there is no
        /// OnTriggerStay or OnTriggerExit, and no Rigidbody or isTrigger is needed. Overlap is
        /// judged from transform positions and radius alone, ignoring collider centre, offset and
        /// scale.
        /// </summary>
        static void Triggers<T>(string message, Func<T, float> radius, bool flat) where T : Behaviour
        {
            var live = new List<T>();
            foreach (var go in objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T col && col.enabled && !c.destroyed) live.Add(col);
            var now = new HashSet<(Component, Component)>();
            var begun = new List<(T, T)>();
            foreach (var pair in overlaps) if (!(pair.Item1 is T)) now.Add(pair); // the other kind's pairs
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    T a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject) continue;
                    var d = a.transform.position - b.transform.position;
                    if (flat) d.z = 0f;
                    float r = radius(a) + radius(b);
                    if (d.sqrMagnitude >= r * r) continue;
                    now.Add((a, b));
                    now.Add((b, a));
                    if (!overlaps.Contains((a, b))) begun.Add((a, b));
                }
            overlaps = now;
            foreach (var (a, b) in begun)
            {
                SendToObject(a.gameObject, message, b);
                SendToObject(b.gameObject, message, a);
            }
        }

        static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && b.live) Send(b, message, arg);
        }

        static void LoadNow(object target)
        {
            Action build;
            Scene scene;
            if (target is int index && scenesByIndex.TryGetValue(index, out var byIndex)) { build = byIndex.build; scene = new Scene(byIndex.name, index); }
            else if (target is string name && scenesByName.TryGetValue(name, out var byName)) { build = byName.build; scene = new Scene(name, byName.index); }
            else { Debug.Error("Scene '" + target + "' couldn't be loaded because it has not been added to the build settings."); return; }

            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
            activeScene = scene;
            building = true;
            try { build(); }
            catch (Exception e) { Debug.Exception(e); }
            finally { building = false; }
            foreach (var go in objects.ToArray())
                if (!go.destroyed) foreach (var c in go.components.ToArray()) if (c is Behaviour b) Refresh(b);
        }
    }

    /// <summary>
    /// time and deltaTime move only when the host calls Engine.Step, by the step it passes. Unity
    /// runs a real clock instead, and this stub has no timeScale or unscaled time.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        volatile bool done;
        public bool isDone { get => done; internal set => done = value; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        float resumeAt;
        int yieldFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready()
        {
            if (Engine.frame <= yieldFrame) return false;
            switch (waitingFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case AsyncOperation op: return op.isDone;
                case Coroutine co: return co.done;
                default: return true; // null and anything else: the next frame
            }
        }

        internal void Resume()
        {
            while (!done)
            {
                if (stack.Count == 0) { done = true; return; }
                var e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.Exception(ex); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                if (e.Current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingFor = e.Current;
                yieldFrame = Engine.frame;
                if (waitingFor is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), current = new HashSet<KeyCode>();

        /// <summary>
        /// GetKeyDown and GetKey read the same set here, and a pressed key stays in it for one
        /// frame only. In Unity, GetKey stays true while a key is held, and GetKeyDown only on the
        /// frame it goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => current.Contains(key);
        public static bool GetKey(KeyCode key) => current.Contains(key);

        // host: the key counts as pressed (down and held) during the next frame only
        public static void Press(KeyCode key) => next.Add(key);

        internal static void BeginFrame() { current.Clear(); current.UnionWith(next); next.Clear(); }
        internal static void EndFrame() => current.Clear();
        internal static void Clear() { current.Clear(); next.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        // the switch happens at the end of the frame (Engine.Step)
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => Engine.activeScene;
    }
}
