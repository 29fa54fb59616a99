/*
 * At Start, registers pointer down, up and drag handlers on its own object through
 * EventTriggerListener. A press records the pointer's screen position in lastPosition.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RotatingInterface : MonoBehaviour
{
    public ClickMethod cm;
    public UIController uic;
    void Start()
    {
        EventTriggerListener.Get(gameObject).onDown = ViewPanelDown;
        EventTriggerListener.Get(gameObject).onUp = ViewPanelUp;
        EventTriggerListener.Get(gameObject).onDrag = ViewPanelDrag;

        
    }
    Vector2 lastPosition;
    Vector2 dragpoint;
    void ViewPanelDown(GameObject go, PointerEventData eventData)
    {
        lastPosition = eventData.position;
    }
    void ViewPanelUp(GameObject go, PointerEventData eventData)
    {

    }

    void ViewPanelDrag(GameObject go, PointerEventData eventData)
    {

    }
}
