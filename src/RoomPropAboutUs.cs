/*
 * Makes a prop open the About Us panel. A press plays a short scale pulse. A click sends
 * analytics, stops camera movement and hides the room HUD. The panel's close callback restores
 * both.
 */
using UnityEngine;
using DG.Tweening;

public class RoomPropAboutUs : MonoBehaviour {

	public float touchScaleRate = 1.1f;
	private Vector3 originalScale;
	private static System.Action pc;
	void Awake() {
		originalScale = transform.localScale;
		EventTriggerListener.Get(gameObject).onClick = OnPropClick;
		EventTriggerListener.Get(gameObject).onDown = OnPropDown;
	}

	private void OnPropDown(GameObject obj){
		// Resetting to the resting scale first keeps repeated presses from compounding the
		// enlarged scale.
		transform.localScale = originalScale;
		Vector3 touchScale = originalScale * touchScaleRate;
		// Tweening From the enlarged scale back to the resting one gives a shrink-back pulse on
		// press, leaving the resting scale unchanged.
		transform.DOScale(touchScale, 0.15f).From();
	}

	private void OnPropClick(GameObject obj){
		Singleton<AnalyticManager>.Instance.SendAboutUsBtn();
		TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = false;
		TSRootBehaviour<UIRootController>.Instance.ShowRoomHUD(false);
		TSRootBehaviour<UIRootController>.Instance.aboutUsCtrl.Show(true, ()=>{
			TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = true;
			TSRootBehaviour<UIRootController>.Instance.ShowRoomHUD(true, Singleton<SaveInfoManager>.Instance.CheckCollectionNew());
		});
	}
}
