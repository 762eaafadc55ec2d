/*
 * Runs a single full-screen dialog whose texts and callbacks come from a Setting object. Show
 * activates it, saves the cursor state and selection, fills title, message and the two buttons,
 * then runs ShowCallback. OK, No, Enter and Back each run the matching callback if one was taken,
 * then End restores cursor and selection, runs EndCallback and destroys the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TypeSafe;

public class UINotificationFullController:MonoBehaviour
{
    public GameObject btnOk;
    public GameObject btnNo;


    public Text titleText;
    public Text messageText;
    public Text okText;
    public Text noText;

    private Action okCallback;
    private Action noCallback;
    private Action endCallback;

    bool cursorAct;
    #region UNITY function
    void Awake()
    {
        EventTriggerListener.Get(btnOk).onClick = OnBtnOkClick;
        EventTriggerListener.Get(btnNo).onClick = OnBtnNoClick;

        EventTriggerListener.Get(btnOk).onSubmit = OnBtnOkClick;
        EventTriggerListener.Get(btnNo).onSubmit = OnBtnNoClick;
    }

    /// <summary>
    /// Enter and Back are wired only outside JOYSTICK control; the Destroy in End disables the
    /// object, which runs OnDisable and removes them.
    /// </summary>
    void OnEnable()
    {
        if (Singleton<PlatformControllerManager>.Instance.nowControl != EnumPlatformControl.JOYSTICK)
        {
        Singleton<PlatformControllerManager>.Instance.RegisterOnSubmit(OnEnterDown);
        Singleton<PlatformControllerManager>.Instance.RegisterOnBackDown(OnBack);
        }
    }
    void OnDisable()
    {
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
        { Singleton<PlatformControllerManager>.Instance.DeregisterOnSubmit(OnEnterDown); }
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
        { Singleton<PlatformControllerManager>.Instance.DeregisterOnBackDown(OnBack); }

    }
    #endregion
    private void OnEnterDown(bool isDown)
    {
        // Submit acts as OK even when the OK button is hidden; a callback never taken is skipped.
        OnBtnOkClick(btnOk);
    }
    private void OnBack(bool isDown)
    {
        OnBtnNoClick(btnNo);
    }

    #region public function
    /// <summary>
    /// A button's parent object is shown only when its localization key is non-empty.
    /// </summary>
    public void Show(Setting setting)
    {
        this.gameObject.SetActive(true);
        FixUnityAnimatorBug.SkipAnimatorFirstFrame(this.gameObject.GetComponent<Animator>());

        JoystickStart();

        Singleton<PlatformControllerManager>.Instance.SetSelectObject(btnOk);
        //輸入標題
        if (!String.IsNullOrEmpty(setting.TitleLocalKey))
        {
            titleText.SetLocalText(setting.TitleLocalKey);
        }
        else
        {
            // An empty title key falls back to ConstValue.TEMASIGNAL; an empty message key leaves
            // messageText as it was.
            titleText.text = ConstValue.TEMASIGNAL;
        }

        //輸入訊息
        if (!String.IsNullOrEmpty(setting.MessageLocalKey))
        {
            messageText.SetLocalText(setting.MessageLocalKey);
        }

        //確認鈕文字
        if (!String.IsNullOrEmpty(setting.OkLocalKey))
        {
            okText.transform.parent.gameObject.SetActive(true);
            okText.SetLocalText(setting.OkLocalKey);
            // The callback is taken only when its button is shown; otherwise the field stays unset.
            okCallback = setting.OnOkClick;
        }
        else
        {
            okText.transform.parent.gameObject.SetActive(false);
        }
        //取消鈕文字
        if (!String.IsNullOrEmpty(setting.NoLocalKey))
        {
            noText.transform.parent.gameObject.SetActive(true);
            noText.SetLocalText(setting.NoLocalKey);
            noCallback = setting.OnNoClick;
        }
        else
        {
            noText.transform.parent.gameObject.SetActive(false);
        }

        // ShowCallback and EndCallback are called without a null check, so they must stay
        // non-null; Setting's defaults are empty actions.
        endCallback = setting.EndCallback;
        setting.ShowCallback();
    }
    #endregion

    /// <summary>
    /// Shared ending of both buttons; EndCallback runs after the OK or No callback and before the
    /// object is destroyed.
    /// </summary>
    void End()
    {
        JoystickEnd();
        endCallback();
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Saves the cursor state for JoystickEnd and pushes the current selection, which End pops.
    /// </summary>
    private void JoystickStart()
    {
        cursorAct = TSRootBehaviour<MainController>.Instance.cursorCtrl.GetAndDisableCursorActive();
        Singleton<PlatformControllerManager>.Instance.PushSelectObject();
    }
    private void JoystickEnd()
    {
        TSRootBehaviour<MainController>.Instance.cursorCtrl.SetCursorActive(cursorAct);
        Singleton<PlatformControllerManager>.Instance.PopSelectObject();
    }

    #region event
    void OnBtnOkClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioNotification(AudioNotification.AudioCallType.Confirm_BtnYes);
        if (null != okCallback)
        { okCallback(); }
        End();
    }
    void OnBtnNoClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioNotification(AudioNotification.AudioCallType.Confirm_BtnNo);
        if (null != noCallback)
        { noCallback(); }
        End();
    }
    #endregion

    /// <summary>
    /// Options for Show: empty keys hide a button or keep the default text, and every callback
    /// defaults to an empty action.
    /// </summary>
    public class Setting
    {

        public string TitleLocalKey = string.Empty;
        public string MessageLocalKey = string.Empty;
        public string OkLocalKey = string.Empty;
        public string NoLocalKey = string.Empty;

        public Action OnOkClick = () => 
        { };
        public Action OnNoClick = () =>
        { };
        public Action ShowCallback = () =>
        { };
        public Action EndCallback = () =>
        { };
    }


}
