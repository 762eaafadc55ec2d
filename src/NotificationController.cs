/*
 * Schedules and clears local notifications around app pauses. When the app pauses during play (a
 * GameController exists), up to two progress reminders are scheduled from the current
 * progression's localization keys. When it resumes, both are cancelled. Callers schedule and
 * cancel a separate guide reminder. The three constant IDs keep the reminders apart, so each can
 * be cleared alone. No reminder is scheduled once the save records that Earth was found.
 */
using UnityEngine;

public class NotificationController : MonoBehaviour {

    public NotificationController(){}

    /// <summary>
    /// Notification IDs. Scheduling or clearing uses the same ID to target the same reminder.
    /// </summary>
    const int progressNotifi_1 = 0;
    const int progressNotifi_2 = 1;
    const int guideNotifi = 2;

    void Start(){

        NotificationUtil.Instance.RegisterNotification();
    }

    void OnApplicationPause(bool isPause){

        // Skipped when no GameController instance exists.
        if(null == TSRootBehaviour<GameController>.Instance) { return; }

        if(isPause){
            // set notification
            Debug.Log("NotificationController NotificationMessage");
            SetNotification();
        }
        else{
            Debug.Log("NotificationController CleanNotification");
            // Only the progress reminders are cleared on resume. The guide reminder is left for
            // CleanGuideNotification.
            NotificationUtil.Instance.CleanNotification(progressNotifi_1);
            NotificationUtil.Instance.CleanNotification(progressNotifi_2);
        }
    }

    /// <summary>
    /// The progress reminders' times are set in hours; NotificationMessage takes seconds.
    /// </summary>
    void SetNotification(){

        ProgressionEditor nowProgress = TSRootBehaviour<GameController>.Instance.GetNowProgress();

        if(nowProgress == null){
            Debug.LogWarning("GetNowNotificationState1 nowProgress null");
            return;
        }

        // 如果回到地球 取消推播
        if(SaveInfoManager.Instance.playerInfo.isFoundEarth){ return; }
        
        // Each reminder is scheduled only if its key is non-empty, and the localized key serves as
        // both title and text. A time state of 2 gives 2 × 3600 = 7200 seconds.
        if(!string.IsNullOrEmpty(nowProgress.notification1)){
            NotificationUtil.Instance.NotificationMessage(
                progressNotifi_1,
                TSSingleton<LocalizationManager>.Instance.GetLocalizationString(nowProgress.notification1),
                "OPUS",
                TSSingleton<LocalizationManager>.Instance.GetLocalizationString(nowProgress.notification1),
                TSRootBehaviour<GameDataController>.Instance.notificationTimeState1 * 3600);
        }

        if(!string.IsNullOrEmpty(nowProgress.notification2)){
            NotificationUtil.Instance.NotificationMessage(
                progressNotifi_2,
                TSSingleton<LocalizationManager>.Instance.GetLocalizationString(nowProgress.notification2),
                "OPUS",
                TSSingleton<LocalizationManager>.Instance.GetLocalizationString(nowProgress.notification2),
                TSRootBehaviour<GameDataController>.Instance.notificationTimeState2 * 3600);
        }
    }

    /// <summary>
    /// The delay is passed through in seconds with no conversion, under the guide ID, so a later
    /// call with the same ID targets this reminder.
    /// </summary>
    public void SetGuideNotification(double sec){
        
        if(SaveInfoManager.Instance.playerInfo.isFoundEarth){ return; }

        string localKey = "GuideNotification";

        NotificationUtil.Instance.NotificationMessage(
            guideNotifi,
            TSSingleton<LocalizationManager>.Instance.GetLocalizationString(localKey),
            "OPUS",
            TSSingleton<LocalizationManager>.Instance.GetLocalizationString(localKey),
            sec);
    }

    public void CleanGuideNotification(){
        NotificationUtil.Instance.CleanNotification(guideNotifi);
    }
}
