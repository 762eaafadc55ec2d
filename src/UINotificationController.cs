/*
 * Shows one of four layouts on a shared panel: a notification with an optional close button, a
 * yes/no confirm, a name confirm and a text-input confirm. Each Show method resets the panel,
 * saves the cursor state and selection, fills avatar, name and text, and stores a callback.
 * Clicks, submits and the platform Enter and Back inputs all end in OnCloseClick, OnBtnYesClick or
 * OnBtnNoClick, which restore cursor and selection, then at end of frame hide the panel and run
 * the stored callback once. enablePlayCtrl keeps these handlers idle from ResetDialog until that
 * frame ends and again after an answer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TypeSafe;
using UnityEngine.EventSystems;

public class UINotificationController : TSBaseBehaviour
{
    public GameObject closeBtn;

    [Header("Notification")]
    public GameObject notificationObj;
    public Image notificationAvatarImg;
    public Text notificationAvatarName;
    public Text notificationMsgText;

    [Header("Confirm")]
    public GameObject confirmObj;
    public Image confirmAvatarImg;
    public Text confirmAvatarName;
    public Text confirmMsgText;
    public GameObject confirmBtnNo;
    public GameObject confirmBtnYes;
    public GameObject confirmTutorial;

    [Header("ConfirmName")]
    public GameObject confirmNameObj;
    public Image confirmNameAvatarImg;
    public Text confirmNameAvatarName;
    public Text confirmNameMsgText;
    public Text confirmName;
    public GameObject confirmNameBtnNo;
    public GameObject confirmNameBtnYes;

    [Header("ConfirmInput")]
    public GameObject confirmInputObj;
    public Image confirmInputAvatarImg;
    public Text confirmInputAvatarName;
    public GameObject confirmInputBtnNo;
    public GameObject confirmInputBtnYes;
    public Text confirmInputText;
    public InputField confirmInputValue;

    /// <summary>
    /// Set by the Show methods and cleared right after being run.
    /// </summary>
    private Action closeCallback;
    private Action<bool> confirmCallback;
    private Action<bool, string> inputCallback;

    private bool isTutorial;
    private bool enableAndroidBackBtn;
    private bool cursorAct;
    private bool joystickStarted;
    private bool enablePlayCtrl; // 避免防雙重計算按鈕的監聽

    #region UNITY function
    /// <summary>
    /// Each button gets the same handler for click and submit; the three confirm layouts share
    /// OnBtnNoClick and OnBtnYesClick, which tell the dialogs apart only by which callback is set.
    /// </summary>
    void Awake()
    {
        EventTriggerListener.Get(closeBtn).onClick = OnCloseClick;
        EventTriggerListener.Get(confirmBtnNo).onClick = OnBtnNoClick;
        EventTriggerListener.Get(confirmBtnYes).onClick = OnBtnYesClick;

        EventTriggerListener.Get(confirmNameBtnNo).onClick = OnBtnNoClick;
        EventTriggerListener.Get(confirmNameBtnYes).onClick = OnBtnYesClick;

        EventTriggerListener.Get(confirmInputBtnNo).onClick = OnBtnNoClick;
        EventTriggerListener.Get(confirmInputBtnYes).onClick = OnBtnYesClick;

        EventTriggerListener.Get(closeBtn).onSubmit = OnCloseClick;
        EventTriggerListener.Get(confirmBtnNo).onSubmit = OnBtnNoClick;
        EventTriggerListener.Get(confirmBtnYes).onSubmit = OnBtnYesClick;

        EventTriggerListener.Get(confirmNameBtnNo).onSubmit = OnBtnNoClick;
        EventTriggerListener.Get(confirmNameBtnYes).onSubmit = OnBtnYesClick;

        EventTriggerListener.Get(confirmInputBtnNo).onSubmit = OnBtnNoClick;
        EventTriggerListener.Get(confirmInputBtnYes).onSubmit = OnBtnYesClick;

        confirmInputValue.onEndEdit.AddListener(OnInputFieldEndEditor);
    }
    /// <summary>
    /// Enter and Back are wired only when the control isn't JOYSTICK; in joystick mode only the
    /// button listeners from Awake react.
    /// </summary>
    void OnEnable()
    {
        if (Singleton<PlatformControllerManager>.Instance.nowControl != EnumPlatformControl.JOYSTICK)
        {
            Singleton<PlatformControllerManager>.Instance.RegisterOnSubmit(OnEnterDown);
            Singleton<PlatformControllerManager>.Instance.RegisterOnBackDown(OnBackDown);
        }
    }
    /// <summary>
    /// Both removals run even if OnEnable registered nothing, and only while applicationIsInstance
    /// holds.
    /// </summary>
    void OnDisable()
    {
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
        { Singleton<PlatformControllerManager>.Instance.DeregisterOnSubmit(OnEnterDown); }
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
        { Singleton<PlatformControllerManager>.Instance.DeregisterOnBackDown(OnBackDown); }
    }
    #endregion

    /// <summary>
    /// Enter answers whichever layout is active, checked in this order: a notification closes, the
    /// three confirm layouts answer Yes.
    /// </summary>
    private void OnEnterDown(bool isDown)
    {
        if (notificationObj.activeInHierarchy)
        { OnCloseClick(closeBtn); }
        else if (confirmObj.activeInHierarchy)
        { OnBtnYesClick(confirmBtnYes); }
        else if (confirmNameObj.activeInHierarchy)
        { OnBtnYesClick(confirmNameBtnYes); }
        else if (confirmInputObj.activeInHierarchy)
        { OnBtnYesClick(confirmInputBtnYes); }
    }
    /// <summary>
    /// Mirrors OnEnterDown but answers No; a notification still just closes.
    /// </summary>
    private void OnBackDown(bool isDown)
    {
        if (notificationObj.activeInHierarchy)
        { OnCloseClick(closeBtn); }
        else if (confirmObj.activeInHierarchy)
        { OnBtnNoClick(confirmBtnNo); }
        else if (confirmNameObj.activeInHierarchy)
        { OnBtnNoClick(confirmNameBtnNo); }
        else if (confirmInputObj.activeInHierarchy)
        { OnBtnNoClick(confirmInputBtnNo); }
    }
    /// <summary>
    /// When editing ends, selection moves to Yes 0.2 seconds later, so a following submit lands on
    /// Yes with the typed text.
    /// </summary>
    private void OnInputFieldEndEditor(string str)
    {
        StartCoroutine(TSUtil.WaitForSeconds(0.2f,()=> {
            Singleton<PlatformControllerManager>.Instance.SetSelectObject(confirmInputBtnYes);
        }));
    }

    #region function
    /// <summary>
    /// Shows the panel with every layout hidden, the input cleared and tutorial mode off; the
    /// caller then activates one layout. Stored callbacks are not touched here.
    /// </summary>
    void ResetDialog()
    {
        enablePlayCtrl = false;

        isTutorial = false;
        cacheGameObj.SetActive(true);
        notificationObj.SetActive(false);
        closeBtn.SetActive(false);
        confirmObj.SetActive(false);
        confirmNameObj.SetActive(false);
        confirmInputObj.SetActive(false);
        confirmInputValue.text = string.Empty;

        enableAndroidBackBtn = false;
        StartCoroutine(TSUtil.WaitForSeconds(0.1f, () => {
            enableAndroidBackBtn = true;
        }));

        // Input is accepted from the end of this frame, so an Enter or click handled in the frame
        // the dialog opened doesn't answer it at once.
        StartCoroutine(TSUtil.WaitForEndOfFrame(() => {
            enablePlayCtrl = true;
        }));
    }
    private void JoystickStart() {
        // Stores the cursor state and selection so JoystickEnd can restore them; a dialog shown
        // over an open one keeps what the first stored, so one End pairs with them.
        if (joystickStarted)
        { return; }
        joystickStarted = true;
        cursorAct = TSRootBehaviour<MainController>.Instance.cursorCtrl.GetAndDisableCursorActive();
        Singleton<PlatformControllerManager>.Instance.PushSelectObject();
    }
    /// <summary>
    /// Clears the guard, restores the stored cursor state and pops the selection JoystickStart
    /// pushed; every close, Yes and non-tutorial No calls it once.
    /// </summary>
    private void JoystickEnd()
    {
        joystickStarted = false;
        TSRootBehaviour<MainController>.Instance.cursorCtrl.SetCursorActive(cursorAct);
        Singleton<PlatformControllerManager>.Instance.PopSelectObject();
    }

    #endregion

    #region View
    /// <summary>
    /// The close button appears only with a non-null callback; without it Enter and Back still
    /// close the dialog through OnCloseClick.
    /// </summary>
    public void ShowNotification(string avatarStr, string avatarNameLockey, string showText, Action callback)
    {
        ResetDialog();
        JoystickStart();
        Singleton<PlatformControllerManager>.Instance.SetSelectObject(closeBtn);

        notificationObj.SetActive(true);
        FixUnityAnimatorBug.SkipAnimatorFirstFrame(notificationObj.GetComponent<Animator>());
        closeBtn.SetActive(false);
        if (null != callback)
        {
            closeBtn.SetActive(true);
            closeCallback = callback;
        }

        Image avatarImg = notificationAvatarImg;
        Text name = notificationAvatarName;
        Text msgText = notificationMsgText;

        Sprite tempSprite = Singleton<ResourceManager>.Instance.GetAvatarImg(avatarStr);
        // When no sprite is found the previous avatar stays shown.
        if (null != tempSprite)
        {
            avatarImg.sprite = tempSprite;
            avatarImg.SetNativeSize();
        }
        // The name is looked up as a localization key, while showText is shown as given; Format
        // with {0} turns null into an empty string.
        name.text = string.Format("{0}", TSSingleton<LocalizationManager>.Instance.GetLocalizationString(avatarNameLockey));

        msgText.text = string.Format("{0}", showText);
    }
    /// <summary>
    /// selectYes picks which button starts selected; setTutorial shows confirmTutorial and makes No
    /// play its sound without closing.
    /// </summary>
    public void ShowConfirm(string textLocKey, string avatarStr, string avatarNameLockey, Action<bool> callback,bool setTutorial=false,bool selectYes = true)
    {
        ResetDialog();
        JoystickStart();
        if (selectYes)
        {
            Singleton<PlatformControllerManager>.Instance.SetSelectObject(confirmBtnYes);
        }
        else
        {
            Singleton<PlatformControllerManager>.Instance.SetSelectObject(confirmBtnNo);
        }

        isTutorial = setTutorial;

        confirmMsgText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(textLocKey);
        confirmObj.SetActive(true);
        FixUnityAnimatorBug.SkipAnimatorFirstFrame(confirmObj.GetComponent<Animator>());

        confirmCallback = callback;

        Image avatarImg = confirmAvatarImg;
        Text name = confirmAvatarName;
        
        Sprite tempSprite = Singleton<ResourceManager>.Instance.GetAvatarImg(avatarStr);
        if (null != tempSprite)
        {
            avatarImg.sprite = tempSprite;
            avatarImg.SetNativeSize();
        }
        name.text = string.Format("{0}", TSSingleton<LocalizationManager>.Instance.GetLocalizationString(avatarNameLockey));

        if (isTutorial)
        { confirmTutorial.SetActive(true); }
        else
        { confirmTutorial.SetActive(false); }
    }
    /// <summary>
    /// confirmNameStr is displayed as given, not as a key; the answer arrives through
    /// confirmCallback as in ShowConfirm.
    /// </summary>
    public void ShowConfirmName(string avatarStr, string avatarNameLockey, string confirmNameStr, Action<bool> callback)
    {
        ResetDialog();
        JoystickStart();
        Singleton<PlatformControllerManager>.Instance.SetSelectObject(confirmNameBtnYes);

        confirmNameObj.SetActive(true);
        FixUnityAnimatorBug.SkipAnimatorFirstFrame(confirmNameObj.GetComponent<Animator>());
        confirmCallback = callback;

        Image avatarImg = confirmNameAvatarImg;
        Text name = confirmNameAvatarName;
        
        Sprite tempSprite = Singleton<ResourceManager>.Instance.GetAvatarImg(avatarStr);
        if (null != tempSprite)
        {
            avatarImg.sprite = tempSprite;
            avatarImg.SetNativeSize();
        }
        name.text = string.Format("{0}", TSSingleton<LocalizationManager>.Instance.GetLocalizationString(avatarNameLockey));

        confirmName.text = string.Format("{0}", confirmNameStr);
    }
    /// <summary>
    /// Focus goes into the input field rather than onto a button.
    /// </summary>
    public void ShowConfirmInput(string avatarStr, string avatarNameLockey, string confirmTextLockey, Action<bool,string> callback)
    {
        ResetDialog();
        JoystickStart();
        confirmInputObj.SetActive(true);
        FixUnityAnimatorBug.SkipAnimatorFirstFrame(confirmInputObj.GetComponent<Animator>());
        EventSystem.current.SetSelectedGameObject(confirmInputValue.gameObject);
        confirmInputValue.ActivateInputField();
        confirmInputValue.Select();
        
        inputCallback = callback;
        // Without this, a confirmCallback left by an earlier dialog would take the answer.
        confirmCallback = null;


        Image avatarImg = confirmInputAvatarImg;
        Text name = confirmInputAvatarName;
        
        Sprite tempSprite = Singleton<ResourceManager>.Instance.GetAvatarImg(avatarStr);
        if (null != tempSprite)
        {
            avatarImg.sprite = tempSprite;
            avatarImg.SetNativeSize();
        }
        name.text = string.Format("{0}", TSSingleton<LocalizationManager>.Instance.GetLocalizationString(avatarNameLockey));

        confirmInputText.text = string.Format("{0}", TSSingleton<LocalizationManager>.Instance.GetLocalizationString(confirmTextLockey));
    }
    #endregion

    #region event
    /// <summary>
    /// Plays the close sound, restores cursor and selection and blocks input before the deferred
    /// hide and callback.
    /// </summary>
    void OnCloseClick(GameObject obj)
    {
        if (!enablePlayCtrl)
        { return; }
        TSRootBehaviour<AudioController>.Instance.PlayAudioNotification(AudioNotification.AudioCallType.BtnClose);
        JoystickEnd();
        enablePlayCtrl = false;
        TSRootBehaviour<MainController>.Instance.StartWaitForEndOfFrame(()=> {
            cacheGameObj.SetActive(false);
            if (null != closeCallback)
            {
                closeCallback();
                closeCallback = null;
            }
        });
    }
    /// <summary>
    /// The callback run depends on which one is set, not on which button was pressed, since all
    /// three layouts share this handler.
    /// </summary>
    void OnBtnNoClick(GameObject obj)
    {
        if (!enablePlayCtrl)
        { return; }
        TSRootBehaviour<AudioController>.Instance.PlayAudioNotification(AudioNotification.AudioCallType.Confirm_BtnNo);
        // In tutorial mode No only plays the sound; the dialog stays open with its selection and
        // no callback runs.
        if (isTutorial)
        { return; }
        JoystickEnd();
        enablePlayCtrl = false;
        TSRootBehaviour<MainController>.Instance.StartWaitForEndOfFrame(() => {
            cacheGameObj.SetActive(false);
            // confirmCallback is checked first; the text-input dialog clears it, so its result
            // reaches inputCallback.
            if (null != confirmCallback)
            {
                confirmCallback(false);
                confirmCallback = null;
            }
            else if(null != inputCallback)
            {
                inputCallback(false, string.Empty);
                inputCallback = null;
            }
        });
    }
    /// <summary>
    /// Same path as No, passing true, or for the input layout true and the field's current text.
    /// </summary>
    void OnBtnYesClick(GameObject obj)
    {
        if (!enablePlayCtrl)
        { return; }
        TSRootBehaviour<AudioController>.Instance.PlayAudioNotification(AudioNotification.AudioCallType.Confirm_BtnYes);
        JoystickEnd();
        enablePlayCtrl = false;
        TSRootBehaviour<MainController>.Instance.StartWaitForEndOfFrame(()=> {
            cacheGameObj.SetActive(false);
            if (null != confirmCallback)
            {
                confirmCallback(true);
                confirmCallback = null;
            }
            else if (null != inputCallback)
            {
                inputCallback(true, confirmInputValue.text);
                inputCallback = null;
            }
        });
    }
    #endregion
}
