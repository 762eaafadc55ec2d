/*
 * Room prop tied to an in-app product. On Init it reads the IAP row for iapId, parses product_0
 * into EnumProduct and asks the save data about that product; the result decides the lock state
 * and which of the lock and unlock objects is shown. A click shows the story for storyId when
 * unlocked, or for lockStoryId when locked. While the prop is locked, the unlock panel follows.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using DG.Tweening;
using UnityEngine.UI;

public class RoomPropIAPBase : RoomPropBase {

	public GameObject unlockObj;

	[Header("Lock")]
	public string lockStoryId;
	public GameObject lockObj;

	[Header("PayWall")]
	public string iapId;
	private bool isLock;

	protected override void Init(){
		base.Init();
		ResetObjectStatus();

	}

	public void ResetObjectStatus(){
		IAPData iapData = Singleton<GoogleDataManager>.Instance.IAPDataView.GetIAPDataById(iapId);
		if(iapData == null){
			Debug.LogError("RoomPropIAPBase iapData null: " + iapId);
			return;
		}

		EnumProduct enumProduct = EnumProduct.MAX;
		try{
			// Enum.Parse throws for a name not in EnumProduct. The catch then returns with isLock
			// and all objects left unchanged.
			enumProduct 	= (EnumProduct)System.Enum.Parse(typeof(EnumProduct), iapData.product_0);
		}catch{
			Debug.LogError("RoomPropIAPBase product Convert Fail: " + iapId );
			return;
		}
		bool isBuy = false;
		if(Singleton<SaveInfoManager>.Instance.CheckProduct(enumProduct, out isBuy)) {
			isLock = false;
			// When CheckProduct succeeds, the whole prop stays active only if isBuy is true.
			this.gameObject.SetActive(isBuy);
			unlockObj.SetActive(true);
			lockObj.SetActive(false);
		}else{
			isLock = true;
			unlockObj.SetActive(false);
			lockObj.SetActive(true);
		}

	}

	protected override void OnPropClick(GameObject obj){
		IAPData iapData = Singleton<GoogleDataManager>.Instance.IAPDataView.GetIAPDataById(iapId);
		if(iapData == null){
			Debug.LogError("RoomPropIAPBase iapData null: " + iapId);
			return;
		}

		string showStoryId = string.Empty;
		if(isLock == false){
			showStoryId = storyId;
		}else{
			showStoryId = lockStoryId;
		}

		// Unlike the base class, the tutorial and analytics calls run even when there are no story
		// rows.
		DoneRoomPropTutorial();
		Singleton<AnalyticManager>.Instance.SendRoomPropIAP(showStoryId);


		List<StoryReportData> contents = Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(showStoryId);

		// Does nothing once unlocked. It runs right away when the story has no rows, or else after
		// the story check's callback.
		Action showPaywall = () =>{
			if(isLock) {
				TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = false;
				TSRootBehaviour<UIRootController>.Instance.unlockCtrl.Show(iapId, iapData.directBuy_Content, showStoryId, () => {
					TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = true;
					});
			}
		};
		if(contents == null || contents.Count == 0){
			showPaywall();
		}else{
			TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = false;
			TSRootBehaviour<GameController>.Instance.CheckStoryProgress(showStoryId, () =>{
				TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = true;
				Singleton<SocialController>.Instance.ReportPropInspect(showStoryId);
				showPaywall();
				});
		}
	}



}
