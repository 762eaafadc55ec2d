/*
 * Moves the star map and keeps its HUD in step. Mouse drags and keyboard or joystick vectors
 * become forces applied to every SpaceLayerBase. Layer 0 is the main layer, and its position
 * drives coordinate HUD updates and tile refreshes. Update handles mouse presses and decoy star
 * positions. FixedUpdate applies drag motion, refreshes tiles, notifies listeners of new
 * coordinates, runs the section-hint timer and sets the detector HUD state. canMoveCamera gates
 * input and the back button. ResetSpace rebuilds layer state from save progress, and ResetDetector
 * picks the detector target and its decoys from the active hint.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SpaceController:TSBaseBehaviour {
    /// <summary>
    /// Seconds, counted in fixed steps, that the player must stay outside the hint area before the
    /// section hint is queued. At a 0.02 s fixed step that is 550 steps.
    /// </summary>
    private const float hintSectionTimeMax = 11f;

    public CoordinateController coordiateCtrl;
    public List<SpaceLayerBase> spaceLayerBases = new List<SpaceLayerBase>();

    private bool enableAndroidBackBtn = true;

    [HideInInspector]
    public Camera cacheUICamera;
    private Vector3 originTouchPos = Vector3.zero;
    private bool isMove = false;
    private bool _CanMoveCam;
    //控制可移动
    public bool canMoveCamera {
        get {
            return _CanMoveCam;
        }
        set {
            _CanMoveCam = value;
            if(_CanMoveCam) {
                enableAndroidBackBtn = false;
                StartCoroutine(TSUtil.WaitForSeconds(0.1f, ()=>{
                    enableAndroidBackBtn = true;
                }));
            }
        }
    }

    private Vector3 lastMainLayerPos;
    private Vector3 lastUpdateMainLayerPos;
    private bool forceUpdateCoordinateHUD = false;

    private bool enableDetector = false;
    private StarBaseData detectorTarget;
    private int detectorStarKey;
    private float detectorConfusTimer;

    [HideInInspector]
    public CoordinateInfo lastCoordinateInfo;

    public bool enableHintSection;
    public bool isShowHintSection;
    public float hintSectionTime;
    public GameObject[] starParticles;

    private bool isKeyboardMove;
    /// <summary>
    /// Defaults only; ResetSpace replaces both with the joystick or keyboard values from
    /// GameDataController.
    /// </summary>
    private float camSpeed = 90f;
    private float camDrag = 4f;
    void Awake() {
        // Needs an object tagged UICamera that has a Camera; drag math and touch positions use
        // this camera.
        cacheUICamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
        if(null == cacheUICamera) {
            Debug.LogError("SpaceController cacheUICamera null");
        }
        // spaceLayerBases must have at least one entry; index 0 is treated as the main layer
        // throughout.
        lastMainLayerPos = spaceLayerBases[0].cacheTrans.position;
        lastUpdateMainLayerPos = spaceLayerBases[0].cacheTrans.position;
    }

    void Update() {
        UpdateCameraMove();
        UpdateDetector();
        Singleton<HintV2Manager>.Instance.OnUpdate();
    }
    void FixedUpdate() {
        FixedUpdateMainLayerPos();
        FixedUpdateCameraMove();
        FixedUpdateDetector();
        FixedUpdateHintSection();
        if(canMoveCamera) Singleton<HintV2Manager>.Instance.OnFixedUpdate();
    }

    void OnEnable() {
        Singleton<PlatformControllerManager>.Instance.onSpaceMove += OnCameraMove;
        Singleton<PlatformControllerManager>.Instance.onQuit += OnBackBtnClick;
    }
    void OnDisable() {
        if(Singleton<PlatformControllerManager>.applicationIsInstance) Singleton<PlatformControllerManager>.Instance.onSpaceMove -= OnCameraMove;
        if(Singleton<PlatformControllerManager>.applicationIsInstance) Singleton<PlatformControllerManager>.Instance.onQuit -= OnBackBtnClick;
    }

    /// <summary>
    /// The first nonzero vector only reports Began and does not move the map. Later nonzero vectors
    /// move the map and report Moved, and a zero vector ends the motion with Canceled. For inputs
    /// (1,0), (1,0), (0,0), listeners get Began, then Moved with one move, then Canceled.
    /// </summary>
    private void OnCameraMove(Vector3 vec) {
        if(canMoveCamera) {
            if(vec.x != 0 || vec.y != 0) {
                if(!isKeyboardMove) {
                    isKeyboardMove = true;
                    CallUserKeyboardCallback(TouchPhase.Began, vec);
                }
                else {
                    CameraMove(vec, camSpeed, camDrag);
                    CallUserKeyboardCallback(TouchPhase.Moved, vec);
                }
            }
            else {
                isKeyboardMove = false;
                CallUserKeyboardCallback(TouchPhase.Canceled, vec);
            }
        }
        
    }
    private void OnBackBtnClick(bool isDown) {
        if(canMoveCamera && enableAndroidBackBtn) {
            BackToMainMenu();
        }
    }
    
    /// <summary>
    /// Movement is locked while the confirm dialog is open. Its callback unlocks it, which also
    /// starts the short back-button lock, and leaves to the main menu only on yes.
    /// </summary>
    private void BackToMainMenu() {
        TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.BtnReposition_Click);
        canMoveCamera = false;
        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.ShowConfirm(ConstValue.LOCKEY_EXITMAIN, ConstValue.SYSTEM_AVATAR_IMG
            , ConstValue.SYSTEM_AVATAR_NAME_LOCKEY, (isYes)=>{
            canMoveCamera = true;
            if(isYes) {
                TSRootBehaviour<MainController>.Instance.BackToMainMenu();
            }
        });
    }


    /// <summary>
    /// Initializes every layer and then hides this GameObject, so Update and FixedUpdate stop until
    /// it is activated again.
    /// </summary>
    public void Init() {
        for(int i = 0; i < spaceLayerBases.Count; ++i) {
            spaceLayerBases[i].Init();
        }
        cacheGameObj.SetActive(false);
    }

    #region Camera Move logic
    private void UpdateCameraMove() {
        //地圖操作監聽部分，不能移除以免unity5.6出現EventSystem..不能找到的BUG
        if(canMoveCamera && Input.GetMouseButtonDown(0) && (null == EventSystem.current.currentSelectedGameObject)) {
            originTouchPos = Input.mousePosition;
            isMove = true;
            CallUserTouchCallback(TouchPhase.Began, cacheUICamera.ScreenToWorldPoint(originTouchPos));
        }
        // This runs on every frame the button is up, so touch listeners receive Canceled with a
        // zero position repeatedly, not only when a drag ends.
        if(!Input.GetMouseButton(0)) {
            isMove = false;
            CallUserTouchCallback(TouchPhase.Canceled, Vector3.zero);
        }
    }

    private void FixedUpdateCameraMove() {
        if(canMoveCamera && isMove) {
            Vector3 pointerPos = Input.mousePosition;
            // The vector is measured from the press point, not from the last frame, so holding the
            // pointer still away from that point keeps pushing. For example, 192 px to the right
            // on a 1920 px wide screen gives 0.1.
            Vector3 vec = cacheUICamera.ScreenToViewportPoint(pointerPos - originTouchPos);
            CameraMove(vec, TSRootBehaviour<GameDataController>.Instance.spaceCamMouseSpeed, TSRootBehaviour<GameDataController>.Instance.spaceCamMouseDrag);
            CallUserTouchCallback(TouchPhase.Moved, cacheUICamera.ScreenToWorldPoint(pointerPos));
        }

        Vector3 diff = lastUpdateMainLayerPos - spaceLayerBases[0].cacheTrans.position;
        // Tiles are rebuilt only after the main layer has moved at least the square root of
        // sqrUpdateLayerDis since the last rebuild; squared lengths are compared instead.
        if(diff.sqrMagnitude >= TSRootBehaviour<GameDataController>.Instance.sqrUpdateLayerDis) {
            lastUpdateMainLayerPos = spaceLayerBases[0].cacheTrans.position;
            for(int i = 0; i < spaceLayerBases.Count; ++i) {
                spaceLayerBases[i].UpdateTiles();
            }
        }
    }

    /// <summary>
    /// Each axis is clamped to plus or minus spaceCamMoveDeltaMax, then scaled by speed and applied
    /// negated to every layer, so the map moves against the input direction. With a limit of 0.5,
    /// an input of (0.8, -0.2) and a speed of 90, the clamped vector is (0.5, -0.2) and the layers
    /// receive a force of (-45, 18).
    /// </summary>
    private void CameraMove(Vector3 vec, float speed, float drag) {
        float moveMax = TSRootBehaviour<GameDataController>.Instance.spaceCamMoveDeltaMax;

        if(vec.x >= moveMax) vec.x = moveMax;
        else if(vec.x <= -moveMax) vec.x = -moveMax;
        if(vec.y >= moveMax) vec.y = moveMax;
        else if(vec.y <= -moveMax) vec.y = -moveMax;
        Vector3 force = new Vector3(vec.x * speed, vec.y * speed, 0);
        for(int i = 0; i < spaceLayerBases.Count; ++i) {
            spaceLayerBases[i].AddForce(-force, drag);
        }
    }
    #endregion

    private void FixedUpdateMainLayerPos() {
        // Exact Vector3 comparison; the force flag makes the coordinate refresh run once even when
        // the layer has not moved.
        if(forceUpdateCoordinateHUD || !lastMainLayerPos.Equals(spaceLayerBases[0].cacheTrans.position)) {
            forceUpdateCoordinateHUD = false;
            lastMainLayerPos = spaceLayerBases[0].cacheTrans.position;
            lastCoordinateInfo = coordiateCtrl.GetCoordinateInfoForSpace();
            CallUpdateMainLayerCallback(lastCoordinateInfo);
        }
    }

    private void FixedUpdateHintSection() {
        if(enableHintSection) {
            // A queued hint is shown only while the player can move. CancelInvoke restarts the 5 s
            // hide timer, so an older timer cannot hide the tutorial early.
            if(isShowHintSection && canMoveCamera) {
                Singleton<AnalyticManager>.Instance.SendHintSection(Singleton<SaveInfoManager>.Instance.playerInfo.lastStoryId);
                float showTime = 5f;
                TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.repositionTutorial.SetActive(true);
                CancelInvoke("DisableSpaceHUDRepositionTutorial");
                Invoke("DisableSpaceHUDRepositionTutorial", showTime);
                TSRootBehaviour<UIRootController>.Instance.ShowSpaceDiaglogueRealTime(
                    Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas("HintSection_1"), showTime, null);
                hintSectionTime = hintSectionTimeMax;
                isShowHintSection = false;
            }
            else {
                if(!isShowHintSection) {
                    // The countdown runs only outside the hint area, or while no coordinate info
                    // exists yet. Inside the area the timer is reset to the full 11 s.
                    if(null == lastCoordinateInfo || !lastCoordinateInfo.areaLocKey.Equals(ConstValue.HINT_SECTION_COORDIATELOCKEY)) {
                        hintSectionTime -= Time.fixedDeltaTime;
                        if(hintSectionTime <= 0) {
                            hintSectionTime = hintSectionTimeMax;
                            isShowHintSection = true;
                        }
                        return;
                    }
                }
                hintSectionTime = hintSectionTimeMax;
            }
        }
    }
    private void DisableSpaceHUDRepositionTutorial() {
        TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.repositionTutorial.SetActive(false);
    }


    /// <summary>
    /// Each frame while the detector is on and has a target, the decoy list, with the target first,
    /// is handed to the position callback.
    /// </summary>
    private void UpdateDetector() {
        if(enableDetector && (null != detectorTarget) && (null != TSRootBehaviour<GameController>.Instance.onSetDetectorConfusStarsPos)) {
            TSRootBehaviour<GameController>.Instance.onSetDetectorConfusStarsPos(detectorConfusStars);
        }
    }

    /// <summary>
    /// HUD states: NOTHING while disabled, which also hides the decoys every step, and IDLE when
    /// there is no target or the target has no StarBase. CLOSE applies within sqrDetectorCloseDis
    /// and NORMAL within sqrDetectorDis. Beyond both ranges the HUD state is left unchanged.
    /// </summary>
    private void FixedUpdateDetector() {
        if(enableDetector) {
            //車子已接近或已被發現，顯示封印的星球
            if(null != detectorTarget && (null != detectorTarget.starBase)) {
                StarBase starBase = detectorTarget.starBase;
                if(starBase.nowSqrDis <= TSRootBehaviour<GameDataController>.Instance.sqrDetectorCloseDis) {
                    TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.detectorCtrl.ShowDetector(EnumHUDDetector.CLOSE);
                    // The close dialogue plays once per target key; ResetDetector sets the key to
                    // -1 so it plays again.
                    if(detectorStarKey != detectorTarget.starKey) {
                        detectorStarKey = detectorTarget.starKey;
                        TSRootBehaviour<UIRootController>.Instance.ShowSpaceDiaglogueRealTime(
                            Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas("Detector_1"), 3f, null);
                    }
                    detectorConfusTimer -= Time.fixedDeltaTime;
                    // The timer is not reset with the target, so a timer that has already run out
                    // shows the decoys on the first close step and then every detectorConfusShowCd
                    // seconds.
                    if(detectorConfusTimer <= 0) {
                        detectorConfusTimer = TSRootBehaviour<GameDataController>.Instance.detectorConfusShowCd;
                        if(null != TSRootBehaviour<GameController>.Instance.onShowDetectorConfusStars) {
                            TSRootBehaviour<GameController>.Instance.onShowDetectorConfusStars(true, detectorConfusStars);
                        }
                    }
                }
                else if(starBase.nowSqrDis <= TSRootBehaviour<GameDataController>.Instance.sqrDetectorDis) {
                    TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.detectorCtrl.ShowDetector(EnumHUDDetector.NORMAL);
                }
            }
            else {
                TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.detectorCtrl.ShowDetector(EnumHUDDetector.IDLE);
            }
        }
        else {
            TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.detectorCtrl.ShowDetector(EnumHUDDetector.NOTHING);
            if(null != TSRootBehaviour<GameController>.Instance.onShowDetectorConfusStars) {
                TSRootBehaviour<GameController>.Instance.onShowDetectorConfusStars(false, detectorConfusStars);
            }
        }
    }

    /// <summary>
    /// Holds the current target first, followed by the nearby stars collected by GetConfusStars.
    /// </summary>
    private List<StarBaseData> detectorConfusStars = new List<StarBaseData>();

    /// <summary>
    /// Limits the final-mission recentring to the first ResetSpace that finds the final mission
    /// active in this component's lifetime.
    /// </summary>
    private bool finalMissionResetCamPos = true;
    public void ResetSpace() {
        // Makes the next FixedUpdate push coordinate info even if the main layer has not moved.
        forceUpdateCoordinateHUD = true;
        bool isFinalMission = false;
        isFinalMission = Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.FINAL_MISSION)
            && (Singleton<SaveInfoManager>.Instance.playerInfo.postMode == EnumPostMode.NORMAL);
        bool isTutorial = Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.TUTORIAL_SCAN_AGAIN);
        bool isHintFirstStar = Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.HINT_FIRSTSTAR);
        for(int i = 0; i < spaceLayerBases.Count; ++i) {
            // For each layer, the order is: apply mission flags, return pooled stars, then rebuild
            // tiles from the new state.
            spaceLayerBases[i].ResetMissionState(isFinalMission, isTutorial, isHintFirstStar);
            spaceLayerBases[i].FreeAllStarPool();
            spaceLayerBases[i].UpdateTiles();
        }
        ResetHintSection();
        if(isFinalMission && finalMissionResetCamPos) {
            finalMissionResetCamPos = false;
            ResetPosition();
        }
        //1_2-1_5粒子
        for(int i = 0; i < starParticles.Length; ++i) {
            starParticles[i].SetActive(false);
            switch(i) {
                case 0: { //1M1_2
                    if(Singleton<SaveInfoManager>.Instance.CheckMissionGroup("M1_2")) {
                        starParticles[i].SetActive(true);
                    }
                } break;
                case 1: { //1M1_3
                    if(Singleton<SaveInfoManager>.Instance.CheckMissionGroup("M1_3")) {
                        starParticles[i].SetActive(true);
                    }
                } break;
                case 2: { //1M1_4
                    if(Singleton<SaveInfoManager>.Instance.CheckMissionGroup("M1_4")) {
                        starParticles[i].SetActive(true);
                    }
                } break;
                case 3: { //1M1_5
                    if(Singleton<SaveInfoManager>.Instance.CheckMissionGroup("M1_5")) {
                        starParticles[i].SetActive(true);
                    }
                } break;
            }
        }

        // Joystick control gets its own speed and drag; any other control mode uses the keyboard
        // values.
        if(Singleton<PlatformControllerManager>.Instance.nowControl == EnumPlatformControl.JOYSTICK) {
            camSpeed = TSRootBehaviour<GameDataController>.Instance.spaceCamJoystickSpeed;
            camDrag = TSRootBehaviour<GameDataController>.Instance.spaceCamJoystickDrag;
        }
        else {
            camSpeed = TSRootBehaviour<GameDataController>.Instance.spaceCamKeyboardSpeed;
            camDrag = TSRootBehaviour<GameDataController>.Instance.spaceCamKeyboardDrag;
        }
    }
    public void UpdateAllTiles() {
        for(int i = 0; i < spaceLayerBases.Count; ++i) {
            spaceLayerBases[i].UpdateTiles();
        }
    }
    public void FreeAllStarPool() {
        for(int i = 0; i < spaceLayerBases.Count; ++i) {
            spaceLayerBases[i].FreeAllStarPool();
        }
    }
    public void ResetDetectorEnable() {
        enableDetector = Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.ENABLE_DETECTOR);
    }
    //假線索
    public void EnableDetector(bool enable) {
        // The HUD is cleared at once; if the detector is enabled, FixedUpdate sets the real state
        // on the next step.
        enableDetector = enable;
        TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl.detectorCtrl.ShowDetector(EnumHUDDetector.NOTHING);
    }

    /// <summary>
    /// The target comes from the running hint. A star whose data has detect equal to 0 clears the
    /// detector instead. Otherwise the decoy list is rebuilt and the dialogue key reset.
    /// </summary>
    public void ResetDetector() {
        if(Singleton<HintV2Manager>.Instance.hintV2Info.isProcess && Singleton<HintV2Manager>.Instance.targetStarBaseData != null) {
            detectorTarget = Singleton<HintV2Manager>.Instance.targetStarBaseData;
            //假線索
            StarGoogleData starGoogleData = Singleton<GoogleDataManager>.Instance.starGoogleDataView.GetData(detectorTarget.starId);
            if(starGoogleData.detect == 0) {
                CleanDetector();
                return;
            }
            detectorConfusStars.Clear();
            detectorConfusStars.Add(detectorTarget);
            GetConfusStars(detectorTarget, detectorConfusStars);
            detectorStarKey = -1;
        }
        else {
            CleanDetector();
        }
    }
    public void CleanDetector() {
        detectorTarget = null;
        detectorStarKey = -1;
        detectorConfusStars.Clear();
    }

    /// <summary>
    /// forceDisable turns the section hint off regardless of save progress; otherwise progress
    /// decides.
    /// </summary>
    public void ResetHintSection(bool forceDisable = false) {
        if(forceDisable) {
            enableHintSection = false;
        }
        else {
            enableHintSection = Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.HINT_SECTION);
        }
    }

    #region 用户操作回调接口
    public void RegisterUserTouchCallback(Action<TouchPhase, Vector3> registerFunc) {
        userTouchCallback += registerFunc;
    }
    public void DeregisterUserTouchCallback(Action<TouchPhase, Vector3> registerFunc) {
        userTouchCallback -= registerFunc;
    }
    /// <summary>
    /// Null-checked so that raising with no subscribers is harmless; the keyboard and main-layer
    /// raisers below work the same way.
    /// </summary>
    public void CallUserTouchCallback(TouchPhase touchPhase, Vector3 pos) {
        if(null != userTouchCallback) userTouchCallback(touchPhase, pos);
    }

    public void RegisterUserKeyboardCallback(Action<TouchPhase, Vector3> registerFunc) {
        userKeyboardCallback += registerFunc;
    }
    public void DeregisterUserKeyboardCallback(Action<TouchPhase, Vector3> registerFunc) {
        userKeyboardCallback -= registerFunc;
    }
    public void CallUserKeyboardCallback(TouchPhase touchPhase, Vector3 pos) {
        if(null != userKeyboardCallback) userKeyboardCallback(touchPhase, pos);
    }

    public void RegisterUpdateMainLayerCallback(Action<CoordinateInfo> registerCallback) {
        updateMainLayerCallback += registerCallback;
    }
    public void DeregisterUpdateMainLayerCallback(Action<CoordinateInfo> registerCallback) {
        updateMainLayerCallback -= registerCallback;
    }
    public void CallUpdateMainLayerCallback(CoordinateInfo info) {
        if(null != updateMainLayerCallback) updateMainLayerCallback(info);
    }

    public event Action<TouchPhase, Vector3> userKeyboardCallback;
    public event Action<TouchPhase, Vector3> userTouchCallback;
    public event Action<CoordinateInfo> updateMainLayerCallback;
    #endregion 

    /// <summary>
    /// Recentres each layer locally. The tile refresh still waits for the distance check in
    /// FixedUpdateCameraMove.
    /// </summary>
    public void ResetPosition() {
        for(int i = 0; i < spaceLayerBases.Count; ++i) {
            spaceLayerBases[i].cacheTrans.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Only layer 0 receives the callback, so it fires once rather than once per layer.
    /// </summary>
    public void MoveToPosition(Vector3 pos, Action callback) {
        for(int i = 0; i < spaceLayerBases.Count; ++i) {
            if(i == 0) {
                spaceLayerBases[i].MoveToPos(pos, callback);
            }
            else {
                spaceLayerBases[i].MoveToPos(pos, null);
            }
        }
    }

    #region interface
    /// <summary>
    /// Returns the first match in layer order, or null when no layer knows the key.
    /// </summary>
    public StarBaseData GetStarBaseData(int starKey) {
        StarBaseData baseData = null;
        for(int i = 0; i < spaceLayerBases.Count; ++i) {
            baseData = spaceLayerBases[i].GetStarBaseData(starKey);
            if(null != baseData) return baseData;
        }
        return null;
    }
    public StarBaseData GetStarBaseData(string starId) {
        SpaceLayerBase layerBase;
        return GetStarBaseData(starId, out layerBase);
    }
    /// <summary>
    /// layerBase is set to the layer that supplied the match and stays null when none does.
    /// </summary>
    public StarBaseData GetStarBaseData(string starId, out SpaceLayerBase layerBase) {
        StarBaseData baseData = null;
        layerBase = null;
        for(int i = 0; i < spaceLayerBases.Count; ++i) {
            baseData = spaceLayerBases[i].GetStarBaseData(starId);
            if(null != baseData) {
                layerBase = spaceLayerBases[i];
                return baseData;
            };
        }
        return null;
    }
    public CoordinateInfo GetCoordinateInfoForMissionHint(Vector3 checkPos) {
        // checkPos is a star's place in its layer; the areas move with the main layer, so its offset is added.
        Vector3 finalPos = checkPos + spaceLayerBases[0].cacheTrans.position;
        return coordiateCtrl.GetCoordinateInfoForMissionHint(finalPos);
    }
    /// <summary>
    /// Returns the tile from the first layer that knows the star, or null.
    /// </summary>
    public SpaceTileBase GetSpaceTileBase(StarBaseData starBaseData) {
        SpaceTileBase spaceTileBase = null;
        for(int i = 0; i < spaceLayerBases.Count; ++i) {
            spaceTileBase = spaceLayerBases[i].GetTileBaseData(starBaseData);
            if(null != spaceTileBase) return spaceTileBase;
        }
        return null;
    }
    public void GetConfusStars(StarBaseData target, List<StarBaseData> getList) {
        for(int i = 0; i < spaceLayerBases.Count; ++i) {
            // The count is checked before each layer, so further layers are skipped once the limit
            // is reached. A single layer's GetClosedStars call is not bounded here.
            if(getList.Count >= TSRootBehaviour<GameDataController>.Instance.confusedStarMaxCnt) {
                break;
            }
            spaceLayerBases[i].GetClosedStars(target, getList);
        }
    }

    public void ForceUpdateCoordinateHUD() {
        forceUpdateCoordinateHUD = true;
    }
    #endregion
}
