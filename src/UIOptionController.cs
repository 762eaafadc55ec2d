/*
 * Runs the options panel. Show loads the saved music, sound, language and difficulty, plus the
 * live control scheme, into the widgets. Each button handler changes one setting and redraws its
 * widget, and every handler is wired for both click and submit. Music, sound and language are
 * written into the saved option data at once, but a difficulty picked by cycling waits in
 * lastSelectMode until the panel closes. The close button, the back input and the setting input
 * all save the options, restore what JoystickStart captured, run the caller's callback and destroy
 * the panel. The cloud save and load buttons ask for confirmation first and show connectBlockObj
 * while the cloud call runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOptionController : MonoBehaviour
{
    public GameObject closeBtn;

    public GameObject musicBtn;
    public GameObject soundBtn;

    public GameObject musicOnObj;
    public GameObject musicOffObj;
    public GameObject soundOnObj;
    public GameObject soundOffObj;

    public GameObject cloudGroupObj;
    public GameObject cloudSaveBtn;
    public GameObject cloudLoadBtn;
    public GameObject connectBlockObj;

    public GameObject controllerObj;
    public GameObject controllerBtn;
    public Text controllerText;
    public GameObject gameModeBtn;
    public Text gameModeText;

    /// <summary>
    /// Difficulty chosen in the panel but not yet saved. ResetGameMode sets it from the mode it
    /// displays and OnGameModeBtnClick cycles it. OnCloseClick writes it to the save only if it
    /// differs from the stored mode.
    /// </summary>
    EnumDifficultyMode lastSelectMode;

    public GameObject languageGroupRight;
    /// <summary>
    /// Each entry is expected to carry a UIOptionLanguageBase. ResetLanguageBtn and OnLanguageClick
    /// read it to learn the button's language and the graphics to recolor.
    /// </summary>
    public GameObject[] languageBtns;

    //開啟localization block
    public Color onLangFrameColor;
    public Color onLangBgColor;
    public Color onLangTabColor;
    public Color onLangTitleColor;

    //關閉localization block
    public Color offLangFrameColor;
    public Color offLangBgColor;
    public Color offLangTabColor;
    public Color offLangTitleColor;

    /// <summary>
    /// Caller's action from Show. OnCloseClick runs it once, before the panel is destroyed, and it
    /// may be null.
    /// </summary>
    private System.Action closeCallback;

    /// <summary>
    /// Cursor state captured by JoystickStart and put back by JoystickEnd on close. OnCtrlClick
    /// overwrites it when the control scheme changes.
    /// </summary>
    bool cursorAct;

    private void Awake()
    {
        // Each handler is bound to both onClick and onSubmit below, so a pointer click and a
        // submit on the selected button run the same code.
        EventTriggerListener.Get(closeBtn).onClick = OnCloseClick;

        EventTriggerListener.Get(gameModeBtn).onClick = OnGameModeBtnClick;
        EventTriggerListener.Get(musicBtn).onClick = OnMusicClick;
        EventTriggerListener.Get(soundBtn).onClick = OnSoundClick;
        EventTriggerListener.Get(cloudSaveBtn).onClick = OnCloudSaveClick;
        EventTriggerListener.Get(cloudLoadBtn).onClick = OnCloudLoadClick;

        for (int i = 0; i < languageBtns.Length; i++)
        {
            EventTriggerListener.Get(languageBtns[i]).onClick = OnLanguageClick;
        }

        EventTriggerListener.Get(controllerBtn).onClick = OnCtrlClick;

        EventTriggerListener.Get(closeBtn).onSubmit = OnCloseClick;

        EventTriggerListener.Get(gameModeBtn).onSubmit = OnGameModeBtnClick;
        EventTriggerListener.Get(musicBtn).onSubmit = OnMusicClick;
        EventTriggerListener.Get(soundBtn).onSubmit = OnSoundClick;
        EventTriggerListener.Get(cloudSaveBtn).onSubmit = OnCloudSaveClick;
        EventTriggerListener.Get(cloudLoadBtn).onSubmit = OnCloudLoadClick;

        for (int i = 0; i < languageBtns.Length; i++)
        {
            EventTriggerListener.Get(languageBtns[i]).onSubmit = OnLanguageClick;
        }

        EventTriggerListener.Get(controllerBtn).onSubmit = OnCtrlClick;

        // The cloud group and the connection blocker start hidden. The blocker is shown only while
        // a cloud save or load is waiting for its result.
        cloudGroupObj.SetActive(false);
        connectBlockObj.SetActive(false);

        controllerObj.SetActive(true);
    }

    private void OnEnable()
    {
        // Back and the setting input both close the panel through OnBack. Registering in OnEnable
        // and removing in OnDisable ties the handlers to the panel being active.
        PlatformControllerManager.Instance.RegisterOnBackDown(OnBack);
        PlatformControllerManager.Instance.onSettingDown += OnBack;
    }

    private void OnDisable()
    {
        // Deregistration happens only while applicationIsInstance is true; otherwise Instance is
        // not touched at all.
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.DeregisterOnBackDown(OnBack);
        }

        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.onSettingDown -= OnBack;
        }
    }

    /// <summary>
    /// The button-state flag is ignored, so any back or setting event closes the panel as if the
    /// close button were pressed.
    /// </summary>
    private void OnBack(bool isDown)
    {
        OnCloseClick(closeBtn);
    }

    /// <summary>
    /// The panel is activated first. JoystickStart then saves the cursor state and pushes the
    /// selection before the widgets are refreshed and gameModeBtn is selected. JoystickEnd pops
    /// that selection on close.
    /// </summary>
    public void Show(System.Action callback)
    {
        gameObject.SetActive(true);
        FixUnityAnimatorBug.SkipAnimatorFirstFrame(gameObject.GetComponent<Animator>());

        this.closeCallback = callback;

        JoystickStart();

        ResetMusicBtn();
        ResetSoundBtn();
        ResetLanguageBtn();

        // Passing the saved difficulty also sets lastSelectMode to it, so each Show starts with no
        // pending difficulty change.
        ResetGameMode(SaveInfoManager.Instance.optionInfo.difficultyMode);
        ResetController(PlatformControllerManager.Instance.nowControl);

        PlatformControllerManager.Instance.SetSelectObject(gameModeBtn);
    }

    /// <summary>
    /// The panel is destroyed rather than hidden, so an instance cannot be shown again after it
    /// closes. OnDisable still runs first and removes the back handlers.
    /// </summary>
    private void End()
    {
        Destroy(gameObject);
    }

    private void JoystickStart()
    {
        // The returned cursor state is kept in cursorAct for JoystickEnd. PushSelectObject here
        // pairs with PopSelectObject there.
        cursorAct = TSRootBehaviour<MainController>.Instance.cursorCtrl.GetAndDisableCursorActive();
        PlatformControllerManager.Instance.PushSelectObject();
    }

    private void JoystickEnd()
    {
        TSRootBehaviour<MainController>.Instance.cursorCtrl.SetCursorActive(cursorAct);
        PlatformControllerManager.Instance.PopSelectObject();
    }

    /// <summary>
    /// Exactly one of the on and off objects is active, matching the saved flag.
    /// </summary>
    private void ResetMusicBtn()
    {
        musicOnObj.SetActive(SaveInfoManager.Instance.optionInfo.enableMusic);
        musicOffObj.SetActive(!SaveInfoManager.Instance.optionInfo.enableMusic);
    }

    private void ResetSoundBtn()
    {
        soundOnObj.SetActive(SaveInfoManager.Instance.optionInfo.enableSound);
        soundOffObj.SetActive(!SaveInfoManager.Instance.optionInfo.enableSound);
    }

    /// <summary>
    /// Every language button is recolored. The one whose language equals the saved language gets
    /// the four on colors and all others get the off colors, so only one looks selected unless two
    /// buttons share a language.
    /// </summary>
    private void ResetLanguageBtn()
    {
        for (int i = 0; i < languageBtns.Length; i++)
        {
            var now = languageBtns[i].GetComponent<UIOptionLanguageBase>();

            if (now.language == SaveInfoManager.Instance.optionInfo.language)
            {
                now.frame.color = onLangFrameColor;
                now.bg.color = onLangBgColor;
                now.tab.color = onLangTabColor;
                now.title.color = onLangTitleColor;
            }
            else
            {
                now.frame.color = offLangFrameColor;
                now.bg.color = offLangBgColor;
                now.tab.color = offLangTabColor;
                now.title.color = offLangTitleColor;
            }
        }
    }

    /// <summary>
    /// On mobile the label and lastSelectMode cover VERY_EASY, EASY and HARD; elsewhere they cover
    /// PC_2 and PC_3. Any other value falls into the default case. For example, a saved PC_3 shown
    /// on mobile displays Easy and sets lastSelectMode to EASY, which OnCloseClick then saves as a
    /// change.
    /// </summary>
    private void ResetGameMode(EnumDifficultyMode mode)
    {
        if (PlatformManager.nowPlatform == EnumPlatform.MOBILE)
        {
            switch (mode)
            {
                default:
                case EnumDifficultyMode.EASY:
                    {
                        gameModeText.text = LocalizationManager.Instance
                            .GetLocalizationString("UIOption_GameMode_Easy");
                        lastSelectMode = EnumDifficultyMode.EASY;
                        break;
                    }
                case EnumDifficultyMode.HARD:
                    {
                        gameModeText.text = LocalizationManager.Instance
                            .GetLocalizationString("UIOption_GameMode_Hard");
                        lastSelectMode = EnumDifficultyMode.HARD;
                        break;
                    }
                case EnumDifficultyMode.VERY_EASY:
                    {
                        gameModeText.text = LocalizationManager.Instance
                            .GetLocalizationString("UIOption_GameMode_VeryEasy");
                        lastSelectMode = EnumDifficultyMode.VERY_EASY;
                        break;
                    }
            }

            // Returning here keeps the PC switch below from overwriting the mobile label.
            return;
        }

        switch (mode)
        {
            default:
            case EnumDifficultyMode.PC_2:
                {
                    gameModeText.text = LocalizationManager.Instance
                        .GetLocalizationString("UIOption_GameMode_Pc2");
                    lastSelectMode = EnumDifficultyMode.PC_2;
                    break;
                }
            case EnumDifficultyMode.PC_3:
                {
                    gameModeText.text = LocalizationManager.Instance
                        .GetLocalizationString("UIOption_GameMode_Pc3");
                    lastSelectMode = EnumDifficultyMode.PC_3;
                    break;
                }
        }
    }

    /// <summary>
    /// Any control value other than JOYSTICK, including values not listed here, shows the keyboard
    /// label.
    /// </summary>
    private void ResetController(EnumPlatformControl ctrl)
    {
        switch (ctrl)
        {
            default:
            case EnumPlatformControl.MOUSE_KEYBOARD:
                {
                    controllerText.text = LocalizationManager.Instance
                            .GetLocalizationString("UIOption_Controls_Keyboard");
                    break;
                }
            case EnumPlatformControl.JOYSTICK:
                {
                    controllerText.text = LocalizationManager.Instance
                            .GetLocalizationString("UIOption_Controls_Joystick");
                    break;
                }
        }
    }

    /// <summary>
    /// Toggles the saved flag and applies it to the audio controller right away. The value is
    /// written out only when the panel closes through SaveOptionInfo.
    /// </summary>
    private void OnMusicClick(GameObject obj)
    {
        SaveInfoManager.Instance.optionInfo.enableMusic = !SaveInfoManager.Instance.optionInfo.enableMusic;
        TSRootBehaviour<AudioController>.Instance.EnableMusic(
            SaveInfoManager.Instance.optionInfo.enableMusic);

        // The cue is chosen after EnableMusic, so it matches the new state rather than the old
        // one.
        if (SaveInfoManager.Instance.optionInfo.enableMusic)
        {
            TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(
                AudioDefault.AudioCallType.Option_MusicOn);
            AnalyticManager.Instance.SendMusicBtn(true);
        }
        else
        {
            TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(
                AudioDefault.AudioCallType.Option_MusicOff);
            AnalyticManager.Instance.SendMusicBtn(false);
        }

        ResetMusicBtn();
    }

    /// <summary>
    /// Same pattern as OnMusicClick, for sound effects: flip the flag, apply it, play the matching
    /// cue, report it and redraw.
    /// </summary>
    private void OnSoundClick(GameObject obj)
    {
        SaveInfoManager.Instance.optionInfo.enableSound = !SaveInfoManager.Instance.optionInfo.enableSound;
        TSRootBehaviour<AudioController>.Instance.EnableSound(
            SaveInfoManager.Instance.optionInfo.enableSound);

        if (SaveInfoManager.Instance.optionInfo.enableSound)
        {
            TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(
                AudioDefault.AudioCallType.Option_SFXOn);
            AnalyticManager.Instance.SendSoundBtn(true);
        }
        else
        {
            TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(
                AudioDefault.AudioCallType.Option_SFXOff);
            AnalyticManager.Instance.SendSoundBtn(false);
        }

        ResetSoundBtn();
    }

    /// <summary>
    /// Closing sequence: the pending difficulty is committed only if it changed, and all options
    /// are saved. Then the cursor and selection are restored, the callback runs and the object is
    /// destroyed.
    /// </summary>
    private void OnCloseClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(
                AudioDefault.AudioCallType.Option_BtnClose);

        // Example: if the stored mode is EASY and the player cycles to HARD and back to EASY,
        // nothing is reported and hints are not reset. On a real change, analytics get the stored
        // mode, the new mode and the last story id.
        if (lastSelectMode != SaveInfoManager.Instance.optionInfo.difficultyMode)
        {
            AnalyticManager.Instance.SendOptionFirstChangeGameMode(
                SaveInfoManager.Instance.optionInfo.difficultyMode, lastSelectMode,
                SaveInfoManager.Instance.playerInfo.lastStoryId);
            SaveInfoManager.Instance.optionInfo.difficultyMode = lastSelectMode;
            HintV2Manager.Instance.ResetHintV2ByOptionChange();
        }

        SaveInfoManager.Instance.SaveOptionInfo();

        JoystickEnd();

        if (closeCallback != null)
        {
            closeCallback();
        }

        End();
    }

    /// <summary>
    /// The clicked object must carry UIOptionLanguageBase. If it does not, the error is logged and
    /// nothing changes.
    /// </summary>
    private void OnLanguageClick(GameObject obj)
    {
        UIOptionLanguageBase now = obj.GetComponent<UIOptionLanguageBase>();

        if (null == now)
        {
            Debug.LogError("UIOption OnLanguageClick null");
            return;
        }

        // Both the saved option and the live localization language are set. The labels are then
        // redrawn so the difficulty and control texts appear in the new language.
        SaveInfoManager.Instance.optionInfo.language = now.language;
        LocalizationManager.Instance.nowLanguage = now.language;

        ResetLanguageBtn();

        ResetGameMode(SaveInfoManager.Instance.optionInfo.difficultyMode);
        ResetController(PlatformControllerManager.Instance.nowControl);
    }

    /// <summary>
    /// The confirm dialog uses the shared notification controller. It is moved to the last sibling
    /// so it draws above the other UI under the same parent, and its old index is put back in the
    /// confirm callback.
    /// </summary>
    private void OnCloudSaveClick(GameObject obj)
    {
        AnalyticManager.Instance
            .SendCloudSaveBtn(SaveInfoManager.Instance.playerInfo.lastStoryId);

        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(
            AudioRoomHUD.AudioCallType.BtnOptions);

        var oldIdx = TSRootBehaviour<UIRootController>.Instance
            .notificationCtrl.transform.GetSiblingIndex();
        TSRootBehaviour<UIRootController>.Instance.
            notificationCtrl.transform.SetAsLastSibling();

        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.ShowConfirm(
                    "UICloud_SaveMsg",
                    ConstValue.SYSTEM_AVATAR_IMG, ConstValue.SYSTEM_AVATAR_NAME_LOCKEY,
                    isYes =>
                    {
                        // On yes, connectBlockObj stays visible until SaveToCloud reports back.
                        // The outcome appears as one NOTE entry in a story report dialog, with a
                        // done or fail key.
                        if (isYes)
                        {
                            connectBlockObj.SetActive(true);

                            SavedGamesController.Instance.SaveToCloud(isSuccess =>
                            {
                                Debug.Log("SavedGames CloudSave End: " + isSuccess);
                                connectBlockObj.SetActive(false);

                                var datas = new System.Collections.Generic.List<StoryReportData>();

                                var printData = new StoryReportData();

                                printData.type = EnumStoryReportType.NOTE;
                                printData.avatar = ConstValue.SYSTEM_AVATAR_IMG;
                                printData.dialoguer = "Ship";

                                if (isSuccess)
                                {
                                    printData.locKey = "UICloud_SaveDone";
                                }
                                else
                                {
                                    printData.locKey = "UICloud_SaveFail";
                                }

                                datas.Add(printData);

                                TSRootBehaviour<UIRootController>.Instance
                                    .ShowStoryReportDialog(datas, true, null);
                            });
                        }
                        // Runs for both answers, right after SaveToCloud is called and without
                        // waiting for its callback, so the notification controller may return to
                        // its old position before the result arrives.
                        TSRootBehaviour<UIRootController>.Instance.
                        notificationCtrl.transform.SetSiblingIndex (oldIdx);
                    }, false, false);
    }

    /// <summary>
    /// Same flow as cloud save, except the result dialog gets a close action: after a successful
    /// load, closing it sends the game back to the main menu. After a failure the player stays in
    /// the options panel.
    /// </summary>
    private void OnCloudLoadClick(GameObject obj)
    {
        AnalyticManager.Instance
            .SendCloudLoadBtn(SaveInfoManager.Instance.playerInfo.lastStoryId);

        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(
            AudioRoomHUD.AudioCallType.BtnOptions);

        var oldIdx = TSRootBehaviour<UIRootController>.Instance
            .notificationCtrl.transform.GetSiblingIndex();
        TSRootBehaviour<UIRootController>.Instance.
            notificationCtrl.transform.SetAsLastSibling();

        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.ShowConfirm(
        "UICloud_LoadMsg",
            ConstValue.SYSTEM_AVATAR_IMG, ConstValue.SYSTEM_AVATAR_NAME_LOCKEY,
            isYes =>
            {
                if (isYes)
                {
                    connectBlockObj.SetActive(true);

                    SavedGamesController.Instance.LoadFromCloud(isSuccess =>
                    {
                        Debug.Log("SavedGames CloudLoad End: " + isSuccess);
                        connectBlockObj.SetActive(false);

                        var datas = new System.Collections.Generic.List<StoryReportData>();

                        var printData = new StoryReportData();

                        printData.type = EnumStoryReportType.NOTE;
                        printData.avatar = ConstValue.SYSTEM_AVATAR_IMG;
                        printData.dialoguer = "Ship";

                        if (isSuccess)
                        {
                            printData.locKey = "UICloud_LoadDone";
                        }
                        else
                        {
                            printData.locKey = "UICloud_LoadFail";
                        }

                        datas.Add(printData);

                        TSRootBehaviour<UIRootController>.Instance.ShowStoryReportDialog(
                                datas, true,
                                () =>
                                {
                                    if (isSuccess)
                                    {
                                        TSRootBehaviour<MainController>.Instance.BackToMainMenu();
                                    }
                                });
                    });
                }

                TSRootBehaviour<UIRootController>.Instance.
                  notificationCtrl.transform.SetSiblingIndex(oldIdx);
            }, false, false);
    }

    /// <summary>
    /// Cycles the pending difficulty without saving it. On mobile the order is VERY_EASY to EASY to
    /// HARD and back to VERY_EASY; elsewhere it alternates between PC_2 and PC_3. A value outside
    /// the platform's set goes through the default case to EASY on mobile or PC_3 elsewhere.
    /// </summary>
    private void OnGameModeBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(
                AudioDefault.AudioCallType.Option_MusicOn);

        if (PlatformManager.nowPlatform == EnumPlatform.MOBILE)
        {
            switch (lastSelectMode)
            {
                default:
                case EnumDifficultyMode.VERY_EASY:
                    {
                        lastSelectMode = EnumDifficultyMode.EASY;
                        break;
                    }
                case EnumDifficultyMode.EASY:
                    {
                        lastSelectMode = EnumDifficultyMode.HARD;
                        break;
                    }
                case EnumDifficultyMode.HARD:
                    {
                        lastSelectMode = EnumDifficultyMode.VERY_EASY;
                        break;
                    }
            }
        }
        else
        {
            switch (lastSelectMode)
            {
                default:
                case EnumDifficultyMode.PC_2:
                    {
                        lastSelectMode = EnumDifficultyMode.PC_3;
                        break;
                    }
                case EnumDifficultyMode.PC_3:
                    {
                        lastSelectMode = EnumDifficultyMode.PC_2;
                        break;
                    }
            }
        }

        // Redraws the label. ResetGameMode sets lastSelectMode to the value it already holds.
        ResetGameMode(lastSelectMode);
    }

    /// <summary>
    /// Moves the live control scheme to the next EnumPlatformControl value, in the order
    /// Enum.GetValues returns them (sorted by underlying value), wrapping to the first. Example:
    /// with N values and the current one at index N-1, now becomes N and wraps to 0. If the current
    /// value is not found, now goes from 0 to 1, or wraps back to 0 when there is only one value.
    /// </summary>
    private void OnCtrlClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(
                AudioDefault.AudioCallType.Option_MusicOn);

        var arr = (EnumPlatformControl[])System.Enum.GetValues(typeof(EnumPlatformControl));

        var now = 0;

        for (var i = 0; i < arr.Length; i++)
        {
            if (arr[i] == PlatformControllerManager.Instance.nowControl)
            {
                now = i;
                break;
            }
        }

        now++;
        if (now >= arr.Length)
        {
            now = 0;
        }

        // The scheme is set on the manager immediately; OnCloseClick does nothing with it
        // directly.
        PlatformControllerManager.Instance.nowControl = arr[now];

        ResetController(PlatformControllerManager.Instance.nowControl);

        if (PlatformControllerManager.Instance.nowControl
            == EnumPlatformControl.JOYSTICK)
        {
            // Selecting controllerBtn again is deferred one frame through a coroutine on this
            // component. Unity stops such a coroutine if the object is destroyed first.
            StartCoroutine(TSUtil.WaitForNextFrame(() =>
            {
                PlatformControllerManager.Instance.SetSelectObject(controllerBtn);
            }));

            // cursorAct is the state JoystickEnd restores on close. Choosing joystick turns the
            // cursor off now but has it turned back on at close; any other scheme leaves it off at
            // close.
            cursorAct = true;
            TSRootBehaviour<MainController>.Instance.cursorCtrl.SetCursorActive(false);
        }
        else
        {
            cursorAct = false;
        }
    }
}
