/*
 * Runs the in-space heads-up display. On-screen buttons (back, scan, mission, reposition, filter)
 * and the matching key events from PlatformControllerManager lead to the same handlers. Each key
 * event is gated by camera-movement permission, the tutorial flags and a canvas alpha other than
 * 0. Show hides every HUD element and then turns on only the set the given tutorial level asks
 * for; only the full HUD runs the entry effect. StartGameTutorial and EndGameTutorial are called
 * in pairs: they set and clear the flags and tutorialCallback that the handlers read. A fixed-step
 * timer started by ResetHUDTarget brings back the mission prompt when no hint target exists.
 */
#define DEF_DISABLE_DEBUGLOG

using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class UIHUDController : TSBaseBehaviour
{
    public GameObject backBtn;
    /// <summary>
    /// Picks the PC or mobile scan button from PlatformManager.nowPlatform on every read, so
    /// callers reach the button for the running platform.
    /// </summary>
    public UIScanBtnController scanCtrl
    {
        get
        {
            if (PlatformManager.nowPlatform == EnumPlatform.PC)
                return scanPCCtrl;
            else
                return scanMobileCtrl;
        }
    }

    public UIScanBtnController scanMobileCtrl;
    public UIScanBtnController scanPCCtrl;

    // 補事件用. 
    public event System.Action RepositionBtnClick;

    public GameObject missionInfoObj;
    public GameObject missionInfoCollider;
    public UINavMoveController navMoveCtrl;
    public Button repositionBtn;
    public UINavDialController navDialCtrl;
    public UIDetectorCtrl detectorCtrl;
    public UIFilterController filterCtrl;

    public GameObject teachScanBtnTutorial;
    public GameObject teachScanBtnTutorialPC;

    public GameObject navMovementTutorial;
    public GameObject navMovementTutorialPC;
    public GameObject navMoveJoystick;

    public GameObject repositionTutorial;

    public GameObject missionTutorial;

    public GameObject navCoordinateTutorial;
    public GameObject navSectionTutorial;

    public GameObject targetCoordinateTutorial;
    public GameObject targetSectionTutorial;

    public GameObject blocker;
    public CanvasGroup crosshairGroup;

    public UISpaceHUDTargetController targetCtrl;

    public GameObject guideBtn;

    public CanvasGroup canvasGroup;
    private Tweener canvasTw;

    [Header("Tutorial")]
    public Text counterText;

    /// <summary>
    /// Set by StartGameTutorial for the mission and filter tutorials and cleared by
    /// EndGameTutorial. It is invoked after a mission dialog closes and after every filter toggle
    /// while set.
    /// </summary>
    private Action tutorialCallback;

    [HideInInspector]
    public HUDGlitch hudGlitch;
    private UISpaceHUDEntry entryEffect;

    /// <summary>
    /// Seconds left before the no-target reminder; it counts down only while enableRemindNoTarget
    /// is true.
    /// </summary>
    private float remindNoTargetTimer;
    private bool enableRemindNoTarget;

    /// <summary>
    /// Lets the entry-effect callback in Show bring the mission prompt back while the mission
    /// tutorial is running.
    /// </summary>
    private bool missionTutorialShow;

    /// <summary>
    /// Reset to false by every Show call and set only by the REPOSITION and SCAN levels. While
    /// true, scan, mission, reposition and filter keys skip the canMoveCamera check.
    /// </summary>
    private bool isTutorial;
    private bool isMissionTutorial;
    private bool isFilterTutorial;

    void Awake()
    {
        EventTriggerListener.Get(backBtn).onClick = OnBackBtnClick;

        // Both scan buttons start hidden; Show later turns on only the one scanCtrl returns.
        scanMobileCtrl.gameObject.SetActive(false);
        scanPCCtrl.gameObject.SetActive(false);

        // Only the current platform's scan button gets OnScanBtnClick; the other one is never
        // initialised here.
        scanCtrl.Init(OnScanBtnClick);

        EventTriggerListener.Get(missionInfoCollider).onClick = OnMissionBtnClick;
        repositionBtn.onClick.AddListener(OnRepositionClick);

        hudGlitch = GetComponent<HUDGlitch>();
        entryEffect = GetComponent<UISpaceHUDEntry>();

        filterCtrl.Init(OnFilterToggle);
    }

    void OnEnable()
    {
        // Subscriptions are made on each enable and removed in OnDisable, so keys drive the HUD
        // only while it is active and handlers never stack.
        Singleton<PlatformControllerManager>.Instance.onRoomDown += OnRoomDown;
        Singleton<PlatformControllerManager>.Instance.onScanDown += OnScanDown;
        Singleton<PlatformControllerManager>.Instance.onMissionDown += OnMissionDown;
        Singleton<PlatformControllerManager>.Instance.onRepositionDown += OnRepositionDown;
        Singleton<PlatformControllerManager>.Instance.onFilterDown += OnFilterDown;
    }

    void OnDisable()
    {
        // Each removal runs only when applicationIsInstance reports true, so Instance is not read
        // otherwise.
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
            Singleton<PlatformControllerManager>.Instance.onRoomDown -= OnRoomDown;
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
            Singleton<PlatformControllerManager>.Instance.onScanDown -= OnScanDown;
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
            Singleton<PlatformControllerManager>.Instance.onMissionDown -= OnMissionDown;
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
            Singleton<PlatformControllerManager>.Instance.onRepositionDown -= OnRepositionDown;
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
            Singleton<PlatformControllerManager>.Instance.onFilterDown -= OnFilterDown;
    }

    void FixedUpdate()
    {
        FixedUpdateRemindNoTarget();
    }

    private void OnRoomDown(bool isDown)
    {
        Debug.Log("@@ OnRoomDown");

        // isDown is ignored. The back action needs a movable camera, a visible back button and a
        // HUD whose alpha is not 0, the same state in which the button itself could be clicked.
        if (TSRootBehaviour<GameController>.Instance.spaceCtrl.canMoveCamera &&
           backBtn.activeInHierarchy &&
           canvasGroup.alpha != 0)
        {
            OnBackBtnClick(backBtn);
        }
    }

    private void OnScanDown(bool isDown)
    {
        Debug.Log("@@ OnScanDown");

        // A tutorial skips the camera check, but scanning still needs scanCtrl.canScan and a
        // visible HUD.
        if ((isTutorial ||
           TSRootBehaviour<GameController>.Instance.spaceCtrl.canMoveCamera) &&
           scanCtrl.canScan &&
           canvasGroup.alpha != 0)
        {
            OnScanBtnClick();
        }
    }

    private void OnMissionDown(bool isDown)
    {
        Debug.Log("@@ OnMissionDown");

        // The mission tutorial flag also skips the camera check, so the mission key works while
        // the blocker is up.
        if ((isTutorial ||
           isMissionTutorial ||
           TSRootBehaviour<GameController>.Instance.spaceCtrl.canMoveCamera) &&
            missionInfoObj.activeInHierarchy &&
            canvasGroup.alpha != 0)
        {
            OnMissionBtnClick(missionInfoCollider);
        }
    }

    private void OnRepositionDown(bool isDown)
    {
        Debug.Log("@@ OnRepositionDown");
        if ((isTutorial ||
           TSRootBehaviour<GameController>.Instance.spaceCtrl.canMoveCamera) &&
           repositionBtn.gameObject.activeInHierarchy &&
           canvasGroup.alpha != 0)
        {
            OnRepositionClick();
        }
    }

    private void OnFilterDown(bool isDown)
    {
        Debug.Log("@@ OnFilterDown");
        // Outside tutorials the filter key also needs ENABLE_FILTER progress; in either tutorial
        // mode that progress check is skipped.
        if ((isTutorial ||
           isFilterTutorial ||
           (TSRootBehaviour<GameController>.Instance.spaceCtrl.canMoveCamera && Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.ENABLE_FILTER))) &&
           filterCtrl.gameObject.activeInHierarchy &&
           canvasGroup.alpha != 0)
        {
            filterCtrl.OnToggleClick();
        }
    }

    public void Show(bool isShow, EnumTutorialLv tutorialLv = EnumTutorialLv.MAX)
    {
        // Cleared before anything else, so only the REPOSITION and SCAN cases below leave tutorial
        // input enabled.
        isTutorial = false;

        if (isShow)
        {
            cacheGameObj.SetActive(true);

            missionInfoObj.gameObject.SetActive(false);
            scanCtrl.gameObject.SetActive(false);
            // Both platform buttons are hidden as well as scanCtrl, so only the one re-enabled
            // below is visible.
            scanMobileCtrl.gameObject.SetActive(false);
            scanPCCtrl.gameObject.SetActive(false);
            repositionBtn.gameObject.SetActive(false);
            backBtn.SetActive(false);
            navDialCtrl.gameObject.SetActive(false);
            // The detector stays off here; in the full HUD case it comes back through
            // ResetDetectorEnable only after the entry effect finishes.
            TSRootBehaviour<GameController>.Instance.spaceCtrl.EnableDetector(false);
            filterCtrl.gameObject.SetActive(false);
            filterCtrl.ShowTutorial(false);
            blocker.SetActive(false);
            counterText.gameObject.SetActive(false);

            teachScanBtnTutorial.SetActive(false);
            teachScanBtnTutorialPC.SetActive(false);

            navMovementTutorial.SetActive(false);
            navMovementTutorialPC.SetActive(false);
            navMoveJoystick.SetActive(false);

            repositionTutorial.SetActive(false);

            missionTutorial.SetActive(false);

            navCoordinateTutorial.SetActive(false);

            targetCtrl.gameObject.SetActive(false);
            guideBtn.SetActive(false);

            navMoveCtrl.ResetNavmove();

            switch (tutorialLv)
            {
                // The movement lesson leaves isTutorial false, so keys still need a movable
                // camera. On PC, joystick control gets its own prompt.
                case EnumTutorialLv.MOVE:
                    {
                        switch (PlatformManager.nowPlatform)
                        {
                            case EnumPlatform.MOBILE:
                                navMovementTutorial.SetActive(true);
                                break;

                            case EnumPlatform.PC:
                                {
                                    if (Singleton<PlatformControllerManager>.Instance.nowControl == EnumPlatformControl.JOYSTICK)
                                        navMoveJoystick.SetActive(true);
                                    else
                                        navMovementTutorialPC.SetActive(true);
                                    break;
                                }
                        }
                        break;
                    }
                case EnumTutorialLv.REPOSITION:
                    {
                        isTutorial = true;

                        repositionBtn.gameObject.SetActive(true);
                        repositionTutorial.SetActive(true);
                        break;
                    }
                case EnumTutorialLv.SCAN:
                    {
                        isTutorial = true;

                        switch (PlatformManager.nowPlatform)
                        {
                            case EnumPlatform.MOBILE:
                                teachScanBtnTutorial.SetActive(true);
                                break;

                            case EnumPlatform.PC:
                                teachScanBtnTutorialPC.SetActive(true);
                                break;
                        }
                        scanCtrl.gameObject.SetActive(true);
                        repositionBtn.gameObject.SetActive(true);
                        break;
                    }
                // These levels show scan and reposition but leave isTutorial false, so those keys
                // need a movable camera again.
                case EnumTutorialLv.SCAN_AGAIN:
                case EnumTutorialLv.SCAN_SUCCESS:
                    {
                        scanCtrl.gameObject.SetActive(true);
                        repositionBtn.gameObject.SetActive(true);
                        break;
                    }
                // Reached by the default MAX argument as well as any level not listed, giving the
                // full HUD.
                default:
                    {
                        missionInfoObj.gameObject.SetActive(true);
                        scanCtrl.gameObject.SetActive(true);
                        repositionBtn.gameObject.SetActive(true);
                        navDialCtrl.gameObject.SetActive(true);
                        backBtn.SetActive(true);
                        targetCtrl.gameObject.SetActive(true);

                        var enableDetector = Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.ENABLE_DETECTOR);
                        var enableFilter = Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.ENABLE_FILTER);
                        // The filter toggle appears only after ENABLE_FILTER progress, showing
                        // GameController.enableFilter as its state.
                        if (enableFilter)
                        {
                            filterCtrl.ShowToggle(TSRootBehaviour<GameController>.Instance.enableFilter);
                        }
                        // The entry effect gets both progress flags. Its completion restores the
                        // mission prompt if that tutorial is active, re-enables the detector,
                        // shows the hint UI and resets the PC move prompt.
                        entryEffect.HUDEntry(enableDetector, enableFilter, () =>
                        {
                            if (missionTutorialShow)
                                missionTutorial.SetActive(true);

                            TSRootBehaviour<GameController>.Instance.spaceCtrl.ResetDetectorEnable();
                            Singleton<HintV2Manager>.Instance.ShowHintV2UI();

                            ResetTutorialSpaceMove();
                        });

                        break;
                    }
            }
        }
        else
        {
            cacheGameObj.SetActive(false);
        }

        // The glitch runs only on a show with ENABLE_BLACKOUT progress; every hide, and every show
        // without that progress, stops it.
        if (isShow && Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.ENABLE_BLACKOUT))
        {
            if (cacheGameObj.activeSelf)
                hudGlitch.ExecuteGlitch(true);
        }
        else
        {
            hudGlitch.ExecuteGlitch(false);
        }
    }

    /// <summary>
    /// Chooses the joystick prompt or the PC prompt by the current control and shows it only on PC
    /// with TUTORIAL_SPACEMOVE progress. On mobile the chosen prompt is hidden, and the prompt not
    /// chosen is left as it is.
    /// </summary>
    private void ResetTutorialSpaceMove()
    {
        GameObject movePrompt = null;
        if (Singleton<PlatformControllerManager>.Instance.nowControl == EnumPlatformControl.JOYSTICK)
        {
            movePrompt = navMoveJoystick;
        }
        else
        {
            movePrompt = navMovementTutorialPC;
        }

        if (PlatformManager.nowPlatform == EnumPlatform.PC && Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.TUTORIAL_SPACEMOVE))
            movePrompt.SetActive(true);
        else
            movePrompt.SetActive(false);
    }

    public void FadeHUD(float from, float to, float duration)
    {
        // Alpha set here gates every key handler, which ignores input while alpha is 0.
        canvasGroup.alpha = to;
    }

    public void StartGameTutorial(EnumGameProgress progress, Action callback)
    {
        switch (progress)
        {
            case EnumGameProgress.TUTORIAL_MISSION:
                {
                    // The mission key stays usable during the tutorial and the no-target reminder
                    // is stopped so it cannot show the prompt mid-lesson.
                    isMissionTutorial = true;
                    enableRemindNoTarget = false;

                    blocker.SetActive(true);
                    // The mission panel is moved to the last sibling so it draws above the
                    // blocker. The old index is captured so the first MissionTutorialInit callback
                    // can put it back.
                    var oldIdx = missionInfoObj.transform.GetSiblingIndex();
                    missionInfoObj.transform.SetAsLastSibling();
                    missionTutorialShow = true;
                    this.tutorialCallback = callback;
                    TSRootBehaviour<UIRootController>.Instance.missionDialogCtrl.MissionTutorialInit(() =>
                    {
                        blocker.SetActive(false);
                        missionInfoObj.transform.SetSiblingIndex(oldIdx);
                        missionTutorial.SetActive(false);
                        missionTutorialShow = false;
                    }, () =>
                    {

                    }, () =>
                    {

                    }, () =>
                    {

                    }, () =>
                    {

                    }, () =>
                    {
                        // The last callback ends the dialog's tutorial; the flag and stored
                        // callback are cleared separately by EndGameTutorial.
                        TSRootBehaviour<UIRootController>.Instance.missionDialogCtrl.MissionTutorialEnd();
                    });
                }
                break;

            case EnumGameProgress.TUTORIAL_DETECTOR:
                {
                    // The detector tutorial completes at once: its callback runs immediately and
                    // is not stored.
                    if (null != callback)
                        callback();
                }
                break;

            case EnumGameProgress.TUTORIAL_FILTER:
                {
                    isFilterTutorial = true;

                    blocker.SetActive(true);
                    // Moved above the blocker; EndGameTutorial later sends it to the first
                    // sibling, not back to its earlier index.
                    filterCtrl.transform.SetAsLastSibling();

                    filterCtrl.gameObject.SetActive(true);
                    filterCtrl.ShowToggle(TSRootBehaviour<GameController>.Instance.enableFilter);
                    filterCtrl.ShowTutorial(true);
                    // Stored so that OnFilterToggle reports each toggle back to the tutorial.
                    this.tutorialCallback = callback;
                }
                break;
        }
    }

    /// <summary>
    /// Undoes what StartGameTutorial set for the same progress value and drops the stored callback;
    /// other values change nothing.
    /// </summary>
    public void EndGameTutorial(EnumGameProgress progress)
    {
        switch (progress)
        {
            case EnumGameProgress.TUTORIAL_MISSION:
                {
                    isMissionTutorial = false;
                    this.tutorialCallback = null;
                }
                break;

            case EnumGameProgress.TUTORIAL_DETECTOR:
                {
                    this.tutorialCallback = null;
                }
                break;

            case EnumGameProgress.TUTORIAL_FILTER:
                {
                    isFilterTutorial = false;

                    blocker.SetActive(false);
                    filterCtrl.transform.SetAsFirstSibling();
                    filterCtrl.ShowTutorial(false);
                    this.tutorialCallback = null;
                }
                break;
        }
    }

    public void FadeCrosshair(bool isFadeIn)
    {
        if (isFadeIn)
        {
            // Tweens crosshair alpha to 1 or 0 over 0.15 seconds.
            crosshairGroup.DOFade(1, 0.15f);
        }
        else
        {
            crosshairGroup.DOFade(0, 0.15f);
        }
    }

    public void SetCounterText(float sec)
    {
        // Formats to two decimals, for example 3.456 becomes "3.46".
        counterText.text = string.Format("{0:0.00}", sec);
    }

    public void ResetInGameTutorialUI()
    {
        // Each coordinate and section prompt pair follows its own save-progress flag
        // (HINT_NAI_DIAL, HINT_TARGET_SECTION).
        navCoordinateTutorial.SetActive(Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.HINT_NAI_DIAL));
        targetCoordinateTutorial.SetActive(Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.HINT_NAI_DIAL));

        navSectionTutorial.SetActive(Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.HINT_TARGET_SECTION));
        targetSectionTutorial.SetActive(Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.HINT_TARGET_SECTION));
    }

    public void EnableHUDHotEffect()
    {
        // HUDRed is looked up on each call; without it an error is logged and nothing else
        // happens.
        var hud = GetComponent<HUDRed>();
        if (null == hud)
        {
            Debug.LogError("EnableHUDHotEffect hudRed null");
            return;
        }

        hud.SetHot();
    }

    private void FixedUpdateRemindNoTarget()
    {
        if (enableRemindNoTarget)
        {
            // Once the timer reaches 0, the prompt is set active on every fixed step until
            // enableRemindNoTarget turns false. The timer keeps going negative.
            remindNoTargetTimer -= Time.fixedDeltaTime;

            if (remindNoTargetTimer <= 0f)
            {
                missionTutorial.SetActive(true);
            }
        }
    }

    private void StartRemindNoTarget()
    {
        enableRemindNoTarget = true;
        // The delay comes from GameDataController.remindNoTargetCD in seconds; for example, 5 with
        // a fixedDeltaTime of 0.02 fires after 250 fixed steps.
        remindNoTargetTimer = TSRootBehaviour<GameDataController>.Instance.remindNoTargetCD;
    }

    public void ResetHUDTarget()
    {
        // With no hint in progress, the target panel is cleared and the reminder countdown starts.
        // Otherwise the reminder stops, the prompt hides and the panel shows the hint's current
        // star.
        if (!Singleton<HintV2Manager>.Instance.hintV2Info.isProcess)
        {
            targetCtrl.CleanTargetInfo();

            StartRemindNoTarget();
        }
        else
        {
            enableRemindNoTarget = false;
            missionTutorial.SetActive(false);
            targetCtrl.SetTargetInfo(Singleton<HintV2Manager>.Instance.hintV2Info.nowStarId);
        }
    }

    private void OnBackBtnClick(GameObject obj)
    {
        // SE
        TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.BtnBack_Click);

        // Plays the sound and logs analytics, closes the space dialogue, then returns to the room.
        Singleton<AnalyticManager>.Instance.SendBackRoom();

        TSRootBehaviour<UIRootController>.Instance.ShowOffSpaceDialogueRealTime();
        TSRootBehaviour<GameController>.Instance.BackRoom(false);
    }

    private void OnScanBtnClick()
    {
        // SE
        TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.BtnScan_Click);

        // Reaches the scan button through UIRootController.spaceHUDCtrl rather than this object's
        // scanCtrl, then starts the star scan.
        TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.scanCtrl.EffectScanDown();
        TSRootBehaviour<GameController>.Instance.ScanStar();
    }

    private void OnMissionBtnClick(GameObject obj)
    {
        // SE
        TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.BtnMissionList_Click);
        Singleton<AnalyticManager>.Instance.SendSpaceMission(Singleton<SaveInfoManager>.Instance.playerInfo.lastStoryId);

        TSRootBehaviour<UIRootController>.Instance.ShowOffSpaceDialogueRealTime();
        // The camera is locked while the mission dialog is open. CheckMission's completion runs
        // the tutorial callback first, then unlocks the camera.
        TSRootBehaviour<GameController>.Instance.spaceCtrl.canMoveCamera = false;
        missionTutorial.SetActive(false);

        TSRootBehaviour<GameController>.Instance.CheckMission(false, () =>
        {
            if (null != tutorialCallback)
                tutorialCallback();

            TSRootBehaviour<GameController>.Instance.spaceCtrl.canMoveCamera = true;
        }, string.Empty, false);
    }

    private void OnRepositionClick()
    {
        // SE
        TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.BtnReposition_Click);

        TSRootBehaviour<UIRootController>.Instance.ShowOffSpaceDialogueRealTime();

        Singleton<AnalyticManager>.Instance.SendReposition(Singleton<SaveInfoManager>.Instance.playerInfo.lastStoryId);
        // The previous camera permission is saved and restored when the confirm closes, whether
        // the answer is yes or no, so a camera that was already locked stays locked.
        var saveMoveCam = TSRootBehaviour<GameController>.Instance.spaceCtrl.canMoveCamera;
        TSRootBehaviour<GameController>.Instance.spaceCtrl.canMoveCamera = false;

        repositionTutorial.SetActive(false);

        // The second-to-last ShowConfirm argument is true only when RepositionBtnClick has a
        // subscriber.
        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.ShowConfirm(
	        "UINotification_ConfirmContent", ConstValue.SYSTEM_AVATAR_IMG, ConstValue.SYSTEM_AVATAR_NAME_LOCKEY,
            (bool isYes) =>
        {
            TSRootBehaviour<GameController>.Instance.spaceCtrl.canMoveCamera = saveMoveCam;

            if (isYes)
            {
                Singleton<AnalyticManager>.Instance.SendRepositionYes();
                // On yes, the screen fades to black over 0.5 s, the reposition runs and the event
                // fires while it is dark, then it fades back over 0.5 s.
                TSRootBehaviour<UIRootController>.Instance.FadeToBlack(true, 0.5f, () =>
                {
                    TSRootBehaviour<GameController>.Instance.RepositionBtnClick();
                    if (null != RepositionBtnClick)
                        RepositionBtnClick();
                    TSRootBehaviour<UIRootController>.Instance.FadeToBlack(false, 0.5f, null, true);

                }, true);
            }
        }, (null != RepositionBtnClick), false);
    }

    private void OnFilterToggle(bool isOn)
    {
        // The click sound depends on ENABLE_BLACKOUT progress.
        if (Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.ENABLE_BLACKOUT))
            TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.ButtonFilter_ClickBlockout);
        else
            TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.ButtonFilter_Click);

        // GameController.enableFilter changes only when the camera filter effect completes,
        // followed by a refresh of all tiles and the coordinate HUD.
        TSRootBehaviour<CameraGroupController>.Instance.EffectFilter(isOn, () =>
        {
            TSRootBehaviour<GameController>.Instance.enableFilter = isOn;
            TSRootBehaviour<GameController>.Instance.spaceCtrl.UpdateAllTiles();
            TSRootBehaviour<GameController>.Instance.spaceCtrl.ForceUpdateCoordinateHUD();
        });

        // The tutorial callback runs at once, before the filter effect completes.
        if (null != tutorialCallback)
            tutorialCallback();
    }
}
