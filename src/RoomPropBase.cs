/*
 * Base for clickable room props. Init counts every instance in a shared static total and hooks up
 * the press pulse and the click handler. A click looks up story report rows for storyId and does
 * nothing when there are none. Otherwise it completes the room prop tutorial, logs analytics and a
 * heatmap event, and freezes the camera. CheckStoryProgress's callback unfreezes it and reports
 * the inspection. Subclasses override Init and OnPropClick.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using DG.Tweening;
using UnityEngine.UI;

public class RoomPropBase : MonoBehaviour {

	public static int totialCount = 0;
	public float touchScaleRate = 1.1f;
	private Vector3 originalScale;

	public string _StoryId = string.Empty;
	public string storyId {
		get {
			// An empty id falls back to the GameObject name and caches it. Setting it to empty
			// again makes it fall back again.
			if(_StoryId.Equals(string.Empty)){
				_StoryId = this.name;
			}
			return _StoryId;
		} set {
			_StoryId = value;
		}
	}

	protected void Awake() {
		Init();
	}

	protected virtual void Init() {
		totialCount++;
		originalScale = transform.localScale;
		EventTriggerListener.Get(gameObject).onClick = OnPropClick;
		EventTriggerListener.Get(gameObject).onDown = OnPropDown;
	}

	protected void DoneRoomPropTutorial(){
		TSRootBehaviour<GameController>.Instance.roomCtrl.DoneTutorialRoomProp();
	}

	protected void OnPropDown(GameObject obj){
		// Back to the resting scale first, so a press during the last pulse does not take its
		// enlarged scale as the new resting one.
		transform.localScale = originalScale;
		Vector3 touchScale = originalScale * touchScaleRate;
		transform.DOScale(touchScale, 0.15f).From();
	}
	protected virtual void OnPropClick(GameObject obj){

		List<StoryReportData> contents = Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(storyId);
		if(contents == null || contents.Count == 0){ return; }

		DoneRoomPropTutorial();
		Singleton<AnalyticManager>.Instance.SendRoomProp(this.name);

		var objParent = obj.transform.parent;
		// The parent's local position plus the prop's local position: (1,2,0) plus (0.5,0,0) logs
		// (1.5,2,0).
		var parentsPos = objParent.transform.localPosition + obj.transform.localPosition;
		Singleton<HeatmapManager>.Instance.LogEvent("UI_RoomProp", parentsPos);

		TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = false;
		TSRootBehaviour<GameController>.Instance.CheckStoryProgress(storyId, () =>{
			TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = true;
			Singleton<SocialController>.Instance.ReportPropInspect(storyId);
		});
	}

}
