/*
 * Forwards Unity pointer-down, pointer-up and drag events from one UI object to delegates that
 * callers assign, passing the object along with the event data. Get keeps one listener per object,
 * so several callers share it. Assigning a delegate with = replaces the earlier handler, while +=
 * combines them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// UI 事件监听：把按下、抬起、拖动转给委托
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public delegate void VoidDelegate(GameObject go, PointerEventData eventData);

    public VoidDelegate onDown;
    public VoidDelegate onUp;
    public VoidDelegate onDrag;

    /// <summary>
    /// 取物体上的监听，没有就加一个
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // An unassigned delegate means the event is ignored rather than throwing.
        if (onDown != null)
        {
            onDown(gameObject, eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject, eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, eventData);
        }
    }
}
