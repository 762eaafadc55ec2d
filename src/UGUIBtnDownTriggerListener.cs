using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIBtnDownTriggerListener : MonoBehaviour, IPointerDownHandler
{
    public Animator buttonAni;

    void Awake ()
    {
        // Takes the Animator on this object when none was assigned in the Inspector.
        if (null == buttonAni)
            buttonAni = GetComponent<Animator>();
    }

    public void OnPointerDown (PointerEventData eventData)
    {
        // Fires the DOWN trigger on press, before the click.
        buttonAni.SetTrigger ("DOWN");
    }
}
