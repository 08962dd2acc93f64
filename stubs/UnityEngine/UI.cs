// Stand-in for the Unity engine's UI, events and pointer events: the widgets keep their state,
// and a UnityEvent calls its persistent calls (set by the scene builder as the inspector would)
// and its runtime listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();

        /// <summary>A call to a method of a target object with at most one argument, as the inspector sets it.</summary>
        public void AddPersistentListener(Object target, string methodName, params object[] args) => persistent.Add((target, methodName, args));

        protected void InvokePersistent(object dynamicArg)
        {
            foreach (var (target, method, args) in persistent.ToArray())
            {
                if (target.destroyed) continue;
                var call = args.Length > 0 ? args : dynamicArg != null ? new[] { dynamicArg } : Array.Empty<object>();
                var m = Array.Find(target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), x => x.Name == method && x.GetParameters().Length == call.Length)
                    ?? Array.Find(target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), x => x.Name == method && x.GetParameters().Length == 0);
                try { m.Invoke(target, m.GetParameters().Length == 0 ? null : call); }
                catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
            }
        }

        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var (target, method, args) in persistent)
                copy.persistent.Add(((Object)Object.CopyValue(target, map), method, args));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (var l in listeners.ToArray())
                try { l(); } catch (Exception e) { Console.Error.WriteLine(e); }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (var l in listeners.ToArray())
                try { l(arg0); } catch (Exception e) { Console.Error.WriteLine(e); }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        bool _isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        /// <summary>Fires onValueChanged when the value changes.</summary>
        public bool isOn
        {
            get => _isOn;
            set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
        /// <summary>
        /// This stub only ever sets isFocused to true and never clears it, whereas in Unity the
        /// field loses focus again when it is deselected.
        /// </summary>
        public bool isFocused { get; private set; }
        public void Select() => isFocused = true;
    }

    /// <summary>
    /// This stub ScrollRect has no members; the Unity ScrollRect has content, viewport and scroll
    /// position.
    /// </summary>
    public class ScrollRect : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// This stub PointerEventData carries no data; in Unity it carries the pointer's position and
    /// button.
    /// </summary>
    public class PointerEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
