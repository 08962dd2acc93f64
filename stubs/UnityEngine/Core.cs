// Stand-in for the Unity engine's object model: objects, game objects, components, transforms,
// MonoBehaviour callbacks and the frame driver that the start and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>Clones the whole hierarchy; references into it point at the clone's counterparts.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && c is not Transform) CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent == null) Engine.roots.Add(copy);
            else { copy.transform.parent_ = parent; parent.children.Add(copy.transform); }
            Engine.ActivateTree(copy.transform);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? typeof(RectTransform) : null) { activeSelf_ = source.activeSelf };
            Engine.roots.Remove(copy);
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localPosition = source.transform.localPosition;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject_ = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var child in source.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parent_ = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        internal static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case UnityEventBase e: return e.Copy(map);
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in l) list.Add(CopyValue(item, map));
                    return list;
                // Any other reference, such as an instance of a plain serializable class, ends up
                // shared between the original and the clone; Unity's Instantiate deep-copies such
                // serialized objects instead.
                default: return v;
            }
        }

        /// <summary>Deferred to the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.destroyQueue.Add(obj);
        }

        /// <summary>
        /// The flag is set on any object, but a scene load only checks it on root objects, so a
        /// marked child is still destroyed with its root; Unity also ignores a non-root object
        /// here, but logs a warning.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            go.dontDestroy = true;
        }

        public override string ToString() => name;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true, dontDestroy;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => activeSelf_ && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components != null && components.Contains(typeof(RectTransform));
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject_ = this;
            this.components.Add(transform);
            if (components != null)
                foreach (var t in components)
                    if (t != null && !typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
            Engine.roots.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject_ = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy) Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);

        public void SetActive(bool value) => Engine.ChangeActive(transform, () => activeSelf_ = value);

        public static GameObject Find(string name) => Engine.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject gameObject_;
        internal bool awoken, enabledCalled, started;
        public GameObject gameObject => gameObject_;
        public Transform transform => gameObject_?.transform;
        public override string name { get => gameObject_.name; set => gameObject_.name = value; }
        public T GetComponent<T>() => gameObject_.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field: setting it calls neither OnEnable nor OnDisable, unlike Unity's
        /// enabled property, and Live only sees the change at the next activation check or Update.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);

        /// <summary>
        /// Unity stops a behaviour's coroutines when its GameObject is deactivated; here Step only
        /// checks whether the owner was destroyed, so coroutines keep running while it is inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.Step(co);
            return co;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class Transform : Component
    {
        internal Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition;
        public Transform parent => parent_;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>World position, with the scale of the parents left aside.</summary>
        public Vector3 position => parent_ == null ? localPosition : parent_.position + localPosition;

        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept, so the world position moves
        /// with the new parent; Unity, by default, changes localPosition to keep the world
        /// position.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Engine.ChangeActive(this, () =>
            {
                if (parent_ != null) parent_.children.Remove(this); else Engine.roots.Remove(gameObject);
                parent_ = p;
                if (p != null) p.children.Add(this); else Engine.roots.Add(gameObject);
            });
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// This is a separate field, not linked to localPosition as in Unity, so writing it changes
        /// neither position nor Physics2D hits.
        /// </summary>
        public Vector3 anchoredPosition3D;
    }

    /// <summary>The frame driver and the engine's bookkeeping.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Component> pendingStarts = new List<Component>();
        internal static bool building;
        public static bool QuitRequested;

        internal class Invocation
        {
            public MonoBehaviour target; public string method; public float due, repeat;
            public Invocation(MonoBehaviour target, string method, float due, float repeat) { this.target = target; this.method = method; this.due = due; this.repeat = repeat; }
        }

        public static IEnumerable<GameObject> All()
        {
            IEnumerable<GameObject> Walk(Transform t) => new[] { t.gameObject }.Concat(t.children.ToList().SelectMany(Walk));
            return roots.ToList().Where(r => !r.destroyed).SelectMany(r => Walk(r.transform));
        }

        static void Call(Component c, string method)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        static bool Live(Component c) => !c.destroyed && c.gameObject_.activeInHierarchy && (c is not Behaviour b || b.enabled);

        /// <summary>Awake (once) and OnEnable for a component that has become active; Start comes in the next frame.</summary>
        internal static void Activate(Component c)
        {
            if (c is not MonoBehaviour) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.enabledCalled && Live(c)) { c.enabledCalled = true; Call(c, "OnEnable"); }
            if (!c.started && !pendingStarts.Contains(c)) pendingStarts.Add(c);
        }

        static void Deactivate(Component c)
        {
            if (c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
        }

        static IEnumerable<Component> Components(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Components)).SelectMany(x => x.gameObject.components.ToList());

        internal static void ActivateTree(Transform t)
        {
            if (building) return;
            foreach (var c in Components(t).Where(Live).ToList()) Activate(c);
        }

        internal static void ChangeActive(Transform t, Action change)
        {
            var before = Components(t).Where(Live).ToHashSet();
            change();
            foreach (var c in Components(t).ToList())
            {
                bool now = Live(c);
                if (before.Contains(c) && !now) Deactivate(c);
                else if (!before.Contains(c) && now && !building) Activate(c);
            }
        }

        /// <summary>Runs a scene builder: callbacks start once it has set every field.</summary>
        public static void Build(Action builder)
        {
            building = true;
            try { builder(); } finally { building = false; }
            foreach (var root in roots.ToList()) ActivateTree(root.transform);
        }

        internal static void Step(Coroutine co)
        {
            try
            {
                if (co.owner.destroyed || !co.routine.MoveNext()) { coroutines.Remove(co); return; }
            }
            catch (Exception e) { Console.Error.WriteLine(e); coroutines.Remove(co); return; }
            // Any yield other than WaitForSeconds resumes in the next frame that has a positive
            // delta, including a yielded Coroutine or IEnumerator, which Unity would wait on until
            // it finishes.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + 1e-6f;
            if (!coroutines.Contains(co)) coroutines.Add(co);
        }

        /// <summary>One frame: input, pending Starts, Updates, due Invokes and coroutines, end-of-frame destroys and scene loads.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();
            while (pendingStarts.Count > 0)
            {
                var c = pendingStarts[0];
                pendingStarts.RemoveAt(0);
                if (Live(c) && !c.started) { c.started = true; Call(c, "Start"); }
            }
            foreach (var go in All().Where(g => g.activeInHierarchy).ToList())
                foreach (var c in go.components.ToList())
                    if (c is MonoBehaviour && c.started && Live(c)) Call(c, "Update");
            foreach (var inv in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
                if (!inv.target.destroyed) Call(inv.target, inv.method);
            }
            foreach (var co in coroutines.Where(c => c.resumeAt <= Time.time).ToList()) Step(co);
            Input.EndFrame();
            EndOfFrame();
            SceneManager.EndOfFrame();
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject go) DestroyTree(go.transform);
                else if (obj is Component c) { Deactivate(c); c.destroyed = true; c.gameObject_.components.Remove(c); invokes.RemoveAll(i => ReferenceEquals(i.target, c)); }
            }
        }

        /// <summary>
        /// Destroyed behaviours only get OnDisable; OnDestroy, which Unity calls on them, is never
        /// called by this stub.
        /// </summary>
        internal static void DestroyTree(Transform t)
        {
            foreach (var c in Components(t).ToList()) Deactivate(c);
            if (t.parent_ != null) t.parent_.children.Remove(t); else roots.Remove(t.gameObject);
            foreach (var c in Components(t).ToList()) { c.destroyed = true; c.gameObject_.destroyed = true; invokes.RemoveAll(i => ReferenceEquals(i.target, c)); }
        }

        /// <summary>Destroys every object and forgets all state, for a new run in the same process.</summary>
        public static void Reset()
        {
            foreach (var r in roots.ToList()) DestroyTree(r.transform);
            roots.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); pendingStarts.Clear();
            QuitRequested = false;
            Time.time = 0;
            PlayerPrefs.DeleteAll();
            SceneManager.Reset();
        }
    }
}
