/*
 * Language picker: every button gets OnBtnClick in Awake, and Show stores the completion callback
 * and selects the first button for controller navigation. A click sets the language in
 * localization and in the saved options, saves them, runs the callback and destroys the picker.
 * With no buttons, nothing is selected.
 */
using System;
using UnityEngine;

public class UILanguageController : MonoBehaviour
{
    private Action EndCallback;

    public UILanguageItemBase[] btns;

    void Awake()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].Init(OnBtnClick);
        }
    }

    public void Show(Action callback)
    {
        EndCallback = callback;

        if (btns.Length > 0)
            Singleton<PlatformControllerManager>.Instance.SetSelectObject(btns[0].gameObject);
    }

    private void End()
    {
        if (null != EndCallback)
            EndCallback();
        Destroy(gameObject);
    }

    private void OnBtnClick(UILanguageItemBase itemBase)
    {
        Debug.Log(string.Format("UILanguageItemBase Click: {0}", itemBase.language));
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);

        TSSingleton<LocalizationManager>.Instance.nowLanguage = itemBase.language;
        Singleton<SaveInfoManager>.Instance.optionInfo.language = itemBase.language;
        Singleton<SaveInfoManager>.Instance.SaveOptionInfo();
        End();
    }
}
