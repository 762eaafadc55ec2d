/*
 * Collects gameplay and UI telemetry and sends it to two back ends. Colon-joined design event ids
 * go to UnityAnalyticController, and category/action/label hits go to a GoogleAnalyticsV4
 * component through the private LogGa helpers near the end. Per-player state lives in one
 * AnalyticInfo object that is loaded from and saved to storage under analyticKey. That object
 * holds two timers advanced by FixedUpdate, several one-shot flags and the set of once-only event
 * keys. LoadAnalyticInfo or InitAnalyticInfo has to run before any method that reads analyticInfo,
 * and googleAnalytics must be assigned before the first Google hit.
 */
#define DEF_DISABLE_DEBUGLOG
using UnityEngine;
using System;
using GameAnalyticsSDK;

/// <summary>
/// Methods that read timers or flags, and every once-only helper, use analyticInfo without a null
/// check. Only SaveAnalyticInfo and FixedUpdate guard against null, so the info has to be loaded
/// before events are sent.
/// </summary>
public class AnalyticManager : Singleton<AnalyticManager>
{
    /// <summary>
    /// When true, each Google hit and each once-key decision is also written to the Unity console.
    /// Being static readonly and set to true, the logging branches in the helpers always run.
    /// </summary>
    private static readonly bool EnableLog = true;

    /// <summary>
    /// Storage key passed to TSSaveUtil for both LoadFile and SaveFile, so loading and saving
    /// address the same record.
    /// </summary>
    public const string analyticKey = "ANALYTICINFO";
    /// <summary>
    /// Null until LoadAnalyticInfo, InitAnalyticInfo or SaveAnalyticInfo assigns it. Each
    /// assignment replaces the whole object, which drops the timers, flags and once-keys held by
    /// the previous one.
    /// </summary>
    public AnalyticInfo analyticInfo;
    /// <summary>
    /// Receives every LogEvent and LogScreen call. Nothing in this class looks it up, so it has to
    /// be assigned from outside before the first Google hit is logged.
    /// </summary>
    public GoogleAnalyticsV4 googleAnalytics;

    // Fixed Update
    // 研究信息 紀錄
    void FixedUpdate()
    {
        // 等待初始化
        if (analyticInfo == null)
        {
            // Returning here keeps the timers from touching a null object, so time that passes
            // before the info is loaded is not counted.
            return;
        }
        // deltaSec measures time since the last found star, because SendFoundStar reads it and
        // sets it back to 0. Both counters add the fixed timestep, so at 0.02 s per step, 50 steps
        // add one second. Unity does not call FixedUpdate while Time.timeScale is zero, so paused
        // time is not added.
        analyticInfo.deltaSec += Time.fixedDeltaTime;
        // Nothing else in this class lowers playSec. SendEndScreen reports it in minutes, and only
        // a new AnalyticInfo starts it from zero again.
        analyticInfo.playSec += Time.fixedDeltaTime;
    }

    // 不在遊戲中 存檔
    void OnApplicationFocus(bool isFocus)
    {
        // Losing focus is the only automatic save in this class. Timers, flags and once-keys
        // changed since then reach storage only here or through an explicit SaveAnalyticInfo call.
        if(isFocus == false) {
            SaveAnalyticInfo();
        }
    }

    /// <summary>
    /// 初始化研究資訊
    /// </summary>
    public void InitAnalyticInfo(bool resetFirstLaunch = true)
    {
        // A fresh object puts both timers, every one-shot flag and the once-key set back to their
        // AnalyticInfo defaults.
        analyticInfo = new AnalyticInfo();
        if (resetFirstLaunch)
        {
            // With the default argument, the first-launch flag is set to false, so the next
            // SendFirstLaunch reports a launch. Passing false keeps whatever value a new
            // AnalyticInfo starts with.
            analyticInfo.firstLaunch = false;
        }
    }

    /// <summary>
    /// 讀取Analytic資料
    /// </summary>
    public void LoadAnalyticInfo()
    {
        try
        {
            // If the load throws, the exception is only logged as a warning and analyticInfo keeps
            // the value it had before this call.
            analyticInfo = TSSaveUtil.Instance.LoadFile<AnalyticInfo>(analyticKey);
        }
        catch
        {
            Debug.LogWarning("LoadAnalytic Fail");
        }

        // This check covers both a missing save and a failed load while analyticInfo was still
        // null. The new object's first-launch flag is false, so analyticInfo is never null when
        // this method returns.
        if (analyticInfo == null)
        {
            // 第一次遊玩
            InitAnalyticInfo();
        }
    }


    /// <summary>
    /// 儲存Analytic資料
    /// </summary>
    public void SaveAnalyticInfo()
    {
        // Saving before any load writes a blank AnalyticInfo and keeps it as the live object, so
        // later events build on its defaults.
        if (analyticInfo == null)
        {
            analyticInfo = new AnalyticInfo();
        }
        try
        {
            // Write errors are caught and logged, so a failed save leaves the in-memory state as
            // it was and does not stop the game.
            TSSaveUtil.Instance.SaveFile(analyticInfo, analyticKey);
        }
        catch
        {
            Debug.LogError("SaveAnalyticInfo ERROR");
        }
    }



    /// <summary>
    /// 發送 故事開始
    /// </summary>
    public void SendProgressionStart(string storyId)
    {
        // The progression start goes to UnityAnalyticController on every call. The matching Google
        // screen hit is once-only per story id, and its key carries a #Screen. prefix so it cannot
        // collide with event keys for the same id.
        UnityAnalyticController.Instance.SendProgressionEvents (GA_Progression.GAProgressionStatus.GAProgressionStatusStart, storyId);
        LogGaOnceScreen(string.Format("#Screen.{0}", storyId), storyId);
    }

    /// <summary>
    /// 發送 故事結束
    /// </summary>
    public void SendProgressionComplete(string storyId)
    {
        // Empty ids are dropped without sending. storyId must not be null, because Equals is
        // called on it.
        if (storyId.Equals(string.Empty)) return;
        UnityAnalyticController.Instance.SendProgressionEvents (GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, storyId);
    }

    /// <summary>
    /// 發送 第一次啟動
    /// </summary>
    public void SendFirstLaunch()
    {
        // First launch is reported at most once per AnalyticInfo object. The flag is set right
        // after sending, and it survives a restart because SendRestartYes clears only the once-key
        // set.
        if (analyticInfo.firstLaunch)
        {
            return;
        }

        // The enum name supplies the first segment, giving the id Game:FirstLaunch.
        string eventId = string.Format ("{0}:{1}"
            , EnumAnalytic.Game.ToString()
            , "FirstLaunch");
        UnityAnalyticController.Instance.SendEvent(eventId);
        analyticInfo.firstLaunch = true;
    }

    public void SendGameQuit ()
    {
        // No quit event is sent while the player's last star id is empty. For a last star S, the
        // id becomes Game:Quit:S.
        if (Singleton<SaveInfoManager>.Instance.playerInfo.lastStarId.Equals (string.Empty)) return;

        string eventId = string.Format("{0}:{1}:{2}"
            , EnumAnalytic.Game.ToString()
            , "Quit"
            , SaveInfoManager.Instance.playerInfo.lastStarId);
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendGameMissionStart (string storyId)
    {
        // Sent once per story id: a second call with the same id finds Game_Mission.Start.<id>
        // already recorded and logs nothing.
        LogGaOnceEvent(
            string.Format("Game_Mission.Start.{0}", storyId),
            "Game_Mission", "Start", storyId);
    }

    public void SendGameMissionStart ()
    {
        // Uses the hint system's current mission instead of a passed id. The key format matches
        // the overload above, so a mission logged through either overload is not logged again
        // through the other.
        string missionId = GetCurrentMissionId();
        // Nothing is logged while hints are not in progress, or when the current star has no data
        // or an empty mission id.
        if (string.IsNullOrEmpty(missionId)) return;
        LogGaOnceEvent(
            string.Format("Game_Mission.Start.{0}", missionId),
            "Game_Mission", "Start", missionId);
    }

    public void SendGameMissionEnd (string storyId)
    {
        // The End key is separate from the Start key, so each story id can log one start and one
        // end.
        LogGaOnceEvent(
            string.Format("Game_Mission.End.{0}", storyId),
            "Game_Mission", "End", storyId);
    }

    public void SendGameMissionEnd ()
    {
        // Mirrors the parameterless start. With no active mission nothing is sent, and the End key
        // pairs with the overload above just as the start keys do.
        string missionId = GetCurrentMissionId();
        if (string.IsNullOrEmpty(missionId)) return;
        LogGaOnceEvent(
            string.Format("Game_Mission.End.{0}", missionId),
            "Game_Mission", "End", missionId);
    }

    public void SendGameTalkStart (string storyId)
    {
        // Talk keys use a Game_Talk prefix, so a talk and a mission with the same id are each
        // logged once, independently.
        LogGaOnceEvent(
            string.Format("Game_Talk.Start.{0}", storyId),
            "Game_Talk", "Start", storyId);
    }

    public void SendGameTalkEnd (string storyId)
    {
        // Logged once per story id, separate from the talk start.
        LogGaOnceEvent(
            string.Format("Game_Talk.End.{0}", storyId),
            "Game_Talk", "End", storyId);
    }

    /// <summary>
    /// 發現星球
    /// </summary>
    public void SendFoundStar(string starId)
    {
        // Converts the seconds since the previous find into minutes, so 90 s gives 1.5. That
        // number is sent with the id SpaceEvents:FoundStar:<starId>.
        float deltaMinute = analyticInfo.deltaSec / 60f;
        string eventId = string.Format ("{0}:{1}:{2}"
            , EnumAnalytic.SpaceEvents.ToString()
            , "FoundStar"
            , starId);
        UnityAnalyticController.Instance.SendEvent(eventId, deltaMinute);
        // Resetting after the send makes the next star's value cover only the interval between the
        // two finds.
        analyticInfo.deltaSec = 0f;
    }

    /// <summary>
    /// 命名星球
    /// </summary>
    public void SendSolarRename(string starId)
    {
        string eventId = string.Format ("{0}:{1}:{2}"
            , EnumAnalytic.SpaceEvents.ToString()
            , "SolarRename"
            , starId);
        // Sent on every call, with no once-only guard, so each rename of a star counts.
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendHintSection(string storyID)
    {
        // The generic SpaceEvents:HintSection id is sent even for an empty story id. storyID must
        // not be null, because Equals is called on it below.
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.SpaceEvents.ToString(),
                                       "HintSection");
        UnityAnalyticController.Instance.SendEvent(eventId);

        // Only with a story id is the per-story id added. After that, if a hint mission is active,
        // a Google hit is logged once per mission.
        if (!storyID.Equals(string.Empty)) {
            eventId = string.Format ("{0}:{1}:{2}",
                                     EnumAnalytic.SpaceEvents.ToString (),
                                     "HintSection",
                                     storyID);
            UnityAnalyticController.Instance.SendEvent (eventId);

            string missionId = GetCurrentMissionId();
            // Returning here skips only the Google hit, because both design events above have
            // already been sent.
            if (string.IsNullOrEmpty(missionId)) return;
            LogGaOnceEvent(
                string.Format("Game_Mission.HintSection.{0}", missionId),
                "Game_Mission", "HintSection", missionId);
        }
    }

    public void SendHintMission(string storyID)
    {
        // Same flow as SendHintSection, but it uses the HintDead design ids and a HintFail
        // once-key.
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.SpaceEvents.ToString(),
                                       "HintDead");
        UnityAnalyticController.Instance.SendEvent(eventId);

        if (!storyID.Equals(string.Empty)) {
            eventId = string.Format ("{0}:{1}:{2}",
                                     EnumAnalytic.SpaceEvents.ToString (),
                                     "HintDead",
                                     storyID);
            UnityAnalyticController.Instance.SendEvent (eventId);

            string missionId = GetCurrentMissionId();
            if (string.IsNullOrEmpty(missionId)) return;
            LogGaOnceEvent(
                string.Format("Game_Mission.HintFail.{0}", missionId),
                "Game_Mission", "HintFail", missionId);
        }
    }

    public void SendHintV2State2(string starId)
    {
        // The design id SpaceEvents:Guide:<starId>:StartGuideSection is sent on every call. The
        // Guide2 Google hit follows once per mission, and only while a mission is active.
        string eventId = string.Format("{0}:{1}:{2}:{3}"
            , EnumAnalytic.SpaceEvents.ToString()
            , "Guide"
            , starId
            , "StartGuideSection");
        UnityAnalyticController.Instance.SendEvent(eventId);

        string missionId = GetCurrentMissionId();
        if (string.IsNullOrEmpty(missionId)) return;
        LogGaOnceEvent(
            string.Format("Game_Mission.Guide2.{0}", missionId),
            "Game_Mission", "Guide2", missionId);
    }

    public void SendHintV2HudState2(string starId)
    {
        // There is no design event here, so without an active mission this method sends nothing at
        // all.
        string missionId = GetCurrentMissionId();
        if (string.IsNullOrEmpty(missionId)) return;
        LogGaOnceEvent(
            string.Format("UI_SpaceHUD.FirstGuide2.{0}", missionId),
            "UI_SpaceHUD", "FirstGuide2", missionId);
        // Unlike the FirstGuide2 hit above, Guide2 is logged on every call. Together they give a
        // first-time count and a total count for the same mission.
        LogGaEvent("UI_SpaceHUD", "Guide2", missionId);
    }

    public void SendHintV2State3(string starId)
    {
        // Same shape as state 2, with StartGuideStar as the last segment and Guide3 as the
        // once-key.
        string eventId = string.Format("{0}:{1}:{2}:{3}"
            , EnumAnalytic.SpaceEvents.ToString()
            , "Guide"
            , starId
            , "StartGuideStar");
        UnityAnalyticController.Instance.SendEvent(eventId);

        string missionId = GetCurrentMissionId();
        if (string.IsNullOrEmpty(missionId)) return;
        LogGaOnceEvent(
            string.Format("Game_Mission.Guide3.{0}", missionId),
            "Game_Mission", "Guide3", missionId);
    }

    public void SendHintV2HudState3(string starId)
    {
        // Logs FirstGuide3 once per mission. Unlike state 2, there is no repeating hit alongside
        // it.
        string missionId = GetCurrentMissionId();
        if (string.IsNullOrEmpty(missionId)) return;
        LogGaOnceEvent(
            string.Format("UI_SpaceHUD.FirstGuide3.{0}", missionId),
            "UI_SpaceHUD", "FirstGuide3", missionId);
    }

    public void SendHintV2NotificationState3(string starId)
    {
        // The notification key uses a Game_Notification prefix, so it is tracked apart from the
        // Guide3 mission key of the same mission.
        string missionId = GetCurrentMissionId();
        if (string.IsNullOrEmpty(missionId)) return;
        LogGaOnceEvent(
            string.Format("Game_Notification.Guide3.{0}", missionId),
            "Game_Notification", "Guide3", missionId);
    }

    public void SendHintV2CompleteInState2(string starId)
    {
        // Completion ids are sent on every call, without a once-only guard and without a Google
        // hit.
        string eventId = string.Format("{0}:{1}:{2}:{3}"
            , EnumAnalytic.SpaceEvents.ToString()
            , "Guide"
            , starId
            , "CompleteGuideSection");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendHintV2CompleteInState3(string starId)
    {
        string eventId = string.Format("{0}:{1}:{2}:{3}"
            , EnumAnalytic.SpaceEvents.ToString()
            , "Guide"
            , starId
            , "CompleteGuideStar");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendSpaceMission (string storyID)
    {
        // The generic button id is always sent. The per-story id follows only for a non-empty
        // storyID, which must not be null.
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.SpaceButton.ToString(),
                                       "MissionButton");
        UnityAnalyticController.Instance.SendEvent(eventId);

        if (!storyID.Equals (string.Empty)) {
            eventId = string.Format ("{0}:{1}:{2}",
                                           EnumAnalytic.SpaceButton.ToString (),
                                           "MissionButton",
                                           storyID);
            UnityAnalyticController.Instance.SendEvent (eventId);
        }
    }

    public void SendReposition (string storyID)
    {
        // Unlike SendSpaceMission, nothing at all is sent for an empty story id.
        if (!storyID.Equals(string.Empty)) {
            string eventId = string.Format ("{0}:{1}:{2}"
                                           , EnumAnalytic.SpaceButton.ToString ()
                                           , "RepositionButton"
                                           , storyID);
            UnityAnalyticController.Instance.SendEvent (eventId);
        }
    }

    public void SendRepositionYes()
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.SpaceButton.ToString(),
                                       "RepositionYes");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendBackRoom()
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.SpaceButton.ToString(),
                                       "RoomButton");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendSpaceMissionClose()
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.SpaceButton.ToString(),
                                       "MissionButtonClose");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 顯示主選單
    /// </summary>
    public void ShowMainMenu()
    {
        // This is a Google-only hit; the matching design event is sent by SendMainMenuEnter.
        LogGaEvent("UI_Menu", "Enter");
    }

    /// <summary>
    /// 發送 選單 開始
    /// </summary>
    public void SendMainMenu_Start ()
    {
        // The design event and the Google hit are both sent on every press of Start.
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.MenuButton.ToString(),
                                       "Start");
        UnityAnalyticController.Instance.SendEvent(eventId);
        LogGaEvent("UI_Menu", "Start");
    }

    /// <summary>
    /// 發送 選單 繼續
    /// </summary>
    public void SendMainMenu_Continue()
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.MenuButton.ToString(),
                                       "Continue");
        UnityAnalyticController.Instance.SendEvent(eventId);
        LogGaEvent("UI_Menu", "Continue");
    }

    /// <summary>
    /// 發送 選單 傳送門
    /// </summary>
    public void SendMainMenu_Talk()
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.MenuButton.ToString(),
                                       "Talk");
        // Only the design event is sent; this button has no Google hit.
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 重新開始 確認
    /// </summary>
    public void SendRestartYes()
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.MenuButton.ToString(),
                                       "RestartYes");
        UnityAnalyticController.Instance.SendEvent(eventId);
        // The Google hit uses the action Restart, while the design id uses RestartYes.
        LogGaEvent("UI_Menu", "Restart");

        // Clearing the once-key set lets every once-only hit fire again in the new run. The
        // one-shot flags in analyticInfo (first launch, paywall, version and prop choice, mode
        // change) stay set.
        analyticInfo.sentOnceEvents.Clear();
    }

    /// <summary>
    /// 結束畫面
    /// </summary>
    public void SendEndScreen ()
    {
        // Total play time in minutes, so a playSec of 5400 gives 90. The player's total collection
        // count becomes the last segment of the id.
        float deltaMinute = analyticInfo.playSec / 60f;
        string eventId = string.Format ("{0}:{1}:{2}"
                                       , EnumAnalytic.MenuButton.ToString ()
                                       , "EndScreen"
                                       , SaveInfoManager.Instance.playerInfo.totalCollectionCount);
        UnityAnalyticController.Instance.SendEvent(eventId, deltaMinute);
        // The same collection count is also handed to the Google hit for the results screen.
        LogGaEvent("UI_Results", "Enter", SaveInfoManager.Instance.playerInfo.totalCollectionCount);
    }

    /// <summary>
    /// 結束畫面 Share to Facebook
    /// </summary>
    public void SendEndShareFacebook ()
    {
        // The platform name is a fixed last segment; the Twitter variant below differs only in
        // that segment.
        string eventId = string.Format ("{0}:{1}:{2}"
                                       , EnumAnalytic.MenuButton.ToString ()
                                       , "EndShare"
                                       , "Facebook");
        UnityAnalyticController.Instance.SendEvent (eventId);
    }

    /// <summary>
    /// 結束畫面 Share to twitter
    /// </summary>
    public void SendEndShareTwitter ()
    {
        string eventId = string.Format ("{0}:{1}:{2}"
                                       , EnumAnalytic.MenuButton.ToString ()
                                       , "EndShare"
                                       , "Twitter");
        UnityAnalyticController.Instance.SendEvent (eventId);
    }

    /// <summary>
    /// 主選單
    /// </summary>
    public void SendMainMenuEnter()
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.MenuButton.ToString(),
                                       "Enter");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void ShowModeSelect()
    {
        LogGaEvent("UI_Difficulty", "Enter");
    }

    public void SendModeSelect(EnumDifficultyMode mode)
    {
        // Easy is the starting value, so any mode not listed in the switch is reported as Easy.
        string modeString = "Easy";
        switch (mode)
        {
        case EnumDifficultyMode.EASY:
            modeString = "Easy";
            break;
        case EnumDifficultyMode.HARD:
            modeString = "Hard";
            break;
        case EnumDifficultyMode.VERY_EASY:
            modeString = "VeryEasy";
            break;
        case EnumDifficultyMode.PC_2:
            modeString = "pc2";
            break;
        case EnumDifficultyMode.PC_3:
            modeString = "pc3";
            break;
        }
        // For HARD, the design id is MenuButton:ModeSelect:Hard and the Google hit is
        // UI_Difficulty/Select/Hard.
        string eventId = string.Format("{0}:{1}:{2}",
                                       EnumAnalytic.MenuButton.ToString(),
                                       "ModeSelect",
                                       modeString);
        UnityAnalyticController.Instance.SendEvent(eventId);
        LogGaEvent("UI_Difficulty", "Select", modeString);
    }

    public void ShowPostModeSelect()
    {
        LogGaEvent("UI_PostMode", "Enter");
    }

    public void SendPostModeSelect(EnumPostMode mode)
    {
        // Any mode other than FREE stays Normal. This selection is sent only to Google, with no
        // design event.
        string modeString = "Normal";
        switch (mode)
        {
        case EnumPostMode.NORMAL:
            modeString = "Normal";
            break;
        case EnumPostMode.FREE:
            modeString = "Free";
            break;
        }

        LogGaEvent("UI_PostMode", "Select", modeString);
    }

    public void SendEndSupportOST(bool isYes)
    {
        // An answer of true is reported as OST and false as No in the third segment.
        string eventId = string.Format ("{0}:{1}:{2}"
            , EnumAnalytic.MenuButton.ToString()
            , "EndSupport"
            , isYes ? "OST" : "No");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendEndSurvey(bool isYes)
    {
        string eventId = string.Format ("{0}:{1}:{2}"
            , EnumAnalytic.MenuButton.ToString()
            , "EndSurvey"
            , isYes ? "Yes" : "No");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendUIGiftEnter()
    {
        LogGaEvent("UI_Gift", "Enter");
    }

    public void SendUIGiftSelect(bool isYes)
    {
        // The choice becomes the action itself, not a label, so Yes and No are counted as separate
        // actions.
        LogGaEvent("UI_Gift", isYes ? "Yes" : "No");
    }

    public void SendRoomUp()
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.RoomButton.ToString(),
                                       "TelescopeButton");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendShopBtn()
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.RoomButton.ToString(),
                                       "ShopButton");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendRoomProp(string storyId)
    {
        // LogGaOnceEvent returns true when the key was already recorded. So both the Google hit
        // and the design event below go out only on the first selection of each prop.
        bool hasLog = LogGaOnceEvent(string.Format("Room_Prop.Select.{0}", storyId),
            "Room_Prop", "Select", storyId);
        if (hasLog) return;

        string eventId = string.Format("{0}:{1}:{2}"
            , EnumAnalytic.RoomButton.ToString()
            , "Prop"
            , storyId);
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendOptionBtn()
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.RoomButton.ToString(),
                                       "OptionButton");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendDatabaseBtn(string storyID)
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.RoomButton.ToString(),
                                       "DatabaseButton");
        UnityAnalyticController.Instance.SendEvent(eventId);

        if (!storyID.Equals(string.Empty)) {
            eventId = string.Format ("{0}:{1}:{2}"
                                     , EnumAnalytic.RoomButton.ToString ()
                                     , "DatabaseButton"
                                     , storyID);
            UnityAnalyticController.Instance.SendEvent (eventId);
        }
    }

    public void SendAboutUsBtn()
    {
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.RoomButton.ToString(),
                                       "AboutButton");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 音樂開啟/關閉
    /// </summary>
    public void SendMusicBtn(bool turnOn)
    {
        if (turnOn)
        {
            string eventId = string.Format("{0}:{1}:{2}",
                                           EnumAnalytic.RoomButton.ToString(),
                                           "OptionButton",
                                           "MusicOn");
            UnityAnalyticController.Instance.SendEvent(eventId);
        }
        else
        {
            string eventId = string.Format("{0}:{1}:{2}",
                                           EnumAnalytic.RoomButton.ToString(),
                                           "OptionButton",
                                           "MusicOff");
            UnityAnalyticController.Instance.SendEvent(eventId);
        }
    }

    /// <summary>
    /// 音效開啟/關閉
    /// </summary>
    public void SendSoundBtn(bool turnOn)
    {
        if (turnOn) {
            string eventId = string.Format("{0}:{1}:{2}",
                                           EnumAnalytic.RoomButton.ToString(),
                                           "OptionButton",
                                           "SoundOn");
            UnityAnalyticController.Instance.SendEvent(eventId);
        } else {
            string eventId = string.Format("{0}:{1}:{2}",
                                           EnumAnalytic.RoomButton.ToString(),
                                           "OptionButton",
                                           "SoundOff");
            UnityAnalyticController.Instance.SendEvent(eventId);
        }
    }

    public void ShowPropWall(string iapId)
    {
        LogGaEvent("UI_PropWall", "Enter", iapId);
    }

    public void SendPropWallSelect(string iapId, bool selectYes)
    {
        // Purchase or No becomes the action and the IAP id becomes the label; this is logged on
        // every call.
        LogGaEvent("UI_PropWall", selectYes ? "Purchase" : "No", iapId);
    }

    public void SendFirstPropIAPwallSelect(string storyId, bool selectYes)
    {
        // Only the first prop-wall choice is reported, for example RoomButton:PropIAP:S:Yes. The
        // flag is not cleared by a restart.
        if (analyticInfo.firstPropIAPwallSelect)
        {
            return;
        }

        string eventId = string.Format("{0}:{1}:{2}:{3}"
            , EnumAnalytic.RoomButton.ToString()
            , "PropIAP"
            , storyId
            , selectYes ? "Yes" : "No");
        UnityAnalyticController.Instance.SendEvent(eventId);
        analyticInfo.firstPropIAPwallSelect = true;
    }

    public void SendRoomPropIAP(string storyId)
    {
        // This uses the same Room_Prop.Select key as SendRoomProp. Whichever of the two runs first
        // for a story id suppresses both hits of the other for that id.
        bool hasLog = LogGaOnceEvent(string.Format("Room_Prop.Select.{0}", storyId),
            "Room_Prop", "Select", storyId);
        if (hasLog) return;

        string eventId = string.Format("{0}:{1}:{2}"
            , EnumAnalytic.RoomButton.ToString()
            , "PropIAP"
            , storyId);
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 顯示Piywall
    /// </summary>
    public void ShowPaywall()
    {
        // The key has no id part, so Enter is logged once until a restart or a fresh AnalyticInfo
        // clears the once-key set.
        LogGaOnceEvent("UI_Paywall_Enter", "UI_Paywall", "Enter");
    }

    /// <summary>
    /// 選擇結果
    /// </summary>
    public void SendPaywallSelect(EnumPaywallSelect select)
    {
        // This flag guards both the design event and the Google hit, so only the first paywall
        // answer is recorded and later ones are ignored.
        if (analyticInfo.paywallSelect)
        {
            return;
        }
        string eventId = string.Format("{0}:{1}:{2}"
            , EnumAnalytic.IAP.ToString()
            , "Paywall"
            , select.ToString());
        UnityAnalyticController.Instance.SendEvent(eventId);
        // Every select value other than Purchase is reported to Google as No, while the design id
        // carries the enum name itself.
        LogGaEvent("UI_Paywall", select == EnumPaywallSelect.Purchase
                ? "Purchase" : "No");
        analyticInfo.paywallSelect = true;
    }

    public void ShowRateUs(string storyId)
    {
        LogGaEvent("UI_RateUs", "Enter", storyId);
    }

    public void SendRateUs(string storyId, bool selectYes)
    {
        // Rate-us answers are sent every time, with the story id carried by both back ends.
        string eventId = string.Format("{0}:{1}:{2}:{3}"
            , EnumAnalytic.IAP.ToString()
            , "RateUs"
            , storyId
            , selectYes ? "Yes" : "No");
        UnityAnalyticController.Instance.SendEvent(eventId);
        LogGaEvent("UI_RateUs", selectYes ? "Yes" : "No", storyId);
    }

    public void ShowPreRateUs(string storyId)
    {
        LogGaEvent("UI_PreRateUs", "Enter", storyId);
    }

    public void SendPreRateUs(string storyId, bool selectYes)
    {
        LogGaEvent("UI_PreRateUs", selectYes ? "Yes" : "No", storyId);
    }

    /// <summary>
    /// 購買
    /// </summary>
    public void SendPurchase(string iapId, string id, string currency)
    {
        string eventId = string.Format("{0}:{1}:{2}"
            , EnumAnalytic.IAP.ToString()
            , "Purchase"
            , iapId);
        UnityAnalyticController.Instance.SendEvent(eventId);
        // The business event receives the constant amount 1 and the fixed Shop string. currency,
        // id and iapId are passed through unchanged.
        UnityAnalyticController.Instance.SendBusinessEvent(currency, 1, id, iapId, "Shop");
    }

    public void SendPurchaseGame(string iapId)
    {
        string eventId = string.Format ("{0}:{1}:{2}",
                                       EnumAnalytic.IAP.ToString(),
                                       "PurchaseGame",
                                       iapId);
        UnityAnalyticController.Instance.SendEvent (eventId);
    }

    /// <summary>
    /// 主選單第一次選擇一個
    /// </summary>
    public void SendUISelectFirstSelect(EnumUISelect select)
    {
        // Only the first version choice per AnalyticInfo is sent, and the flag is not cleared by a
        // restart.
        if (analyticInfo.uiSelected)
        {
            return;
        }
        string eventId = string.Format("{0}:{1}:{2}"
            , EnumAnalytic.IAP.ToString()
            , "MainMenuStart"
            , select.ToString());
        UnityAnalyticController.Instance.SendEvent(eventId);
        analyticInfo.uiSelected = true;
    }

    public void SendUISelectEnter()
    {
        LogGaEvent("UI_Version", "Enter");
    }

    /// <summary>
    /// 主選單最後選擇
    /// </summary>
    public void SendUISelectResult(string iapID)
    {
        // An empty id is reported as the Free value of EnumUISelect, so IAP:MainMenuEnd:Free marks
        // a free pick. iapID must not be null, because Equals runs before the IsNullOrEmpty check
        // below.
        string eventId = string.Format("{0}:{1}:{2}"
                                           , EnumAnalytic.IAP.ToString()
                                           , "MainMenuEnd"
                                           , iapID.Equals(string.Empty) ? EnumUISelect.Free.ToString() : iapID);
        UnityAnalyticController.Instance.SendEvent(eventId);

        if (string.IsNullOrEmpty(iapID))
        {
            LogGaEvent("UI_Version", EnumUISelect.Free.ToString());
        }
        else
        {
            LogGaEvent("UI_Version", "Purchase", iapID);
        }
    }

    public void ShowShop()
    {
        LogGaEvent("UI_Shop", "Enter");
    }

    public void SendShopCloseBtn()
    {
        // Closing the shop is sent to both back ends, while opening it through ShowShop goes only
        // to Google.
        string eventId = string.Format("{0}:{1}",
                                       EnumAnalytic.IAP.ToString(),
                                       "IAPButtonClose");
        UnityAnalyticController.Instance.SendEvent(eventId);
        LogGaEvent("UI_Shop", "Leave");
    }

    public void SendShopRestoreBtn()
    {
        LogGaEvent("UI_Shop", "Restore");
    }

    public void SendShopProductBuyBtnClick(string iapItemId)
    {
        string eventId = string.Format("{0}:{1}:{2}",
                                       EnumAnalytic.IAP.ToString(),
                                       "SelectItem",
                                       iapItemId);
        UnityAnalyticController.Instance.SendEvent(eventId);
        // The Google hit uses the category UI_ShopNoTab here, not UI_Shop as in the other shop
        // methods.
        LogGaEvent("UI_ShopNoTab", "Purchase", iapItemId);
    }

    public void SendShopRedeemBtn()
    {
        // The shop redeem flow logs Enter, Confirm or Cancel, Success with the IAP id, and Fail.
        // The version-select methods below log the same steps under UI_VersionRedeem.
        LogGaEvent("UI_Redeem", "Enter");
    }

    public void SendShopRedeemConfirm(bool confirm)
    {
        LogGaEvent("UI_Redeem", confirm ? "Confirm" : "Cancel");
    }

    public void SendShopRedeemSuccess(string iapId)
    {
        LogGaEvent("UI_Redeem", "Success", iapId);
    }

    public void SendShopRedeemFailed()
    {
        LogGaEvent("UI_Redeem", "Fail");
    }

    public void SendSelectRedeemBtn()
    {
        LogGaEvent("UI_VersionRedeem", "Enter");
    }

    public void SendSelectRedeemConfirm(bool confirm)
    {
        LogGaEvent("UI_VersionRedeem", confirm ? "Confirm" : "Cancel");
    }

    public void SendSelectRedeemSuccess(string iapId)
    {
        LogGaEvent("UI_VersionRedeem", "Success", iapId);
    }

    public void SendSelectRedeemFailed()
    {
        LogGaEvent("UI_VersionRedeem", "Fail");
    }

    /// <summary>
    /// 掃描星系
    /// </summary>
    public void SendScanSolar(string solarStarId)
    {
        // The scanned system's star id is the last segment; this event is sent on every scan.
        string eventId = string.Format("{0}:{1}:{2}"
                                       , EnumAnalytic.Scan.ToString()
                                       , "Solar"
                                       , solarStarId);
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 掃描到廢棄
    /// </summary>
    public void SendScanDead()
    {
        string eventId = string.Format("{0}:{1}"
                                       , EnumAnalytic.Scan.ToString()
                                       , "Dead");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 點擊星球
    /// </summary>
    public void SendDatabase(string starId)
    {
        // The star id is used directly as the second segment, so tapping star S sends Database:S.
        string eventId = string.Format("{0}:{1}"
                                       , EnumAnalytic.Database.ToString()
                                       , starId);
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 關於我們
    /// </summary>
    public void SendAboutUs(EnumAboutUs info)
    {
        // The enum name of info becomes the second segment.
        string eventId = string.Format("{0}:{1}"
                                       , EnumAnalytic.AboutUs.ToString()
                                       , info.ToString());
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 完成 支線任務
    /// </summary>
    public void SendDoneOneSubMission(int completeSubMissionCount)
    {
        // The running count of completed side missions is the last segment, so a count of 3 gives
        // SubMission:TotalComleted:3.
        string eventId = string.Format ("{0}:{1}:{2}"
            , EnumAnalytic.SubMission.ToString ()
            , "TotalComleted"
            , completeSubMissionCount);
        UnityAnalyticController.Instance.SendEvent (eventId);
    }

    public void SendAddSubMission(string missionGroup)
    {
        // The mission group separates start and end events, so a group G produces
        // SubMission:MissionStart:G here and SubMission:MissionEnd:G on completion.
        string eventId = string.Format("{0}:{1}:{2}"
            , EnumAnalytic.SubMission.ToString()
            , "MissionStart"
            , missionGroup);
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    public void SendCompleteSubMission(string missionGroup)
    {
        string eventId = string.Format("{0}:{1}:{2}"
            , EnumAnalytic.SubMission.ToString()
            , "MissionEnd"
            , missionGroup);
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 點擊Talk 按FB
    /// </summary>
    public void SendTalkSocialFB()
    {
        string eventId = string.Format("{0}:{1}:{2}"
                                           , EnumAnalytic.Talk.ToString()
                                           , "Social"
                                           , "FB");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 點擊Talk 按twitter
    /// </summary>
    public void SendTalkSocialTwitter()
    {
        string eventId = string.Format("{0}:{1}:{2}"
            , EnumAnalytic.Talk.ToString()
            , "Social"
            , "Twitter");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 點擊Talk 按weibo
    /// </summary>
    public void SendTalkSocialWeibo()
    {
        string eventId = string.Format("{0}:{1}:{2}"
            , EnumAnalytic.Talk.ToString()
            , "Social"
            , "Weibo");
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 點擊Talk音軌
    /// </summary>
    public void SendTalkTrackID(string trackID)
    {
        // The track id becomes the second segment; this variant sends no value.
        string eventId = string.Format("{0}:{1}"
                                           , EnumAnalytic.Talk.ToString()
                                           , trackID);
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 點擊Talk音軌 並紀錄時間
    /// </summary>
    public void SendTalkTrackIDTime(string trackID, float time)
    {
        // This console line is written on every call, since it is not behind the EnableLog check.
        Debug.Log(string.Format("SendTalkTrackIDTime[{0}][{1}]", trackID, time));
        string eventId = string.Format("{0}:{1}"
                                           , EnumAnalytic.Talk.ToString()
                                           , trackID);
        // time is passed through as the event value without conversion, unlike the
        // seconds-to-minutes values sent by SendFoundStar and SendEndScreen.
        UnityAnalyticController.Instance.SendEvent(eventId, time);
    }

    /// <summary>
    /// 雲端存檔
    /// </summary>
    public void SendCloudSaveBtn(string storyId)
    {
        // The story id at save time is the last segment, and the load variant below follows the
        // same pattern.
        string eventId = string.Format("{0}:{1}:{2}"
            , EnumAnalytic.Option.ToString()
            , "SaveGame"
            , storyId);
        UnityAnalyticController.Instance.SendEvent(eventId);
    }

    /// <summary>
    /// 雲端讀檔
    /// </summary>
    public void SendCloudLoadBtn(string storyId)
    {
        string eventId = string.Format ("{0}:{1}:{2}"
                                       , EnumAnalytic.Option.ToString ()
                                       , "LoadGame"
                                       , storyId);
        UnityAnalyticController.Instance.SendEvent (eventId);
    }

    /// <summary>
    /// 第一次選項變更難度
    /// </summary>
    public void SendOptionFirstChangeGameMode(EnumDifficultyMode originMode, EnumDifficultyMode changeMode, string storyId)
    {
        // A flag ensures only the first real change is sent. Same-mode pairs return before the
        // flag is set, so they do not use up the single report.
        if(analyticInfo.firstChangeGameMode) {
            return;
        }

        // The nested switches turn the old and new mode into one label. For example, HARD to
        // VERY_EASY gives HardToVeryEasy and the id Option:HardToVeryEasy:<storyId>.
        string modeChange = "EasyToHard";
        switch(originMode) {
        case EnumDifficultyMode.EASY://正常
            switch(changeMode) {
            case EnumDifficultyMode.EASY://正常
                return;
            case EnumDifficultyMode.HARD://正常
                modeChange = "EasyToHard";
                break;
            case EnumDifficultyMode.VERY_EASY://正常
                modeChange = "EasyToVeryEasy";
                break;
            }
            break;
        case EnumDifficultyMode.HARD://正常
            switch(changeMode) {
            case EnumDifficultyMode.EASY://正常
                modeChange = "HardToEasy";
                break;
            case EnumDifficultyMode.HARD://正常
                return;
            case EnumDifficultyMode.VERY_EASY://正常
                modeChange = "HardToVeryEasy";
                break;
            }
            break;
        case EnumDifficultyMode.VERY_EASY://正常
            switch(changeMode) {
            case EnumDifficultyMode.EASY://正常
                modeChange = "VeryEasyToEasy";
                break;
            case EnumDifficultyMode.HARD://正常
                modeChange = "VeryEasyToHard";
                break;
            case EnumDifficultyMode.VERY_EASY://正常
                return;
            }
            break;
        // The PC modes are paired only with each other; choosing the same PC mode returns without
        // sending.
        case EnumDifficultyMode.PC_2:
            switch(changeMode) {
            case EnumDifficultyMode.PC_2://pc2
                return;
            case EnumDifficultyMode.PC_3:
                modeChange = "Pc2ToPc3";
                break;
            }
            break;
        case EnumDifficultyMode.PC_3:
            switch(changeMode) {
            case EnumDifficultyMode.PC_2://pc2
                modeChange = "Pc3ToPc2";
                break;
            case EnumDifficultyMode.PC_3:
                return;
            }
            break;
        }

        //1 Mode Change
        string eventId = string.Format ("{0}:{1}:{2}", 
                                        EnumAnalytic.Option.ToString (), 
                                        modeChange, 
                                        storyId);
        UnityAnalyticController.Instance.SendEvent (eventId);
        // The flag is set only after a send, and it reaches storage at the next save.
        analyticInfo.firstChangeGameMode = true;
    }

    /// <summary>
    /// Google Play 本體 故事結束
    /// </summary>
    public void SendGoogleEvent_CompleteIntro()
    {
    }

    /// <summary>
    /// Google Play 本體 難度設定
    /// </summary>
    public void SendGoogleEvent_SelectMode(EnumDifficultyMode mode)
    {
    }

    /// <summary>
    /// Google Play 本體 區域結束
    /// </summary>
    public void SendGoogleEvent_CompleteZone(EnumMissionLevel zone)
    {
    }

    /// <summary>
    /// Google Play 本體 點Phase 按綠色數字結束
    /// </summary>
    public void SendGoogleEvent_EndResultScreen()
    {
    }
    
    /// <summary>
    /// Google Play 本體 結束選單繼續 結束Bonus
    /// </summary>
    public void SendGoogleEvent_EndMenuContinue()
    {
    }

    /// <summary>
    /// Google Play 本體 結束選單繼續 結束Bonus
    /// </summary>
    public void SendGoogleEvent_EndBonus()
    {
    }

    /// <summary>
    /// Returns the mission id of the star the hint system is processing. It is empty when hints are
    /// not in progress or when GoogleDataManager has no data for nowStarId. Otherwise it returns
    /// whatever missionId that data holds, and callers treat null and empty alike through
    /// IsNullOrEmpty.
    /// </summary>
    private string GetCurrentMissionId()
    {
        if (!Singleton<HintV2Manager>.Instance.hintV2Info.isProcess) return string.Empty;
        StarGoogleData starGoogleData = Singleton<GoogleDataManager>.Instance.starGoogleDataView.GetData(Singleton<HintV2Manager>.Instance.hintV2Info.nowStarId);
        if (starGoogleData == null) return string.Empty;
        return starGoogleData.missionId;
    }

    /// <summary>
    /// Checks and records in one step. The first call with a key adds it and returns false, and
    /// every later call returns true until the set is cleared. Any call counts, so calling this
    /// only to test a key also marks that key as sent.
    /// </summary>
    private bool CheckOnceSentEvent(string eventName)
    {
        if (analyticInfo.sentOnceEvents.Contains(eventName))
        {
            return true;
        }
        analyticInfo.sentOnceEvents.Add(eventName);
        return false;
    }

    private void LogGaEvent(string category, string action)
    {
        if (EnableLog)
        {
            Debug.Log(string.Format("[Analytic GAV4] Category={0}, Action={1}", category, action));
        }
        // The hit is built with EventHitBuilder from category and action only, then handed to
        // googleAnalytics.
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory(category)
            .SetEventAction(action));
    }

    private void LogGaEvent(string category, string action, long value)
    {
        if (EnableLog)
        {
            Debug.Log(string.Format("[Analytic GAV4] Category={0}, Action={1}, Value={2}", category, action, value));
        }
        // Same as the two-argument overload, plus a numeric event value.
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory(category)
            .SetEventAction(action)
            .SetEventValue(value));
    }

    /// <summary>
    /// Returns true when the hit was skipped and false when it was logged. Callers such as
    /// SendRoomProp rely on true meaning the hit was already sent.
    /// </summary>
    private bool LogGaOnceEvent(string eventId, string category, string action)
    {
        if (CheckOnceSentEvent(eventId))
        {
            if (EnableLog)
            {
                Debug.Log(string.Format("[Analytic GAV4] OnceEventId={0} (Skip)", eventId));
            }
            return true;
        }
        if (EnableLog)
        {
            Debug.Log(string.Format("[Analytic GAV4] OnceEventId={0} (First)", eventId));
        }
        LogGaEvent(category, action);
        return false;
    }

    private void LogGaEvent(string category, string action, string label)
    {
        if (EnableLog)
        {
            Debug.Log(string.Format("[Analytic GAV4] Category={0}, Action={1}, Label={2}", category, action, label));
        }
        // Label variant, used to attach story, mission, IAP or mode ids to a hit.
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory(category)
            .SetEventAction(action)
            .SetEventLabel(label));
    }

    /// <summary>
    /// Same check-then-log flow as the three-argument overload, but it forwards the label to the
    /// Google hit.
    /// </summary>
    private bool LogGaOnceEvent(string eventId, string category, string action, string label)
    {
        if (CheckOnceSentEvent(eventId))
        {
            if (EnableLog)
            {
                Debug.Log(string.Format("[Analytic GAV4] OnceEventId={0} (Skip)", eventId));
            }
            return true;
        }
        if (EnableLog)
        {
            Debug.Log(string.Format("[Analytic GAV4] OnceEventId={0} (First)", eventId));
        }
        LogGaEvent(category, action, label);
        return false;
    }

    /// <summary>
    /// The once-key and the screen name are separate arguments, so the key can carry a prefix while
    /// the screen is logged under the bare name. SendProgressionStart passes #Screen.S as the key
    /// and S as the screen.
    /// </summary>
    private bool LogGaOnceScreen(string eventId, string screenName)
    {
        if (CheckOnceSentEvent(eventId))
        {
            if (EnableLog)
            {
                Debug.Log(string.Format("[Analytic GAV4] OnceEventId={0} (Skip)", eventId));
            }
            return true;
        }
        if (EnableLog)
        {
            Debug.Log(string.Format("[Analytic GAV4] OnceEventId={0} (First)", eventId));
            Debug.Log(string.Format("[Analytic GAV4] ScreenName={0}", screenName));
        }
        googleAnalytics.LogScreen(screenName);
        return false;
    }
}
