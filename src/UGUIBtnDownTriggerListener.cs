using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIBtnDownTriggerListener : MonoBehaviour, IPointerDownHandler
{
    public Animator buttonAni;

    void Awake ()
    {
        // Always replaces whatever Animator was assigned in the Inspector with the one on this
        // object.
        buttonAni = GetComponent<Animator>();
    }

    public void OnPointerDown (PointerEventData eventData)
    {
        // Fires the DOWN trigger on press, before the click.
        buttonAni.SetTrigger ("DOWN");
    }
}
