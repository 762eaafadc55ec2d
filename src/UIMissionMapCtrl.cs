/*
 * Shows the mission map with one marker animator per level. Show turns on markers 0 to showLv
 * inclusive, then either plays ENTRY or just sets full alpha. EffectNew returns a sequence that
 * triggers NEW on the map and, one second later, reveals marker showLv with TURNON.
 */
using UnityEngine;
using DG.Tweening;

public class UIMissionMapCtrl : MonoBehaviour {

	public Animator animator;
	public CanvasGroup canvasGroup;

	public Animator[] markersAni;

	public Sequence EffectNew(int showLv) {
		for(int i=0; i < markersAni.Length; i++) {
			// The marker at index showLv starts hidden so that it can be revealed later. With
			// showLv 2, markers 0 and 1 show now and marker 2 shows after the interval.
			if(i < showLv) {
				markersAni[i].gameObject.SetActive(true);
			}
			else {
				markersAni[i].gameObject.SetActive(false);
			}
		}

		Sequence _sequence = DOTween.Sequence();
		_sequence.AppendCallback(()=>{
			gameObject.SetActive(true);
			animator.SetTrigger("NEW");
		}).AppendInterval(1.0f).AppendCallback(()=>{
			for(int i=0; i < markersAni.Length; i++) {
				// If showLv is not below markersAni.Length, no marker is revealed.
				if(i == showLv) {
					markersAni[i].gameObject.SetActive(true);
					// Moving it last draws the new marker above its siblings.
					markersAni[i].transform.SetAsLastSibling();
					markersAni[i].SetTrigger("TURNON");
					FixUnityAnimatorBug.SkipAnimatorFirstFrame(markersAni[i]);
					break;
				}
			}
		});
		_sequence.AppendInterval(0.2f);

		return _sequence;
	}

	public void Show( bool isShow, int showLv = 0, bool isEntry = false ) {
		gameObject.SetActive( isShow );

		for(int i=0; i < markersAni.Length; i++) {
			// Uses <=, unlike EffectNew, so marker showLv is visible at once.
			if(i <= showLv) {
				markersAni[i].gameObject.SetActive(true);
			}
			else {
				markersAni[i].gameObject.SetActive(false);
			}
		}


		// When hiding, or when isEntry is set, no animation plays and alpha is simply set to 1.
		if ( isShow && !isEntry ) {
			FixUnityAnimatorBug.SkipAnimatorFirstFrame( animator );
			animator.SetTrigger( "ENTRY" );
		}
		else {
			canvasGroup.alpha = 1f;
		}
	}
}
