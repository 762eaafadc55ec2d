/*
 * Polls Unity's input axes and buttons every frame and republishes them as C# events, so screens
 * subscribe instead of reading Input themselves. Submit and Cancel work differently: handlers sit
 * in lists, and only the most recently registered one is called. A screen opened on top of another
 * should therefore register when it opens and deregister when it closes. Assigning nowControl
 * switches the EventSystem between the mouse-keyboard and joystick input modules and announces the
 * change. The selection methods act only in joystick mode and keep a stack of previously focused
 * objects, so focus can be restored when a layer closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlatformControllerManager : Singleton<PlatformControllerManager> {
    /// <summary>
    /// Cooldowns in seconds, counted down every frame by UpdateHotkey; a button release fires only
    /// once its cooldown is at or below zero.
    /// </summary>
    float backDownCooldown = 0;
    float submitCooldown = 0;
    float nextDownTimer = 0;

    EnumPlatformControl _nowControl;

    /// <summary>
    /// Only the last entry of each list receives the press, so the lists behave as stacks of
    /// handlers.
    /// </summary>
    List<Action<bool>> onBackDownList = new List<Action<bool>>();
    List<Action<bool>> onSubmitList = new List<Action<bool>>();

    /// <summary>
    /// Objects that held joystick focus before, pushed by PushSelectObject and restored by
    /// PopSelectObject.
    /// </summary>
    public Stack<GameObject> selectObjs = new Stack<GameObject>();

    #region 事件
    public event Action<bool> onSpaceDown;
    public event Action<bool> onDatabaseDown;
    public event Action<bool> onSettingDown;
    public event Action<bool> onShopDown;
    public event Action<bool> onAboutUsDown;
    public event Action<bool> onLeaderboard;
    public event Action<bool> onAchievement;
    public event Action<bool> onRoomDown;
    public event Action<bool> onScanDown;
    public event Action<bool> onMissionDown;
    public event Action<bool> onRepositionDown;
    public event Action<bool> onFilterDown;
    public event Action<bool> onHintDown;
    public event Action<bool> onMissionSwitchDown;
    public event Action<bool> onNextTab;
    public event Action<bool> onLastTab;
    public event Action<bool> onQuit;
    public event Action<float> onMouseScroll;
    public event Action<float> onRoomMove;
    public event Action<Vector3> onSpaceMove;
    public event Action<bool> onNextDown;
    #endregion

    /// <summary>
    /// Raised by ResetControl after every assignment to nowControl, even when the value is
    /// unchanged.
    /// </summary>
    public event Action<EnumPlatformControl> onSwitchControl;

    /// <summary>
    /// 目前使用的
    /// </summary>
    public EnumPlatformControl nowControl {
        get {
            return _nowControl;
        }
        set {
            // ResetControl runs on every set, so assigning the same mode again still reconfigures
            // the EventSystem and raises onSwitchControl.
            _nowControl = value;
            ResetControl(_nowControl);
        }
    }

    /// <summary>
    /// Editor context-menu entries for switching the mode by hand.
    /// </summary>
    [ContextMenu("UseMouseKeyboard")]
    void UseMouseKeyboard() {
        nowControl = EnumPlatformControl.MOUSE_KEYBOARD;
    }

    [ContextMenu("UseJoystick")]
    void UseJoystick() {
        nowControl = EnumPlatformControl.JOYSTICK;
    }

    void Update() {
        // 檢查熱鍵
        UpdateHotkey();
    }

    void UpdateHotkey() {
        #region 移動
        float scrollAxis = Input.GetAxis("MouseScroll");
        // Scroll is reported only when non-zero, while the two move events below fire every frame,
        // with zero input too.
        if (scrollAxis != 0 && onMouseScroll != null)
            onMouseScroll(scrollAxis);

        var moveX= Input.GetAxis("Horizontal");
        var moveY = Input.GetAxis("Vertical");

        if (onSpaceMove != null)
            onSpaceMove(new Vector3(moveX, moveY));

        var roomMoveY = Input.GetAxis("RoomVertical");
        // The RoomVertical axis is negated before it is passed on.
        if (onRoomMove != null)
            onRoomMove(-roomMoveY);

        #endregion

        #region 專案
        // Each hotkey fires on button release, so holding a button fires once, when it is let go.
        if ((Input.GetButtonUp("Space")) && onSpaceDown != null)
            onSpaceDown(true);

        if ((Input.GetButtonUp("Database")) && onDatabaseDown != null)
            onDatabaseDown(true);

        if ((Input.GetButtonUp("Setting")) && onSettingDown != null)
            onSettingDown(true);

        if ((Input.GetButtonUp("Shop")) && onShopDown != null)
            onShopDown(true);

        if ((Input.GetButtonUp("AboutUs")) && onAboutUsDown != null)
            onAboutUsDown(true);

        if ((Input.GetButtonUp("Leaderboard")) && onLeaderboard != null)
            onLeaderboard(true);

        if ((Input.GetButtonUp("Achievement")) && onAchievement != null)
            onAchievement(true);

        if ((Input.GetButtonUp("Room")) && onRoomDown != null)
            onRoomDown(true);

        if ((Input.GetButtonUp("Scan")) && onScanDown != null)
            onScanDown(true);

        if ((Input.GetButtonUp("Mission")) && onMissionDown != null)
            onMissionDown(true);

        if ((Input.GetButtonUp("Reposition")) && onRepositionDown != null)
            onRepositionDown(true);

        if ((Input.GetButtonUp("Filter")) && onFilterDown != null)
            onFilterDown(true);

        if ((Input.GetButtonUp("Hint")) && onHintDown != null)
            onHintDown(true);

        if ((Input.GetButtonUp("MissionSwitch")) && onMissionSwitchDown != null)
            onMissionSwitchDown(true);

        if ((Input.GetButtonUp("NextTab")) && onNextTab != null)
            onNextTab(true);

        if ((Input.GetButtonUp("LastTab")) && onLastTab != null)
            onLastTab(true);

        if ((Input.GetButtonUp("Quit")) && onQuit != null)
            onQuit(true);

        // Next is limited to one event per 0.05 seconds, and the timer is reset even when no
        // handler is subscribed.
        nextDownTimer -= Time.deltaTime;
        if ((Input.GetButtonUp("Next")) && nextDownTimer <= 0) {
            nextDownTimer = 0.05f;
            if (onNextDown != null)
                onNextDown(true);
        }
        #endregion

        #region 確認
        submitCooldown -= Time.deltaTime;
        // The cooldown is used up only when a handler is registered, so a press with an empty list
        // adds no delay. Example: with screens A and B registered in that order, Submit calls only
        // B.
        if (Input.GetButtonUp("Submit") && submitCooldown <= 0 && onSubmitList.Count > 0) {
            submitCooldown = 0.1f;
            int lastIndex = onSubmitList.Count - 1;
            if (onSubmitList[lastIndex] != null)
                onSubmitList[lastIndex](true);
        }
        #endregion

        #region 取消
        backDownCooldown -= Time.deltaTime;
        // Same rule as Submit, with a 0.1 second cooldown: only the newest Cancel handler runs.
        if (Input.GetButtonUp("Cancel") && backDownCooldown <= 0 && onBackDownList.Count > 0) {
            backDownCooldown = 0.1f;
            int lastIndex = onBackDownList.Count - 1;
            if (onBackDownList[lastIndex] != null)
                onBackDownList[lastIndex](true);
        }
        #endregion
    }

    public void RegisterOnSubmit(Action<bool> action) {
        // Adding a delegate that is already listed is ignored, so it keeps its old place instead
        // of moving to the top.
        if (!onSubmitList.Contains(action))
            onSubmitList.Add(action);
    }
    public void DeregisterOnSubmit(Action<bool> action) {
        // List.Remove takes out the first equal delegate and does nothing if it is absent.
        onSubmitList.Remove(action);
    }
    public void RegisterOnBackDown(Action<bool> action) {
        if (!onBackDownList.Contains(action))
            onBackDownList.Add(action);
    }
    public void DeregisterOnBackDown(Action<bool> action) {
        onBackDownList.Remove(action);
    }
    
    /// <summary>
    /// 檢查是否有按下安卓返回
    /// </summary>
    /// <returns></returns>
    public bool AndroidBackBtnDown() {
        return false;
    }
    #region 介面設定
    void ResetControl(EnumPlatformControl ctrl) {
        // Needs an active EventSystem whose GameObject carries both a StandaloneInputModule and a
        // TSJoystickInputModule. Only one of them is left enabled, and navigation events are sent
        // only in joystick mode.
        switch (nowControl) {
            case EnumPlatformControl.MOUSE_KEYBOARD:
                EventSystem.current.sendNavigationEvents = false;
                EventSystem.current.gameObject.GetComponent<StandaloneInputModule>().enabled = true;
                EventSystem.current.gameObject.GetComponent<TSJoystickInputModule>().enabled = false;

                break;
            case EnumPlatformControl.JOYSTICK:
                EventSystem.current.sendNavigationEvents = true;
                EventSystem.current.gameObject.GetComponent<StandaloneInputModule>().enabled = false;
                EventSystem.current.gameObject.GetComponent<TSJoystickInputModule>().enabled = true;
                break;
        }

        // Any other mode value leaves the modules as they are but still raises the event.
        if (onSwitchControl != null)
            onSwitchControl(nowControl);
    }

    /// <summary>
    /// 設置選取物件
    /// </summary>
    public void SetSelectObject(GameObject target) {
        // Mouse-keyboard mode returns without touching the selection.
        switch (nowControl) {
            case EnumPlatformControl.MOUSE_KEYBOARD:
                return;
            case EnumPlatformControl.JOYSTICK:
                Debug.Log("SetSelectObject: " + (target == null ? "NULL" : target.name));
                EventSystem.current.SetSelectedGameObject(target);
                break;
        }
    }

    public void PushSelectObject() {
        switch (nowControl) {
            case EnumPlatformControl.MOUSE_KEYBOARD:
                return;
            case EnumPlatformControl.JOYSTICK:
                // Nothing is pushed when no object is selected, so the stack can hold fewer
                // entries than the number of Push calls.
                if (null != EventSystem.current.currentSelectedGameObject) {
                    Debug.Log("PushSelectObject: " + EventSystem.current.currentSelectedGameObject.name);
                    selectObjs.Push(EventSystem.current.currentSelectedGameObject);
                }
                break;
        }
    }

    public void PopSelectObject() {
        GameObject oldObj = null;
        switch (nowControl) {
            case EnumPlatformControl.MOUSE_KEYBOARD:
                return;
            case EnumPlatformControl.JOYSTICK:
                if (selectObjs.Count > 0) {
                    oldObj = selectObjs.Pop();
                    // A popped object that was destroyed after it was pushed compares equal to
                    // null in Unity and is skipped, leaving the selection unchanged.
                    if (null != oldObj) {
                        EventSystem.current.SetSelectedGameObject(oldObj);
                        Debug.Log("PopSelectObject: " + oldObj.name);
                    }
                }
                break;
        }
    }

    public void CleanSelectObj() {
        // Unlike the other selection methods, this clears the selection in either mode.
        EventSystem.current.SetSelectedGameObject(null);
    }

    public void SetSelectTableInteractable(GameObject target, bool isInteractable) {
        // GetComponentsInChildren with no argument includes target itself but skips inactive
        // children, so Selectables under inactive objects keep their state.
        var selectables = target.GetComponentsInChildren<Selectable>();
        for (int i = 0; i < selectables.Length; i++) {
            selectables[i].interactable = isInteractable;
        }
    }
    #endregion
}
