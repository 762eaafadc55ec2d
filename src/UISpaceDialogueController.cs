/*
 * Runs a dialogue panel in two modes over a list of StoryReportData messages. Show types the
 * messages one at a time at secOfChar per character and advances on the close button or the
 * platform next input. ShowRealTime fades in one randomly chosen message, types it at
 * secOfCharForRealTime, blocks clicks and fades out after a timer. Both modes share msgDatas,
 * nowMsgIdx, msgTween and closeCallback, and both finish in End, which hides the panel and invokes
 * the callback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UISpaceDialogueController : TSBaseBehaviour
{
    public GameObject closeBtn;
    public Image avatarImg;
    public Text msgText;
    public GameObject nextObj;
    public Animator animator;
    public Text avatarName;

    /// <summary>
    /// Seconds per character when typing a clickable message; a 40-character line takes 4 s at the
    /// default 0.1.
    /// </summary>
    [Range(0.01f, 1f)]
    public float secOfChar = 0.1f;

    /// <summary>
    /// Seconds per character in real-time mode; the same 40 characters take 0.4 s at the default
    /// 0.01.
    /// </summary>
    [Range(0.01f, 1f)]
    public float secOfCharForRealTime = 0.01f;

    /// <summary>
    /// Index of the next message to show; ShowMsg increments it as soon as it starts typing one.
    /// </summary>
    private int nowMsgIdx;
    private List<StoryReportData> msgDatas;
    /// <summary>
    /// Non-null only while a message is typing; OnCloseBtnClick uses it to choose between finishing
    /// the text and advancing.
    /// </summary>
    private Tweener msgTween;
    private Tweener fadeOutTween;
    private Action closeCallback;
    private CanvasGroup canvasGroup;
    private float timerAndroidBackBtn;
    private static TweenCallback sc;

    private void Awake()
    {
        EventTriggerListener.Get(closeBtn).onClick = OnCloseBtnClick;
        canvasGroup = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// The next input is handled only while the panel is active, since End deactivates it.
    /// </summary>
    void OnEnable()
    {
        Singleton<PlatformControllerManager>.Instance.onNextDown += OnNextDown;
    }

    void OnDisable()
    {
        // Removal is skipped when applicationIsInstance is false.
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
        {
            Singleton<PlatformControllerManager>.Instance.onNextDown -= OnNextDown;
        }
    }

    private void OnNextDown(bool isDown)
    {
        // A real-time message, which takes no clicks, can't be closed either.
        if (canvasGroup.blocksRaycasts)
            OnCloseBtnClick(closeBtn);
    }

    /// <summary>
    /// 0.2秒淡入，計時N秒後，0.1秒淡出，適用不可關閉的提示訊息
    /// </summary>
    /// <param name="datas">Datas.</param>
    /// <param name="callback">Callback.</param>
    public void ShowRealTime(List<StoryReportData> datas, float showTime, Action callback)
	{
        closeCallback = callback;
        // A fade-out still running would end the new message.
        if (null != fadeOutTween)
            fadeOutTween.Kill();
		// Real-time mode picks one random message instead of starting at the first. An empty list
		// gives index 0, and ShowMsg then ends at once.
		nowMsgIdx = UnityEngine.Random.Range(0, datas.Count);
		msgDatas = datas;

        // If the panel is already visible, the new message replaces the old one at full opacity
        // without a fade. Otherwise the panel enters, starts transparent and fades in over 0.2 s.
        if (cacheGameObj.activeSelf)
        {
            ShowMsg(false);
            canvasGroup.alpha = 1;
            canvasGroup.blocksRaycasts = false;
        }
        else
        {
            cacheGameObj.SetActive(true);
            animator.SetTrigger("ENTRY");
            FixUnityAnimatorBug.SkipAnimatorFirstFrame(animator);
            ShowMsg(false);
            canvasGroup.alpha = 0;
            canvasGroup.blocksRaycasts = false;
            canvasGroup.DOFade(1, 0.2f).SetEase(Ease.OutQuad);
        }

        // Restarting the timer makes each call's showTime count from now and drops any earlier
        // pending end.
        CancelInvoke("EndRealTime");
        Invoke("EndRealTime", showTime);
    }

    public void EndRealTime()
    {
        // Nothing happens if the panel is already hidden; otherwise the 0.1 s fade ends in End,
        // which runs closeCallback.
        if (cacheGameObj.activeInHierarchy)
        {
            CancelInvoke("EndRealTime");
            fadeOutTween = canvasGroup.DOFade(0, 0.1f).SetEase(Ease.InQuad).OnComplete(() =>
            {
                End();
            });
        }
	}

    /// <summary>
    /// 直接顯示訊息，可逐句關閉
    /// </summary>
    /// <param name="datas">Datas.</param>
    public void Show(List<StoryReportData> datas, bool isEntry, Action callback)
	{
        timerAndroidBackBtn = 0;
        // A real-time message's pending end would close this dialogue.
        CancelInvoke("EndRealTime");
        closeCallback = callback;
        nowMsgIdx = 0;
        msgDatas = datas;

        // Restores the clickability and full opacity that real-time mode or its fade may have
        // changed.
        canvasGroup.blocksRaycasts = true;
        canvasGroup.alpha = 1;

        // A null list ends at once, so the callback still runs.
        if (null == msgDatas)
        {
            Debug.LogError("UISpaceDialogueController msgDatas null");
            End();
            return;
        }
        else
        {
            cacheGameObj.SetActive(true);

            if (isEntry)
            {
                animator.SetTrigger("ENTRY");
            }

            FixUnityAnimatorBug.SkipAnimatorFirstFrame(animator);
        }

        ShowMsg(true);
    }

    private void ShowMsg(bool isChar)
	{
		// Past the last message the panel closes; an empty list closes on the first call.
		if(nowMsgIdx >= msgDatas.Count)
		{
            End();
			return;
		}

		StoryReportData nowMsgData = msgDatas[nowMsgIdx];

        avatarImg.gameObject.SetActive(false);

        // The avatar stays hidden when the key is empty or no sprite is found.
        if(!nowMsgData.avatar.Equals(string.Empty))
        {
            Sprite avatarSprite = Singleton<ResourceManager>.Instance.GetAvatarImg(nowMsgData.avatar);

            if(null != avatarSprite)
            {
                avatarImg.sprite = avatarSprite;
                avatarImg.gameObject.SetActive(true);
                avatarImg.SetNativeSize();
            }
        }

        // The name key is LOCKEY_AVATAR followed by the dialoguer, e.g. "Ship" from the shop's
        // thank-you note.
        string aNameKey = ConstValue.LOCKEY_AVATAR + nowMsgData.dialoguer;
        avatarName.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(aNameKey);

        string wording = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(nowMsgData.locKey);
		// Typing time comes from the localized length before any line breaks are inserted.
		float showTime = wording.Length * (isChar ? secOfChar : secOfCharForRealTime);

        if (TSSingleton<LocalizationManager>.Instance.CheckRoman())
        {
            wording = wording.AddChangeLineSymbol(TSRootBehaviour<UIRootController>.Instance.charOfLine);
        }

        msgText.text = string.Empty;

        // A message still typing stops, so two tweens never write the text.
        if (null != msgTween)
            msgTween.Kill();
        // OnComplete runs after nowMsgIdx has been incremented below. An index at or past Count
        // therefore means this was the last message, and the next marker stays hidden.
        msgTween = msgText.DOText(wording, showTime).SetAutoKill(true).OnStart(() =>
            {
                TSRootBehaviour<AudioController>.Instance.PlayAudioDefaultLoop(AudioDefault.AudioCallType.Dialogue_DefRunText);
            }).OnComplete (() =>
            {
                TSRootBehaviour<AudioController>.Instance.StopSfxLoopAudio();

                if (nowMsgIdx >= msgDatas.Count)
                {
                    nextObj.SetActive(false);
                }
                else
                {
                    nextObj.SetActive(true);
                }

                msgTween = null;
            });

		nowMsgIdx++;
    }

    private void End()
    {
        // Deactivating first triggers OnDisable, which removes the next-input handler before the
        // callback runs.
        cacheGameObj.SetActive(false);

        if (null != closeCallback)
        {
            closeCallback();
        }
    }

    /// <summary>
    /// The first press completes the typing at once. The next press, with msgTween cleared by
    /// OnComplete, shows the following message, or closes the panel after the last one.
    /// </summary>
    private void OnCloseBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.SpaceDialog_Next);

        if (null != msgTween)
        {
            msgTween.Complete();
        }
        else
        {
            ShowMsg(true);
        }
	}
}
