/*
 * Runs the Talk screen as a lazily made singleton under the UI root. Show stores the close
 * callback, saves the current controller selection and focuses the close button. Track buttons
 * play one clip at a time through the shared audioSource, while Update adds up listening time.
 * StopTrack is where a playing track ends and its ID and seconds go to analytics, whether the clip
 * ran out, another track was picked or the screen closed. The close button and back key both reach
 * End, which stops audio, pops the selection, runs the callback and destroys the screen; social
 * buttons leave it open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main menu's Talk screen, offered once Earth is found: talk tracks to listen to and links to
/// share the game. instance makes the screen from the UITalk prefab when it is not open; close (or
/// back) runs the callback and destroys it.
/// </summary>
public class UITalkController : MonoBehaviour
{
    [Serializable]
    public class TalkTrack
    {
        public string trackID;
        public GameObject btn;
        public AudioClip clip;
    }

    private static UITalkController _Instance;
    public static UITalkController instance
    {
        get
        {
            // _Instance is not cleared on close, but Unity's overloaded == treats a destroyed
            // object as null, so the next access after End builds a fresh screen.
            if (null == _Instance)
            {
                _Instance = TSUtil.InstantiateForUGUI(SRResources.Prefabs.UITalk.Load(), TSRootBehaviour<UIRootController>.Instance.cacheTrans).GetComponent<UITalkController>();
            }
            return _Instance;
        }
    }

    public GameObject closeBtn;
    public GameObject facebookBtn;
    public GameObject twitterBtn;
    public GameObject weiboBtn;
    public AudioSource audioSource;
    public List<TalkTrack> tracks = new List<TalkTrack>();

    private Action closeCallback;
    /// <summary>
    /// Null while no track plays; Update and StopTrack return early on null.
    /// </summary>
    private TalkTrack nowTrack;
    /// <summary>
    /// Seconds added only in frames where the source is playing, reset to zero when a track starts.
    /// </summary>
    private float nowTrackTime;

    void Awake()
    {
        EventTriggerListener.Get(closeBtn).onClick = OnCloseBtnClick;
        EventTriggerListener.Get(facebookBtn).onClick = OnFacebookBtnClick;
        EventTriggerListener.Get(twitterBtn).onClick = OnTwitterBtnClick;
        EventTriggerListener.Get(weiboBtn).onClick = OnWeiboBtnClick;

        // Submit binds the same handlers, so pressing submit on the selected button with a
        // controller acts as a click.
        EventTriggerListener.Get(closeBtn).onSubmit = OnCloseBtnClick;
        EventTriggerListener.Get(facebookBtn).onSubmit = OnFacebookBtnClick;
        EventTriggerListener.Get(twitterBtn).onSubmit = OnTwitterBtnClick;
        EventTriggerListener.Get(weiboBtn).onSubmit = OnWeiboBtnClick;

        for (int i = 0; i < tracks.Count; i++)
        {
            // All track buttons share one handler, which finds its TalkTrack by matching btn
            // against the clicked object.
            EventTriggerListener.Get(tracks[i].btn).onClick = OnTrackBtnClick;
            EventTriggerListener.Get(tracks[i].btn).onSubmit = OnTrackBtnClick;
        }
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
    /// A track that plays to its end is reported with its full listening time.
    /// </summary>
    void Update()
    {
        if (null == nowTrack)
        {
            return;
        }
        if (audioSource.isPlaying)
        {
            // For example, 60 frames of 0.016 s each bring nowTrackTime to 0.96 s.
            nowTrackTime += Time.deltaTime;
        }
        else
        {
            StopTrack();
        }
    }

    public void Show(Action callback)
    {
        closeCallback = callback;
        gameObject.SetActive(true);
        FixUnityAnimatorBug.SkipAnimatorFirstFrame(GetComponent<Animator>());

        // The previous selection is pushed here and popped in End.
        Singleton<PlatformControllerManager>.Instance.PushSelectObject();
        Singleton<PlatformControllerManager>.Instance.SetSelectObject(closeBtn);
    }

    private void End()
    {
        // Stopped before the callback and Destroy, so a track still playing is reported on close.
        StopTrack();
        Singleton<PlatformControllerManager>.Instance.PopSelectObject();

        if (null != closeCallback)
        {
            closeCallback();
        }

        // Destroying also disables the object, so OnDisable removes the back handler.
        Destroy(gameObject);
    }

    /// <summary>
    /// Sends how long the playing track was listened to, then stops it.
    /// </summary>
    private void StopTrack()
    {
        if (null == nowTrack)
        {
            return;
        }
        audioSource.Stop();
        Singleton<AnalyticManager>.Instance.SendTalkTrackIDTime(nowTrack.trackID, nowTrackTime);
        nowTrack = null;
    }

    private void OnBack(bool isDown)
    {
        // isDown is not read; any back event closes the screen.
        OnCloseBtnClick(closeBtn);
    }

    private void OnCloseBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.Option_BtnClose);
        End();
    }

    /// <summary>
    /// Clicking the playing track stops it; clicking another switches to that one.
    /// </summary>
    private void OnTrackBtnClick(GameObject obj)
    {
        TalkTrack track = tracks.Find(t => t.btn == obj);
        // Compared before StopTrack, because StopTrack sets nowTrack to null and a later
        // comparison would lose the playing track.
        bool isSame = (track == nowTrack);
        StopTrack();
        if (isSame)
        {
            return;
        }
        nowTrack = track;
        // Starts this track's count from zero, so its report covers only its own listening.
        nowTrackTime = 0;
        audioSource.clip = track.clip;
        audioSource.Play();
        // Only the start is logged here; the listening time goes out later from StopTrack.
        Singleton<AnalyticManager>.Instance.SendTalkTrackID(track.trackID);
    }

    private void OnFacebookBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.AboutUs_BtnFB);
        Singleton<AnalyticManager>.Instance.SendTalkSocialFB();
        Application.OpenURL(ConstValue.FACEBOOK_LINK);
    }

    private void OnTwitterBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.AboutUs_BtnTwitter);
        Singleton<AnalyticManager>.Instance.SendTalkSocialTwitter();
        Application.OpenURL(ConstValue.TWITTER_LINK);
    }

    private void OnWeiboBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.AboutUs_BtnFB);
        Singleton<AnalyticManager>.Instance.SendTalkSocialWeibo();
        Application.OpenURL(ConstValue.WEIBO_LINK);
    }
}
