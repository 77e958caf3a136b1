// Plain stand-in for the Unity engine (Unity cannot be had here): objects, components, hierarchy, cloning,
// simulated time with Invoke and coroutines, and the frame loop the host drives. Only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        public override string ToString() { return name; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : false; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            GameObject clone = Cloner.Clone(source, parent);
            if (original is Component comp) return (T)(Object)clone.GetComponent(comp.GetType());
            return (T)(Object)clone;
        }

        public static void Destroy(Object obj)
        {
            if (obj is null) return;
            Engine.toDestroy.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object here gets a RectTransform, whereas in Unity a plain new GameObject gets
            // a Transform and only UI objects carry a RectTransform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && activeInHierarchy) Engine.Awaken(this);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (activeInHierarchy) Engine.Awaken(this);
            return c;
        }

        public static GameObject FindWithTag(string tag)
        {
            // In this stub a tag that no object carries gives null even when the tag is not
            // defined; Unity throws for a tag that is not defined in the project.
            foreach (GameObject go in Engine.ActiveObjects())
                if (go.tag == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject?.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == (object)this); }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            if (parentT != null) parentT.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Engine.roots.Add(gameObject);
        }

        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 position
        {
            // Parent positions are simply added, so parent rotation and scale are ignored; Unity
            // also transforms the local position by the parent's rotation and scale.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        public Quaternion rotation
        {
            // Only the z angles of parent and child are added here, while Unity combines the full
            // rotations.
            get { return parentT == null ? localRotation : Quaternion.Euler(0, 0, parentT.rotation.z + localRotation.z); }
            set { localRotation = parentT == null ? value : Quaternion.Euler(0, 0, value.z - parentT.rotation.z); }
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = Quaternion.Euler(localRotation.x + eulers.x, localRotation.y + eulers.y, localRotation.z + eulers.z);
        }

        private List<Transform> siblings { get { return parentT != null ? parentT.children : Engine.roots.Select(g => g.transform).ToList(); } }
        public int GetSiblingIndex() { return siblings.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            // Root objects keep their place in this stub, whereas Unity reorders them in the
            // scene.
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Max(0, Math.Min(index, parentT.children.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Anything a coroutine may wait on until it is done (web requests).</summary>
    public interface IAwaitable { bool WaitDone(); }

    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private double resumeAt;
        private IAwaitable waiting;
        private Coroutine inner;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            if (Engine.time + 1e-9 < resumeAt) return false;
            if (inner != null && !inner.finished) return false;
            // The result of WaitDone is not checked, so the coroutine resumes on the first frame
            // after the yield; Unity resumes only once the awaited operation is done.
            if (waiting != null) waiting.WaitDone();
            return true;
        }

        internal void Step()
        {
            waiting = null; inner = null; resumeAt = 0;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) resumeAt = Engine.time + w.seconds;
                else if (y is IAwaitable a) waiting = a;
                else if (y is Coroutine c) inner = c;
                return;
            }
            finished = true;
        }
    }

    /// <summary>The frame loop on simulated time: the host steps it (Unity's player loop).</summary>
    public static class Engine
    {
        public const double FrameStep = 0.01;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static long frames;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>What a person would see or hear besides the screen: sounds, animations, URLs, quit.</summary>
        public static readonly List<string> events = new List<string>();

        /// <summary>Set when a script quits the application: the program closes there.</summary>
        public static bool quit;

        public static double time { get { return frames * FrameStep; } }

        internal class Invocation
        {
            public MonoBehaviour owner; public string method; public double due; public double rate;
        }

        /// <summary>Forgets the whole scene and clock (a new start of the program).</summary>
        public static void Reset()
        {
            roots.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear(); keysDown.Clear(); events.Clear();
            frames = 0;
            quit = false;
        }

        /// <summary>The objects active in the hierarchy, inactive branches left out.</summary>
        public static List<GameObject> ActiveObjects()
        {
            List<GameObject> active = new List<GameObject>();
            foreach (GameObject root in roots.ToList()) Active(root, active);
            return active;
        }

        public static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static bool Alive(MonoBehaviour mb)
        {
            return !mb.destroyed && (mb.gameObject == null || mb.gameObject.activeInHierarchy && mb.enabled);
        }

        internal static void Awaken(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                if (!g.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.awoken || !g.activeInHierarchy) continue;
                    mb.awoken = true;
                    // Only Awake is called; Unity follows it with OnEnable, which this stub never
                    // calls.
                    Call(mb, "Awake");
                }
            }
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = found;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, rate = rate });
        }

        /// <summary>Presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>Runs one frame: Start, Update, invokes, coroutines, then the destroys of the frame.</summary>
        public static void Step()
        {
            frames++;
            List<MonoBehaviour> live = ActiveObjects()
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && Alive(mb)) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in live)
                if (Alive(mb)) Call(mb, "Update");
            keysDown.Clear();
            RunInvokes();
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.finished) continue;
                if (co.owner.destroyed || co.owner.gameObject != null && !co.owner.gameObject.activeInHierarchy) { co.finished = true; continue; }
                if (co.Ready()) co.Step();
            }
            coroutines.RemoveAll(c => c.finished);
            DestroyPending();
        }

        private static void Active(GameObject go, List<GameObject> into)
        {
            if (go.destroyed || !go.active) return;
            into.Add(go);
            foreach (Transform child in go.transform.children) Active(child.gameObject, into);
        }

        private static void RunInvokes()
        {
            for (int guard = 0; guard < 10000; guard++)
            {
                Invocation next = invokes.Where(i => i.due <= time + 1e-9 && Alive(i.owner)).OrderBy(i => i.due).FirstOrDefault();
                if (next == null) break;
                if (next.rate > 0) next.due += next.rate; else invokes.Remove(next);
                Call(next.owner, next.method);
            }
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        private static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                List<Object> batch = toDestroy.ToList();
                toDestroy.Clear();
                foreach (Object o in batch)
                {
                    if (o is GameObject go)
                    {
                        if (go.destroyed) continue;
                        foreach (GameObject g in Tree(go).ToList())
                        {
                            // No OnDisable or OnDestroy is called on the destroyed scripts, unlike
                            // Unity.
                            g.destroyed = true;
                            foreach (Component c in g.components) c.destroyed = true;
                        }
                        if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                        else roots.Remove(go);
                    }
                    else if (o is Component c && c.gameObject != null)
                    {
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                }
            }
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        /// <summary>Runs frames for the given simulated seconds.</summary>
        public static void Run(double seconds)
        {
            long n = (long)Math.Round(seconds / FrameStep);
            for (long i = 0; i < n; i++) Step();
        }
    }

    /// <summary>Instantiate: copies a hierarchy with its components, pointing references into the original at the clones.</summary>
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CopyTree(source, parent, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            if (clone.activeInHierarchy) Engine.Awaken(clone);
            return clone;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
            go.transform.SetParent(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                copy.name = go.name;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Scripts outside the engine get only their public fields copied, so private
                    // fields marked for serialization stay at their defaults in the clone; Unity
                    // copies serialized private fields too.
                    if (f.IsInitOnly || !engineType && !f.IsPublic) continue;
                    if (f.DeclaringType == typeof(MonoBehaviour)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            if (from is RectTransform r) ((RectTransform)to).sizeDelta = r.sizeDelta;
            if (from is Transform ft)
            {
                Transform tt = (Transform)to;
                tt.localPosition = ft.localPosition; tt.localRotation = ft.localRotation; tt.localScale = ft.localScale;
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array arr)
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

    }
}
