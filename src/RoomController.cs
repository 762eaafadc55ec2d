/*
 * Drives the scrolling room scene. It turns mouse drag, scroll wheel and keyboard input into
 * forces on every room layer, and it rebuilds the scene from save data: which rooms show which
 * animation, where the hero, heroine and pets stand, and which bought accessories are attached.
 * Input handlers only act while canMoveCamera is true; dialogs, story checks and item clicks clear
 * it, and their callbacks set it again. Update records the pointer state and FixedUpdate applies
 * the movement, while onCameraMove reports each step to listeners. showRooms and showRoomAnis are
 * paired by index, so a match found by name in one list is used at the same index in the other.
 */
#define DEF_DISABLE_DEBUGLOG

using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;

public class RoomController : TSBaseBehaviour {

    public RoomCutsceneCtrl roomCutsceneCtrl;
    public RoomSpaceTerminalController roomSpaceTerminalCtrl;

    public GameObject bigLisaObj;
    public GameObject middleLisaObj;
    public GameObject burningFilter;
    public GameObject roomStateWeakFilter;
    public RoomAvatarController heroCtrl;
    public RoomAvatarController heroineCtrl;

    /// <summary>
    /// Raised on every fixed step. The arguments are whether a move happened, its absolute size,
    /// and 0 for a positive move or 3.14 otherwise. Idle steps send (false, 0, 0).
    /// </summary>
    public event System.Action<bool,float,float> onCameraMove;
    public bool isMove = false;

    /// <summary>
    /// Setting true also turns off the back button for 0.1 s through a coroutine. A back press in
    /// that window is ignored by OnBackBtnClick, even though the camera is free again.
    /// </summary>
    public bool canMoveCamera 
    {  get
       { 
            return _CanMoveCam;
       }
       set
       {
            _CanMoveCam = value;
            if (_CanMoveCam)
            {
                enableAndroidBackBtn = false;
                StartCoroutine(TSUtil.WaitForSeconds(0.1f, delegate {
                    enableAndroidBackBtn = true;
                }));
            }
       } 
    }

    private bool _CanMoveCam;

    /// <summary>
    /// These three hold the equipped accessory instances. Each one is filled by CreateIAPProduct
    /// and swapped or hidden by EquipAvatarProduct. The three Emeth hat products share one slot, as
    /// do the two Lisa products.
    /// </summary>
    private RoomAvatarIAPBase iapEmethHat;
    private RoomAvatarIAPBase iapEmethBody;
    public System.Action onIapEmethHatUpdate;
    private RoomAvatarIAPBase iapLisaSpecial;
    public GameObject dogObj;
    public GameObject catObj;
    public RoomPropIAPBase twitterObj;
    public RoomPropIAPBase facebookObj;
    public RoomPropIAPBase weiboObj;
    public RoomPropIAPBase instagramObj;
    public RoomPropIAPBase youtubeObj;
    /// <summary>
    /// Start point of the keyboard-move tutorial. CheckTutorialMoveKeyboard stores the first
    /// layer's position here whenever it receives a zero input.
    /// </summary>
    public Vector3 moveOriginV3;

    private Tweener roomCamStandbyTW;    

    public List<RoomLayerBase> roomLayers = new List<RoomLayerBase>();
    /// <summary>
    /// Pointer position stored by Update on every frame the button is held. FixedUpdateCameraMove
    /// measures drag distance from it.
    /// </summary>
    private Vector3 originTouchPos = Vector3.zero;
    private bool enableAndroidBackBtn = true;

    /// <summary>
    /// Must stay the same length and order as showRoomAnis. Awake only logs a mismatch, and
    /// OpenRoom indexes both lists with the same i.
    /// </summary>
    public List<RoomTileBase> showRooms = new List<RoomTileBase>();
    public List<RoomTileBase_AniState> showRoomAnis = new List<RoomTileBase_AniState>();

    void Awake()
    {
        //關圖層
        SortingGroup[] sortingGroups = cacheGameObj.GetComponentsInChildren<SortingGroup>();
        // Every SortingGroup under this object is switched off once at start.
        for (int i = 0; i < sortingGroups.Length; i++)
            sortingGroups[i].enabled = false;

        //先隱藏物件
        dogObj.SetActive(false);
        catObj.SetActive(false);
        twitterObj.ResetObjectStatus();
        facebookObj.ResetObjectStatus();
        weiboObj.ResetObjectStatus();

        //檢查
        if (showRooms.Count != showRoomAnis.Count)
            Debug.LogError("showRooms count != showRoomAnis count");
        // Pairs are compared by name at the same index. A mismatch is logged but does not stop
        // start-up, so a broken pairing shows up later as the wrong room being animated.
        for (int i = 0; i < showRooms.Count; i++)
        {
            if (showRooms[i].name != showRoomAnis[i].name)
            {
                Debug.LogError("showRooms name != showRoomAnis name : " + i);
            }
        }

        //隱藏iap    
        twitterObj.gameObject.SetActive(false);
        facebookObj.gameObject.SetActive(false);
        weiboObj.gameObject.SetActive(false);
        instagramObj.gameObject.SetActive(false);
        youtubeObj.gameObject.SetActive(false);
    }

    private void OnEnable() {
        RegisterPlatformCtrl();
    }

    /// <summary>
    /// Unsubscribing both here and in OnDestroy is harmless, because removing a handler that is not
    /// attached leaves a C# event unchanged. The applicationIsInstance checks avoid calling
    /// Instance when that flag is false.
    /// </summary>
    private void OnDisable() {
        UnRegisterPlatformCtrl();
    }

    private void OnDestroy() {
        UnRegisterPlatformCtrl();
    }

    private void Update() {
        UpdateCameraMove();
    }

    private void FixedUpdate() {
        FixedUpdateCameraMove();
    }

    private void RegisterPlatformCtrl() {
        Singleton<PlatformControllerManager>.Instance.onMouseScroll += OnCameraMoveMousescroll;
        Singleton<PlatformControllerManager>.Instance.onRoomMove += OnCameraMoveKeyboard;
        Singleton<PlatformControllerManager>.Instance.onQuit += OnBackBtnClick;
    }

    private void UnRegisterPlatformCtrl() {
        if(Singleton<PlatformControllerManager>.applicationIsInstance)Singleton<PlatformControllerManager>.Instance.onMouseScroll -= OnCameraMoveMousescroll;
        if (Singleton<PlatformControllerManager>.applicationIsInstance) Singleton<PlatformControllerManager>.Instance.onRoomMove -= OnCameraMoveKeyboard;
        if (Singleton<PlatformControllerManager>.applicationIsInstance) Singleton<PlatformControllerManager>.Instance.onQuit -= OnBackBtnClick;
    }

    private void OnCameraMoveMousescroll(float value)
    {
        if (canMoveCamera)
            CameraMove(value, TSRootBehaviour<GameDataController>.Instance.roomCamMousescrollSpeed, TSRootBehaviour<GameDataController>.Instance.roomCamMousescrollDrag);
    }

    private void OnCameraMoveKeyboard(float value)
    {
        if (canMoveCamera)
        {
            // Runs before the zero check, so that a zero input can reset the tutorial's start
            // position.
            CheckTutorialMoveKeyboard(value);
            if (value != 0)
                CameraMove(value, TSRootBehaviour<GameDataController>.Instance.roomCamKeyboardSpeed, TSRootBehaviour<GameDataController>.Instance.roomCamKeyboardDrag);
        }
    }

    private void OnBackBtnClick(bool isDown)
    {
        if (canMoveCamera && enableAndroidBackBtn)
            BackToMainMenu();
    }

    private void BackToMainMenu()
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.BtnReposition_Click);

        canMoveCamera = false;
        // The camera stays locked while the dialog is open. Either answer unlocks it through the
        // setter, and only a yes leaves for the main menu.
        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.ShowConfirm(ConstValue.LOCKEY_EXITMAIN, ConstValue.SYSTEM_AVATAR_IMG, ConstValue.SYSTEM_AVATAR_NAME_LOCKEY, delegate (bool isYes)
        {
            canMoveCamera = true;
            if (isYes)
            {
                TSRootBehaviour<MainController>.Instance.BackToMainMenu();
            }
        }, false, false);
    }

    private void UpdateCameraMove()
    {
        // On the press frame, every layer gets AddVelocity. While the button is held, the pointer
        // position is re-stored each frame. On release, the raycaster is turned back on after
        // CameraMove may have turned it off.
        if (Input.GetMouseButtonDown(0))
        {
            for (int i = 0; i < roomLayers.Count; i++)
                roomLayers[i].AddVelocity();
        }
        else if (Input.GetMouseButton(0))
        {
            originTouchPos = Input.mousePosition;
            isMove = true;
        }
        else
        {
            TSRootBehaviour<CameraGroupController>.Instance.EnableRaycaster(true);
            isMove = false;
        }
    }

    private void FixedUpdateCameraMove()
    {
        if (canMoveCamera && isMove)
        {
            // Only the vertical part of the drag is used. For example, a stored y of 300 and a
            // current y of 320 give 20, which is then scaled by roomCamMouseSpeed.
            Vector3 dif = (Input.mousePosition - originTouchPos);
            CameraMove(dif.y, TSRootBehaviour<GameDataController>.Instance.roomCamMouseSpeed, TSRootBehaviour<GameDataController>.Instance.roomCamMouseDrag);
        }
        else
        {
            if (onCameraMove != null)
                onCameraMove(false, 0f, 0f);
        }
    }

    /// <summary>
    /// Removing before adding means that registering the same callback twice still leaves a single
    /// subscription.
    /// </summary>
    public void RegisterCameraMove(System.Action<bool,float,float> callback) {
        onCameraMove -= callback;
        onCameraMove += callback;
    }

    public void DeregisterCameraMove(System.Action<bool,float,float> callback) {
        onCameraMove -= callback;
    }

    private void CameraMove(float moveValue, float speedRate, float drag)
    {
        // Any move larger than 1 in absolute size turns off the raycaster. It stays off until
        // UpdateCameraMove sees no button held.
        float absv = System.Math.Abs(moveValue);
        if (absv > 1)
        {
            TSRootBehaviour<CameraGroupController>.Instance.EnableRaycaster(false);
        }

        // Each layer receives the same force and drag. For example, moveValue -2.5 with speedRate
        // 4 gives a force of -10, and listeners get (true, 2.5, 3.14).
        float force = moveValue * speedRate;
        for (int i = 0; i < roomLayers.Count; i++)
            roomLayers[i].AddForce(force, drag);

        if (onCameraMove != null)
            onCameraMove(true, absv,  moveValue > 0 ? 0f : 3.14f);
    }

    private void CheckTutorialMoveKeyboard(float moveValue)
    {        
        // Does nothing once the TUTORIAL_ROOMMOVE_KEYBOARD progress flag is gone.
        if (!Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.TUTORIAL_ROOMMOVE_KEYBOARD))
            return;

        if (roomLayers.Count > 0)
        {
            float absv = System.Math.Abs(moveValue);
            if (absv > 0)
            {
                // Completes when the first layer's y has moved at least roomMoveDistance from the
                // stored origin. For example, origin y 0, layer y -5 and a distance of 4 gives 5 ≥
                // 4. The game is saved and the HUD reset only if RemoveProgress reports success.
                if (System.Math.Abs(roomLayers[0].transform.position.y - moveOriginV3.y) >= TSRootBehaviour<GameDataController>.Instance.roomMoveDistance)
                    if(Singleton<SaveInfoManager>.Instance.RemoveProgress(EnumGameProgress.TUTORIAL_ROOMMOVE_KEYBOARD))
                    {
                        Singleton<SaveInfoManager>.Instance.SaveGame();
                        TSRootBehaviour<UIRootController>.Instance.roomHUDCtrl.ResetTutorialRoomMoveKeyboard();
                    }

            }
            else
            {
                moveOriginV3 = roomLayers[0].transform.position;
            }
        }
    }

    public void DoneTutorialRoomProp()
    {
        // Same pattern as the keyboard tutorial: return if the flag is absent, and save and reset
        // the HUD only when its removal succeeds.
        if (!Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.TUTORIAL_ROOMPROP))
            return;

        if (Singleton<SaveInfoManager>.Instance.RemoveProgress(EnumGameProgress.TUTORIAL_ROOMPROP))
        {
            Singleton<SaveInfoManager>.Instance.SaveGame();
            TSRootBehaviour<UIRootController>.Instance.roomHUDCtrl.ResetTutorialRoomProp();
        }
    }

    public void ResetRoom()
    {        
        // Layers are reset before the animation, avatar and product steps, so that those steps
        // start from a fresh layer state.
        for (int i = 0; i < roomLayers.Count; i++)
        {
            roomLayers[i].ResetLayer();
            roomLayers[i].CleanVelocity();
        }

        ShowRoomsAniState();
        ChekHeroineProjection();
        ResetIAPProduct();
    }

    public void PlayRoomCutscene(EnumRoomCutscene effect ,System.Action callback)
    {
        roomCutsceneCtrl.PlayRoomCutscene(effect, callback);
    }

    //start mathod
    public void ShowRoomsAniState()
    {        
        //root room        
        bigLisaObj.SetActive(Singleton<SaveInfoManager>.Instance.playerInfo.roomVoltageState == VoltageState.ALERT);
        burningFilter.SetActive(Singleton<SaveInfoManager>.Instance.playerInfo.roomVoltageState == VoltageState.ALERT);
        roomStateWeakFilter.SetActive(Singleton<SaveInfoManager>.Instance.playerInfo.roomVoltageState == VoltageState.WEAK);
        middleLisaObj.SetActive(Singleton<SaveInfoManager>.Instance.playerInfo.roomVoltageState != VoltageState.ALERT);
        // MEMORY moves the middle Lisa to its memory anchor, turns on the hue/saturation/value
        // effect and hides both pets. Any other state restores the normal anchor and shows each
        // pet from its saved state. A pet is left unchanged if CheckProduct returns false.
        if (Singleton<SaveInfoManager>.Instance.playerInfo.roomVoltageState == VoltageState.MEMORY)
        {
            middleLisaObj.transform.position = middleLisaObj.GetComponent<MiddleLisaBase>().MemoryPos.position;
            TSRootBehaviour<CameraGroupController>.Instance.EnableHueSaturationValue(true);
            dogObj.SetActive(false);
            catObj.SetActive(false);
        }
        else
        {
            middleLisaObj.transform.position = middleLisaObj.GetComponent<MiddleLisaBase>().NormalPos.position;
            TSRootBehaviour<CameraGroupController>.Instance.EnableHueSaturationValue(false);
            bool openState = false;
            if (Singleton<SaveInfoManager>.Instance.CheckProduct(EnumProduct.DOG, out openState))
                dogObj.SetActive(openState);

            openState = false;
            if (Singleton<SaveInfoManager>.Instance.CheckProduct(EnumProduct.CAT, out openState))
                catObj.SetActive(openState);
        }

        
        // Unlocked rooms play the animation named after the current voltage state. Locked rooms
        // show BLACKOUT, keep their collider on and are muted.
        for (int i = 0; i < showRoomAnis.Count; i++)
        {
            if (Singleton<SaveInfoManager>.Instance.CheckRoom(showRoomAnis[i].name))
            {
                //開啟該房間
                ShowTargetRoomAniState(showRoomAnis[i]);
                // Colliders stay on only for unlocked rooms in STABLE state other than the last
                // room, and for locked rooms.
                showRoomAnis[i].roomCollider.enabled = false;

                if (Singleton<SaveInfoManager>.Instance.playerInfo.roomVoltageState == VoltageState.STABLE)
                {
                    showRoomAnis[i].roomCollider.enabled = true;
                    // In STABLE state only the last room plays its sound; in any other state every
                    // unlocked room plays.
                    if (showRoomAnis[i].name.Equals(ConstValue.LASTROOM_NAME))
                    {
                        showRoomAnis[i].roomCollider.enabled = false;
                        TSRootBehaviour<AudioController>.Instance.PlayRoomSound(showRoomAnis[i].name);
                    }
                    else
                    {
                        TSRootBehaviour<AudioController>.Instance.MuteRoomSound(showRoomAnis[i].name);
                    }
                }
                else
                {
                    TSRootBehaviour<AudioController>.Instance.PlayRoomSound(showRoomAnis[i].name);
                }
            }
            else
            {
                //房間未開啟                
                showRoomAnis[i].ShowRoomAnimation(EnumRoomAni.BLACKOUT);
                showRoomAnis[i].roomCollider.enabled = true;
                TSRootBehaviour<AudioController>.Instance.MuteRoomSound(showRoomAnis[i].name);
            }
        }
    }

    public void ShowTargetRoomAniState(RoomTileBase_AniState targetRoom)
    {
        // The animation is chosen by the enum member's name, so each room's animation names must
        // match the VoltageState member names.
        targetRoom.ShowRoomAnimation(Singleton<SaveInfoManager>.Instance.playerInfo.roomVoltageState.ToString());
    }

    /// <summary>
    /// Only unlocked rooms get the forced animation and lose their collider. Locked rooms keep
    /// their current animation and get their collider turned on.
    /// </summary>
    public void ForceSetRoomsAnimation(EnumRoomAni ani)
    {
        for (int i = 0; i < showRoomAnis.Count; i++)
        {
            if (Singleton<SaveInfoManager>.Instance.CheckRoom(showRoomAnis[i].name))
            {
                //開啟該房間
                showRoomAnis[i].ShowRoomAnimation(ani);
                showRoomAnis[i].roomCollider.enabled = false;
            }
            else
            {
                //房間未開啟
                showRoomAnis[i].roomCollider.enabled = true;
            }
        }
    }

    //for OnCallback
    public bool OpenRoom(string roomName, System.Action callback)
    {
        // Matches by name in showRooms and then uses the same index in showRoomAnis. If the name
        // is not found, it logs a warning and returns false without running the callback.
        for (int i = 0; i < showRooms.Count; i++)
        {
            if (showRooms[i].name.Equals(roomName))
            {                
                OpenRoomProcess(showRooms[i], showRoomAnis[i], callback);
                return true;
            }
        }
        Debug.LogWarning("OpenRoom no Find Room: " + roomName);
        return false;
    }

    private void OpenRoomProcess(RoomTileBase room, RoomTileBase_AniState aniState, System.Action callback)
    {
        // The sequence lasts about 5 s. All layers move together for 1.5 s, then after 0.5 s the
        // FIRSTLAUNCH animation plays, and after another 3 s the room switches to its
        // voltage-state animation. On completion the room's collider is turned off and the
        // callback runs.
        Sequence sq = DOTween.Sequence();

        //find need to 0  position
        float toYValue = -(room.cacheTrans.position.y / (room.parentLayerBase.layerSpeed == 0 ? 1 : room.parentLayerBase.layerSpeed));
        //is need to 0  position                
        for (int i = 0; i < roomLayers.Count; i++)
        {
            Tweener moveTween = roomLayers[i].MoveToPosY(toYValue, 1.5f);
            // The first tween is appended and the rest are joined to it, so all layers move in
            // parallel rather than one after another.
            if (i == 0)
                sq.Append(moveTween);
            else
                sq.Join(moveTween);
        }

        sq.AppendInterval(0.5f);
        sq.AppendCallback(delegate
        {
            aniState.ShowRoomAnimation(EnumRoomAni.FIRSTLAUNCH);
        });
        
        sq.AppendInterval(3f);
        sq.AppendCallback(delegate
        {
            ShowTargetRoomAniState(aniState);
        });

        sq.OnComplete(delegate{
            aniState.roomCollider.enabled = false;

            if (callback != null)
                callback();
        });
    }

    public void MoveRoomsToPosY(RoomTileBase room, float durtion, System.Action callback)
    {
        // Same target calculation as OpenRoomProcess. Each layer's isLockPos is set false for the
        // length of the tween and set true again when it completes, before the callback runs.
        SetRoomResetPosFlag(false);

        Sequence sq = DOTween.Sequence();

        //find need to 0  position
        float toYValue = -(room.cacheTrans.position.y / (room.parentLayerBase.layerSpeed == 0 ? 1 : room.parentLayerBase.layerSpeed));
        //is need to 0  position                
        for (int i = 0; i < roomLayers.Count; i++)
        {
            Tweener moveTween = roomLayers[i].MoveToPosY(toYValue, durtion);            
            if (i == 0)
                sq.Append(moveTween);
            else
                sq.Join(moveTween);
        }

        sq.OnComplete(delegate
        {            
            SetRoomResetPosFlag(true);
            if (callback != null)
                callback();
        });
    }

    /// <summary>
    /// Returns the first room whose name matches, or null if none does.
    /// </summary>
    public RoomTileBase GetShowRoomTile(string roomName)
    {
        for (int i = 0; i < showRooms.Count; i++)
        {
            if (showRooms[i].name.Equals(roomName))
                return showRooms[i];
        }
        return null;
    }

    public void SetRoomResetPosFlag(bool isLockPos)
    {
        for (int i = 0; i < roomLayers.Count; i++)        
            roomLayers[i].isLockPos = isLockPos;        
    }

    /// <summary>
    /// The ContextMenu attribute also lets this be run from the component's Inspector menu.
    /// </summary>
    [ContextMenu("ChekHeroineProjection")]
    public void ChekHeroineProjection()
    {        
        // With HEROINE_SHOW progress, both avatars go to the saved current room. Without it, the
        // heroine is moved under hideRoomObj at position zero.
        if (Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.HEROINE_SHOW))
        {
            SetHerosStayRoom(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
        }
        else
        {
            heroineCtrl.transform.SetParent(TSRootBehaviour<MainController>.Instance.hideRoomObj.transform);
            heroineCtrl.SetPos(Vector3.zero);
        }        
    }

    private void SetHeroToHideRoom()
    {
        heroCtrl.transform.SetParent(TSRootBehaviour<MainController>.Instance.hideRoomObj.transform);
        heroCtrl.SetPos(Vector3.zero);
    }

    /// <summary>
    /// Avatars are parented to the matching room's RoomAvatarBase and placed at its hero or heroine
    /// local position. In MEMORY state the hero goes to the hidden room instead. The heroine moves
    /// only when HEROINE_SHOW progress exists. Returns false and logs an error when no room has
    /// that name.
    /// </summary>
    public bool SetHerosStayRoom(string roomName)
    {
        for (int i = 0; i < showRooms.Count; i++)
        {
            if (showRooms[i].name.Equals(roomName))
            {                
                RoomAvatarBase avatarBase = showRooms[i].GetComponent<RoomAvatarBase>();

                if (Singleton<SaveInfoManager>.Instance.playerInfo.roomVoltageState == VoltageState.MEMORY)
                {
                    SetHeroToHideRoom();
                }
                else
                {
                    heroCtrl.transform.SetParent(avatarBase.transform);
                    heroCtrl.SetPos(avatarBase.GetAvatarLocalPos(EnumRoomAvatar.HERO));
                }

                if (Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.HEROINE_SHOW))
                {                    
                    heroineCtrl.transform.SetParent(avatarBase.transform);
                    heroineCtrl.SetPos(avatarBase.GetAvatarLocalPos(EnumRoomAvatar.HEROINE));
                }
                return true;
            }
        }

        Debug.LogError("SetHerosStayRoom ERROR No Find Room: " + roomName);
        return false;
    }

    public void ResetPetStayRoom()
    {
        ResetDogStayRoom(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
        ResetCatStayRoom(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
    }

    /// <summary>
    /// Nothing happens if the hero's room name is not in showRooms.
    /// </summary>
    public void ResetDogStayRoom(string heroStayRoomName)
    {
        for (int i = 0; i < showRooms.Count; i++)
        {            
            if (showRooms[i].name.Equals(heroStayRoomName))
            {
                bool isAlreadySet = false;
                //防止沒房間顯示，沒玩過，先找一次
                int idx = UnityEngine.Random.Range(0, showRooms.Count);
                for (int k = 0; k < showRooms.Count; k++)
                {                    
                    if(idx != i && showRooms[idx].name != ConstValue.LASTROOM_NAME && Singleton<SaveInfoManager>.Instance.CheckRoom(showRooms[idx].name))
                    {
                        Debug.Log("dogRoom Set " + showRooms[idx].name);
                        RoomAvatarBase avatarBase = showRooms[idx].GetComponent<RoomAvatarBase>();
                        SetDogStayRoom(avatarBase);
                        isAlreadySet = true;
                        break;
                    }
                    idx++;
                    if (idx >= showRooms.Count)
                        idx = 0;
                }

                //防止boss room
                if(isAlreadySet == false)
                {
                    // Fallback when no room qualifies: the dog goes to the first listed room,
                    // whatever its lock state.
                    idx = 0;

                    Debug.Log("dogRoom No Find Set FirstRoom " + showRooms[idx].name);
                    RoomAvatarBase avatarBase = showRooms[idx].GetComponent<RoomAvatarBase>();
                    SetDogStayRoom(avatarBase);
                }
                break;
            }
        }
    }

    private void SetDogStayRoom(RoomAvatarBase avatarBase)
    {
        if (null != dogObj)
        {            
            dogObj.transform.SetParent(avatarBase.transform);
            Vector3 localPos = dogObj.transform.localPosition;
            // x keeps the dog's local x after reparenting. y uses the hero's slot height in that
            // room, and z is fixed to PET_Z.
            dogObj.transform.localPosition = new Vector3(localPos.x, avatarBase.GetAvatarLocalPos(EnumRoomAvatar.HERO).y, ConstValue.PET_Z);
        }
    }

    /// <summary>
    /// Same random, wrapping search and first-room fallback as ResetDogStayRoom, applied to the
    /// cat.
    /// </summary>
    public void ResetCatStayRoom(string heroStayRoomName)
    {
        for (int i = 0; i < showRooms.Count; i++)
        {
            if (showRooms[i].name.Equals(heroStayRoomName))
            {
                bool isAlreadySet = false;
                //防止沒房間顯示，沒玩過，先找一次
                int idx = UnityEngine.Random.Range(0, showRooms.Count);
                for (int k = 0; k < showRooms.Count; k++)
                {                    
                    if (idx != i && showRooms[idx].name != ConstValue.LASTROOM_NAME && Singleton<SaveInfoManager>.Instance.CheckRoom(showRooms[idx].name))
                    {
                        Debug.Log("catRoom Set " + showRooms[idx].name);
                        RoomAvatarBase avatarBase = showRooms[idx].GetComponent<RoomAvatarBase>();
                        SetCatStayRoom(avatarBase);
                        isAlreadySet = true;
                        break;
                    }
                    idx++;
                    if (idx >= showRooms.Count)
                        idx = 0;
                }

                //防止boss room
                if (isAlreadySet == false)
                {
                    idx = 0;
                    Debug.Log("catRoom No Find Set FirstRoom " + showRooms[idx].name);
                    RoomAvatarBase avatarBase = showRooms[idx].GetComponent<RoomAvatarBase>();
                    SetCatStayRoom(avatarBase);
                }
                break;
            }
        }
    }
    private void SetCatStayRoom(RoomAvatarBase avatarBase)
    {
        if (null != catObj)
        {
            catObj.transform.SetParent(avatarBase.transform);
            Vector3 localPos = catObj.transform.localPosition;
            // Placement matches SetDogStayRoom: keep local x, use the hero's slot y, and set z to
            // PET_Z.
            catObj.transform.localPosition = new Vector3(localPos.x, avatarBase.GetAvatarLocalPos(EnumRoomAvatar.HERO).y, ConstValue.PET_Z);
        }
    }

    public void ResetIAPProduct()
    {
        // Tries enum values 0 to 15 by parsing each number's text as an EnumProduct. Any exception
        // is caught and logged, and the loop moves on to the next value. Each product that
        // CheckProduct reports is passed to UpdateProduct with its saved state.
        for (int i = 0; i < 16; i++)
        {
            try
            {
                EnumProduct product = (EnumProduct)System.Enum.Parse(typeof(EnumProduct), i.ToString());
                bool setProductState = false;
                if (Singleton<SaveInfoManager>.Instance.CheckProduct(product, out setProductState))
                {
                    UpdateProduct(product, setProductState);
                }
            }
            catch
            {
                Debug.LogError("ResetIAPProduct Product error Enum");
            }
        }
    }

    private void CreateIAPProduct(EnumProduct product)
    {        
        GameObject iapPrefab = null;
        RoomAvatarController avatarCtrl = null;

        //get object  by product type
        switch (product)
        {
            case EnumProduct.HAT_EMETH:
                if (null != iapEmethHat)
                {
                    Debug.LogError("CreateIAPProduct product created: " + product);
                    return;
                }
                iapPrefab = SRResources.IAPAvatar.IAP_Antenna.Load();
                avatarCtrl = heroCtrl;
                break;
            case EnumProduct.HAT_ROCKET_EMETH:
                if (null != iapEmethHat)
                {
                    Debug.LogError("CreateIAPProduct product created: " + product);
                    return;
                }
                iapPrefab = SRResources.IAPAvatar.IAP_Rocket.Load();
                avatarCtrl = heroCtrl;
                break;
            case EnumProduct.HEAD_ARMOR_EMETH:
                if (null != iapEmethHat)
                {
                    Debug.LogError("CreateIAPProduct product created: " + product);
                    return;
                }
                iapPrefab = SRResources.IAPAvatar.IAP_RobotHead.Load();
                avatarCtrl = heroCtrl;
                break;
            case EnumProduct.BODY_ARMOR_EMETH:
                if (null != iapEmethBody)
                {
                    Debug.LogError("CreateIAPProduct product created: " + product);
                    return;
                }
                iapPrefab = SRResources.IAPAvatar.IAP_Robot.Load();
                avatarCtrl = heroCtrl;
                break;
            case EnumProduct.HAT_LISA:
                if (null != iapLisaSpecial)
                {
                    Debug.LogError("CreateIAPProduct product created: " + product);
                    return;
                }
                iapPrefab = SRResources.IAPAvatar.IAP_Projector.Load();
                avatarCtrl = heroineCtrl;
                break;
            case EnumProduct.HAT_STARS_LISA:
                if (null != iapLisaSpecial)
                {
                    Debug.LogError("CreateIAPProduct product created: " + product);
                    return;
                }
                iapPrefab = SRResources.IAPAvatar.IAP_Stars.Load();
                avatarCtrl = heroineCtrl;
                break;
            default: break;
        }

        if (null == iapPrefab)
        {
            Debug.LogError("CreateIAPProduct prefab null: " + product);
            return;
        }
        if (null == avatarCtrl)
        {
            Debug.LogError("CreateIAPProduct avatarCtrl null: " + product);
            return;
        }

        //實體化遊戲物件 並設定為父物件(主角)的子物件
        RoomAvatarIAPBase iapBase = iapPrefab.GetComponent<RoomAvatarIAPBase>();
        Transform anchor = avatarCtrl.GetAnchor(iapBase.equipAnchor);
        if (null == anchor)
        {
            Debug.LogError(string.Format("CreateIAPProduct [{0}] cant find anchor: {1}", product, iapBase.equipAnchor));
            return;
        }

        GameObject avatarIAPObj = TSUtil.Instantiate(iapPrefab, anchor, false);

        if (null != avatarIAPObj)
        {
            iapBase = avatarIAPObj.GetComponent<RoomAvatarIAPBase>();
            iapBase.Init(OnAvatarIAPClick);
        }       

        //cate by product 
        switch (product)
        {
            case EnumProduct.HAT_ROCKET_EMETH:
            case EnumProduct.HEAD_ARMOR_EMETH:
            case EnumProduct.HAT_EMETH:
                iapEmethHat = iapBase;
                break;
            case EnumProduct.BODY_ARMOR_EMETH:                
                iapEmethBody = iapBase;
                break;
            case EnumProduct.HAT_STARS_LISA:
            case EnumProduct.HAT_LISA:
                iapLisaSpecial = iapBase;
                break;
            default: break;
        }
    }

    private void OnAvatarIAPClick(RoomAvatarIAPBase target)
    {
        // The camera stays locked until the story check's callback runs. Only HAT_EMETH, which
        // gets an Animator trigger, and HAT_STARS_LISA, which plays particles, have extra effects.
        // Analytics are sent for every clicked item.
        canMoveCamera = false;

        //特別動作
        switch (target.product)
        {
            case EnumProduct.HAT_EMETH:
                Animator animator = target.gameObject.GetComponent<Animator>();
                if (null != animator)
                {
                    animator.SetTrigger("DREAM");
                }
                break;
            case EnumProduct.HAT_STARS_LISA:
                PlayParticlesHelper playParticlesHelper = target.GetComponent<PlayParticlesHelper>();
                if (null != playParticlesHelper)
                    playParticlesHelper.PlayParticles();
                break;
        }

        Singleton<AnalyticManager>.Instance.SendRoomPropIAP(target.storyId);

        //檢查劇情
        TSRootBehaviour<GameController>.Instance.CheckStoryProgress(target.storyId, delegate {
            canMoveCamera = true;
        });
    }

    /// <summary>
    /// iapBase is passed by ref to the slot field, so when CreateIAPProduct assigns that field,
    /// iapBase here sees the new instance.
    /// </summary>
    private void EquipAvatarProduct(ref RoomAvatarIAPBase iapBase, EnumProduct product, bool isEquip)
    {
        if (isEquip)//開啟
        {
            //有其他
            if (null != iapBase && iapBase.product != product)
            {
                Singleton<SaveInfoManager>.Instance.UpdateProduct(iapBase.product, false);
                if (UIShopController.isInstance)
                    TSRootBehaviour<UIRootController>.Instance.shopCtrl.ResetProduct(iapBase.product);
                Destroy(iapBase.gameObject);
                iapBase = null;
            }

            if (null == iapBase)
            {
                CreateIAPProduct(product);
            }
            iapBase.gameObject.SetActive(true);
        }
        else //關閉
        {
            // Unequipping only hides the object when the slot holds that exact product. A
            // different product in the slot is left untouched.
            if (null != iapBase && iapBase.product == product)
            {
                iapBase.gameObject.SetActive(false);
            }
        }
    }

    private void UneqipAvatarSkinProduct(EnumProduct product)
    {
        Singleton<SaveInfoManager>.Instance.UpdateProduct(product, false);
        if (UIShopController.isInstance)
            TSRootBehaviour<UIRootController>.Instance.shopCtrl.ResetProduct(product);
    }

    private void EquipEmethAvatarSkin(EnumAvatarSkin setSkin ,bool isEquip)
    {
        RoomAvatarController heroRoomAvatar = heroCtrl;

        if (isEquip)
        {
            //check hand product            
            EnumAvatarSkin nowSkin = heroRoomAvatar.GetNowSkin();
            // Switching skins turns off the save entry for the skin being replaced: 2P maps to
            // SKIN_PROJECTION_EMETH and 3P to SKIN_DARK_EMETH. Leaving 1P clears nothing.
            if(nowSkin != setSkin)
            {
                switch (nowSkin)
                {
                    case EnumAvatarSkin.SKIN_2P: UneqipAvatarSkinProduct(EnumProduct.SKIN_PROJECTION_EMETH); break;
                    case EnumAvatarSkin.SKIN_3P: UneqipAvatarSkinProduct(EnumProduct.SKIN_DARK_EMETH); break;
                }
            }
            heroRoomAvatar.ChangeSkin(setSkin);
        }
        else 
        {
            // Unequipping reverts to SKIN_1P only if the avatar is wearing that skin right now.
            EnumAvatarSkin nowSkin = heroRoomAvatar.GetNowSkin();            
            if(nowSkin == setSkin)
                heroRoomAvatar.ChangeSkin(EnumAvatarSkin.SKIN_1P);
        }                
    }

    public void UpdateProduct(EnumProduct product, bool isEquip)
    {         
        // Routes each product to its handler. Pets are shown or hidden and, when shown, rehomed
        // near the current room. Social gifts only reset their object status, whatever isEquip is.
        // Products not listed are ignored.
        switch (product)
        {
            case EnumProduct.HAT_EMETH:
            case EnumProduct.HAT_ROCKET_EMETH:            
            case EnumProduct.HEAD_ARMOR_EMETH:
                EquipAvatarProduct(ref iapEmethHat, product, isEquip);
                break;
            case EnumProduct.BODY_ARMOR_EMETH:
                EquipAvatarProduct(ref iapEmethBody, product, isEquip);
                break;
            case EnumProduct.HAT_LISA:
            case EnumProduct.HAT_STARS_LISA:
                EquipAvatarProduct(ref iapLisaSpecial, product, isEquip);
                break;
            case EnumProduct.CAT:
                if (null != catObj)
                {
                    catObj.SetActive(isEquip);
                    if (isEquip)
                        ResetCatStayRoom(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
                }
                break;
            case EnumProduct.DOG:
                if (null != dogObj)
                {
                    dogObj.SetActive(isEquip);
                    if (isEquip)
                        ResetDogStayRoom(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
                }
                break;
            case EnumProduct.FB_GIFT:
                facebookObj.ResetObjectStatus();
                break;
            case EnumProduct.TWITTER_GIFT:
                twitterObj.ResetObjectStatus();
                break;
            case EnumProduct.WEIBO_GIFT:
                weiboObj.ResetObjectStatus();
                break;
            case EnumProduct.INSTAGRAM_GIFT:
                instagramObj.ResetObjectStatus();
                break;
            case EnumProduct.YOUTUBE_GIFT:
                youtubeObj.ResetObjectStatus();
                break;            
            case EnumProduct.SKIN_PROJECTION_EMETH:
                EquipEmethAvatarSkin(EnumAvatarSkin.SKIN_2P, isEquip);
                break;
            case EnumProduct.SKIN_DARK_EMETH:
                EquipEmethAvatarSkin(EnumAvatarSkin.SKIN_3P, isEquip);
                break;
            default: break;
        }
    }

    public void ResetAvatarsAnimation()
    {
        heroCtrl.PlayAni("IDLE");
        heroineCtrl.PlayAni("IDLE");
    }

    private void CreateCameraStandby()
    {
       // Each standby pass draws a fresh random distance and duration from the GameDataController
       // ranges.
       float randomDis = UnityEngine.Random.Range(TSRootBehaviour<GameDataController>.Instance.roomStandbyDisMin, TSRootBehaviour<GameDataController>.Instance.roomStandbyDisMax);
       float randomTime = UnityEngine.Random.Range(TSRootBehaviour<GameDataController>.Instance.roomStandbyDurationMin, TSRootBehaviour<GameDataController>.Instance.roomStandbyDurationMax);
       // Tweens a value from -dis to +dis and feeds it straight into CameraMove with a speed rate
       // of 1, so the force equals the value. Yoyo with 2 loops runs forward and back, and
       // completion starts a new pass. For example, a distance of 3 over 4 s swings the force from
       // -3 to 3 and back over 8 s, then repeats with new values.
       roomCamStandbyTW = DOVirtual.Float(-randomDis, randomDis, randomTime, delegate (float value) {
           CameraMove(value, 1f, TSRootBehaviour<GameDataController>.Instance.roomCamMouseDrag);           
       }).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InOutSine).OnComplete(CreateCameraStandby);
   }

    /// <summary>
    /// Creates the tween if none exists. Enabling plays it. Disabling kills it and clears the
    /// field, so the next enable builds a new random pass.
    /// </summary>
    public void EnableCameraStandby(bool isEnable)
    {
        if (roomCamStandbyTW == null)
           CreateCameraStandby();

        if (isEnable)
             roomCamStandbyTW.Play();                   
         else
        {
            roomCamStandbyTW.Kill();
            roomCamStandbyTW = null;
        }
    }

    private void OnSpaceTerminalClick(GameObject obj)
    {
    }
}
