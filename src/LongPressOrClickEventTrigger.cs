/*
 * Turns pointer events on a UI element into click, long-press and release-after-long-press events.
 * OnPointerDown starts timing. Update fires onLongPress once the pointer has stayed down longer
 * than durationThreshold. OnPointerUp fires onLongReleash only if a long press fired.
 * OnPointerClick fires onClick only when clickEnable is set and no long press occurred.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class LongPressOrClickEventTrigger : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerClickHandler
{
    private bool isPointerDown = false;
    private bool longPressTriggered = false;
    private float timePressStarted;
    public bool clickEnable = false;
    public float durationThreshold = 1.0f;
    public UnityEvent onLongPress = new UnityEvent();
    public UnityEvent onLongReleash = new UnityEvent();
    public UnityEvent onClick = new UnityEvent();


    void Update()
    {
        if (isPointerDown && !longPressTriggered)
        {
            // The comparison is strict. With a threshold of 1.0 and a press at 5.0, the event
            // fires on the first frame after 6.0.
            if (Time.time - timePressStarted > durationThreshold)
            {
                longPressTriggered = true;

                onLongPress.Invoke();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        longPressTriggered = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
        if (longPressTriggered)
        {
            onLongReleash.Invoke();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving stops timing but keeps longPressTriggered, so a long press that already fired
        // still triggers onLongReleash on release.
        isPointerDown = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!longPressTriggered && clickEnable)
        {
            onClick.Invoke();
        }
    }
}
