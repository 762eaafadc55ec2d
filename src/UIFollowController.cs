/*
 * Follow prompt with two social link buttons and a dismiss button. Link buttons log an analytics
 * event and open their link. Dismiss plays the close sound, runs the callback stored by Show and
 * destroys the prompt.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIFollowController : MonoBehaviour
{
    public GameObject facebookBtn;

    public GameObject twitterBtn;

    public GameObject dismissBtn;
    
    private Action closeCallback;

    private void Awake()
    {
        EventTriggerListener.Get(facebookBtn).onClick = OnFacebookBtnClick;
        EventTriggerListener.Get(twitterBtn).onClick = OnTwitterBtnClick;
        EventTriggerListener.Get(dismissBtn).onClick = OnDismissBtnClick;
        // Both link buttons start hidden although their listeners are attached, so on this code's
        // own path only dismiss is visible.
        facebookBtn.SetActive(false);
        twitterBtn.SetActive(false);
    }

    public void Show(Action callback)
    {
        closeCallback = callback;
        FixUnityAnimatorBug.SkipAnimatorFirstFrame(GetComponent<Animator>());
    }

    //Click: Method
    private void CloseBtnClick()
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.Option_BtnClose);
        // The callback runs before the prompt is destroyed.
        if (closeCallback != null) closeCallback();
        Destroy(gameObject);
    }

    //Click: Btn
    private void OnFacebookBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.AboutUs_BtnFB);
        Singleton<AnalyticManager>.Instance.SendEndShareFacebook();
        Application.OpenURL(ConstValue.FACEBOOK_LINK);
    }

    private void OnTwitterBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.AboutUs_BtnTwitter);
        Singleton<AnalyticManager>.Instance.SendEndShareTwitter();
        Application.OpenURL(ConstValue.TWITTER_LINK);
    }

    private void OnDismissBtnClick(GameObject obj)
    {
        CloseBtnClick();
    }
}
