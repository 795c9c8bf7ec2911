// Stand-in of the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour)
// with Destroy, Instantiate (cloning a tree with its components), DontDestroyOnLoad and FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Object declares no == operator here, so a destroyed object still compares non-null, unlike
    /// Unity, where == null is true once an object is destroyed. Code here checks the destroyed
    /// flags instead.
    /// </summary>
    public class Object
    {
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj != null) Engine.QueueDestroy(obj, t);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = Clone(original, out GameObject root);
            if (root != null)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
                Engine.RefreshTree(root);
            }
            return clone;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var clone = Clone(original, out GameObject root);
            if (root != null)
            {
                root.transform.Attach(parent); // keeps the original's local values, as Unity does
                Engine.RefreshTree(root);
            }
            return clone;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null) { Debug.Error("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (var c in go.components)
                    if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }

        static T Clone<T>(T original, out GameObject root) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) { root = null; return (T)original.MemberwiseClone(); }
            var map = new Dictionary<Object, Object>();
            root = Cloner.CloneTree(src, map);
            root.name = src.name + "(Clone)";
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keep;      // DontDestroyOnLoad
        internal bool destroyed;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { owner = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag only compares strings, whereas
        /// Unity throws when a tag is set that the project does not define.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Engine.RefreshTree(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            if (c is Behaviour b) Engine.Refresh(b);
            return c;
        }

        /// <summary>
        /// Matches by name alone, while Unity also treats a name containing '/' as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        [NonSerialized] internal bool destroyed;

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public override string name { get => owner?.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public bool CompareTag(string tag) => owner.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        [NonSerialized] internal bool awoken, live, started;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                Engine.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
        public static void print(object message) => Debug.Log(message);
    }

    // Instantiate's copy: the tree's objects and components, the fields Unity would serialize
    // (public fields of scripts, all state of engine components), references into the tree remapped to the clones.
    static class Cloner
    {
        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<(Component, Component)>();
            var root = CreateNodes(src, null, map, pairs);
            foreach (var (s, d) in pairs) CopyFields(s, d, typeof(Component), map, 0);
            return root;
        }

        static GameObject CreateNodes(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            if (parent != null) go.transform.Attach(parent);
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in src.transform.children.ToArray())
                CreateNodes(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static void CopyFields(object src, object dst, Type stopAt, Dictionary<Object, Object> map, int depth)
        {
            for (var t = src.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private script fields marked [SerializeField] are skipped here although
                    // Unity serializes them, so only the public fields of scripts reach the clone.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!engine && !f.IsPublic)) continue;
                    if (Copy(f.GetValue(src), engine, map, depth, out var v)) f.SetValue(dst, v);
                }
            }
        }

        // false = leave the clone's field as its constructor made it (Unity does not serialize that kind of value)
        static bool Copy(object value, bool engine, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            if (value == null || value is string) return true;
            if (value is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
            var type = value.GetType();
            if (type.IsValueType) return true;
            if (value is Delegate d)
            {
                if (!engine) return false;
                Delegate combined = null;
                foreach (var part in d.GetInvocationList())
                    combined = Delegate.Combine(combined, part.Target is Object target && map.TryGetValue(target, out var mt)
                        ? Delegate.CreateDelegate(part.GetType(), mt, part.Method) : part);
                result = combined;
                return true;
            }
            if (value is Array array && type.GetArrayRank() == 1)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (!Copy(array.GetValue(i), engine, map, depth, out var e)) return engine;
                    copy.SetValue(e, i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    if (!Copy(item, engine, map, depth, out var e)) return engine;
                    copy.Add(e);
                }
                result = copy;
                return true;
            }
            bool framework = type.Namespace != null && type.Namespace.StartsWith("System");
            // Nested serializable classes are copied at most 8 levels deep, a smaller limit than
            // the 10 levels Unity's serializer allows.
            if (type.IsDefined(typeof(SerializableAttribute), false) && !framework && depth < 8)
            {
                object copy;
                try { copy = Activator.CreateInstance(type, true); }
                catch (MissingMethodException) { copy = RuntimeHelpers.GetUninitializedObject(type); }
                CopyFields(value, copy, typeof(object), map, depth + 1);
                result = copy;
                return true;
            }
            return engine; // engine state is shared as it is; other script values are not serialized by Unity
        }
    }
}
