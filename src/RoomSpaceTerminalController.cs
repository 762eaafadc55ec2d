/*
 * Plays the space terminal transitions between rooms. It builds DOTween sequences that move either
 * the main camera or the room layers along Y, fires the terminal and gear animator triggers, shows
 * localized HUD text, and calls FadeToBlack. The Back and NormalLaunch paths first set every room
 * layer to a negative starting Y and switch the room controller's layer reset off. They then tween
 * all layers together to minus the current room tile's world Y, and switch the reset back on at
 * the end. SpaceTerminalFirstLaunch does no layer setup of its own, so
 * PreSetSpaceTerminalFirstLaunch must run before it. Most transitions call their callback when
 * they finish, or immediately if the current tile is missing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RoomSpaceTerminalController : MonoBehaviour
{
    /// <summary>
    /// These constants are Y distances: the launch and back-room values are negated to become the
    /// layers' starting Y, and backRoomCameraY is also the camera's Y target in the up and down
    /// moves.
    /// </summary>
    public const float firstLaunchCameraY = 100f;
    public const float normalLaunchCameraY = 90f;
    public const float backRoomCameraY = 9.6f;
    private RoomController roomCtrl;
    public Animator spaceTerminalAnimator;
    public Animator spaceGearAnimator;
    public AnimationCurve curve;
    /// <summary>
    /// Index 0 holds the text key shown by SpaceTerminalUp and index 1 the key shown by
    /// SpaceTerminalReceive, so the array needs at least two entries.
    /// </summary>
    public string[] spaceTerminalStringKeys;

    private void Awake()
    {
        // Taken from a parent object; every method that reads the current room tile or the room
        // layers depends on it.
        roomCtrl = GetComponentInParent<RoomController>();
    }

    /// <summary>
    /// 離艦開始並配合回撥進入下一個房間
    /// </summary>
    /// <param name="callback"></param>
    public void SpaceTerminalUp(System.Action callback)
    {
        // Timeline: the triggers and the HUD start at 0 s. The HUD closes at 1 s, the camera moves
        // from 1 s to 2.2 s, FadeToBlack is inserted at 1.5 s and receives the callback, and
        // OnComplete runs at 2.2 s.
        Camera mainCam = TSRootBehaviour<CameraGroupController>.Instance.cacheMainCam;
        GameObject uiRoomHUDObj = TSRootBehaviour<UIRootController>.Instance.spaceTerminalObj;
        Text terminalText = TSRootBehaviour<UIRootController>.Instance.spaceTerminalText;
        terminalText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(spaceTerminalStringKeys[0]);

        // Whether shaking was on is read before the pause, so the completion handler restarts
        // shaking only if it had been running.
        bool enableCamShaker =
            TSRootBehaviour<CameraGroupController>.Instance.mainCamShaker.CheckCameraShake();
        TSRootBehaviour<CameraGroupController>.Instance.mainCamShaker.PauseCameraShake();

        Sequence transitionSequence = DOTween.Sequence();
        transitionSequence.AppendCallback(()=> 
        {
            // 起飛動畫
            spaceTerminalAnimator.SetTrigger("TerminalSend");
        });
        transitionSequence.AppendCallback(() =>
        {
            // 走勢動畫
            spaceGearAnimator.SetTrigger("WALK");
        });
        transitionSequence.AppendCallback(()=> 
        {
            // 打開對話UI
            uiRoomHUDObj.SetActive(true);
        });

        // 停拍秒數
        transitionSequence.AppendInterval(1f);

        transitionSequence.AppendCallback(()=> 
        {
            // 關閉對話UI
            uiRoomHUDObj.SetActive(false);
        });
        transitionSequence.AppendCallback(()=> 
        {
            // Runs just before the camera move is appended, so it clears any tweens that target
            // the Camera object.
            DOTween.Kill(mainCam);
        });
        // The camera's world Y tweens to backRoomCameraY over 1.2 seconds, shaped by curve, and
        // motion blur is refreshed on every update.
        transitionSequence.Append(mainCam.transform.DOMoveY(backRoomCameraY, 1.2f).SetEase(curve).OnUpdate(() =>
        {
            SetCameraMotionBlur();
        }));

        //轉場黑幕
        transitionSequence.InsertCallback(1.5f, () => TSRootBehaviour<UIRootController>.Instance.FadeToBlack(true, .7f, callback));

        // Resets the camera position after the move, then restores shaking if it had been running.
        transitionSequence.OnComplete(() =>
        {
            TSRootBehaviour<CameraGroupController>.Instance.ResetCameraPos();
            if (enableCamShaker)
            {
                TSRootBehaviour<CameraGroupController>.Instance.mainCamShaker.StartCameraShake();
            }
        });
    }

    /// <summary>
    /// Uses a coroutine rather than a sequence: it shows the HUD with key 1's text, fires both
    /// triggers, and after 1.8 seconds hides the HUD and calls the callback.
    /// </summary>
    public void SpaceTerminalReceive(System.Action callback)
    {
        GameObject uiRoomHUDObj = TSRootBehaviour<UIRootController>.Instance.spaceTerminalObj;
        Text terminalText = TSRootBehaviour<UIRootController>.Instance.spaceTerminalText;
        terminalText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(spaceTerminalStringKeys[1]);

        // 打開 HUD
        uiRoomHUDObj.SetActive(true);

        // 設定觸發器
        spaceTerminalAnimator.SetTrigger("TerminalReceive");
        spaceGearAnimator.SetTrigger("WALK");

        StartCoroutine(TSUtil.WaitForSeconds(1.8f, () =>
        {
            // 關掉 HUD
            uiRoomHUDObj.SetActive(false);
            if (callback != null) { callback(); }
        }));
    }

    public void SpaceTerminalDown(System.Action callback)
    {
        Camera mainCam = TSRootBehaviour<CameraGroupController>.Instance.cacheMainCam;
        Sequence transitionSequence = DOTween.Sequence();

        // From() makes the camera start at backRoomCameraY and tween back to the Y it held when
        // this was called, the reverse of the move in SpaceTerminalUp.
        transitionSequence.Append(mainCam.transform.DOMoveY(backRoomCameraY, 1.2f).SetEase(curve).From().OnUpdate(() =>
        {
            SetCameraMotionBlur();
        }));
        // FadeToBlack is called with false at time 0, so it runs alongside the camera move.
        transitionSequence.InsertCallback(0, () => TSRootBehaviour<UIRootController>.Instance.FadeToBlack(false, .7f, null));

        transitionSequence.OnComplete(() =>
        {
            TSRootBehaviour<CameraGroupController>.Instance.ResetCameraPos();
            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// 回到房間
    /// </summary>
    /// <param name="callback"></param>
    public void SpaceTerminalBack(System.Action callback)
    {
        // If the current room has no tile, it logs the room and still calls the callback, so the
        // caller's flow continues without any layer change.
        RoomTileBase currTile = roomCtrl.GetShowRoomTile(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
        if (null == currTile)
        {
            Debug.LogError("EffectSpaceToRoomOut tile null:" + Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);

            if (callback != null)
            {
                callback();
            }
            return;
        }

        // 傳送設置
        for (int i = 0; i < roomCtrl.roomLayers.Count; i++)
        {
            // 先設置 Layer 位置
            roomCtrl.roomLayers[i].SetPosY(-backRoomCameraY);
        }

        // 關閉 Layer Reset 功能
        roomCtrl.SetRoomResetPosFlag(false);

        Sequence transitionSequence = DOTween.Sequence();

        float spaceBackDuration = 1.2f;
        transitionSequence.AppendCallback(() => TSRootBehaviour<UIRootController>.Instance.FadeToBlack(false, .7f, null));
        for (int i = 0; i < roomCtrl.roomLayers.Count; i++)
        {
            // Each layer moves from -backRoomCameraY to minus the tile's world Y over 1.2 s. For
            // example, a tile at y = 30 takes the layers from -9.6 to -30.
            Tweener moveTween = roomCtrl.roomLayers[i].MoveToPosY(-currTile.cacheTrans.position.y, spaceBackDuration)
                .OnUpdate(() =>
                {
                    SetCameraMotionBlur();
                });

            // The layer tweens are joined, so all of them run together.
            transitionSequence.Join(moveTween);
        }

        transitionSequence.OnComplete(() =>
        {
            // The layer reset is switched off during the move and back on only once every joined
            // tween has ended.
            roomCtrl.SetRoomResetPosFlag(true);

            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// 藍線地圖位置
    /// </summary>
    /// <param name="callback"></param>
    public void SpaceTerminalNormalLaunch(System.Action callback)
    {
        // ResetCameraPos
        TSRootBehaviour<CameraGroupController>.Instance.ResetCameraPos();
        // Same structure as the back transition, but the layers start at -normalLaunchCameraY
        // (-90) and the move lasts 5 seconds.
        RoomTileBase currTile = roomCtrl.GetShowRoomTile(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
        if (null == currTile)
        {
            Debug.LogError("SpaceTerminalNormalLaunch tile null:" + Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);

            if (callback != null)
            {
                callback();
            }
            return;
        }

        // 傳送設置
        for (int i = 0; i < roomCtrl.roomLayers.Count; i++)
        {
            // 先設置 Layer 位置
            roomCtrl.roomLayers[i].SetPosY(-normalLaunchCameraY);
        }

        // 關閉 Layer Reset 功能
        roomCtrl.SetRoomResetPosFlag(false);

        Sequence transitionSequence = DOTween.Sequence();
        float launchDuration = 5f;

        for (int i = 0; i < roomCtrl.roomLayers.Count; i++)
        {
            Tweener moveTween = roomCtrl.roomLayers[i].MoveToPosY(-currTile.cacheTrans.position.y, launchDuration)
                .OnUpdate(() =>
                {
                    SetCameraMotionBlur();
                });

            if (0 == i)
            {
                // 第一個必須 Append
                transitionSequence.Append(moveTween);
            }
            else
            {
                // 其餘可以 Join
                transitionSequence.Join(moveTween);
            }
        }

        transitionSequence.OnComplete(() =>
        {
            roomCtrl.SetRoomResetPosFlag(true);

            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// Prepares the first launch: it resets the camera, plays the hero's DEAD trigger, parks every
    /// layer at -100 and turns the layer reset off. It takes no callback; if the tile is missing,
    /// it logs and changes nothing.
    /// </summary>
    public void PreSetSpaceTerminalFirstLaunch()
    {
        RoomTileBase currTile = roomCtrl.GetShowRoomTile(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
        if (null == currTile)
        {
            Debug.LogError("PreSetSpaceTerminalFirstLaunch tile null:" + Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
            return;
        }

        TSRootBehaviour<CameraGroupController>.Instance.ResetCameraPos();

        // 播放遊戲角色 DEAD 動畫
        roomCtrl.heroCtrl.animator.SetTrigger("DEAD");

        // 房間設置
        for (int i = 0; i < roomCtrl.roomLayers.Count; i++)
        {
            roomCtrl.roomLayers[i].SetPosY(-firstLaunchCameraY);
        }

        roomCtrl.SetRoomResetPosFlag(false);
    }

    /// <summary>
    /// 第一次進入藍線
    /// </summary>
    /// <param name="callback"></param>
    public void SpaceTerminalFirstLaunch(System.Action callback)
    {
        // The layers rise from wherever PreSetSpaceTerminalFirstLaunch left them over 18 s. The
        // audio plays at 20 s, the camera punch runs from 20 to 20.5 s, and the voltage state
        // changes at 20.5 s. DEAD_END fires at 23.5 s and completion comes at 28.5 s.
        RoomTileBase currTile = roomCtrl.GetShowRoomTile(Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
        if (null == currTile)
        {
            Debug.LogError("SpaceTerminalFirstLaunch tile null:" + Singleton<SaveInfoManager>.Instance.playerInfo.currentRoom);
            if (callback != null)
            {
                callback();
            }
            return;
        }

        Sequence transitionSequence = DOTween.Sequence();

        float riseDuration = 18;
        for(int i = 0; i < roomCtrl.roomLayers.Count; i++)
        {
            Tweener  nextTileTween = roomCtrl.roomLayers[i].MoveToPosY(-currTile.cacheTrans.position.y, riseDuration);
            if (0 == i)
            {
                // 第一個為 Append
                transitionSequence.Append(nextTileTween);
            }
            else
            {
                // 其餘為 Join
                transitionSequence.Join(nextTileTween);
            }
        }

        transitionSequence.AppendInterval(2f);
        transitionSequence.AppendCallback(() => {
            // Needs an AudioSource on this same object.
            GetComponent<AudioSource>().Play();
            Debug.Log("playing");
        });
        // Shakes the camera 0.3 units upward for 0.5 seconds, with 10 vibrations.
        transitionSequence.Append(TSRootBehaviour<CameraGroupController>.Instance.cacheMainCam.transform.DOPunchPosition(new Vector3(0.0f, 0.3f), 0.5f, 10, 1));
        transitionSequence.AppendCallback(() =>
        {
            // The saved voltage state is set before ShowRoomsAniState is called.
            Singleton<SaveInfoManager>.Instance.playerInfo.roomVoltageState = VoltageState.UNSTABLE;
            roomCtrl.ShowRoomsAniState();
        });
        transitionSequence.AppendInterval(3f);
        transitionSequence.AppendCallback(() => roomCtrl.heroCtrl.animator.SetTrigger("DEAD_END"));
        transitionSequence.AppendInterval(5f);

        transitionSequence.OnComplete(() =>
        {
            // Turning the layer reset back on here also undoes the off state set by
            // PreSetSpaceTerminalFirstLaunch.
            roomCtrl.SetRoomResetPosFlag(true);

            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// 設置攝影機動態模糊
    /// </summary>
    private void SetCameraMotionBlur()
    {
        // Called from each movement tween's OnUpdate, so it runs on every frame of those moves.
        TSRootBehaviour<CameraGroupController>.Instance.OnMainCameraMove_Room(true, 1f, Mathf.PI);
    }
}
