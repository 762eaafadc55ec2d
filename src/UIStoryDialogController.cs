/*
 * Shows a sequence of story messages as dialogue, item or note panels with a typewriter effect.
 * Show captures cursor and controller selection state, then either shows the first message
 * directly or first plays a speaker transfer panel for 3.5 seconds. Each ShowMsg call displays
 * msgDatas[nowMsgIdx] and advances the index; a next click or controller press first completes a
 * running text tween, and a second one moves on. Past the last message, End restores cursor and
 * selection state, hides the object and runs the close callback.
 */
#define DEF_DISABLE_DEBUGLOG

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

/// <summary>
/// Serializable so the icon list can be edited in the inspector; each entry pairs a transfer icon
/// type with the object shown for it.
/// </summary>
[System.Serializable]
public class DialogTransferIcon : SolvoVik.Utilities.Template.EnumObjectTemplate<EnumDialogTransferIcon, GameObject>
{
}

public class UIStoryDialogController : TSBaseBehaviour 
{
	#region public data

	public GameObject              nextBtn;
	[Range(0.01f,1)]
	public float                   secOfChar = 0.1f;

	[Header("Dialogue")]
	public GameObject              dialogObj;
	public Image                   dialogAvatarImg;
	public Text                    dialogMsgText;
	public GameObject              dialogNext;
	public GameObject              bottomLineObj;
	public GameObject              topLineObj;
	public Animator                dialogAnimator;
	public Text                    dialogAvatarName;

	[Header("Item")]
	public Image                   dialogItemImg;
	public GameObject              dialogItemBg;
	public GameObject              dialogItemTopBg;

	[Header("Note")]
	public GameObject              noteObj;
	public Image                   noteAvatarImg;
	public Text                    noteMsgText;
	public Animator                noteAnimator;
	public GameObject              transferObj;
	public DialogTransferIcon[]    transferIcons;
	public Text                    noteAvatarName;
	#endregion

	#region private data
	/// <summary>
	/// Index of the next message to show; ShowMsg increments it after displaying one, so during a
	/// tween it already points past the shown message.
	/// </summary>
	private int                    nowMsgIdx;
	private List<StoryReportData>  msgDatas;
	/// <summary>
	/// Non-null only while text is typing; OnNextClick uses it to decide between finishing the text
	/// and advancing.
	/// </summary>
	private Tweener                msgTween;
	/// <summary>
	/// Blocks next clicks while the transfer panel is showing.
	/// </summary>
	private bool                   waitTransfer;

	private float                  timerAndroidBackBtn;

	private bool                   cursorAct;
	private System.Action          closeCallback;
	#endregion

	#region unity functions
	private void Awake()
	{
		EventTriggerListener.Get(nextBtn).onClick = OnNextClick;
	}

	private void OnEnable()
	{	
		Singleton<PlatformControllerManager>.Instance.onNextDown += OnNextDown;
	}

	private void OnDisable()
	{
		// Unsubscribes only while the manager reports an instance.
		if(Singleton<PlatformControllerManager>.applicationIsInstance)
		{
			Singleton<PlatformControllerManager>.Instance.onNextDown -= OnNextDown;	
		}
	}
	#endregion

	#region private events
	private void OnNextDown(bool isDown)
	{
		// The controller's next input behaves exactly like tapping the next button, whatever
		// isDown is.
		OnNextClick(nextBtn);
	}
	#endregion

	#region public API
	public void Show(List<StoryReportData> datas, bool enableEntry, EnumDialogTransferIcon transferIcon, System.Action callback)
	{
		timerAndroidBackBtn = 0.0f;
		closeCallback = callback;
		nowMsgIdx = 0;
		msgDatas = datas;
		// Called before the null check so the JoystickEnd inside End always has a matching start.
		JoystickStart();
		if(msgDatas == null)
		{
			Debug.LogError("UIStoryDialogController msgDatas null");	
			End();
			return;
		}
		else
		{
			cacheGameObj.SetActive(true);
		}
		
		// An empty list has no first message to transfer, so ShowMsg ends it at once.
		switch(msgDatas.Count == 0 ? EnumDialogTransferIcon.disable : transferIcon)
		{
		case EnumDialogTransferIcon.disable:
			ShowMsg(enableEntry);	
			break;
		default:
			waitTransfer = true;
			// After the transfer, the first message shows without the entry animation.
			ShowTransfer(transferIcon, ()=>{
				waitTransfer = false;
				ShowMsg(false);
			});
			break;
		}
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

	private void ShowMsg(bool isEntry=false)
	{
		// Null data or an index past the end finishes the dialog instead of showing a message.
		if(msgDatas == null || nowMsgIdx >= msgDatas.Count)
		{
			End();
			return;
		}
		// Every optional part is hidden first so only the parts the message type enables stay
		// visible.
		dialogAvatarImg.gameObject.SetActive(false);
		dialogAvatarName.gameObject.SetActive(false);
		dialogItemImg.gameObject.SetActive(false);
		dialogItemBg.SetActive(false);
		dialogItemTopBg.SetActive(false);
		dialogMsgText.gameObject.SetActive(false);
		dialogNext.SetActive(false);
		bottomLineObj.SetActive(false);
		topLineObj.SetActive(false);
		
		noteAvatarImg.gameObject.SetActive(false);
		noteAvatarName.gameObject.SetActive(false);
		noteMsgText.gameObject.SetActive(false);
		transferObj.SetActive(false);

		Image avatarImg = null;
		Text avatarText = null;
		Image itemImg = null;
		Text msgText = null;
		GameObject next = null;
		AudioDefault.AudioCallType runTextType = AudioDefault.AudioCallType.Dialogue_DefRunText;
		StoryReportData info = msgDatas[nowMsgIdx];
		switch(info.type)
		{
		case EnumStoryReportType.DIALOGUE:
			dialogObj.SetActive(true);
			noteObj.SetActive(false);
			if(isEntry==true)
				dialogAnimator.SetTrigger("ENTRY");
			avatarImg = dialogAvatarImg;
			avatarText = dialogAvatarName;
			msgText = dialogMsgText;
			next = dialogNext;
			bottomLineObj.SetActive(true);
			topLineObj.SetActive(true);
			break;
		case EnumStoryReportType.ITEM:
			dialogObj.SetActive(true);
			noteObj.SetActive(false);
			if(isEntry==true)
				dialogAnimator.SetTrigger("ENTRY");
			avatarImg = dialogAvatarImg;
			avatarText = dialogAvatarName;
			msgText = dialogMsgText;
			itemImg = dialogItemImg;
			next = dialogNext;
			dialogItemBg.SetActive(true);
			dialogItemTopBg.SetActive(true);
			break;
		case EnumStoryReportType.NOTE:
			dialogObj.SetActive(false);
			noteObj.SetActive(true);
			if(isEntry ==true)
				noteAnimator.SetTrigger("ENTRY");
			avatarImg = noteAvatarImg;
			avatarText = noteAvatarName;
			// Note messages have no next indicator, so next stays null for them.
			msgText = noteMsgText;
			runTextType	= AudioDefault.AudioCallType.Dialogue_NoteRunText;
			break;
		}

		if(null != avatarImg && !info.avatar.Equals(string.Empty))
		{
			string avatarName = info.avatar;
			// For this one speaker the avatar key is rewritten before loading, so its sprite is
			// looked up under a different name.
			if(info.dialoguer.Equals("Ai"))
			{
				avatarName = avatarName.Replace("Ai", "LisaAi");
			}
			Sprite avatarSprite = Singleton<ResourceManager>.Instance.GetAvatarImg(avatarName);
			if(null != avatarSprite)
			{
				avatarImg.sprite = avatarSprite;
				avatarImg.gameObject.SetActive(true);
				avatarImg.SetNativeSize();
			}
		}

		if(null != itemImg && !info.item.Equals(string.Empty))
		{
			itemImg.sprite = Singleton<ResourceManager>.Instance.GetItemImg(info.item);
			itemImg.SetNativeSize();
			itemImg.gameObject.SetActive(true);
		}

		if(null != avatarText)
		{
			string dialoguerLocKey = ConstValue.LOCKEY_AVATAR + info.dialoguer;
			avatarText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(dialoguerLocKey);
			avatarText.gameObject.SetActive(true);
		}

		if(null != msgText)
		{
			string dialogueLoc = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(info.locKey);
			// Duration uses the length before line-break symbols are inserted, which happens only
			// when CheckRoman returns true.
			float textTime = dialogueLoc.Length * secOfChar;
			if(TSSingleton<LocalizationManager>.Instance.CheckRoman())
			{
				dialogueLoc = dialogueLoc.AddChangeLineSymbol(TSRootBehaviour<UIRootController>.Instance.charOfLine);
			}	
			msgText.text = string.Empty;
			msgText.gameObject.SetActive(true);
			msgTween = msgText.DOText(dialogueLoc, textTime).SetAutoKill().OnStart(()=>{
				TSRootBehaviour<AudioController>.Instance.PlayAudioDefaultLoop(runTextType);	
			}).OnComplete(()=>{
				TSRootBehaviour<AudioController>.Instance.StopSfxLoopAudio();
				if(null != next)	
				{
					// By completion nowMsgIdx has been advanced, so the indicator stays hidden
					// after the last message.
					if(nowMsgIdx >= msgDatas.Count)
					{
						next.SetActive(false);	
					}
					else if(null != next)
					{
						next.SetActive(true);
					}
				}
				msgTween = null;
			});
		}
		// Hero and heroine animations from the message play only when a game controller instance
		// exists.
		if(null != TSRootBehaviour<GameController>.Instance)	
			TSRootBehaviour<GameController>.Instance.roomCtrl.heroCtrl.PlayAni(info.heroAni);
		if(null != TSRootBehaviour<GameController>.Instance)
			TSRootBehaviour<GameController>.Instance.roomCtrl.heroineCtrl.PlayAni(info.heroineAni);
		nowMsgIdx++;
	}
	#endregion

	#region private methods
	private void ShowTransfer(EnumDialogTransferIcon transferIcon, System.Action callback)
	{
		dialogObj.SetActive(false);
		noteObj.SetActive(true);
		//avatar image
		var info = msgDatas[nowMsgIdx];
		Sprite avatarSprite = Singleton<ResourceManager>.Instance.GetAvatarImg(info.avatar);
		if(null != avatarSprite)
		{
			noteAvatarImg.sprite = avatarSprite;
			noteAvatarImg.gameObject.SetActive(true);
			noteAvatarImg.SetNativeSize();
		}
		var	dialoguerLocKey = ConstValue.LOCKEY_AVATAR + info.dialoguer;
		noteAvatarName.text = string.Format("{0}", TSSingleton<LocalizationManager>.Instance.GetLocalizationString(dialoguerLocKey));
		noteAvatarName.gameObject.SetActive(true);
		//close msg gameObj
		noteMsgText.gameObject.SetActive(false);
		//transfer
		transferObj.SetActive(true);
		for(var i = 0 ; i < transferIcons.Length ; ++i)	
			transferIcons[i].item.SetActive(false);
		// Only the first icon matching the requested type is shown.
		for(var i = 0 ; i < transferIcons.Length ; ++i)	
			if(transferIcons[i].type == transferIcon)
			{
				transferIcons[i].item.SetActive(true);
				break;
			}

		//wait 3.5secs to next & end character transfering animation
		StartCoroutine( 
			TSUtil.WaitForSeconds(3.5f, callback)
		);
	}

	/// <summary>
	/// Also reached when Show receives null data, so the close callback runs even then.
	/// </summary>
	private void End()
	{
		JoystickEnd();
		cacheGameObj.SetActive(false);
		if(closeCallback != null)
		{
			closeCallback();
		}
	}

	private void OnNextClick(GameObject obj)
	{
		// Next input is ignored during the transfer panel. Otherwise it plays the next sound, and
		// completing a running tween fires its OnComplete, which shows the indicator, so a second
		// press advances.
		if(true == waitTransfer)	return;
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.Dialogue_Next);
		if(msgTween != null)
		{
			msgTween.Complete();
		}
		else
		{
			ShowMsg();
		}
	}
	#endregion
}
