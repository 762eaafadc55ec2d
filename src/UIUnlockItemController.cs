using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prop wall: a locked room prop offers its store item. The shop button opens the shop and the
/// wall closes with it; close (or back) just closes. Either way the callback runs and the wall
/// destroys itself.
/// </summary>
public class UIUnlockItemController : MonoBehaviour
{
    public Text contentText;
    public GameObject shopBtn;
    public GameObject closeBtn;

    private string iapId;
    private string storyId;
    private Action closeCallback;
    private bool cursorAct;

    void Awake()
    {
        EventTriggerListener.Get(shopBtn).onClick = OnShopBtnClick;
        EventTriggerListener.Get(closeBtn).onClick = OnCloseBtnClick;

        EventTriggerListener.Get(shopBtn).onSubmit = OnShopBtnClick;
        EventTriggerListener.Get(closeBtn).onSubmit = OnCloseBtnClick;
    }

    void OnEnable()
    {
        Singleton<PlatformControllerManager>.Instance.RegisterOnBackDown(OnBack);
    }

    void OnDisable()
    {
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
        {
            Singleton<PlatformControllerManager>.Instance.DeregisterOnBackDown(OnBack);
        }
    }

    /// <summary>
    /// iapId is the IAPData id of the prop; content is the localization key of the wall's text;
    /// storyId is the story the prop showed, for analytics.
    /// </summary>
    public void Show(string iapId, string content, string storyId, Action callback)
    {
        this.iapId = iapId;
        this.storyId = storyId;
        closeCallback = callback;

        JoystickStart();

        contentText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(content);

        gameObject.SetActive(true);
        FixUnityAnimatorBug.SkipAnimatorFirstFrame(GetComponent<Animator>());

        Singleton<PlatformControllerManager>.Instance.SetSelectObject(shopBtn);
        Singleton<AnalyticManager>.Instance.ShowPropWall(iapId);
    }

    private void End()
    {
        JoystickEnd();

        if (null != closeCallback)
        {
            closeCallback();
        }

        Destroy(gameObject);
    }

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

    private void OnBack(bool isDown)
    {
        OnCloseBtnClick(closeBtn);
    }

    private void OnShopBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);
        Singleton<AnalyticManager>.Instance.SendPropWallSelect(iapId, true);
        Singleton<AnalyticManager>.Instance.SendFirstPropIAPwallSelect(storyId, true);

        // Hidden rather than destroyed, so End can still run when the shop closes.
        gameObject.SetActive(false);

        TSRootBehaviour<UIRootController>.Instance.shopCtrl.Show(() =>
        {
            End();
        }, null);
    }

    private void OnCloseBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.Option_BtnClose);
        Singleton<AnalyticManager>.Instance.SendPropWallSelect(iapId, false);
        Singleton<AnalyticManager>.Instance.SendFirstPropIAPwallSelect(storyId, false);
        End();
    }
}
