using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Event hooks for one object: Get adds the listener to the object, or returns the one it has, and
/// each event the event system sends to the object calls the delegate set for it.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, ISelectHandler, ISubmitHandler
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onEnter;
    public VoidDelegate onSelect;
    public VoidDelegate onSubmit;
    /// <summary>A click, with the pointer data.</summary>
    public PointerDelegate onPointerClick;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (null == listener)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (null != onClick)
        {
            onClick(gameObject);
        }
        if (null != onPointerClick)
        {
            onPointerClick(gameObject, eventData);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (null != onDown)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (null != onEnter)
        {
            onEnter(gameObject);
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (null != onSelect)
        {
            onSelect(gameObject);
        }
    }

    public void OnSubmit(BaseEventData eventData)
    {
        if (null != onSubmit)
        {
            onSubmit(gameObject);
        }
    }
}
