/*
 * Runs a staged hint that points the player toward one mission star, moving from STATE_1 through
 * STATE_2 to STATE_3 as timers run out. The hint's progress lives in a HintV2Info that is saved
 * and loaded under a fixed key, so it survives restarts, and the elapsed real time is also checked
 * when the app returns from pause. A caller outside this class must invoke OnUpdate and
 * OnFixedUpdate each frame; Unity itself only drives the guide-button cooldown in FixedUpdate.
 * ResetTargetStarBaseData resolves the star, tile and coordinate data that the screen and distance
 * checks read. Nothing is drawn here: arrows, lock markers, filters and the guide button are
 * driven only through the public Action events.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using SolvoVik.Utilities.Template;

#region FormerData&Setting
/// <summary>
/// Persisted progress of the current hint; every field is written back through SaveHintV2Info.
/// </summary>
[Serializable]
public class HintV2Info
{
    public bool isProcess;//是否在提示狀態
    /// <summary>
    /// Empty means no target, and ResetTargetStarBaseData then skips the lookup; the value is
    /// compared in AddNewHintV2 and CompleteHintV2.
    /// </summary>
    public string nowStarId = string.Empty;
    /// <summary>
    /// When false, OnFixedUpdate stops counting nextStateTimer, so the hint stays in its current
    /// state.
    /// </summary>
    public bool hasNextState;
    public EnumHintV2State nowState;
    /// <summary>
    /// Seconds left before NextHintV2State runs, reduced by fixedDeltaTime.
    /// </summary>
    public float nextStateTimer;
    /// <summary>
    /// Countdown between arrow triggers in STATE_2.
    /// </summary>
    public float directTimer;
    /// <summary>
    /// Countdown between automatic lock displays in STATE_2 and STATE_3.
    /// </summary>
    public float lockTimer;
    /// <summary>
    /// DateTime.Now.Ticks when the hint started, so real time that passes while the app is paused
    /// is counted too.
    /// </summary>
    public long startTicks;
}

/// <summary>
/// Pairs an EnumHintV2State with a float value through the generic template.
/// </summary>
[Serializable]
public class HintV2Setting : EnumObjectTemplate<EnumHintV2State, float> {}

#endregion

public class HintV2Manager : Singleton<HintV2Manager>
{
    /// <summary>
    /// Both loading and saving use this key, so changing it leaves any existing save unread.
    /// </summary>
    private const string hintV2Key = "HINTV2";
    /// <summary>
    /// Set only by ResetTargetStarBaseData; it stays null when there is no star id or the lookup
    /// fails, and the screen logic is then skipped.
    /// </summary>
    public StarBaseData targetStarBaseData;
    private SpaceTileBase targetTile;
    private CoordinateInfo targetCoordinateInfo;
    /// <summary>
    /// Holds at most the single target: ResetTargetStarBaseData clears it and adds one entry. The
    /// same list instance is handed to the lock UI on every call.
    /// </summary>
    private List<StarBaseData> showLockStarBaseDatas = new List<StarBaseData>();
    
    // UI Event
    public Action<bool> onShowDirect;
    public Action<Vector3> onDirectStar;
    public Action<EnumHintV2State> onSetTriggerDirect;
    public Action<List<StarBaseData>> onSetLockStarsPos;
    public Action<bool, List<StarBaseData>> onShowLock;
    public Action<bool, bool> onShowHintFilter;
    public Action<bool, EnumHintV2State> onShowGuideBtn;
    public Action<float> onGuideBtnCooldown;
    public Action<StarBaseData> onResetTarget;

    /// <summary>
    /// Counts down in FixedUpdate and may go below zero; ActiveHintV2 sets it to the full cooldown.
    /// </summary>
    [ReadOnly]
    private float guideCDTimer;
    [SerializeField]
    private bool enableDirect;
    [SerializeField]
    private bool enableLock;
    /// <summary>
    /// Set to true only by pressing the guide button in STATE_3. Once set, CheckMamual lets the
    /// automatic hint run and ResetGuideBtn hides the button.
    /// </summary>
    [SerializeField]
    private bool enableFinalState;
    /// <summary>
    /// One-shot flag, so the guide sound plays only on the first arrow or lock shown after each
    /// ResetGenral.
    /// </summary>
    private bool firstAudioActive;

    [SerializeField]
    private HintV2Info _HintV2Info;
    /// <summary>
    /// Loads lazily and falls back to a fresh instance when no save exists, so callers never get
    /// null.
    /// </summary>
    public HintV2Info hintV2Info
    {
        get
        {
            if (_HintV2Info == null)
            {
                _HintV2Info = TSSaveUtil.Instance.LoadFile<HintV2Info>(hintV2Key);
                if (_HintV2Info == null)
                {
                    _HintV2Info = new HintV2Info();
                }
            }
            return _HintV2Info;
        }
    }
    void Awake()
    {
        // May store null when nothing is saved; the property getter then tries again and creates a
        // new instance.
        _HintV2Info = TSSaveUtil.Instance.LoadFile<HintV2Info>(hintV2Key);
    }

    void FixedUpdate()
    {
        // Reports cooldown progress from 0 to 1. For example, with a 10 s cooldown and 4 s left
        // the value is 1 - 4/10 = 0.6. Once the timer reaches zero it reports 1 on every step.
        guideCDTimer -= Time.fixedDeltaTime;
        if(guideCDTimer > 0)
        {
            float value = 1 - guideCDTimer / TSRootBehaviour<GameDataController>.Instance.guideBtnCooldown;
            if (onGuideBtnCooldown != null)
            {
                onGuideBtnCooldown(value);
            }
        }
        else
        {
            if (onGuideBtnCooldown != null)
            {
                onGuideBtnCooldown(1);
            }
        }
    }

    #region Save/Load

    /// <summary>
    /// Throws away the current hint and overwrites the saved copy with empty defaults.
    /// </summary>
    public void InitHintV2Info()
    {
        _HintV2Info = new HintV2Info();
        SaveHintV2Info();
    }
    public void SaveHintV2Info()
    {
        TSSaveUtil.Instance.SaveFile(hintV2Info, hintV2Key);
    }
    #endregion

    #region Notify
    /// <summary>
    /// When pausing, it saves and schedules a local notification for the time left in the interval.
    /// For example, an interval of 600 s started 450 s ago gives 150 s. A negative result schedules
    /// nothing, and very easy mode never schedules one.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            SaveHintV2Info();
            if (hintV2Info.isProcess && SaveInfoManager.Instance.optionInfo.difficultyMode != EnumDifficultyMode.VERY_EASY)
            {
                // The tick difference becomes a TimeSpan so it can be read in seconds; one tick is
                // 100 ns.
                TimeSpan span = new TimeSpan(DateTime.Now.Ticks - hintV2Info.startTicks);
                double leftTime = TSRootBehaviour<GameDataController>.Instance.foundStarIntervalSec - span.TotalSeconds;
                if (leftTime >= 0)
                {
                    Debug.Log("leftTime:" + leftTime);
                    TSRootBehaviour<MainController>.Instance.notificationCtrl.SetGuideNotification(leftTime);
                }
            }
        }
        else
        {
            // On resume, any pending guide notification is cancelled whether or not one was set.
            TSRootBehaviour<MainController>.Instance.notificationCtrl.CleanGuideNotification();
            // Time spent in the background counts, so if the interval ran out while paused the
            // hint skips straight to the final state, unless it is there already or very easy
            // mode keeps it from escalating.
            TimeSpan span = new TimeSpan(DateTime.Now.Ticks - hintV2Info.startTicks);
            if (hintV2Info.isProcess && hintV2Info.nowState != EnumHintV2State.STATE_3
                && SaveInfoManager.Instance.optionInfo.difficultyMode != EnumDifficultyMode.VERY_EASY
                && span.TotalSeconds >= TSRootBehaviour<GameDataController>.Instance.foundStarIntervalSec)
            {
                AnalyticManager.Instance.SendHintV2NotificationState3(hintV2Info.nowStarId);
                JumpToFinalState();
            }
        }
    }
    #endregion

    #region Realtime UIControl
    /// <summary>
    /// Called each frame from outside this class. It pushes the lock positions, then, unless manual
    /// mode holds, counts lockTimer down and draws a new random interval for the current state when
    /// it expires. STATE_1 draws no interval, so the timer stays at or below zero and ShowLock runs
    /// every frame. Because ResetLock keeps enableLock false in STATE_1, that call hides the lock.
    /// </summary>
    public void OnUpdate()
    {
        if (hintV2Info.isProcess && targetStarBaseData != null && targetStarBaseData.starBase != null)
        {
            if (onSetLockStarsPos != null)
            {
                // Positions are updated before the manual check, so markers that are already shown
                // keep following the star in manual mode.
                onSetLockStarsPos(showLockStarBaseDatas);
            }
            // In manual mode the lock appears only through ActiveHintV2, never from this timer.
            if (CheckMamual())
            {
                return;
            }
            hintV2Info.lockTimer -= Time.deltaTime;
            if (hintV2Info.lockTimer <= 0)
            {
                switch (hintV2Info.nowState)
                {
                    case EnumHintV2State.STATE_2:
                        // Random.Range for floats includes both the minimum and the maximum.
                        hintV2Info.lockTimer = UnityEngine.Random.Range(TSRootBehaviour<GameDataController>.Instance.lockState2MinTime, TSRootBehaviour<GameDataController>.Instance.lockState2MaxTime);
                        break;
                    case EnumHintV2State.STATE_3:
                        hintV2Info.lockTimer = UnityEngine.Random.Range(TSRootBehaviour<GameDataController>.Instance.lockState3MinTime, TSRootBehaviour<GameDataController>.Instance.lockState3MaxTime);
                        break;
                }
               
                ShowLock(true);
            }
        }
    }

    /// <summary>
    /// Runs the state timer first and then the screen logic.
    /// </summary>
    public void OnFixedUpdate()
    {
        if (hintV2Info.isProcess)
        {
            if (hintV2Info.hasNextState)
            {
                hintV2Info.nextStateTimer -= Time.fixedDeltaTime;
                // NextHintV2State returns early while a space dialogue is showing. The timer then
                // stays at or below zero, so the change is retried on the next step.
                if (hintV2Info.nextStateTimer <= 0)
                {
                    NextHintV2State();
                }
            }
            if (targetStarBaseData != null)
            {
                // On screen, the arrow is always hidden. Off screen, the arrow is aimed before the
                // manual check and then shown only if the hint is automatic.
                if (IsStarInScreen())
                {
                    //Target is in Screen
                    ShowDirect(false);
                    if (CheckMamual())
                    {
                        return;
                    }
                    // A null starBase means the star is not instantiated in the scene, so the
                    // filter hint is shown in its place once past STATE_1.
                    if (targetStarBaseData.starBase == null && hintV2Info.nowState != EnumHintV2State.STATE_1)
                    {
                        if (onShowHintFilter != null)
                        {
                            onShowHintFilter(true, false);
                        }
                    }
                    else
                    {
                        if (onShowHintFilter != null)
                        {
                            onShowHintFilter(false, false);
                        }
                    }
                }
                else
                {
                    //Target is out Screen
                    if (targetStarBaseData.starBase != null)
                    {
                        if (onDirectStar != null)
                        {
                            // An instantiated star is followed by its live transform; otherwise
                            // the tile works out where the star is now.
                            onDirectStar(targetStarBaseData.starBase.cacheTrans.position);
                        }
                    }
                    else
                    {
                        if (targetTile != null)
                        {
                            if (onDirectStar != null)
                            {
                                onDirectStar(targetTile.GetStarBaseDataNowWorldPos(targetStarBaseData));
                            }
                        }
                    }
                    // The arrow target above still updates in manual mode; only showing and
                    // triggering it stop here.
                    if (CheckMamual())
                    {
                        return;
                    }
                    ShowDirect(true);
                    if (onShowHintFilter != null)
                    {
                        onShowHintFilter(false, false);
                    }
                    switch (hintV2Info.nowState)
                    {
                        // STATE_2 triggers the arrow on a random interval, while STATE_3 triggers
                        // it on every fixed step.
                        case EnumHintV2State.STATE_2:
                            hintV2Info.directTimer -= Time.fixedDeltaTime;
                            if (hintV2Info.directTimer <= 0)
                            {
                                // ResetGenral sets directTimer to zero, so the first trigger after
                                // a reset fires at once.
                                hintV2Info.directTimer = UnityEngine.Random.Range(TSRootBehaviour<GameDataController>.Instance.directMinTime, TSRootBehaviour<GameDataController>.Instance.directMaxTime);

                                if (onSetTriggerDirect != null)
                                {
                                    onSetTriggerDirect(hintV2Info.nowState);
                                }
                            }
                            break;
                        case EnumHintV2State.STATE_3:
                            if (onSetTriggerDirect != null)
                            {
                                onSetTriggerDirect(hintV2Info.nowState);
                            }
                            break;
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Returns true, meaning manual mode, for EASY, HARD, PC_2 and PC_3, unless the guide button
    /// has enabled the final state. In manual mode the automatic arrow, lock and filter stop, and
    /// NextHintV2State skips its dialogue.
    /// </summary>
    private bool CheckMamual()
    {
        if (!enableFinalState)
        {
            if (SaveInfoManager.Instance.optionInfo.difficultyMode == EnumDifficultyMode.EASY
                || SaveInfoManager.Instance.optionInfo.difficultyMode == EnumDifficultyMode.HARD
                || SaveInfoManager.Instance.optionInfo.difficultyMode == EnumDifficultyMode.PC_2
                || SaveInfoManager.Instance.optionInfo.difficultyMode == EnumDifficultyMode.PC_3)
            {
                return true;
            }
        }
        return false;
    }

    #region GuideButton
    /// <summary>
    /// Guide button handler. Everything happens in the dialogue callback, which runs after the
    /// dialogue or at once if a space dialogue is already showing. STATE_3 sets enableFinalState,
    /// so the automatic logic takes over from then on. STATE_1 falls into the default branch.
    /// </summary>
    public void ActiveHintV2()
    {
        ShowHintV2Dialog(true, () =>
        {
            switch (hintV2Info.nowState)
            {
                case EnumHintV2State.STATE_2:
                default:
                    {
                        if (hintV2Info.isProcess)
                        {
                            AnalyticManager.Instance.SendHintV2HudState2(hintV2Info.nowStarId);
                        }
                        ResetGenral(false);
                    }
                    break;
                case EnumHintV2State.STATE_3:
                    {
                        if (hintV2Info.isProcess)
                        {
                            AnalyticManager.Instance.SendHintV2HudState3(hintV2Info.nowStarId);
                        }
                        ResetGenral(true);
                    }
                    break;
            }
            
            // Must come after ResetGenral, which sets guideCDTimer to zero; otherwise the cooldown
            // would never start.
            guideCDTimer = TSRootBehaviour<GameDataController>.Instance.guideBtnCooldown;
            if (hintV2Info.isProcess)
            {
                if (targetStarBaseData != null)
                {
                    // Only STATE_2 gets an immediate lock or arrow here. STATE_3 relies on the
                    // per-frame logic, which the now-enabled final state lets run.
                    if (hintV2Info.nowState == EnumHintV2State.STATE_2)
                    {
                        if (IsStarInScreen())
                        {
                            if (targetStarBaseData.starBase == null)
                            {
                                if (onShowHintFilter != null)
                                {
                                    onShowHintFilter(true, true);
                                }
                            }
                            else
                            {
                                ShowLock(true);
                            }
                        }
                        else
                        {
                            ShowDirect(true);
                            if (onSetTriggerDirect != null)
                            {
                                onSetTriggerDirect(hintV2Info.nowState);
                            }
                        }
                    }
                }
            }
        });
    }
    
    /// <summary>
    /// Clears every target field and then resolves, in order, star id to star data, to tile, to
    /// coordinate info. Each step stops with an error log on null and leaves the later fields null.
    /// onResetTarget fires only when all three are found.
    /// </summary>
    public void ResetTargetStarBaseData()
    {
        targetStarBaseData = null;
        showLockStarBaseDatas.Clear();
        targetTile = null;
        targetCoordinateInfo = null;
        if (!Singleton<HintV2Manager>.Instance.hintV2Info.nowStarId.Equals(string.Empty))
        {
            targetStarBaseData = TSRootBehaviour<GameController>.Instance.spaceCtrl.GetStarBaseData(hintV2Info.nowStarId);
            if (targetStarBaseData != null)
            {
                showLockStarBaseDatas.Add(targetStarBaseData);
                targetTile = TSRootBehaviour<GameController>.Instance.spaceCtrl.GetSpaceTileBase(targetStarBaseData);
                if (targetTile != null)
                {
                    targetCoordinateInfo = TSRootBehaviour<GameController>.Instance.spaceCtrl.GetCoordinateInfoForMissionHint(targetStarBaseData.worldPos);
                    if (targetCoordinateInfo != null)
                    {
                        if (onResetTarget != null)
                        {
                            onResetTarget(targetStarBaseData);
                        }
                    }
                    else
                    {
                        Debug.LogError("HintV2Manager ResetStarBaseData targetCoordinateInfo null");
                    }
                }
                else
                {
                    Debug.LogError("HintV2Manager ResetStarBaseData targetTile null");
                }
            }
            else
            {
                Debug.LogError("HintV2Manager ResetStarBaseData targetStarBaseData null: " + hintV2Info.nowStarId);
            }
        }
    }

    /// <summary>
    /// Sets both timers to zero so the first arrow and lock show at once, and sets the guide
    /// cooldown to zero so the button is ready. enableFinalState must be set before ResetGuideBtn,
    /// which reads it.
    /// </summary>
    private void ResetGenral(bool enableFinal = false)
    {
        hintV2Info.directTimer = 0;
        hintV2Info.lockTimer = 0;
        guideCDTimer = 0;
        enableFinalState = enableFinal;
        firstAudioActive = true;
        ResetDirect(true);
        ResetLock(true);
        ResetGuideBtn();
    }
    public void ResetDirect(bool isEnable = true)
    {
        // STATE_1 forces the arrow off whatever the argument says.
        if(hintV2Info.nowState == EnumHintV2State.STATE_1)
        {
            enableDirect = false;
        }
        else
        {
            enableDirect = isEnable;
        }
    }
    /// <summary>
    /// Same rule as ResetDirect: STATE_1 always turns the lock off.
    /// </summary>
    public void ResetLock(bool isEnable = true)
    {
        if (hintV2Info.nowState == EnumHintV2State.STATE_1)
        {
            enableLock = false;
        }
        else
        {
            enableLock = isEnable;
        }
    }
    /// <summary>
    /// The button is shown only while a hint runs, the final state is not enabled, the mode is not
    /// very easy, and the state is STATE_2 or STATE_3. Any other state fires no event.
    /// </summary>
    public void ResetGuideBtn()
    {
        if (!hintV2Info.isProcess)
        {
            if (onShowGuideBtn != null)
            {
                onShowGuideBtn(false, hintV2Info.nowState);
            }
            return;
        }
        if (enableFinalState || SaveInfoManager.Instance.optionInfo.difficultyMode == EnumDifficultyMode.VERY_EASY)
        {
            if (onShowGuideBtn != null)
            {
                onShowGuideBtn(false, hintV2Info.nowState);
            }
        }
        else
        {
            switch (hintV2Info.nowState)
            {
                    case EnumHintV2State.STATE_1:
                    if (onShowGuideBtn != null)
                    {
                        onShowGuideBtn(false, hintV2Info.nowState);
                    }
                    break;
                case EnumHintV2State.STATE_2:
                case EnumHintV2State.STATE_3:
                    if (onShowGuideBtn != null)
                    {
                        onShowGuideBtn(true, hintV2Info.nowState);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// In STATE_2 and STATE_3 this only turns the flags back on; the actual showing is left to
    /// OnUpdate, OnFixedUpdate or the guide button.
    /// </summary>
    public void ShowHintV2UI()
    {
        ResetGuideBtn();
        if (!hintV2Info.isProcess)
        {
            ShowDirect(false);
            ShowLock(false);
            return;
        }
        switch (hintV2Info.nowState)
        {
            case EnumHintV2State.STATE_1:
                ShowDirect(false);
                ShowLock(false);
                break;
            case EnumHintV2State.STATE_2:
                enableDirect = true;
                enableLock = true;
                break;
            case EnumHintV2State.STATE_3:
                enableDirect = true;
                enableLock = true;
                break;
        }
    }
    #endregion

    #region State
    /// <summary>
    /// Linear search that returns the first entry whose state matches. Without a match it returns
    /// 20, so the state timer then runs for 20 seconds.
    /// </summary>
    public float GetHintV2SettingTime(EnumHintV2State state)
    {
        for (int i = 0; i < TSRootBehaviour<GameDataController>.Instance.hintV2Setting.Length; i++)
        {
            if (TSRootBehaviour<GameDataController>.Instance.hintV2Setting[i].type.Equals(state))
            {
                return TSRootBehaviour<GameDataController>.Instance.hintV2Setting[i].item;
            }
        }
        return 20;
    }
    /// <summary>
    /// Hint新的目標
    /// </summary>
    public bool AddNewHintV2(string newStarId, string newMissionGroup)
    {
        // Choosing the same star again returns false without restarting timers or analytics.
        if (hintV2Info.nowStarId.Equals(newStarId))
        {
            //Hint同一顆Star不持續
            Debug.Log("HintV2Manager AddNewHintV2 is same StarId: " + newStarId);
            return false;
        }

        hintV2Info.hasNextState = true;
        hintV2Info.isProcess = true;
        hintV2Info.nowStarId = newStarId;
        // The state is set to STATE_1 before ResetGenral, so ResetDirect and ResetLock turn the
        // arrow and lock off.
        hintV2Info.nowState = EnumHintV2State.STATE_1;
        if (SaveInfoManager.Instance.CheckProgress(EnumGameProgress.HINT_SECTION))
        {
            // Once HINT_SECTION progress is reached, the first stage lasts for the
            // STATE_FOR_LAUNCH setting instead of the STATE_1 one.
            hintV2Info.nextStateTimer = GetHintV2SettingTime(EnumHintV2State.STATE_FOR_LAUNCH);
        }
        else
        {
            hintV2Info.nextStateTimer = GetHintV2SettingTime(EnumHintV2State.STATE_1);
        }
        // Restarts the real-time clock that OnApplicationPause measures against.
        hintV2Info.startTicks = DateTime.Now.Ticks;

        SaveHintV2Info();
        ResetTargetStarBaseData();
        ResetGenral(false);

        if (onShowHintFilter != null)
        {
            onShowHintFilter(false, false);
        }

        return true;
    }

    /// <summary>
    /// Picks the first mission that is not done, is not in the Sub group and whose star is not the
    /// current target. A mission that matches the current target is passed over, so the hint moves
    /// to the next qualifying star. Missions with no data are logged and skipped. If nothing
    /// qualifies, the state is left as it was.
    /// </summary>
    public void FindNewStarId(List<MissionInfo> missionInfos)
    {
        for (int i = 0; i < missionInfos.Count; i++)
        {
            if (!missionInfos[i].isDone)
            {
                MissionData missionData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionData(missionInfos[i].missionId);
                if (missionData == null)
                {
                    Debug.LogError("HintV2Manager FindNewStarId missionData null: " + missionInfos[i].starId);
                }
                else
                {
                    if (missionData.group == EnumStarGroup.Sub)
                    {
                        continue;
                    }
                    if (AddNewHintV2(missionInfos[i].starId, missionData.missionGroup))
                    {
                        Debug.Log("HintV2Manager FindNewStarId NewStarId: " + missionInfos[i].starId);
                        SaveHintV2Info();
                        return;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }
        Debug.Log("HintV2Manager FindNewStarId no NewStarId");
    }
    /// <summary>
    /// Ignores any star other than the current one. nowStarId is kept, so AddNewHintV2 will not
    /// start this star again.
    /// </summary>
    public bool CompleteHintV2(string doneStarId)
    {
        if (!hintV2Info.nowStarId.Equals(doneStarId))
        {
            return false;
        }
        switch (hintV2Info.nowState)
        {
            case EnumHintV2State.STATE_2:
                AnalyticManager.Instance.SendHintV2CompleteInState2(hintV2Info.nowStarId);
                break;
            case EnumHintV2State.STATE_3:
                AnalyticManager.Instance.SendHintV2CompleteInState3(hintV2Info.nowStarId);
                break;
        }
        hintV2Info.isProcess = false;
        Debug.Log("HintV2Manager CompleteHintV2 Done: " + doneStarId);
        SaveHintV2Info();
        return true;
    }

    /// <summary>
    /// A STATE_1 hint escalates to STATE_2 and a STATE_2 hint jumps to the final state. STATE_3 has
    /// no case, and hasNextState is already false there.
    /// </summary>
    public void NextHintV2State()
    {
        if (TSRootBehaviour<UIRootController>.Instance.CheckSpaceDialogueShow())
        {
            return;
        }

        if (SaveInfoManager.Instance.CheckProgress(EnumGameProgress.HINT_SECTION))
        {
            // With HINT_SECTION progress, the section view is reset on every escalation attempt
            // that passes the dialogue check.
            TSRootBehaviour<GameController>.Instance.spaceCtrl.ResetHintSection(true);
        }

        switch (hintV2Info.nowState)
        {
            case EnumHintV2State.STATE_1:
                hintV2Info.nowState = EnumHintV2State.STATE_2;
                if(SaveInfoManager.Instance.optionInfo.difficultyMode == EnumDifficultyMode.VERY_EASY)
                {
                    // Very easy mode stops the countdown, so the hint stays in STATE_2.
                    hintV2Info.hasNextState = false;
                }
                else
                {
                    hintV2Info.hasNextState = true;
                }
                hintV2Info.nextStateTimer = GetHintV2SettingTime(hintV2Info.nowState);
                AnalyticManager.Instance.SendHintV2State2(hintV2Info.nowStarId);
                if (CheckMamual())
                {
                    ResetGenral(false);
                }
                else
                {
                    ShowHintV2Dialog(true, () =>
                    {
                        ResetGenral(false);
                    });
                }
                break;
            case EnumHintV2State.STATE_2:
                AnalyticManager.Instance.SendHintV2State3(hintV2Info.nowStarId);
                JumpToFinalState();
                break;
        }
    }

    [ContextMenu("JumpToFinalState")]
    public void JumpToFinalState()
    {
        Debug.Log("JumpToFinalState");
        hintV2Info.nowState = EnumHintV2State.STATE_3;
        hintV2Info.hasNextState = false;
        enableFinalState = false;
        ResetGenral(false);
    }
    #endregion

    #region UIHelper
    /// <summary>
    /// Compares the squared distance of the star from the world origin against a squared threshold,
    /// which avoids a square root. For example, a threshold of 100 and a star at (6, 8, 0) give 36
    /// + 64 = 100, which counts as close.
    /// </summary>
    bool IsNoSectionTargetClose()
    {
        if (targetStarBaseData != null && targetStarBaseData.starBase != null)
        {
            if ((TSRootBehaviour<GameDataController>.Instance.sqrHintV2CloseDis) >= targetStarBaseData.starBase.transform.position.sqrMagnitude)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 目前checkStar在視線影響範圍
    /// </summary>
    bool IsStarInScreen()
    {
        if (targetStarBaseData != null && targetTile != null)
        {
            Vector3 pos = targetTile.GetStarBaseDataNowWorldPos(targetStarBaseData);
            if (Mathf.Abs(pos.x) <= TSRootBehaviour<GameDataController>.Instance.screenUniteX
                && Mathf.Abs(pos.y) <= TSRootBehaviour<GameDataController>.Instance.screenUniteY)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// NowView:Section(Sector/Ring) > Space(HintV2_3)
    /// </summary>
    void ShowHintV2Dialog(bool isShow, Action callback)
    {
        string locKey = string.Empty;
        bool enableLisa = false;
        if (SaveInfoManager.Instance.CheckProgress(EnumGameProgress.HEROINE_SHOW)) enableLisa = true;
        if (isShow)
        {
            if (!TSRootBehaviour<UIRootController>.Instance.CheckSpaceDialogueShow())
            {
                switch (CheckDistanceBySection())
                {
                    case EnumCheckDistanceBySection.NOSECTION_CLOSE:
                        {
                            switch (hintV2Info.nowState)
                            {
                                case EnumHintV2State.STATE_2:
                                    locKey = "GuideP2InUnknownSection";
                                    break;
                                case EnumHintV2State.STATE_3:
                                    locKey = "GuideP3InUnknownSection";
                                    break;
                            }
                        }
                        break;
                    case EnumCheckDistanceBySection.SECTION_CLOSE:
                        {
                            switch (hintV2Info.nowState)
                            {
                                case EnumHintV2State.STATE_2:
                                    locKey = "GuideP2InSection";
                                    break;
                                case EnumHintV2State.STATE_3:
                                    locKey = "GuideP3InSection";
                                    break;
                            }
                        }
                        break;
                    case EnumCheckDistanceBySection.SECTION_FAR:
                    case EnumCheckDistanceBySection.NOSECTION_FAR:
                        {
                            switch (hintV2Info.nowState)
                            {
                                case EnumHintV2State.STATE_2:
                                    locKey = "GuideP2Far";
                                    break;
                                case EnumHintV2State.STATE_3:
                                    locKey = "GuideP3Far";
                                    break;
                            }
                            break;
                        }
                }
                if (enableLisa)
                {
                    locKey += "_Lisa";
                }
                else
                {
                    locKey += "_Emeth";
                }
                TSRootBehaviour<UIRootController>.Instance.ShowSpaceDiaglogueRealTime(
                    Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(locKey)
                    , 3.5f, callback);
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }
        else
        {
            TSRootBehaviour<UIRootController>.Instance.ShowOffSpaceDialogueRealTime();
        }
    }
    /// <summary>
    /// An empty areaLocKey means the target is in no named section, so the world-origin distance
    /// decides. Otherwise the target is close only when the section on view has the same key.
    /// </summary>
    private EnumCheckDistanceBySection CheckDistanceBySection()
    {
        if(targetCoordinateInfo != null)
        {
            if (targetCoordinateInfo.areaLocKey.Equals(string.Empty))
            {
                if (IsNoSectionTargetClose())
                {
                    return EnumCheckDistanceBySection.NOSECTION_CLOSE;
                }
                else
                {
                    return EnumCheckDistanceBySection.NOSECTION_FAR;
                }
            }
            else
            {
                CoordinateInfo onViewCordinateInfo = TSRootBehaviour<GameController>.Instance.spaceCtrl.coordiateCtrl.GetCoordinateInfoForSpace();
                if (onViewCordinateInfo != null && targetCoordinateInfo.areaLocKey.Equals(onViewCordinateInfo.areaLocKey))
                {
                    return EnumCheckDistanceBySection.SECTION_CLOSE;
                }
                else
                {
                    return EnumCheckDistanceBySection.SECTION_FAR;
                }
            }
        }
        else
        {
            return EnumCheckDistanceBySection.ERROR;
        }
    }
    /// <summary>
    /// The arrow is shown only when both the caller and enableDirect allow it; any other case hides
    /// it.
    /// </summary>
    void ShowDirect(bool isShow)
    {
        if (enableDirect && isShow)
        {
            CheckFirstAudio();
            if (onShowDirect != null)
            {
                onShowDirect(true);
            }
        }
        else
        {
            if (onShowDirect != null)
            {
                onShowDirect(false);
            }
        }
    }
    /// <summary>
    /// Same gating as ShowDirect, using enableLock and the lock event.
    /// </summary>
    void ShowLock(bool isShow)
    {
        if (enableLock && isShow)
        {
            CheckFirstAudio();
            if (onShowLock != null)
            {
                onShowLock(true, showLockStarBaseDatas);
            }
        }
        else
        {
            if (onShowLock != null)
            {
                onShowLock(false, showLockStarBaseDatas);
            }
        }
    }
    void CheckFirstAudio()
    {
        if (firstAudioActive)
        {
            firstAudioActive = false;
            TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.GuideArror);
        }
    }
    #endregion
    #region Setting
    /// <summary>
    /// Clearing the id lets FindNewStarId pick any star again. The target fields stay as they are,
    /// but the per-frame logic stops because isProcess is false.
    /// </summary>
    public void ResetHintV2ByOptionChange()
    {
        hintV2Info.nowStarId = string.Empty;
        hintV2Info.isProcess = false;
        
        SaveHintV2Info();
        ResetGuideBtn();
    }
    #endregion
}
