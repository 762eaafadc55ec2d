/*
 * Builds one series group of mission rows. Init takes rows from an object pool, parents them under
 * gridColumns, fills each from mission data looked up by id, and returns how many rows it placed.
 * End deactivates the rows and hides the zone. SetAlpha sets alpha on the zone and on every row.
 * The fades act only on the zone's canvas group.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class UIMissionZoneBase : MonoBehaviour {

	public Text zoneText;
	public string series = string.Empty;
    public Transform gridColumns;
	public List<UIMissionItemBase> items = new List<UIMissionItemBase>();
	public CanvasGroup canvasGroup;

    /// <summary>
    /// isEntry makes rows fully visible at once. Otherwise isShowItems chooses between fading rows
    /// in and leaving them at alpha 0.
    /// </summary>
    public int Init(ObjectPool itemPool, string setSeries, IList<MissionInfo> missionInfos, bool isShowItems, bool isEntry, bool isShowIncomplete, Action<MissionData, MissionInfo> onItemClick, List<MissionInfo> doneMissions, Action<GameObject> onItemSelect ) {
        items.Clear();

		series = setSeries;
		zoneText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString( setSeries );

		for ( int i = 0; i < missionInfos.Count; i ++ ) {
			var info = missionInfos[i];
            var data = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionData(info.missionId);
			// Missions with no data entry get no row.
			if ( data != null ) {

				// In FREE post mode the earth mission is left out.
				if(    Singleton<SaveInfoManager>.Instance.playerInfo.postMode == EnumPostMode.FREE
				   && data.missionId.Equals(ConstValue.EARTH_MISSIONID)) { continue; }

				// A mission in doneMissions always gets a row. Other done missions are skipped
				// when isShowIncomplete is set. For example, with isShowIncomplete on, a done
				// mission appears only if doneMissions contains it.
				if(    null      != doneMissions
				   && doneMissions.Contains(info)) { }
				else if(    isShowIncomplete
				   &&  info.isDone) { continue; }

				var item = itemPool.GetPoolObject<UIMissionItemBase>(); // 操作UI物件 (物件，系列，任務內容，任務進度)
				items.Add(item);

                item.cacheTrans.SetParent( gridColumns );
                item.Init( data, info, TSRootBehaviour<GameDataController>.Instance.missionColor, onItemClick, onItemSelect );
                item.cacheGameObj.SetActive( true );
                // Uses the source index i, so the row order follows missionInfos even when some
                // entries were skipped.
                item.transform.SetSiblingIndex( i );

                item.Show( info.isDone );

                    if ( isEntry ) {
                        item.SetAlpha( 1f );
                    }
                    else {
				        if ( isShowItems ) {
                            item.EffectIn();
				        }
				        else {
                            item.SetAlpha( 0f );
				        }
                    }
			}
        }

        // This count can be lower than missionInfos.Count because of the skips above.
        return items.Count;
    }

    public void End() {
		for(int i=0; i < items.Count; i++) {
			// Rows are only deactivated, not returned to the pool by any call here.
			items[i].cacheGameObj.SetActive(false);
		}
		items.Clear();
        this.gameObject.SetActive( false );
    }

	public void SetAlpha( float alpha ) {
        canvasGroup.alpha = alpha;
        for ( int i = 0; i < items.Count; i ++ ) {
            items[i].SetAlpha( alpha );
        }
    }

	public Tweener EffectIn() {
		DOTween.Kill( canvasGroup );
        canvasGroup.alpha = 0f;
        return canvasGroup.DOFade( 1f, 0.5f );
    }

    public Tweener EffectOut() {
		DOTween.Kill( canvasGroup );
		return canvasGroup.DOFade( 0f, 0.5f );
	}
}
