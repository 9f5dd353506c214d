// Stand-in for the Unity engine: UI elements, events kept as the scene file keeps them (target,
// method name, fixed arguments), pointer events and the audio namespace.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object[] args;
    }

    [Serializable]
    public class UnityEventBase
    {
        public List<PersistentCall> calls = new List<PersistentCall>();

        /// <summary>As the editor wires an event: a method of a target, with fixed arguments or none.</summary>
        public void AddPersistentListener(Object target, string method, params object[] args)
            => calls.Add(new PersistentCall { target = target, method = method, args = args });

        protected void InvokeCalls(object dynamicArg)
        {
            foreach (var c in calls.ToList().Where(c => c.target != null))
            {
                // A call with no fixed arguments takes the event's own argument when its method has one.
                bool dynamic = c.args.Length == 0 && dynamicArg != null && Engine.Method(c.target.GetType(), c.method, 1) != null;
                var args = c.args.Length > 0 ? c.args : dynamic ? new[] { dynamicArg } : new object[0];
                Engine.Invoke(Engine.Method(c.target.GetType(), c.method, args.Length), c.target, args);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke() => InvokeCalls(null);
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg) => InvokeCalls(arg);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Button : Behaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// minValue is a plain field here, so changing it leaves the value where it was; in Unity,
        /// setting Slider.minValue clamps the value again.
        /// </summary>
        public float minValue;
        float max = 1f;
        float current;

        public float maxValue { get => max; set { max = value; this.value = current; } }

        // As in Unity, a new value is kept within the range and sent to onValueChanged.
        public float value
        {
            get => current;
            set
            {
                float v = Math.Clamp(value, minValue, Math.Max(minValue, max));
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    public enum EventTriggerType { PointerClick = 4 }

    /// <summary>
    /// Only clicks reach the entries in this stub; Unity's EventTrigger also answers enter, exit,
    /// down, up, drag and other pointer events.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerClick(PointerEventData eventData)
        {
            foreach (var e in triggers.Where(e => e.eventID == EventTriggerType.PointerClick)) e.callback.Invoke(eventData);
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// No members here; Unity's AudioMixer has methods such as SetFloat.
    /// </summary>
    public class AudioMixer : Object { }
}
