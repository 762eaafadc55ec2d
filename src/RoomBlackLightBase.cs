/*
 * On click it checks that the chosen story has report rows and that a room controller exists. Only
 * then does it send analytics and run the story with the camera locked until the callback.
 */
using UnityEngine;

/// <summary>
/// A room prop that plays one story normally and another when the room voltage is WEAK.
/// </summary>
public class RoomBlackLightBase : MonoBehaviour {
    public string storyId;
    public string weekStoryId;
    
    void Awake() {
        EventTriggerListener.Get(gameObject).onClick = OnPropClick;
    }

    void OnPropClick(GameObject obj) {
        var useStoryId = storyId;
        if (Singleton<SaveInfoManager>.Instance.playerInfo.roomVoltageState == VoltageState.WEAK) {
            useStoryId = weekStoryId;
        }

        var datas = Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(useStoryId);
        // A story with no report rows makes the click do nothing, and no analytics are sent.
        if (datas == null || datas.Count == 0) {
            return;
        }

        if (null == TSRootBehaviour<GameController>.Instance.roomCtrl)
            return;

        // The analytics key is this GameObject's name.
        Singleton<AnalyticManager>.Instance.SendRoomProp(name);

        TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = false;
        TSRootBehaviour<GameController>.Instance.CheckStoryProgress(useStoryId, () => {
            TSRootBehaviour<GameController>.Instance.roomCtrl.canMoveCamera = true;
        }, false);
    }
}
