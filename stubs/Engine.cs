// Stand-in for the Unity engine's object model and frame loop (UnityEngine): objects and their
// components, the messages Awake, Start, Update and FixedUpdate, transforms, coroutines, Instantiate
// and Destroy, time and scene loading. It draws nothing: play/ drives it and prints what a screen
// would show. Written from the scripts' calls, not from the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;
        public string name;

        /// <summary>A destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        static Object Live(Object o) => o is null || o.destroyed ? null : o;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && this == null;
        public override int GetHashCode() => id;

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            Engine.Clone(original, parent, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, null, position, rotation);
        /// <summary>Removes a GameObject with its children at the end of the frame, or after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroying.Add((obj as GameObject, Engine.gameTime + t));
        /// <summary>
        /// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() returns an empty
        /// array here, unlike Unity, which returns the active game objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.components.OfType<T>().Where(c => Engine.Live(c as Component)).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public int layer;
        public bool activeSelf { get; internal set; } = true;

        /// <summary>A RectTransform among the types becomes the object's transform.</summary>
        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (var type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Waking what never ran; deactivating stops the coroutines below it.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.physicsDirty |= value;
            if (value) Engine.Awaken(this);
            else Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = Add(type);
            Engine.physicsDirty |= c is Collider2D;
            Engine.Awaken(this);
            return c;
        }

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Register(c);
            return c;
        }

        /// <summary>The first component of the class, a subclass or an implementation of T; null when absent.</summary>
        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal bool awoken, started;
        internal Action awake, start, update, fixedUpdate;
        internal Action<Collider2D> triggerEnter;
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the body at once up to its first yield.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Nothing is returned and this stub has no StopCoroutine, unlike Unity, whose
            // StartCoroutine returns a Coroutine that can be yielded on or stopped.
            var r = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(r);
            Engine.Step(r);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        /// <summary>Resumes after that much game time, so never while timeScale is 0.</summary>
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent => up;

        /// <summary>Keeps the local position, rotation and scale.</summary>
        public void SetParent(Transform parent)
        {
            // SetParent never changes the local values here, unlike Unity, where SetParent(parent)
            // keeps the world position by default and recomputes the local ones.
            up?.children.Remove(this);
            up = parent;
            parent?.children.Add(this);
        }

        public Quaternion rotation => up is null ? localRotation : up.rotation * localRotation;
        public Vector3 lossyScale => up is null ? localScale : Vector3.Scale(up.lossyScale, localScale);
        public Vector3 right => rotation * Vector3.right;
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        /// <summary>The parent's position plus its rotation of its scale times the local position.</summary>
        public Vector3 position
        {
            get => up is null ? localPosition : up.position + up.rotation * Vector3.Scale(up.lossyScale, localPosition);
            set
            {
                if (up is null) { localPosition = value; return; }
                Vector3 s = up.lossyScale, v = up.rotation.inverse * (value - up.position);
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }
    }

    /// <summary>On the screen-space canvas a screen point is the world x, y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.FrameTime * timeScale;
        public static float fixedDeltaTime => Engine.FrameTime;
        public static float timeSinceLevelLoad => (float)Engine.levelTime;
    }

    /// <summary>The engine's part, driven by play/: scenes are built by the builders registered with
    /// SceneManager, and each Frame advances the unscaled clock by 0.02 s.</summary>
    public static class Engine
    {
        internal const float FrameTime = 0.02f;
        internal class Routine { internal MonoBehaviour owner; internal IEnumerator body; internal double until; internal int frame; internal bool done; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(GameObject obj, double at)> destroying = new List<(GameObject, double)>();
        internal static bool physicsDirty, loading;
        internal static int? pendingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        /// <summary>Game time since start, and since the scene loaded (a test may move the latter on).</summary>
        public static double gameTime, levelTime;
        public static int frame, scene = -1;
        public static bool quit;

        public static void Reset()
        {
            Time.timeScale = 1;
            gameTime = levelTime = frame = 0;
            quit = false;
            Input.axes.Clear();
        }

        public static void Load(int index)
        {
            foreach (var go in objects.ToArray()) Remove(go);
            objects.Clear(); components.Clear(); routines.Clear(); destroying.Clear();
            levelTime = 0; scene = index; pendingScene = null;
            loading = true;
            SceneManager.scenes[index]();
            loading = false;
            physicsDirty = true;
            foreach (var c in components.ToArray()) Wake(c);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !quit; i++) Frame();
        }

        /// <summary>Starts; while time runs, FixedUpdate, bodies and triggers; Update; coroutines;
        /// animators; then destruction and a pending scene load.</summary>
        public static void Frame()
        {
            frame++;
            gameTime += Time.deltaTime;
            levelTime += Time.deltaTime;
            int n = components.Count;
            for (int i = 0; i < n; i++)
            {
                var c = components[i];
                if (!c.started && c.awoken && Live(c)) { c.started = true; Call(c.start); }
            }
            if (Time.timeScale > 0)
            {
                Physics2D.Rebuild();
                // FixedUpdate runs exactly once per frame, with the same 0.02 s as deltaTime,
                // unlike Unity, where it runs zero or more times per frame on its own fixed step.
                for (int i = 0; i < n; i++) if (components[i].fixedUpdate != null && components[i].started && Live(components[i])) Call(components[i].fixedUpdate);
                Physics2D.Step();
            }
            for (int i = 0; i < n; i++) if (components[i].update != null && components[i].started && Live(components[i])) Call(components[i].update);
            foreach (var r in routines.ToArray())
                if (!r.done && r.frame < frame && gameTime + 1e-6 >= r.until && Live(r.owner)) Step(r);
            routines.RemoveAll(r => r.done || r.owner.destroyed);
            for (int i = 0; i < components.Count; i++)
                if (components[i] is Animator a && a.started && Live(a)) a.Tick();
            var due = destroying.Where(d => d.at <= gameTime + 1e-6).ToList();
            destroying.RemoveAll(d => d.at <= gameTime + 1e-6);
            foreach (var d in due) Remove(d.obj);
            if (due.Count > 0)
            {
                components.RemoveAll(c => c.destroyed);
                objects.RemoveAll(o => o.destroyed);
            }
            if (pendingScene is int s) Load(s);
        }

        internal static bool Live(Component c) => !(c is null) && !c.destroyed && c.gameObject.activeInHierarchy;

        internal static void Call(Action a)
        {
            try { a?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Step(Routine r)
        {
            try { r.done = !r.body.MoveNext(); }
            catch (Exception e) { r.done = true; Debug.LogException(e); }
            r.frame = frame;
            r.until = !r.done && r.body.Current is WaitForSeconds w ? gameTime + w.seconds : 0;
        }

        static void Wake(Component c)
        {
            if (loading || c.awoken || !Live(c)) return;
            c.awoken = true;
            Call(c.awake);
        }

        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) Wake(c);
            foreach (var t in go.transform.children.ToArray()) Awaken(t.gameObject);
        }

        /// <summary>
        /// Only Awake, Start, Update, FixedUpdate and OnTriggerEnter2D are looked up. Messages that
        /// Unity also sends, such as OnEnable, OnDisable, LateUpdate and OnDestroy, never run in
        /// this stub.
        /// </summary>
        internal static void Register(Component c)
        {
            c.awake = Message<Action>(c, "Awake");
            c.start = Message<Action>(c, "Start");
            c.update = Message<Action>(c, "Update");
            c.fixedUpdate = Message<Action>(c, "FixedUpdate");
            c.triggerEnter = Message<Action<Collider2D>>(c, "OnTriggerEnter2D", typeof(Collider2D));
            components.Add(c);
        }

        static D Message<D>(Component c, string name, params Type[] args) where D : Delegate =>
            (D)Find(c.GetType(), name, args)?.CreateDelegate(typeof(D), c);

        /// <summary>The method of that name on the class or its nearest base class, private ones too.</summary>
        internal static MethodInfo Find(Type type, string name, params Type[] args)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; m == null && t != null; t = t.BaseType) m = t.GetMethod(name, flags, null, args, null);
                methods[(type, name)] = m;
            }
            return m;
        }

        static void Remove(GameObject go)
        {
            if (go is null || go.destroyed) return;
            foreach (var t in go.transform.children.ToArray()) Remove(t.gameObject);
            go.transform.SetParent(null);
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
        }

        /// <summary>Copies the hierarchy with its components; references inside it point into the copy.</summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = Copy(original as GameObject ?? (original as Component).gameObject, parent, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            if (position is Vector3 p) { copy.transform.localPosition = p; copy.transform.localRotation = rotation; }
            physicsDirty |= map.Keys.Any(k => k is Collider2D);
            Awaken(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            { layer = src.layer, activeSelf = src.activeSelf };
            Transform a = src.transform, b = go.transform;
            map[src] = go;
            map[a] = b;
            b.localPosition = a.localPosition;
            b.localRotation = a.localRotation;
            b.localScale = a.localScale;
            if (a is RectTransform ra) ((RectTransform)b).sizeDelta = ra.sizeDelta;
            b.SetParent(parent);
            foreach (var c in src.components.Skip(1)) map[c] = go.Add(c.GetType());
            foreach (var t in a.children) Copy(t.gameObject, b, map);
            return go;
        }

        /// <summary>Public and [SerializeField] fields are copied, as the engine serialises them.</summary>
        static void CopyFields(Component from, Object to, Dictionary<Object, Object> map)
        {
            // Public fields marked [NonSerialized], and fields of types Unity does not serialise
            // such as dictionaries, are copied too, unlike Unity's Instantiate.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                    if (f.IsPublic && !f.IsInitOnly || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, Map(f.GetValue(from), map));
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            // A List or other non-array value ends up shared by the original and the copy, unlike
            // Unity, which gives the copy its own serialised list.
            if (!(value is Array a)) return value;
            var copy = (Array)a.Clone();
            for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
            return copy;
        }
    }
}
