/*
 * Prop whose story depends on room voltage. In the ALERT state it uses a separate "_Alert" story;
 * otherwise it follows the base click flow but logs no heatmap event.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class RoomPropWithState : RoomPropBase {


	protected override void OnPropClick(GameObject obj){

		List<StoryReportData> contents;
		// A local copy, so the "_Alert" id of the ALERT state is not kept for later clicks.
		string storyId = this.storyId;

		if(Singleton<SaveInfoManager>.Instance.playerInfo.roomVoltageState == VoltageState.ALERT){
			// Built from the GameObject name rather than storyId, so a custom storyId gets no
			// suffix.
			storyId = this.name + "_Alert";
			contents = Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(storyId);
		}else{
			contents = Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(storyId);
		}

		if(contents == null || contents.Count == 0){ return; }

		DoneRoomPropTutorial();
		Singleton<AnalyticManager>.Instance.SendRoomProp(storyId);


		TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = false;
		TSRootBehaviour<GameController>.Instance.CheckStoryProgress(storyId, () =>{
			TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = true;
			Singleton<SocialController>.Instance.ReportPropInspect(storyId);
		});
	}

}
