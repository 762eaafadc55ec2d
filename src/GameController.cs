#define DEF_DISABLE_DEBUGLOG

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root behaviour of the Game scene, found by name by MainController. Drives the room (start,
/// stories, avatar talks, cosmetics), the trips between room and space, the space side (lock, scan,
/// star report, missions, hints, reposition, filter, detector) and the story flow (triggers,
/// progression, paywall, ending).
/// </summary>
public class GameController : TSRootBehaviour<GameController>
{
    public RoomController roomCtrl;
    public SpaceController spaceCtrl;

    /// <summary>
    /// The star that holds the scan lock; StarLockController asks for it with SetNewLockTarget and
    /// gives it back with CheckUnLockTarget.
    /// </summary>
    [HideInInspector]
    public StarBase lockTarget;

    /// <summary>
    /// Set by the space HUD's filter toggle; decides which filtered star layers are shown.
    /// </summary>
    [HideInInspector]
    public bool enableFilter;

    /// <summary>
    /// Raised by SpaceController for the detector's decoy stars; answered with lock markers taken
    /// from UIRootController.uiLockPool.
    /// </summary>
    [NonSerialized]
    public Action<List<StarBaseData>> onSetDetectorConfusStarsPos;
    [NonSerialized]
    public Action<bool, List<StarBaseData>> onShowDetectorConfusStars;

    /// <summary>
    /// The scan tutorial runs while TUTORIAL_SCAN_AGAIN is set, the same flag SpaceController uses
    /// for its tutorial layers.
    /// </summary>
    public bool isTutorial
    {
        get
        {
            return Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.TUTORIAL_SCAN_AGAIN);
        }
    }

    private bool isInSpace = false;
    private bool isScanning = false;
    private bool isScanReady = false;
    private float lockStartTime;
    private StarBase lastScanStar;
    private float lastScanTime;

    /// <summary>
    /// Space tutorials started since the last EnterSpace, so a trigger does not start one twice.
    /// </summary>
    private HashSet<EnumGameProgress> startedTutorials = new HashSet<EnumGameProgress>();

    /// <summary>
    /// Lock markers shown over a list of stars (hint target, detector decoys); stars[i] owns
    /// locks[i].
    /// </summary>
    private class StarMarkers
    {
        public List<StarBaseData> stars = new List<StarBaseData>();
        public List<UILockBase> locks = new List<UILockBase>();
    }
    private StarMarkers hintMarkers = new StarMarkers();
    private StarMarkers detectorMarkers = new StarMarkers();

    #region Unity callback

    void Awake()
    {
        // Space stays hidden until EnterSpace.
        spaceCtrl.Init();

        onSetDetectorConfusStarsPos = OnSetDetectorMarkersPos;
        onShowDetectorConfusStars = OnShowDetectorMarkers;
    }

    /// <summary>
    /// Wiring is done here, once every root of both scenes has woken.
    /// </summary>
    void Start()
    {
        spaceCtrl.RegisterUserTouchCallback(OnSpaceUserTouch);
        spaceCtrl.RegisterUserKeyboardCallback(OnSpaceUserKeyboard);
        spaceCtrl.RegisterUpdateMainLayerCallback(TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.navDialCtrl.OnSpaceMainLayerPosUpdate);
        spaceCtrl.RegisterUpdateMainLayerCallback(TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.targetCtrl.OnSpaceMainLayerPosUpdate);

        roomCtrl.RegisterCameraMove(TSRootBehaviour<CameraGroupController>.Instance.OnMainCameraMove_Room);

        Singleton<HintV2Manager>.Instance.onSetLockStarsPos = OnSetHintMarkersPos;
        Singleton<HintV2Manager>.Instance.onShowLock = OnShowHintMarkers;
        Singleton<HintV2Manager>.Instance.onResetTarget = OnHintResetTarget;
    }

    void Update()
    {
        // The scan button lights up once the lock has been held for lockTime.
        if (null != lockTarget && !isScanReady && CheckLockCoolDown(lockTarget))
        {
            isScanReady = true;
            TSRootBehaviour<UIRootController>.Instance.SetHUDScanBtn(true, lockTarget.CheckScanned());
        }
    }

    void OnDestroy()
    {
        if (null != spaceCtrl)
        {
            spaceCtrl.DeregisterUserTouchCallback(OnSpaceUserTouch);
            spaceCtrl.DeregisterUserKeyboardCallback(OnSpaceUserKeyboard);
        }
        if (null != roomCtrl && null != TSRootBehaviour<CameraGroupController>.Instance)
        {
            roomCtrl.DeregisterCameraMove(TSRootBehaviour<CameraGroupController>.Instance.OnMainCameraMove_Room);
        }
        if (Singleton<HintV2Manager>.applicationIsInstance)
        {
            Singleton<HintV2Manager>.Instance.onSetLockStarsPos = null;
            Singleton<HintV2Manager>.Instance.onShowLock = null;
            Singleton<HintV2Manager>.Instance.onResetTarget = null;
        }
    }

    void OnApplicationQuit()
    {
        if (null != FindObjectOfType<AnalyticManager>())
            Singleton<AnalyticManager>.Instance.SendGameQuit();
    }

    #endregion

    #region Room

    /// <summary>
    /// Called by MainController once the Game scene is loaded: shows the room the save names and
    /// plays the launch, the intro on a new game.
    /// </summary>
    public void PreStartGame()
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;

        TSRootBehaviour<UIRootController>.Instance.UILoaderEnd();

        // Old saves get the memories of the cutscenes they have already seen.
        save.RestoreMemory();

        isInSpace = false;
        roomCtrl.canMoveCamera = false;
        ResetRoomState();
        roomCtrl.ResetAvatarsAnimation();

        TSRootBehaviour<AudioController>.Instance.ChangeAudio_LoadingToRoom();

        if (save.CheckProgress(EnumGameProgress.INTRO_CUTSCENE))
        {
            StartNewGame();
        }
        else
        {
            roomCtrl.roomSpaceTerminalCtrl.SpaceTerminalNormalLaunch(StartRoom);
        }
    }

    /// <summary>
    /// New game: version select (without the full game), intro slide, then the first launch.
    /// </summary>
    private void StartNewGame()
    {
        roomCtrl.roomSpaceTerminalCtrl.PreSetSpaceTerminalFirstLaunch();

        Action playIntro = () =>
        {
            Singleton<CinemaCutsceneController>.Instance.PlaySlideCutscene(EnumSlideName.Slide_Intro.ToString(), () =>
            {
                Singleton<SaveInfoManager>.Instance.RemoveProgress(EnumGameProgress.INTRO_CUTSCENE);
                Singleton<SaveInfoManager>.Instance.SaveGame();
                Singleton<AnalyticManager>.Instance.SendGoogleEvent_CompleteIntro();

                roomCtrl.roomSpaceTerminalCtrl.SpaceTerminalFirstLaunch(StartRoom);
            });
        };

        if (Singleton<SaveInfoManager>.Instance.CheckProduct(EnumProduct.FULL_GAME))
        {
            playIntro();
        }
        else
        {
            TSRootBehaviour<UIRootController>.Instance.selectCtrl.Show(playIntro);
        }
    }

    /// <summary>
    /// Every arrival in the room ends here: paywall, free mode start and the progression stories
    /// come first, then the room HUD and the camera.
    /// </summary>
    private void StartRoom()
    {
        roomCtrl.canMoveCamera = false;
        roomCtrl.ResetAvatarsAnimation();

        CheckPaywall(() =>
        {
            CheckFreeModeStart(() =>
            {
                CheckRoomProgression(0, () =>
                {
                    SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
                    roomCtrl.canMoveCamera = true;
                    roomCtrl.EnableCameraStandby(true);
                    TSRootBehaviour<UIRootController>.Instance.ShowRoomHUD(true, save.CheckCollectionNew(), HasNewMissions());
                });
            });
        });
    }

    /// <summary>
    /// Rooms, voltage, avatars, pets and cosmetics as the save has them.
    /// </summary>
    private void ResetRoomState()
    {
        // The heroes are placed first; ResetRoom then hides the heroine again until HEROINE_SHOW.
        roomCtrl.SetHerosStayRoom(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
        roomCtrl.ResetRoom();
        roomCtrl.ResetPetStayRoom();
    }

    /// <summary>
    /// Plays the avatar's current talk (save's currentHeroTalk / currentHeroineTalk, taken from the
    /// current progression row when empty), then moves the talk on to its next index when the
    /// story sheet has one, e.g. HeroTalkA_1 to HeroTalkA_2.
    /// </summary>
    public void CheckAvatarTalkProgress(EnumRoomAvatar avatar, Action callback)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        string talkId = (avatar == EnumRoomAvatar.HERO) ? save.playerInfo.currentHeroTalk : save.playerInfo.currentHeroineTalk;

        if (string.IsNullOrEmpty(talkId))
        {
            ProgressionEditor nowProgress = GetNowProgress();
            if (null != nowProgress)
            {
                save.UpdateProgressAvataTalk(nowProgress);
                talkId = (avatar == EnumRoomAvatar.HERO) ? save.playerInfo.currentHeroTalk : save.playerInfo.currentHeroineTalk;
            }
        }

        if (string.IsNullOrEmpty(talkId))
        {
            if (null != callback)
                callback();
            return;
        }

        CheckStoryProgress(talkId, () =>
        {
            string nextTalkId = GetNextTalkId(talkId);
            if (Singleton<GoogleDataManager>.Instance.storyReportDataView.ContainsData(nextTalkId))
            {
                if (avatar == EnumRoomAvatar.HERO)
                    save.playerInfo.currentHeroTalk = nextTalkId;
                else
                    save.playerInfo.currentHeroineTalk = nextTalkId;
            }
            save.SaveGame();

            if (null != callback)
                callback();
        });
    }

    /// <summary>
    /// "Name_3" gives "Name_4"; an id without a numbered tail gives an empty string.
    /// </summary>
    private string GetNextTalkId(string talkId)
    {
        int idx = talkId.LastIndexOf('_');
        int number;
        if (idx < 0 || !int.TryParse(talkId.Substring(idx + 1), out number))
            return string.Empty;

        return string.Format("{0}_{1}", talkId.Substring(0, idx), number + 1);
    }

    /// <summary>
    /// The progression row of the story the save reached last.
    /// </summary>
    public ProgressionEditor GetNowProgress()
    {
        return Singleton<GoogleDataManager>.Instance.progressionEditorView.GetProgressData(Singleton<SaveInfoManager>.Instance.playerInfo.lastStoryId);
    }

    public void ResetAllIAPProduct()
    {
        roomCtrl.ResetIAPProduct();
    }

    public void UpdateIAPProduct(EnumProduct product, bool isEquip)
    {
        roomCtrl.UpdateProduct(product, isEquip);
    }

    #endregion

    #region Room <-> Space

    /// <summary>
    /// Space terminal up in the room, then the space view with its HUD, music and tutorials.
    /// </summary>
    public void EnterSpace()
    {
        if (isInSpace)
            return;
        isInSpace = true;

        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        UIRootController uiRoot = TSRootBehaviour<UIRootController>.Instance;
        AudioController audio = TSRootBehaviour<AudioController>.Instance;

        roomCtrl.canMoveCamera = false;
        roomCtrl.EnableCameraStandby(false);
        uiRoot.ShowRoomHUD(false);

        if (save.RemoveProgress(EnumGameProgress.TUTORIAL_ROOMHUD))
            save.SaveGame();

        audio.ChangeSnapshot(EnumAudioSnapShot.Silent, audio.snapshot_RoomToSilent);

        roomCtrl.roomSpaceTerminalCtrl.SpaceTerminalUp(() =>
        {
            // The screen is black here.
            roomCtrl.cacheGameObj.SetActive(false);
            spaceCtrl.cacheGameObj.SetActive(true);
            spaceCtrl.canMoveCamera = false;
            spaceCtrl.ResetSpace();

            CameraGroupController cameraCtrl = TSRootBehaviour<CameraGroupController>.Instance;
            cameraCtrl.EffectSpaceEnter();
            cameraCtrl.EnableDrift(true);
            cameraCtrl.EnableCameraStandbyForSpace(true);

            audio.PlaySpaceBGMByTriggerEvent(save.playerInfo.currentSpaceBGM);
            audio.ChangeSnapshot(EnumAudioSnapShot.Space, audio.snapshot_SilentToSpace);

            startedTutorials.Clear();
            uiRoot.spaceHUDCtrl.Show(true, isTutorial ? EnumTutorialLv.SCAN_AGAIN : EnumTutorialLv.MAX);
            if (save.playerInfo.roomVoltageState == VoltageState.ALERT)
                uiRoot.spaceHUDCtrl.EnableHUDHotEffect();

            Singleton<HintV2Manager>.Instance.ResetTargetStarBaseData();
            uiRoot.spaceHUDCtrl.ResetHUDTarget();
            uiRoot.spaceHUDCtrl.ResetInGameTutorialUI();

            roomCtrl.roomSpaceTerminalCtrl.SpaceTerminalDown(() =>
            {
                StartSpaceTutorials();
                CheckSpaceProgression(0, () =>
                {
                    if (isInSpace)
                        spaceCtrl.canMoveCamera = true;
                });
            });
        });
    }

    /// <summary>
    /// Back to the room as it was. isDirect switches at once (the caller has the screen black and
    /// goes on in the room itself); otherwise fade, the space terminal's back sequence and, when new
    /// stars came back with the player, its receive message.
    /// </summary>
    public void BackRoom(bool isDirect)
    {
        if (!isInSpace)
            return;
        isInSpace = false;

        UIRootController uiRoot = TSRootBehaviour<UIRootController>.Instance;
        AudioController audio = TSRootBehaviour<AudioController>.Instance;

        spaceCtrl.canMoveCamera = false;
        uiRoot.ShowOffSpaceDialogueRealTime();
        uiRoot.ForceCloseMissionDialog();
        audio.ChangeSnapshot(EnumAudioSnapShot.Silent, audio.snapshot_SpaceToSilent);

        if (isDirect)
        {
            SwitchToRoom();
            return;
        }

        uiRoot.FadeToBlack(true, 0.5f, () =>
        {
            SwitchToRoom();
            roomCtrl.roomSpaceTerminalCtrl.SpaceTerminalBack(() =>
            {
                SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
                if (save.CheckHaveNewStar())
                {
                    List<CollectionInfo> newStars;
                    save.GetNewCollections(out newStars);
                    for (int i = 0; i < newStars.Count; i++)
                        newStars[i].isShow = true;
                    save.SaveGame();

                    roomCtrl.roomSpaceTerminalCtrl.SpaceTerminalReceive(StartRoom);
                }
                else
                {
                    StartRoom();
                }
            });
        });
    }

    private void SwitchToRoom()
    {
        UIRootController uiRoot = TSRootBehaviour<UIRootController>.Instance;
        AudioController audio = TSRootBehaviour<AudioController>.Instance;

        ResetLock();
        ShowMarkers(hintMarkers, false, null);
        ShowMarkers(detectorMarkers, false, null);
        uiRoot.EndAllLock();
        uiRoot.spaceHUDCtrl.Show(false);
        spaceCtrl.cacheGameObj.SetActive(false);

        CameraGroupController cameraCtrl = TSRootBehaviour<CameraGroupController>.Instance;
        cameraCtrl.EnableDrift(false);
        cameraCtrl.EnableCameraStandbyForSpace(false);
        cameraCtrl.ResetCameraOrthographicSize();
        cameraCtrl.ResetCameraPos();

        roomCtrl.cacheGameObj.SetActive(true);
        roomCtrl.canMoveCamera = false;
        ResetRoomState();

        audio.PlayRoomBGMByTriggerEvent(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoomBGM);
        audio.ChangeSnapshot(EnumAudioSnapShot.Room, audio.snapshot_SilentToRoom);
    }

    #endregion

    #region Space input and markers

    /// <summary>
    /// SpaceController reports a release as Canceled; the move indicator and the camera end their
    /// gesture on Ended.
    /// </summary>
    private void OnSpaceUserTouch(TouchPhase touchPhase, Vector3 pos)
    {
        if (touchPhase == TouchPhase.Canceled)
            touchPhase = TouchPhase.Ended;

        UINavMoveController navMoveCtrl = TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.navMoveCtrl;
        if (isTutorial)
            navMoveCtrl.OnTutorialTouchMove(touchPhase, pos);
        else
            navMoveCtrl.OnUserTouchMove(touchPhase, pos);

        TSRootBehaviour<CameraGroupController>.Instance.OnSpaceCameraMove(touchPhase, pos);
    }

    private void OnSpaceUserKeyboard(TouchPhase touchPhase, Vector3 pos)
    {
        if (touchPhase == TouchPhase.Canceled)
            touchPhase = TouchPhase.Ended;

        UINavMoveController navMoveCtrl = TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.navMoveCtrl;
        if (isTutorial)
            navMoveCtrl.OnTutorialKeyboardMove(touchPhase, pos);
        else
            navMoveCtrl.OnUserKeyboardMove(touchPhase, pos);
    }

    private void OnShowHintMarkers(bool isShow, List<StarBaseData> stars)
    {
        ShowMarkers(hintMarkers, isShow, stars);
    }

    private void OnSetHintMarkersPos(List<StarBaseData> stars)
    {
        UpdateMarkers(hintMarkers);
    }

    private void OnShowDetectorMarkers(bool isShow, List<StarBaseData> stars)
    {
        ShowMarkers(detectorMarkers, isShow, stars);
    }

    private void OnSetDetectorMarkersPos(List<StarBaseData> stars)
    {
        UpdateMarkers(detectorMarkers);
    }

    /// <summary>
    /// A new hint target: its old markers go and the detector follows the new target.
    /// </summary>
    private void OnHintResetTarget(StarBaseData target)
    {
        ShowMarkers(hintMarkers, false, null);
        spaceCtrl.ResetDetector();
    }

    /// <summary>
    /// Each show puts fresh markers on the spawned stars of the list (the old ones leave), so
    /// repeated shows blink; a hide lets every marker leave.
    /// </summary>
    private void ShowMarkers(StarMarkers markers, bool isShow, List<StarBaseData> stars)
    {
        for (int i = 0; i < markers.locks.Count; i++)
        {
            if (markers.locks[i].cacheGameObj.activeSelf)
                markers.locks[i].EffectLock(false, null);
        }
        markers.locks.Clear();
        markers.stars.Clear();

        if (!isShow || null == stars)
            return;

        for (int i = 0; i < stars.Count; i++)
        {
            if (null == stars[i].starBase)
                continue;

            UILockBase lockBase = TSRootBehaviour<UIRootController>.Instance.uiLockPool.GetPoolObject().GetComponent<UILockBase>();
            lockBase.EffectLock(true, stars[i].starBase.cacheTrans);
            markers.stars.Add(stars[i]);
            markers.locks.Add(lockBase);
        }
    }

    /// <summary>
    /// Markers follow their star's transform; a star that went back to the pool lets its marker go.
    /// </summary>
    private void UpdateMarkers(StarMarkers markers)
    {
        for (int i = markers.stars.Count - 1; i >= 0; i--)
        {
            if (null == markers.stars[i].starBase)
            {
                if (markers.locks[i].cacheGameObj.activeSelf)
                    markers.locks[i].EffectLock(false, null);
                markers.locks.RemoveAt(i);
                markers.stars.RemoveAt(i);
            }
        }
    }

    #endregion

    #region Lock and scan

    /// <summary>
    /// Refused while a scan runs and, for lockTime after its scan, to the star just scanned. A
    /// closer star takes the lock from the one holding it.
    /// </summary>
    public bool SetNewLockTarget(StarBase target)
    {
        if (isScanning)
            return false;

        if (target == lastScanStar && Time.time - lastScanTime < TSRootBehaviour<GameDataController>.Instance.lockTime)
            return false;

        if (null != lockTarget && lockTarget != target)
            lockTarget.starLockCtrl.UnLock();

        lockTarget = target;
        lockStartTime = Time.time;
        isScanReady = false;
        return true;
    }

    public void CheckUnLockTarget(StarBase target)
    {
        if (lockTarget != target)
            return;

        lockTarget = null;
        isScanReady = false;
        TSRootBehaviour<UIRootController>.Instance.SetHUDScanBtn(false);
    }

    /// <summary>
    /// True once the star has held the lock for GameDataController.lockTime; only then can it be
    /// scanned.
    /// </summary>
    public bool CheckLockCoolDown(StarBase target)
    {
        return lockTarget == target && (Time.time - lockStartTime) >= TSRootBehaviour<GameDataController>.Instance.lockTime;
    }

    public void ResetLock()
    {
        if (null != lockTarget)
            lockTarget.starLockCtrl.UnLock();

        lockTarget = null;
        isScanReady = false;
        TSRootBehaviour<UIRootController>.Instance.SetHUDScanBtn(false);
    }

    /// <summary>
    /// Scans the locked star: scan effect, then the result by star type.
    /// </summary>
    public void ScanStar()
    {
        if (null == lockTarget || isScanning || !CheckLockCoolDown(lockTarget))
            return;

        StarBase starBase = lockTarget;
        StarGoogleData starData = starBase.starGoogleData;
        if (null == starData)
            return;

        isScanning = true;
        spaceCtrl.canMoveCamera = false;
        TSRootBehaviour<UIRootController>.Instance.ShowOffSpaceDialogueRealTime();
        TSRootBehaviour<UIRootController>.Instance.EffectStarScen(starBase, starData, () =>
        {
            OnStarScanned(starBase, starData);
        });
    }

    /// <summary>
    /// Exoplanet or unknown: star report, named when new, saved as a collection. Dead: saved as a
    /// dead star, no report. Solar or Lisa: report of the known planet.
    /// </summary>
    private void OnStarScanned(StarBase starBase, StarGoogleData starData)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        UIRootController uiRoot = TSRootBehaviour<UIRootController>.Instance;

        Action endScan = () =>
        {
            EndScan(starBase);
        };

        if (isTutorial)
        {
            ScanTutorialStar(starBase, starData, endScan);
            return;
        }

        bool isOwn = save.CheckOwnStarInfo(starBase);
        switch (starData.starType)
        {
            case EnumStarType.Exoplanet:
            case EnumStarType.Unknown:
                {
                    bool isEarth = starData.starId.Equals(ConstValue.EARTH_STARID);
                    if (isOwn)
                    {
                        // The Ending choice of the post mode replays the ending from Earth's scan.
                        bool isEndingAgain = isEarth && save.CheckProgress(EnumGameProgress.FINAL_MISSION) && save.playerInfo.postMode == EnumPostMode.NORMAL;
                        CollectionInfo info = save.GetCollectionInfo(starData.starId);
                        uiRoot.ShowStarReportForSpace(starData, info.planetName, info.systemName, false, (planetName, systemName) =>
                        {
                            if (isEndingAgain)
                                FoundEarth();
                            else
                                endScan();
                        });
                        break;
                    }

                    uiRoot.ShowStarReportForSpace(starData, starData.starName, GetNewSystemName(), !isEarth, (planetName, systemName) =>
                    {
                        save.CheckScan(starBase, planetName);
                        save.AddCollectionInfo(starData, planetName, systemName);
                        Singleton<AnalyticManager>.Instance.SendFoundStar(starData.starId);

                        if (isEarth)
                        {
                            AfterNewStar(starBase, starData, FoundEarth);
                        }
                        else
                        {
                            AfterNewStar(starBase, starData, endScan);
                        }
                    });
                }
                break;

            case EnumStarType.Dead:
            case EnumStarType.DeadWithPlanet:
                {
                    if (isOwn)
                    {
                        endScan();
                        break;
                    }

                    string systemName = GetNewSystemName();
                    save.CheckScan(starBase, systemName);
                    save.AddDeadInfo(starBase, systemName);
                    Singleton<AnalyticManager>.Instance.SendScanDead();
                    AfterNewStar(starBase, starData, endScan);
                }
                break;

            case EnumStarType.FoundSolar:
            case EnumStarType.FoundLisa:
                {
                    SolarInfo solarInfo = save.GetStarInfo(starData, starBase.starBaseData) as SolarInfo;
                    string planetName = (null != solarInfo) ? solarInfo.planetName : starData.starName;
                    string systemName = (null != solarInfo) ? solarInfo.systemName : string.Empty;

                    save.CheckScan(starBase, planetName);
                    Singleton<AnalyticManager>.Instance.SendScanSolar(starData.starId);
                    Singleton<SocialController>.Instance.ReportProgress();

                    uiRoot.ShowStarReportForSpace(starData, planetName, systemName, false, (rePlanetName, reSystemName) =>
                    {
                        endScan();
                    });
                }
                break;

            default:
                endScan();
                break;
        }
    }

    /// <summary>
    /// Name, social and hint of a star saved for the first time, then its mission and the space
    /// stories it opens.
    /// </summary>
    private void AfterNewStar(StarBase starBase, StarGoogleData starData, Action callback)
    {
        starBase.ResetOwn();
        starBase.ResetStarName();

        Singleton<SocialController>.Instance.ReportProgress();

        if (Singleton<HintV2Manager>.Instance.CompleteHintV2(starData.starId))
        {
            TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.ResetHUDTarget();
            spaceCtrl.ResetDetector();
        }

        CheckMission(true, () =>
        {
            CheckSpaceProgression(0, callback);
        }, starData.starId, true);
    }

    /// <summary>
    /// Tutorial scans are not saved as finds: a star that is not dead gets its tutorial number, and
    /// the success star ends the tutorial.
    /// </summary>
    private void ScanTutorialStar(StarBase starBase, StarGoogleData starData, Action callback)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;

        if (starData.starType != EnumStarType.Dead && starData.starType != EnumStarType.DeadWithPlanet &&
            !save.playerInfo.tutorialStarKeys.Contains(starBase.starBaseData.starKey))
        {
            save.playerInfo.tutorialStarKeys.Add(starBase.starBaseData.starKey);
            starBase.ResetStarName();
        }

        if (starData.starId.Equals(ConstValue.TUTORIAL_SCANSUCCESS_STARID))
        {
            save.RemoveProgress(EnumGameProgress.TUTORIAL_SCAN_AGAIN);
            spaceCtrl.ResetSpace();
            TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.Show(true);
        }

        save.SaveGame();

        if (null != callback)
            callback();
    }

    private void EndScan(StarBase starBase)
    {
        isScanning = false;
        lastScanStar = starBase;
        lastScanTime = Time.time;

        // A back to the room during the report leaves space before the scan ends.
        if (isInSpace)
        {
            spaceCtrl.ResetDetectorEnable();
            spaceCtrl.canMoveCamera = true;
        }
    }

    /// <summary>
    /// System names count on from DEFAULT_EARTHLIKE_CNT with every find, this one included, as the
    /// results count them: e.g. EMETH-104 for the fourth.
    /// </summary>
    private string GetNewSystemName()
    {
        return string.Format("{0}-{1}", ConstValue.SYSTEM_STAR_NAME,
            Singleton<SaveInfoManager>.Instance.playerInfo.findStarCount + 1 + ConstValue.DEFAULT_EARTHLIKE_CNT);
    }

    #endregion

    #region Space HUD

    /// <summary>
    /// Confirmed on the space HUD under a black screen: back to the last star found, or to the
    /// start of space when there is none.
    /// </summary>
    public void RepositionBtnClick()
    {
        SpaceLayerBase layerBase;
        StarBaseData starBaseData = spaceCtrl.GetStarBaseData(Singleton<SaveInfoManager>.Instance.playerInfo.lastStarId, out layerBase);

        if (null == starBaseData)
        {
            spaceCtrl.ResetPosition();
        }
        else
        {
            float layerSpeed = layerBase.layerSpeed != 0f ? layerBase.layerSpeed : 1f;
            spaceCtrl.MoveToPosition(starBaseData.worldPos / layerSpeed, null);
        }

        spaceCtrl.ForceUpdateCoordinateHUD();
    }

    public void ForceDisableFilter()
    {
        enableFilter = false;
        TSRootBehaviour<CameraGroupController>.Instance.DisableFilter();
        spaceCtrl.UpdateAllTiles();
    }

    #endregion

    #region Missions

    /// <summary>
    /// Opens the mission groups whose pre-mission is met, adds the new missions to the save and
    /// shows the missions dialog. showDone first marks targetStarId's mission done and plays its
    /// completion. isAuto shows the dialog only when something is new; a targetStarId without
    /// showDone opens that mission's details.
    /// </summary>
    public void CheckMission(bool isAuto, Action callback, string targetStarId, bool showDone)
    {
        UIRootController uiRoot = TSRootBehaviour<UIRootController>.Instance;
        if (null == targetStarId)
            targetStarId = string.Empty;

        OpenMissionGroups();
        List<MissionInfo>[] newMissions = AddNewMissions();

        List<MissionInfo> addMissions = new List<MissionInfo>();
        for (int i = 0; i < newMissions.Length; i++)
            addMissions.AddRange(newMissions[i]);

        string showStarId = showDone ? string.Empty : targetStarId;
        Action showMission = () =>
        {
            if (isAuto && addMissions.Count == 0 && showStarId.Equals(string.Empty))
            {
                if (null != callback)
                    callback();
                return;
            }

            uiRoot.ShowMission(newMissions, () =>
            {
                // New missions with no guidance running: the first new main mission is guided.
                if (addMissions.Count > 0 && !Singleton<HintV2Manager>.Instance.hintV2Info.isProcess)
                {
                    Singleton<HintV2Manager>.Instance.FindNewStarId(addMissions);
                    spaceCtrl.ResetDetector();
                }
                uiRoot.spaceHUDCtrl.ResetHUDTarget();

                if (null != callback)
                    callback();
            }, showStarId);
        };

        MissionInfo doneMission = showDone ? CompleteMission(targetStarId) : null;
        if (null == doneMission)
        {
            showMission();
            return;
        }

        // The completion ends on a black screen.
        uiRoot.ShowMissionDone(new List<MissionInfo>() { doneMission }, () =>
        {
            uiRoot.FadeToBlack(false, 0.3f, null);
            showMission();
        });
    }

    /// <summary>
    /// Marks the star's mission done; null when it has none or it was done already.
    /// </summary>
    private MissionInfo CompleteMission(string starId)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;

        MissionInfo info = save.GetMissionInfo(starId);
        if (null == info || info.isDone)
            return null;

        info.isDone = true;
        Singleton<AnalyticManager>.Instance.SendGameMissionEnd(info.missionId);

        MissionData missionData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionData(info.missionId);
        if (null != missionData && missionData.group == EnumStarGroup.Sub)
        {
            Singleton<AnalyticManager>.Instance.SendDoneOneSubMission(CountDoneMissions(EnumStarGroup.Sub));
            if (CheckMissionGroupDone(missionData.missionGroup))
                Singleton<AnalyticManager>.Instance.SendCompleteSubMission(missionData.missionGroup);
        }
        Singleton<SocialController>.Instance.ReportProgress();

        // The target dashboard prompts stay up until the next mission is done.
        bool removeHint = save.RemoveProgress(EnumGameProgress.HINT_NAI_DIAL);
        removeHint = save.RemoveProgress(EnumGameProgress.HINT_TARGET_SECTION) || removeHint;
        if (removeHint)
            TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.ResetInGameTutorialUI();

        save.SaveGame();
        return info;
    }

    /// <summary>
    /// Opens every group whose pre-mission group holds enough stars (MissionData.preMission,
    /// preStars). Groups that wait for free mode open only in free mode.
    /// </summary>
    private void OpenMissionGroups()
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        List<MissionData> missionDatas = Singleton<GoogleDataManager>.Instance.missionDataView.datas;

        for (int i = 0; i < missionDatas.Count; i++)
        {
            MissionData missionData = missionDatas[i];
            if (save.CheckMissionGroup(missionData.missionGroup) || string.IsNullOrEmpty(missionData.preMission))
                continue;

            if (ConstValue.FREEMODE_PREMISSIONID.Equals(missionData.preMission) && !save.CheckProgress(EnumGameProgress.FREE_MODE))
                continue;

            if (save.CheckMissionGroupPreMission(missionData))
                OpenMissionGroup(missionData);
        }
    }

    private void OpenMissionGroup(MissionData missionData)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        // A story's MissionGroup row may name a group that is open already.
        if (save.CheckMissionGroup(missionData.missionGroup))
            return;
        EnumMissionLevel missionLevel = save.SeriesConvertToMissionLevel(missionData.series);

        save.AddMissionGroup((int)missionLevel, missionData.missionGroup, true);

        if (missionData.group == EnumStarGroup.Sub)
        {
            Singleton<AnalyticManager>.Instance.SendAddSubMission(missionData.missionGroup);
        }
        else if (missionData.group == EnumStarGroup.Main && missionLevel > save.playerInfo.currentMission)
        {
            save.playerInfo.currentMission = missionLevel;
            save.SaveGame();
        }
    }

    /// <summary>
    /// Adds to the save the missions of the open groups it does not hold yet, one list per mission
    /// level as the missions dialog takes them.
    /// </summary>
    private List<MissionInfo>[] AddNewMissions()
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        List<MissionInfo>[] newMissions = new List<MissionInfo>[(int)EnumMissionLevel.MAX];
        for (int i = 0; i < newMissions.Length; i++)
            newMissions[i] = new List<MissionInfo>();

        List<MissionData> missionDatas = Singleton<GoogleDataManager>.Instance.missionDataView.datas;
        bool isAdd = false;
        for (int i = 0; i < missionDatas.Count; i++)
        {
            MissionData missionData = missionDatas[i];
            if (!CheckNewMission(missionData))
                continue;

            StarGoogleData starData = Singleton<GoogleDataManager>.Instance.starGoogleDataView.GetDataByMissionID(missionData.missionId);
            MissionInfo info = new MissionInfo();
            info.starId = starData.starId;
            info.missionId = missionData.missionId;

            EnumMissionLevel missionLevel = save.SeriesConvertToMissionLevel(missionData.series);
            save.GetMissionTabList(missionLevel).Add(info);
            newMissions[(int)missionLevel].Add(info);
            isAdd = true;
        }

        if (isAdd)
            save.SaveGame();

        return newMissions;
    }

    /// <summary>
    /// Open groups have missions the save does not hold yet; the room HUD marks the space button.
    /// </summary>
    private bool HasNewMissions()
    {
        List<MissionData> missionDatas = Singleton<GoogleDataManager>.Instance.missionDataView.datas;
        for (int i = 0; i < missionDatas.Count; i++)
        {
            if (CheckNewMission(missionDatas[i]))
                return true;
        }
        return false;
    }

    private bool CheckNewMission(MissionData missionData)
    {
        if (!Singleton<SaveInfoManager>.Instance.CheckMissionGroup(missionData.missionGroup))
            return false;
        if (null != FindMissionInfo(missionData.missionId))
            return false;
        return null != Singleton<GoogleDataManager>.Instance.starGoogleDataView.GetDataByMissionID(missionData.missionId);
    }

    private MissionInfo FindMissionInfo(string missionId)
    {
        List<MissionInfo>[] missions = Singleton<SaveInfoManager>.Instance.playerInfo.missions;
        for (int i = 0; i < missions.Length; i++)
        {
            MissionInfo info = missions[i].Find(t => t.missionId.Equals(missionId));
            if (null != info)
                return info;
        }
        return null;
    }

    private int CountDoneMissions(EnumStarGroup group)
    {
        int count = 0;
        foreach (List<MissionInfo> series in Singleton<SaveInfoManager>.Instance.GetMissionInfos(group).Values)
            count += series.FindAll(t => t.isDone).Count;
        return count;
    }

    private bool CheckMissionGroupDone(string missionGroup)
    {
        List<MissionData> groupDatas = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionGroupDatas(missionGroup);
        for (int i = 0; i < groupDatas.Count; i++)
        {
            MissionInfo info = FindMissionInfo(groupDatas[i].missionId);
            if (null == info || !info.isDone)
                return false;
        }
        return true;
    }

    #endregion

    #region Progression

    /// <summary>
    /// A progression row is reached when its mission group is open and holds numOfStars stars.
    /// </summary>
    private bool CheckProgressReached(ProgressionEditor progress)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        return save.CheckMissionGroup(progress.missionGroup) &&
            save.GetMissionGroupColleInfos(progress.missionGroup).Count >= progress.numOfStars;
    }

    /// <summary>
    /// Plays, in sheet order, the room story of every reached row not played yet. The Earth story
    /// is left to the ending.
    /// </summary>
    private void CheckRoomProgression(int startIdx, Action callback)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        List<ProgressionEditor> progressDatas = Singleton<GoogleDataManager>.Instance.progressionEditorView.GetProgressDatas();

        for (int i = startIdx; i < progressDatas.Count; i++)
        {
            ProgressionEditor progress = progressDatas[i];
            if (string.IsNullOrEmpty(progress.storyReportId) || progress.storyReportId.Equals(ConstValue.EARTH_STORYID))
                continue;
            if (save.playerInfo.storyReportIds.Contains(progress.storyReportId) || !CheckProgressReached(progress))
                continue;

            int nextIdx = i + 1;
            PlayProgressStory(progress, () =>
            {
                CheckRoomProgression(nextIdx, callback);
            });
            return;
        }

        if (null != callback)
            callback();
    }

    /// <summary>
    /// The row becomes the save's progress (last story, avatar talks, the heroes' room) and its
    /// story plays with the transfer icon of its mission group; the story counts as played once it
    /// ends.
    /// </summary>
    private void PlayProgressStory(ProgressionEditor progress, Action callback)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        string storyId = progress.storyReportId;

        save.playerInfo.lastStoryId = storyId;
        save.UpdateProgressAvataTalk(progress);
        if (!string.IsNullOrEmpty(progress.heroStayRoom))
        {
            save.playerInfo.currentRoom = progress.heroStayRoom;
            roomCtrl.SetHerosStayRoom(progress.heroStayRoom);
            roomCtrl.ResetPetStayRoom();
        }
        save.SaveGame();

        Singleton<AnalyticManager>.Instance.SendProgressionStart(storyId);

        Action endStory = () =>
        {
            RecordStory(storyId);
            save.AddDirectorTalk(storyId);
            Singleton<AnalyticManager>.Instance.SendProgressionComplete(storyId);

            if (null != callback)
                callback();
        };

        // Main, sub and shop groups show their transfer icon before the first line.
        MissionData missionData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionDataByGroup(progress.missionGroup);
        bool useTransferIcon = null != missionData && missionData.group != EnumStarGroup.Memory;
        EnumDialogTransferIcon transferIcon = EnumDialogTransferIcon.main;
        if (useTransferIcon && missionData.group == EnumStarGroup.Sub)
            transferIcon = EnumDialogTransferIcon.sub;
        else if (useTransferIcon && missionData.group == EnumStarGroup.Iap)
            transferIcon = EnumDialogTransferIcon.iap;

        PlayStory(Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(storyId), 0, true, useTransferIcon, transferIcon, endStory);
    }

    /// <summary>
    /// Space dialogues of the reached rows not played yet, in sheet order; each waits for its row's
    /// room story.
    /// </summary>
    private void CheckSpaceProgression(int startIdx, Action callback)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        List<ProgressionEditor> progressDatas = Singleton<GoogleDataManager>.Instance.progressionEditorView.GetProgressDatas();

        for (int i = startIdx; i < progressDatas.Count; i++)
        {
            ProgressionEditor progress = progressDatas[i];
            if (string.IsNullOrEmpty(progress.spaceStoryId) || save.playerInfo.storyReportIds.Contains(progress.spaceStoryId))
                continue;
            if (!CheckProgressReached(progress))
                continue;
            if (!string.IsNullOrEmpty(progress.storyReportId) && !save.playerInfo.storyReportIds.Contains(progress.storyReportId))
                continue;

            int nextIdx = i + 1;
            string storyId = progress.spaceStoryId;
            PlayStory(Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(storyId), 0, true, false, EnumDialogTransferIcon.main, () =>
            {
                RecordStory(storyId);
                CheckSpaceProgression(nextIdx, callback);
            });
            return;
        }

        if (null != callback)
            callback();
    }

    private void RecordStory(string storyId)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        if (!save.playerInfo.storyReportIds.Contains(storyId))
            save.playerInfo.storyReportIds.Add(storyId);
        save.SaveGame();
    }

    /// <summary>
    /// Free mode as SetPostModeFree leaves it: the first time, the avatars take the free-mode talks
    /// and the free-mode story plays.
    /// </summary>
    private void CheckFreeModeStart(Action callback)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        if (!save.CheckProgress(EnumGameProgress.FREE_MODE) || !save.playerInfo.isFirstFreeMode)
        {
            if (null != callback)
                callback();
            return;
        }

        save.playerInfo.isFirstFreeMode = false;
        save.playerInfo.currentHeroTalk = ConstValue.FREEMODE_HEROTALK;
        save.playerInfo.currentHeroineTalk = ConstValue.FREEMODE_HEROINETALK;
        save.SaveGame();

        if (save.playerInfo.storyReportIds.Contains(ConstValue.FREEMODE_STORYID))
        {
            if (null != callback)
                callback();
            return;
        }

        PlayStory(Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(ConstValue.FREEMODE_STORYID), 0, true, false, EnumDialogTransferIcon.main, () =>
        {
            RecordStory(ConstValue.FREEMODE_STORYID);
            if (null != callback)
                callback();
        });
    }

    #endregion

    #region Story

    /// <summary>
    /// Plays a story of the story sheet (prop, pet, avatar talk...): its lines in the story dialog,
    /// space lines in the space dialogue, and the trigger of each row after the lines up to it.
    /// </summary>
    public void CheckStoryProgress(string storyId, Action callback, bool enableEntry = true)
    {
        List<StoryReportData> datas = Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(storyId);
        if (null == datas || datas.Count == 0)
        {
            if (null != callback)
                callback();
            return;
        }

        Singleton<AnalyticManager>.Instance.SendGameTalkStart(storyId);
        PlayStory(datas, 0, enableEntry, false, EnumDialogTransferIcon.main, () =>
        {
            Singleton<AnalyticManager>.Instance.SendGameTalkEnd(storyId);
            if (null != callback)
                callback();
        });
    }

    /// <summary>
    /// Shows the rows from startIdx up to the next row with a trigger (SKIP rows show nothing; a
    /// change between story and space lines also ends the part), runs that trigger, then goes on.
    /// Only the first part has the entry effect and the transfer icon.
    /// </summary>
    private void PlayStory(List<StoryReportData> datas, int startIdx, bool enableEntry, bool useTransferIcon, EnumDialogTransferIcon transferIcon, Action callback)
    {
        if (null == datas || startIdx >= datas.Count)
        {
            if (null != callback)
                callback();
            return;
        }

        List<StoryReportData> showDatas = new List<StoryReportData>();
        int endIdx = startIdx;
        while (endIdx < datas.Count)
        {
            StoryReportData data = datas[endIdx];
            if (data.type != EnumStoryReportType.SKIP)
            {
                bool isSpaceLine = data.type == EnumStoryReportType.SPACEDIALOG;
                if (showDatas.Count > 0 && (showDatas[0].type == EnumStoryReportType.SPACEDIALOG) != isSpaceLine)
                    break;
                showDatas.Add(data);
            }
            endIdx++;
            if (!string.IsNullOrEmpty(data.triggerEvent))
                break;
        }

        StoryReportData lastData = datas[endIdx - 1];
        int nextIdx = endIdx;
        Action runTrigger = () =>
        {
            RunStoryTrigger(lastData, () =>
            {
                PlayStory(datas, nextIdx, false, false, transferIcon, callback);
            });
        };

        UIRootController uiRoot = TSRootBehaviour<UIRootController>.Instance;
        if (showDatas.Count == 0)
        {
            runTrigger();
        }
        else if (showDatas[0].type == EnumStoryReportType.SPACEDIALOG)
        {
            uiRoot.ShowSpaceDialogue(showDatas, enableEntry, runTrigger);
        }
        else if (useTransferIcon)
        {
            uiRoot.ShowStoryReportDialog(showDatas, enableEntry, runTrigger, transferIcon);
        }
        else
        {
            uiRoot.ShowStoryReportDialog(showDatas, enableEntry, runTrigger);
        }
    }

    /// <summary>
    /// Runs the trigger a story row carries (ConstValue.STORYTRIGGER_*) with its eventId, then
    /// callback; a row without a trigger goes straight on.
    /// </summary>
    private void RunStoryTrigger(StoryReportData data, Action callback)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        UIRootController uiRoot = TSRootBehaviour<UIRootController>.Instance;
        AudioController audio = TSRootBehaviour<AudioController>.Instance;
        string trigger = data.triggerEvent;
        string eventId = data.eventId;

        if (string.IsNullOrEmpty(trigger))
        {
            callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_CUTSCENE))
        {
            // The slide's memory is unlocked by PlaySlideCutscene.
            Singleton<CinemaCutsceneController>.Instance.PlaySlideCutscene(eventId, () =>
            {
                save.SaveGame();
                callback();
            });
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_INGAMECUTSCENE))
        {
            EnumRoomCutscene cutscene;
            if (Enum.TryParse(eventId, out cutscene))
                roomCtrl.PlayRoomCutscene(cutscene, callback);
            else
                callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_ROOM))
        {
            save.AddRoom(eventId);
            save.SaveGame();
            if (!roomCtrl.OpenRoom(eventId, callback))
                callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_ROOMSTATE))
        {
            VoltageState state;
            if (Enum.TryParse(eventId, out state))
            {
                save.playerInfo.roomVoltageState = state;
                save.SaveGame();
                roomCtrl.ShowRoomsAniState();
            }
            callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_HEROINE_SHOW))
        {
            save.AddProgress(EnumGameProgress.HEROINE_SHOW);
            save.SaveGame();
            roomCtrl.ChekHeroineProjection();
            callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_GOTOROOMTILE))
        {
            RoomTileBase roomTile = roomCtrl.GetShowRoomTile(eventId);
            if (null != roomTile)
                roomCtrl.MoveRoomsToPosY(roomTile, 1.5f, callback);
            else
                callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_RESET_HEROPOS))
        {
            if (!string.IsNullOrEmpty(eventId))
            {
                save.playerInfo.currentRoom = eventId;
                save.SaveGame();
            }
            roomCtrl.SetHerosStayRoom(save.playerInfo.currentRoom);
            roomCtrl.ResetPetStayRoom();
            callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_DETECTOR_TURNON))
        {
            save.AddProgress(EnumGameProgress.ENABLE_DETECTOR);
            save.SaveGame();
            spaceCtrl.ResetDetectorEnable();
            spaceCtrl.ResetDetector();
            callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_DETECTOR_TURNOFF))
        {
            save.RemoveProgress(EnumGameProgress.ENABLE_DETECTOR);
            save.SaveGame();
            spaceCtrl.EnableDetector(false);
            callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_ROOMBGM_PLAY))
        {
            AudioBGM.AudioCallType bgm;
            if (Enum.TryParse(eventId, out bgm))
            {
                save.playerInfo.currentRoomBGM = bgm;
                save.SaveGame();
                if (!isInSpace)
                    audio.PlayRoomBGMByTriggerEvent(bgm);
            }
            callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_SPACEBGM_PLAY))
        {
            AudioBGM.AudioCallType bgm;
            if (Enum.TryParse(eventId, out bgm))
            {
                save.playerInfo.currentSpaceBGM = bgm;
                save.SaveGame();
                if (isInSpace)
                    audio.PlaySpaceBGMByTriggerEvent(bgm);
            }
            callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_BGM_MUTE))
        {
            audio.MuteBGM();
            callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_CHANGEPANEL))
        {
            // A flash: the fade panel snaps to the colour, then fades out.
            Color color = Color.black;
            if ("Black".Equals(eventId))
            {
                uiRoot.GotoBlack();
            }
            else if ("White".Equals(eventId))
            {
                color = Color.white;
                uiRoot.GotoWhite();
            }
            else
            {
                color = TSUtil.HexToColor(eventId);
                uiRoot.GotoColor(color);
            }
            uiRoot.FadeToColor(color, false, 1f, callback);
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_RATEUS))
        {
            ShowRateUs(data.storyId, callback);
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_FREEMODE))
        {
            save.playerInfo.canPlayFreeMode = true;
            save.SaveGame();
            callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_GAMEPROGRESS))
        {
            RunGameProgress(eventId, callback);
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_MISSIONGROUP))
        {
            MissionData missionData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionDataByGroup(eventId);
            if (null != missionData)
                OpenMissionGroup(missionData);
            callback();
        }
        else if (trigger.Equals(ConstValue.STORYTRIGGER_MAINCAM_EFFECT))
        {
            RunMainCamEffect(eventId);
            callback();
        }
        else
        {
            Debug.LogWarning("RunStoryTrigger unknown trigger: " + trigger);
            callback();
        }
    }

    /// <summary>
    /// GameProgress rows: eventId is a SUBTRIGGER_* value or an EnumGameProgress name to add.
    /// Space tutorials wait for the space HUD.
    /// </summary>
    private void RunGameProgress(string eventId, Action callback)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        UIRootController uiRoot = TSRootBehaviour<UIRootController>.Instance;

        if (ConstValue.SUBTRIGGER_MISSIONTUTORIAL.Equals(eventId))
        {
            save.AddProgress(EnumGameProgress.TUTORIAL_MISSION);
        }
        else if (ConstValue.SUBTRIGGER_DETECTOR.Equals(eventId))
        {
            save.AddProgress(EnumGameProgress.TUTORIAL_DETECTOR);
        }
        else if (ConstValue.SUBTRIGGER_FILTER.Equals(eventId))
        {
            save.AddProgress(EnumGameProgress.TUTORIAL_FILTER);
        }
        else if (ConstValue.SUBTRIGGER_PAYWALL.Equals(eventId))
        {
            ShowPaywall(callback);
            return;
        }
        else if (ConstValue.SUBTRIGGER_FINALMISSION.Equals(eventId))
        {
            save.AddProgress(EnumGameProgress.FINAL_MISSION);
            if (isInSpace)
                spaceCtrl.ResetSpace();
        }
        else if (ConstValue.SUBTRIGGER_UI_TARGET_COORDINATES.Equals(eventId))
        {
            save.AddProgress(EnumGameProgress.HINT_NAI_DIAL);
            uiRoot.spaceHUDCtrl.ResetInGameTutorialUI();
        }
        else if (ConstValue.SUBTRIGGER_UI_TARGET_SECTION.Equals(eventId))
        {
            save.AddProgress(EnumGameProgress.UI_TARGET_SECTION);
            save.AddProgress(EnumGameProgress.HINT_TARGET_SECTION);
            uiRoot.spaceHUDCtrl.ResetInGameTutorialUI();
        }
        else if (ConstValue.SUBTRIGGER_UI_TARGET_ZONE.Equals(eventId))
        {
            save.AddProgress(EnumGameProgress.UI_TARGET_ZONE);
        }
        else if (ConstValue.SUBTRIGGER_ROOMMOVE_KEYBOARD_TUTORIAL.Equals(eventId))
        {
            save.AddProgress(EnumGameProgress.TUTORIAL_ROOMMOVE_KEYBOARD);
            uiRoot.roomHUDCtrl.ResetTutorialRoomMoveKeyboard();
        }
        else if (ConstValue.SUBTRIGGER_ROOMPROP_TUTORIAL.Equals(eventId))
        {
            save.AddProgress(EnumGameProgress.TUTORIAL_ROOMPROP);
            uiRoot.roomHUDCtrl.ResetTutorialRoomProp();
        }
        else if (ConstValue.SUBTRIGGER_CHECK_MISSION.Equals(eventId))
        {
            CheckMission(true, callback, string.Empty, false);
            return;
        }
        else
        {
            EnumGameProgress progress;
            if (Enum.TryParse(eventId, out progress))
                save.AddProgress(progress);
            else
                Debug.LogWarning("RunGameProgress unknown eventId: " + eventId);
        }

        save.SaveGame();
        if (isInSpace)
            StartSpaceTutorials();

        callback();
    }

    /// <summary>
    /// MainCamEffect eventIds: Glitch, MotionBlur, Blur or Shake followed by On or Off.
    /// </summary>
    private void RunMainCamEffect(string eventId)
    {
        CameraGroupController cameraCtrl = TSRootBehaviour<CameraGroupController>.Instance;
        string effect = string.IsNullOrEmpty(eventId) ? string.Empty : eventId;
        bool isOn = effect.EndsWith("On");
        if (isOn)
            effect = effect.Substring(0, effect.Length - 2);
        else if (effect.EndsWith("Off"))
            effect = effect.Substring(0, effect.Length - 3);

        switch (effect)
        {
            case "Glitch":
                cameraCtrl.EnableMainCamGlitch(isOn);
                break;
            case "MotionBlur":
                cameraCtrl.EnableMainCamMotoinBlur(isOn);
                break;
            case "Blur":
                cameraCtrl.EnableMainCamBlurOptimized(isOn);
                break;
            case "Shake":
                if (isOn)
                    cameraCtrl.mainCamShaker.StartCameraShake(true);
                else
                    cameraCtrl.mainCamShaker.PauseCameraShake();
                break;
            default:
                Debug.LogWarning("RunMainCamEffect unknown eventId: " + eventId);
                break;
        }
    }

    /// <summary>
    /// Asks once whether the player likes the game (likeGame), then to rate it; a yes opens the
    /// rate link. No more asking after a rating or a no.
    /// </summary>
    private void ShowRateUs(string storyId, Action callback)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        UINotificationController notificationCtrl = TSRootBehaviour<UIRootController>.Instance.notificationCtrl;

        if (save.playerInfo.isRateUsYes || save.playerInfo.likeGame == EnumAsk.No)
        {
            callback();
            return;
        }

        Action askRate = () =>
        {
            Singleton<AnalyticManager>.Instance.ShowRateUs(storyId);
            notificationCtrl.ShowConfirm("UIRateUs_Rate", ConstValue.SYSTEM_AVATAR_IMG, ConstValue.SYSTEM_AVATAR_NAME_LOCKEY, (isYes) =>
            {
                Singleton<AnalyticManager>.Instance.SendRateUs(storyId, isYes);
                if (isYes)
                {
                    save.playerInfo.isRateUsYes = true;
                    save.SaveGame();
                    Application.OpenURL(ConstValue.RATEUS_LINK);
                }
                callback();
            });
        };

        if (save.playerInfo.likeGame == EnumAsk.Yes)
        {
            askRate();
            return;
        }

        Singleton<AnalyticManager>.Instance.ShowPreRateUs(storyId);
        notificationCtrl.ShowConfirm("UIRateUs_Like", ConstValue.SYSTEM_AVATAR_IMG, ConstValue.SYSTEM_AVATAR_NAME_LOCKEY, (isYes) =>
        {
            Singleton<AnalyticManager>.Instance.SendPreRateUs(storyId, isYes);
            save.playerInfo.likeGame = isYes ? EnumAsk.Yes : EnumAsk.No;
            save.SaveGame();
            if (isYes)
            {
                // The notification clears its callback after this one returns, so the next
                // confirm opens a frame later.
                StartCoroutine(TSUtil.WaitForNextFrame(askRate));
            }
            else
            {
                callback();
            }
        });
    }

    /// <summary>
    /// Space tutorials the save calls for, each ended by its HUD step.
    /// </summary>
    private void StartSpaceTutorials()
    {
        StartSpaceTutorial(EnumGameProgress.TUTORIAL_MISSION, null);
        StartSpaceTutorial(EnumGameProgress.TUTORIAL_DETECTOR, () =>
        {
            Singleton<SaveInfoManager>.Instance.AddProgress(EnumGameProgress.ENABLE_DETECTOR);
            spaceCtrl.ResetDetectorEnable();
            spaceCtrl.ResetDetector();
        });
        StartSpaceTutorial(EnumGameProgress.TUTORIAL_FILTER, () =>
        {
            Singleton<SaveInfoManager>.Instance.AddProgress(EnumGameProgress.ENABLE_FILTER);
        });
    }

    private void StartSpaceTutorial(EnumGameProgress tutorial, Action onDone)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        if (!save.CheckProgress(tutorial) || startedTutorials.Contains(tutorial))
            return;

        startedTutorials.Add(tutorial);
        UIHUDController spaceHUDCtrl = TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl;
        spaceHUDCtrl.StartGameTutorial(tutorial, () =>
        {
            spaceHUDCtrl.EndGameTutorial(tutorial);
            save.RemoveProgress(tutorial);
            if (null != onDone)
                onDone();
            save.SaveGame();
        });
    }

    #endregion

    #region Paywall and ending

    private void CheckPaywall(Action callback)
    {
        if (Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.PAYWALL))
        {
            ShowPaywall(callback);
        }
        else
        {
            callback();
        }
    }

    /// <summary>
    /// The paywall stays in force: it opens again whenever it closes, until FULL_GAME is owned.
    /// </summary>
    private void ShowPaywall(Action callback)
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        if (save.CheckProduct(EnumProduct.FULL_GAME))
        {
            save.RemoveProgress(EnumGameProgress.PAYWALL);
            save.SaveGame();
            callback();
            return;
        }

        save.AddProgress(EnumGameProgress.PAYWALL);
        save.SaveGame();

        // A closed paywall destroys itself at the end of the frame, so it opens again a moment
        // later.
        TSRootBehaviour<UIRootController>.Instance.paywallCtrl.Show(() =>
        {
            StartCoroutine(TSUtil.WaitForSeconds(0.1f, () =>
            {
                ShowPaywall(callback);
            }));
        });
    }

    /// <summary>
    /// Earth found: the room, the Earth story, the results, the credit slide, then the main menu
    /// with the post-story choice.
    /// </summary>
    private void FoundEarth()
    {
        SaveInfoManager save = Singleton<SaveInfoManager>.Instance;
        UIRootController uiRoot = TSRootBehaviour<UIRootController>.Instance;

        isScanning = false;
        save.playerInfo.isFoundEarth = true;
        save.SaveGame();

        uiRoot.FadeToBlack(true, 1f, () =>
        {
            BackRoom(true);
            uiRoot.FadeToBlack(false, 1f, null);

            save.playerInfo.lastStoryId = ConstValue.EARTH_STORYID;
            save.SaveGame();
            PlayStory(Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(ConstValue.EARTH_STORYID), 0, true, false, EnumDialogTransferIcon.main, () =>
            {
                RecordStory(ConstValue.EARTH_STORYID);
                ShowResults();
            });
        });
    }

    private void ShowResults()
    {
        Singleton<AnalyticManager>.Instance.SendEndScreen();
        TSRootBehaviour<UIRootController>.Instance.uiResultsCtrl.Show(() =>
        {
            Singleton<CinemaCutsceneController>.Instance.PlaySlideCutscene(ConstValue.SLIDE_CREDIT, () =>
            {
                Singleton<SaveInfoManager>.Instance.playerInfo.canPlayFreeMode = true;
                Singleton<SaveInfoManager>.Instance.SaveGame();
                TSRootBehaviour<MainController>.Instance.BackToMainMenu();
            });
        });
    }

    #endregion
}
