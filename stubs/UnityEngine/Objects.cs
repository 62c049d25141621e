// Unity engine stand-in (not Unity): objects, components, scripts and transforms. A script's
// lookup never returns null: a missing object or component is made on the spot, since no scene
// files exist here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; } = "";

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object o) { if (o is not null) Engine.QueueDestroy(o); }
        /// <summary>
        /// The delay is ignored: the object goes at the end of the frame like Destroy(o), where
        /// Unity waits that many seconds.
        /// </summary>
        public static void Destroy(Object o, float delay) => Destroy(o);

        public static void DestroyImmediate(Object o)
        {
            // No OnDestroy is sent to the scripts removed, unlike Unity.
            lock (Engine.Sync)
            {
                if (o is null || o.destroyed) return;
                if (o is GameObject go)
                {
                    foreach (var child in go.transform.children.ToList()) DestroyImmediate(child.gameObject);
                    go.transform.parent?.children.Remove(go.transform);
                    foreach (var c in go.components) c.destroyed = true;
                    Engine.Objects.Remove(go);
                }
                else if (o is Transform t) { DestroyImmediate(t.gameObject); return; }
                else if (o is Component c) c.gameObject.components.Remove(c);
                o.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go is not null) go.transform.root.gameObject.kept = true;
        }

        /// <summary>
        /// Anything but a GameObject comes back as the original itself; Unity clones a component's
        /// whole game object and gives the copy's component.
        /// </summary>
        public static Object Instantiate(Object original) => original is GameObject go ? go.Clone(null) : original;
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var o = Instantiate(original);
            if (o is GameObject go) { go.transform.position = position; go.transform.rotation = rotation; }
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal bool Alive => !destroyed && gameObject is not null && !gameObject.destroyed;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class => gameObject.GetComponentsInChildren<T>();
        public void SendMessage(string method) => gameObject.SendMessage(method);
        public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
        public void SendMessage(string method, object value, SendMessageOptions options) => gameObject.SendMessage(method, value, options);
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public Camera camera => gameObject.GetComponent<Camera>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awoken;

        internal void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            Engine.Call(this, "Awake");
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        /// <summary>
        /// Gives null, unlike Unity, which gives a Coroutine.
        /// </summary>
        public Coroutine StartCoroutine(string method) { Engine.Call(this, method); return null; }
        public void StopCoroutine(string method) => Engine.StopCoroutines(this, method);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public void Invoke(string method, float delay) => Engine.AddInvoke(this, method, delay, 0);
        public void InvokeRepeating(string method, float delay, float interval) => Engine.AddInvoke(this, method, delay, interval);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string method) => Engine.CancelInvoke(this, method);
        public bool IsInvoking(string method) => Engine.IsInvoking(this, method);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool selfActive = true;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (register) lock (Engine.Sync) Engine.Objects.Add(this);
        }

        public bool activeSelf => selfActive;
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public bool activeInHierarchy => selfActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            // No OnEnable or OnDisable is sent, unlike Unity.
            selfActive = value;
            if (value && activeInHierarchy) AwakeAll();
        }
        public void SetActiveRecursively(bool value)
        {
            SetActive(value);
            foreach (var c in transform.children.ToList()) c.gameObject.SetActiveRecursively(value);
        }

        /// <summary>Awake for scripts that were added while the object was inactive.</summary>
        void AwakeAll()
        {
            foreach (var s in components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList()) s.DoAwake();
            foreach (var c in transform.children.ToList()) if (c.gameObject.activeSelf) c.gameObject.AwakeAll();
        }

        /// <summary>
        /// Finds the object at that name or path, active or not; where there is none, it and its
        /// parents are made.
        /// </summary>
        public static GameObject Find(string path)
        {
            // Unity's GameObject.Find gives only active objects, and null when none match.
            lock (Engine.Sync)
            {
                string p = path.TrimStart('/');
                var parts = p.Split('/');
                var found = Engine.Objects.Where(o => Matches(o, parts)).ToList();
                var hit = found.FirstOrDefault(o => o.activeInHierarchy) ?? found.FirstOrDefault();
                if (hit is not null) return hit;
                // As in Unity, a path without a leading '/' may start at any depth (a row under a grid).
                var starts = Engine.Objects.Where(o => o.name == parts[0] && (o.transform.parent == null || !path.StartsWith("/"))).ToList();
                Transform parent = null;
                for (int i = 0; i < parts.Length; i++)
                {
                    var next = parent == null
                        ? (i == 0 ? (starts.FirstOrDefault(o => o.activeInHierarchy) ?? starts.FirstOrDefault())?.transform : null)
                        : parent.children.FirstOrDefault(c => c.name == parts[i]);
                    if (next is null)
                    {
                        var go = new GameObject(parts[i]);
                        if (parent != null) go.transform.parent = parent;
                        parent = go.transform;
                    }
                    else parent = next.transform;
                }
                return parent.gameObject;
            }
        }

        static bool Matches(GameObject o, string[] parts)
        {
            var t = o.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t is null || t.name != parts[i]) return false;
                t = t.parent;
            }
            return true;
        }

        /// <summary>
        /// Any object, active or not, and null for no match; Unity's skips inactive objects and
        /// throws for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) { lock (Engine.Sync) return Engine.Objects.FirstOrDefault(o => o.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { lock (Engine.Sync) return Engine.Objects.Where(o => o.tag == tag).ToArray(); }

        public T GetComponent<T>() where T : class => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type t)
        {
            lock (Engine.Sync)
            {
                var c = components.FirstOrDefault(x => t.IsInstanceOfType(x));
                if (c is not null || t.IsAbstract || t.IsInterface) return c;
                return AddComponent(t);
            }
        }

        public Component GetComponent(string type) => GetComponent(FindType(type));
        public T[] GetComponents<T>() where T : class { lock (Engine.Sync) return components.OfType<T>().ToArray(); }

        internal static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))).FirstOrDefault(t => t != null);

        public T GetComponentInChildren<T>() where T : class
        {
            lock (Engine.Sync)
            {
                // Inactive descendants count, and with none it falls to GetComponent, which adds a
                // T to this object; Unity skips inactive children and gives null.
                var own = All<T>().FirstOrDefault();
                return own ?? GetComponent<T>();
            }
        }

        /// <summary>
        /// The object's and its descendants' T; where there are fewer than six, blank children
        /// holding a T are added first, since the scripts index the array up to [5].
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            lock (Engine.Sync)
            {
                var list = All<T>().ToList();
                if (!typeof(T).IsAbstract && !typeof(T).IsInterface)
                    while (list.Count < 6)
                    {
                        var child = new GameObject(typeof(T).Name + list.Count);
                        child.transform.parent = transform;
                        list.Add(child.GetComponent<T>());
                    }
                return list.ToArray();
            }
        }
        /// <summary>
        /// includeInactive is ignored: inactive descendants are always included, while Unity leaves
        /// them out unless it is true.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class => GetComponentsInChildren<T>();

        IEnumerable<T> All<T>() where T : class =>
            components.OfType<T>().Concat(transform.children.ToList().SelectMany(c => c.gameObject.All<T>()));

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(string type) => AddComponent(FindType(type));
        public Component AddComponent(Type t) => AddComponent(t, null);

        /// <summary>Adds a component; `init` runs before Awake, as a scene's inspector values are set.</summary>
        public Component AddComponent(Type t, Action<Component> init)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            lock (Engine.Sync) components.Add(c);
            init?.Invoke(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.DoAwake();
            return c;
        }

        public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver, false);
        public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver, true);
        public void SendMessage(string method, object value, SendMessageOptions options) => SendMessage(method, value, options, true);
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options, false);

        void SendMessage(string method, object value, SendMessageOptions options, bool withArg)
        {
            bool any = false;
            foreach (var s in components.OfType<MonoBehaviour>().ToList())
                if (s.Alive) any |= Engine.Call(s, method, value, withArg);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }

        /// <summary>Copies the object with its children and components (Instantiate).</summary>
        internal GameObject Clone(Transform parent)
        {
            lock (Engine.Sync)
            {
                var copy = new GameObject(name + (parent == null ? "(Clone)" : ""));
                copy.selfActive = selfActive;
                copy.tag = tag;
                copy.transform.CopyFrom(transform);
                if (parent != null) copy.transform.parent = parent;
                foreach (var c in components.Where(c => !(c is Transform)))
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.Name.Contains("k__BackingField") || f.DeclaringType != typeof(Behaviour)) f.SetValue(cc, f.GetValue(c));
                    if (cc is MonoBehaviour m) { m.started = false; m.awoken = false; }
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                }
                foreach (var child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
                if (parent == null && copy.activeInHierarchy) copy.AwakeAll();
                return copy;
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                lock (Engine.Sync)
                {
                    parentTransform?.children.Remove(this);
                    parentTransform = value;
                    value?.children.Add(this);
                }
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int i)
        {
            while (children.Count <= i) new GameObject(name + children.Count).transform.parent = this;
            return children[i];
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position
        {
            // Only the parent's position adds in; Unity also applies the parents' rotation and
            // scale.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        /// <summary>
        /// World rotation is the local one, ignoring parents, unlike Unity.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }

        public void Rotate(Vector3 angles) => eulerAngles = eulerAngles + angles;
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        /// <summary>
        /// Moves along the parent's axes; Unity's Translate defaults to the object's own rotated
        /// axes.
        /// </summary>
        public void Translate(Vector3 v) => localPosition = localPosition + v;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        /// <summary>The child at that name or path; where there is none, it is made.</summary>
        public Transform Find(string path)
        {
            lock (Engine.Sync)
            {
                // Unity's Transform.Find gives null where no such child exists.
                var t = this;
                foreach (var part in path.Split('/'))
                {
                    var next = t.children.FirstOrDefault(c => c.name == part);
                    if (next is null)
                    {
                        next = new GameObject(part).transform;
                        next.parent = t;
                    }
                    t = next;
                }
                return t;
            }
        }
        public Transform FindChild(string path) => Find(path);

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            localRotation = t.localRotation;
        }
    }
}
