/*
 * Ties UI selection to a button animator. While the object stays selected, UGUI calls
 * OnUpdateSelected every frame and the SELECT bool is set true; deselection clears it, and both
 * steps are skipped when isSelectAct is off. Selection also fires the onSelect callback. Under
 * mouse-and-keyboard control, hovering selects the object and leaving clears the selection, so
 * hover and controller focus share one highlight.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUINavigationCtrl : MonoBehaviour, IUpdateSelectedHandler, ISelectHandler, IDeselectHandler, IPointerEnterHandler, IPointerExitHandler
{
	public Animator buttonAni;
	public Action<GameObject> onSelect = null;  // 有select的話 回調

	public bool isSelectAct = true;

	void Awake ()
	{
		if(null == buttonAni) {
			buttonAni = GetComponent<Animator>();
		}
	}

	public void OnSelect (BaseEventData eventData)
	{
		if(null != onSelect) {
			onSelect(gameObject);
		}
	}

	public void OnUpdateSelected (BaseEventData eventData)
	{
		if(null != buttonAni && isSelectAct) {
			buttonAni.SetBool ("SELECT", true);
		}
	}

	public void OnDeselect (BaseEventData eventData)
	{
		if(null != buttonAni && isSelectAct) {
			buttonAni.SetBool ("SELECT", false);
		}
	}

	public void OnPointerEnter (PointerEventData eventData)
	{
		if(Singleton<PlatformControllerManager>.Instance.nowControl == EnumPlatformControl.MOUSE_KEYBOARD) {
			EventSystem.current.SetSelectedGameObject (gameObject);
		}
	}

	public void OnPointerExit (PointerEventData eventData)
	{
		if(Singleton<PlatformControllerManager>.Instance.nowControl == EnumPlatformControl.MOUSE_KEYBOARD) {
			EventSystem.current.SetSelectedGameObject (null);
		}
	}
}
