/*
 * Runs a modal panel offering free, unlock and redeem choices. Show stores the close callback,
 * pushes the controller-selection stack and focuses the unlock button. End pops that stack, runs
 * the callback and destroys the panel. Unlock waits for the shop to close, redeem opens a code
 * prompt over the notification layer, and analytics events are sent along each path.
 */
using UnityEngine;

public class UISelectController : MonoBehaviour {
	public GameObject freeBtn;
	public GameObject unlockBtn;
	public GameObject redeemBtn;
	public GameObject connectBlock;

	private System.Action closeCallback;

	void Awake()
	{
		// Pointer click and submit go to the same handlers, so touch or mouse and a submit action
		// behave alike.
		EventTriggerListener.Get(freeBtn).onClick = OnFreeBtnClick;
		EventTriggerListener.Get(unlockBtn).onClick = OnUnlockBtnClick;
		EventTriggerListener.Get(redeemBtn).onClick = OnRedeemBtnClick;

		EventTriggerListener.Get(freeBtn).onSubmit = OnFreeBtnClick;
		EventTriggerListener.Get(unlockBtn).onSubmit = OnUnlockBtnClick;
		EventTriggerListener.Get(redeemBtn).onSubmit = OnRedeemBtnClick;
	}

	public void Show(System.Action callback)
	{
		closeCallback = callback;
		gameObject.SetActive(true);

		FixUnityAnimatorBug.SkipAnimatorFirstFrame(GetComponent<Animator>());

        Singleton<AnalyticManager>.Instance.SendUISelectEnter();

		ShowConnectBlock(false);
		redeemBtn.SetActive(false);
        // The current selection is pushed before the unlock button takes focus; End pops it, so
        // each Show needs exactly one End.
        Singleton<PlatformControllerManager>.Instance.PushSelectObject();
        Singleton<PlatformControllerManager>.Instance.SetSelectObject(unlockBtn);
	}

	void End()
	{
        Singleton<PlatformControllerManager>.Instance.PopSelectObject();

		if (null != closeCallback)
		{
			closeCallback();
		}

		// Destroying the panel makes UIRootController.selectCtrl build a fresh one on its next
		// access.
		Destroy(gameObject);
	}

	void ShowConnectBlock(bool isShow)
	{
		connectBlock.SetActive(isShow);
	}

	void OnRedeemBtnClick(GameObject obj)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);
		Singleton<AnalyticManager>.Instance.SendSelectRedeemBtn();

        // The notification layer's index is saved before it is raised above the panel, and the
        // panel's selection stays non-interactable until the prompt is answered.
        int oldIndex = TSRootBehaviour<UIRootController>.Instance.notificationCtrl.transform.GetSiblingIndex();
        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.transform.SetAsLastSibling();

        Singleton<PlatformControllerManager>.Instance.SetSelectTableInteractable(gameObject, false);

		TSRootBehaviour<UIRootController>.Instance.notificationCtrl.ShowConfirmInput(ConstValue.SYSTEM_AVATAR_IMG, ConstValue.SYSTEM_AVATAR_NAME_LOCKEY, ConstValue.LOCKEY_INPUT_REDEEM, (isYes, code) => {
            Singleton<PlatformControllerManager>.Instance.SetSelectTableInteractable(gameObject, true);
            Singleton<AnalyticManager>.Instance.SendSelectRedeemConfirm(isYes);

            // A confirmed entry leads straight to the retry notice, while a cancel only returns
            // the notification layer to its saved index.
            if (isYes)
            {
                OnRedeemFailed(oldIndex);
            }
            else
            {
                TSRootBehaviour<UIRootController>.Instance.notificationCtrl.transform.SetSiblingIndex(oldIndex);
            }
        });
	}

    void OnRedeemFailed(int oldIndex)
    {
        ShowConnectBlock(false);
        Singleton<AnalyticManager>.Instance.SendSelectRedeemFailed();
        // Raised again before the retry notice, then restored to oldIndex when the notice closes.
        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.transform.SetAsLastSibling();

        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.ShowNotification(ConstValue.SYSTEM_AVATAR_IMG, ConstValue.SYSTEM_AVATAR_NAME_LOCKEY, TSSingleton<LocalizationManager>.Instance.GetLocalizationString(ConstValue.LOCKEY_REDEEM_INPUT_RETRY), () => {
            TSRootBehaviour<UIRootController>.Instance.notificationCtrl.transform.SetSiblingIndex(oldIndex);
        });
    }

	void OnFreeBtnClick(GameObject obj)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);
		Singleton<AnalyticManager>.Instance.SendUISelectFirstSelect(EnumUISelect.Free);
        Singleton<AnalyticManager>.Instance.SendUISelectResult(string.Empty);
		End();
	}

	void OnUnlockBtnClick(GameObject obj)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);
		Singleton<AnalyticManager>.Instance.SendUISelectFirstSelect(EnumUISelect.Unlock);

        // The panel stays open but inert while the shop shows. Only the shop's close callback
        // re-enables it, reports the IAP id and ends the panel.
        Singleton<PlatformControllerManager>.Instance.SetSelectTableInteractable(gameObject, false);
        TSRootBehaviour<UIRootController>.Instance.shopCtrl.Show(null, (string iapID) => {
            Singleton<PlatformControllerManager>.Instance.SetSelectTableInteractable(gameObject, true);
            Singleton<AnalyticManager>.Instance.SendUISelectResult(iapID);
			End();
		});
	}
}
