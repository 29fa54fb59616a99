// Stand-in for Unity UI (UnityEngine.UI), the event system (UnityEngine.EventSystems) and UnityEvent
// (UnityEngine.Events): components that hold their state and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static EventSystem _current, fallback;
        /// <summary>Stand-in only: the answer of IsPointerOverGameObject (whether the pointer is over UI).</summary>
        public static bool pointerOverUI;
        /// <summary>The scene's enabled event system, else a default instance.</summary>
        public static EventSystem current
        {
            // When no event system is enabled, this returns a default instance made on first use,
            // where Unity's EventSystem.current gives null.
            get => !IsNull(_current) ? _current : fallback ?? (fallback = new EventSystem());
            set => _current = value;
        }
        void OnEnable() { _current = this; }
        void OnDisable() { if (ReferenceEquals(_current, this)) _current = null; }
        public bool IsPointerOverGameObject() => pointerOverUI;
        public bool IsPointerOverGameObject(int pointerId) => pointerOverUI;
    }

    public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        float fill = 1f;
    }


    public class Selectable : UIBehaviour { }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// Any value is stored as given; Unity's Slider clamps it between minValue and maxValue (0
        /// to 1 by default) and raises onValueChanged.
        /// </summary>
        public float value { get; set; }
    }

    public class Scrollbar : Selectable
    {
        float v;
        public float value { get => v; set => v = Mathf.Clamp01(value); }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Dropdown : Selectable
    {
        public int value { get; set; }
    }

    public class ScrollRect : UIBehaviour { }
}
