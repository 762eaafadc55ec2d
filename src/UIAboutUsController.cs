/*
 * Runs the About Us panel, which toggles between a links page and a scrolling credits page. Awake
 * binds button clicks and submits to shared handlers and places a row of our-game buttons at index
 * nowIdx. The arrow buttons slide that row between games. Show builds the current page; with
 * launch set it also stores the close callback and saves the cursor and selection state, then
 * reveals the buttons one at a time. Closing by button or back hotkey restores that state, runs
 * the callback and destroys the panel object. While the credits page is shown, scroll input moves
 * the credits.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 關於我們按鈕 用來轉換credit 轉換遊戲畫面
/// </summary>
public class UIAboutUsController : MonoBehaviour
{
	public GameObject closeBtn;
	public GameObject creditBtn;
	public GameObject moreGamesBtn;

	public Text creditBtnText;	

	[Header("Links")]
	public GameObject linksObj;	//links 物件
	public Transform gridTrans;
	public GameObject twitterBtn;
	public GameObject fbBtn;
	public GameObject weiboBtn;
	public GameObject linkBtn;
	public GameObject leftBtn;
	public GameObject rightBtn;
	public GameObject[] ourgameBtns;
	public string[] ourgameLinks;
	/// <summary>
	/// Horizontal distance between games in the row; EffectOurGames shifts the grid by this much
	/// per index step.
	/// </summary>
	public float ourgameSpace = 790f;

	[Header("Credits")]
	public GameObject creditObj;	//credits 物件

	public Text creditContent;

	//滾輪處理
	public UGUIScrollMouseWheel scrollMouseWheel;
	public ScrollRect creditScrollRect;

	private bool isShowCredit;
	/// <summary>
	/// Index of the centred game, shared by ourgameBtns and ourgameLinks; the arrow handlers keep
	/// it inside the button range.
	/// </summary>
	private int nowIdx = 1;
	/// <summary>
	/// Set only by a Show with launch set, and run on close.
	/// </summary>
	private Action closeCallback;	//離開aboutus回調
	private bool cursorAct;

	/// <summary>
	/// Change in normalized credit scroll position per unit of scroll input.
	/// </summary>
	public float joystickCreditScrollSpeed = 0.025f;

	void Awake ()
	{
		EventTriggerListener.Get(closeBtn).onClick = OnCloseBtnClick;
		EventTriggerListener.Get(creditBtn).onClick = OnCreditBtnClick;
		EventTriggerListener.Get(moreGamesBtn).onClick = OnMoreGamesBtnClick;
		EventTriggerListener.Get(twitterBtn).onClick = OnTwitterBtnClick;
		EventTriggerListener.Get(fbBtn).onClick = OnFBBtnClick;
		EventTriggerListener.Get (weiboBtn).onClick = OnWeiboBtnClick;
		EventTriggerListener.Get(linkBtn).onClick = OnSiteBtnClick;
		// Every game button shares one handler, which picks its link by nowIdx rather than by
		// which button was pressed.
		for(int i=0; i<ourgameBtns.Length; i++) {
			EventTriggerListener.Get(ourgameBtns[i]).onClick = OnLinkBtnClick;
		}

		EventTriggerListener.Get(closeBtn).onSubmit = OnCloseBtnClick;
		EventTriggerListener.Get(creditBtn).onSubmit = OnCreditBtnClick;
		EventTriggerListener.Get(moreGamesBtn).onSubmit = OnMoreGamesBtnClick;
		EventTriggerListener.Get(twitterBtn).onSubmit = OnTwitterBtnClick;
		EventTriggerListener.Get(fbBtn).onSubmit = OnFBBtnClick;
		EventTriggerListener.Get(weiboBtn).onSubmit = OnWeiboBtnClick;
		EventTriggerListener.Get(linkBtn).onSubmit = OnSiteBtnClick;
		for(int i=0; i<ourgameBtns.Length; i++) {
			EventTriggerListener.Get(ourgameBtns[i]).onSubmit = OnLinkBtnClick;
		}

		EventTriggerListener.Get (leftBtn).onDown = OnLeftBtnDown;
		EventTriggerListener.Get (rightBtn).onDown = OnRightBtnDown;

		// On PC the arrows are hidden, so the row stays at its starting index.
		if (PlatformManager.nowPlatform == EnumPlatform.PC) {
			leftBtn.SetActive (false);
			rightBtn.SetActive (false);
		}

		// OnLinkBtnClick indexes ourgameLinks with the same index as the button row; a length
		// mismatch is only logged.
		if(ourgameLinks.Length != ourgameBtns.Length) {
			Debug.LogError("ourgameLinks length error");
		}

		isShowCredit = false;
		nowIdx = 1;			//預設中間的遊戲 0左 1中 2右
		// Centres index 1 at start: with the default spacing the grid goes to x = 0.
		EffectOurGames ();
	}

	void OnEnable ()
	{
		Singleton<PlatformControllerManager>.Instance.RegisterOnBackDown(OnBack);
		Singleton<PlatformControllerManager>.Instance.onAboutUsDown += OnBack;
		// The scroll handler is added only if joystick control is active at enable time; removing
		// it in OnDisable when it was never added has no effect.
		if (Singleton<PlatformControllerManager>.Instance.nowControl == EnumPlatformControl.JOYSTICK) {
			Singleton<PlatformControllerManager>.Instance.onMouseScroll += OnMouseScroll;
		}
	}

	void OnDisable ()
	{
		if(Singleton<PlatformControllerManager>.applicationIsInstance) {
			Singleton<PlatformControllerManager>.Instance.DeregisterOnBackDown (OnBack);
		}
		if(Singleton<PlatformControllerManager>.applicationIsInstance) {
			Singleton<PlatformControllerManager>.Instance.onAboutUsDown -= OnBack;
		}
		if(Singleton<PlatformControllerManager>.applicationIsInstance) {
			Singleton<PlatformControllerManager>.Instance.onMouseScroll -= OnMouseScroll;
		}
	}

	void OnBack (bool isDown)
	{
		CloseBtnClick ();
	}

	void OnMouseScroll (float value)
	{
		// Positive input scrolls down: with speed 0.025 and a value of 4, the position drops by
		// 0.1, for example from 1 (top) to 0.9, clamped to the 0–1 range.
		if (isShowCredit) {
			float pos = creditScrollRect.verticalNormalizedPosition;
			pos -= value * joystickCreditScrollSpeed;
			if(pos < 0) {
				pos = 0;
			}
			if(pos >= 1) {
				pos = 1;
			}
			creditScrollRect.verticalNormalizedPosition = pos;
		}
	}

	/// <summary>
	/// 顯示aboutus介面
	/// </summary>
	/// <param name="launch">是否顯示開始動畫.</param>
	/// <param name="callback">關閉按鈕的回調.</param>
	public void Show(bool launch = false, Action callback = null)
	{
		gameObject.SetActive (true);
		FixUnityAnimatorBug.SkipAnimatorFirstFrame(gameObject.GetComponent<Animator>());

		// OnCreditBtnClick calls Show without launch, which rebuilds the page but leaves the
		// callback and saved joystick state alone.
		if (launch) {
			closeCallback = callback;
			JoystickStart ();
		}
			
		//切換隱藏及顯示
		creditObj.SetActive(isShowCredit);

		Singleton<PlatformControllerManager>.Instance.SetSelectObject (creditBtn);
		//顯示logo
		if(!isShowCredit) {
			creditBtnText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIAbout_Credits");
			// Launch reveal: the credit button appears at 0.6 s, the links at 0.75 s and the close
			// button at 0.9 s.
			if(launch) {
				creditBtn.SetActive (false);
				moreGamesBtn.SetActive (false);
				linksObj.SetActive (false);
				closeBtn.SetActive (false);
				Sequence seq = DOTween.Sequence ();
				seq.AppendInterval (0.6f);
				seq.AppendCallback (delegate() {
					creditBtn.SetActive (true);
				});
				seq.AppendInterval (0.15f);
				seq.AppendCallback (delegate() {
					linksObj.SetActive (true);
				});
				seq.AppendInterval (0.15f);
				seq.AppendCallback (delegate() {
					closeBtn.SetActive (true);
				});
			} else {
				creditBtn.SetActive (true);
				closeBtn.SetActive (true);
				linksObj.SetActive (true);
			}

		}
		//顯示credit
		else {
			// The credits page keeps only the credit button, relabelled Back, to toggle back.
			creditBtnText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIAbout_Back");
			linksObj.SetActive (false);
			moreGamesBtn.SetActive (false);
			closeBtn.SetActive (false);
			//螢幕滾輪歸位
			StartCoroutine(TSUtil.WaitForEndOfFrame (delegate() {
				scrollMouseWheel.Reset();		
			}));
		}
	}

	// joystick控制設定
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

	#region ourgames

	private void EffectOurGames ()
	{
		if(nowIdx < 0 || nowIdx >= ourgameBtns.Length) {
			Debug.LogError("EffectOurGames nowIdx error: " + nowIdx);
			return;
		}
		// Centres the chosen game: with spacing 790, index 0 gives x = 790, index 1 gives 0 and
		// index 2 gives -790, and the grid slides there over 0.25 s.
		float space = ourgameSpace - nowIdx * ourgameSpace;
		gridTrans.DOLocalMoveX (space, 0.25f);
	}

	private void linkBtnClick (GameObject btn, string website)
	{
		// From() snaps the button to 0.95 scale and tweens it back over 0.2 s as a press effect
		// while the URL opens.
		btn.transform.DOScale (0.95f, 0.2f).From();
		Application.OpenURL(website);
	}

	#endregion

	private void CloseBtnClick ()
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.Option_BtnClose);
		// Restores the state saved by a launch Show and runs the callback before destroying this
		// panel, so the next time the panel is needed, Show must be called on a new instance.
		JoystickEnd ();

		if (null != closeCallback) {
			closeCallback ();
		}

		Destroy (gameObject);
	}

	#region event handle

	//關閉aboutus介面
	private void OnCloseBtnClick (GameObject obj)
	{
		CloseBtnClick ();
	}

	//顯示creditt字串
	private void OnCreditBtnClick(GameObject obj)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.AboutUs_BtnTwitter);
		// Toggles between the links and credits pages; Show redraws whichever page is now current.
		isShowCredit = !isShowCredit;
		Show ();
	}

	//前往金流更多遊戲
	private void OnMoreGamesBtnClick(GameObject obj)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.AboutUs_BtnTwitter);
		IAPWelsaNo.instance.ShowMoreGames ();
	}

	private void OnLeftBtnDown (GameObject obj)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.AboutUs_BtnLeft);
		// Clamped at the first game, so repeated presses on the left arrow stay at 0.
		nowIdx --;
		if (nowIdx < 0) {
			nowIdx = 0;
		}
		EffectOurGames ();
	}

	private void OnRightBtnDown (GameObject obj)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.AboutUs_BtnRight);
		// Clamped at the last button index.
		nowIdx ++;
		if (nowIdx >= ourgameBtns.Length) {
			nowIdx = ourgameBtns.Length - 1;
		}
		EffectOurGames ();
	}

	//點擊wtter按鈕
	private void OnTwitterBtnClick(GameObject btn)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.AboutUs_BtnTwitter);
		Singleton<AnalyticManager>.Instance.SendAboutUs(EnumAboutUs.Twitter);
		linkBtnClick(btn, ConstValue.TWITTER_LINK);
	}

	//點擊Fackbook按鈕
	private void OnFBBtnClick(GameObject btn)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.AboutUs_BtnFB);
		Singleton<AnalyticManager>.Instance.SendAboutUs(EnumAboutUs.Facebook);
		linkBtnClick(btn, ConstValue.FACEBOOK_LINK);
	}

	//點擊微博按鈕
	private void OnWeiboBtnClick(GameObject btn)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.AboutUs_BtnFB);
		Singleton<AnalyticManager>.Instance.SendAboutUs(EnumAboutUs.Weibo);
		linkBtnClick(btn, ConstValue.WEIBO_LINK);
	}

	//點擊Website按鈕
	private void OnSiteBtnClick(GameObject btn)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.AboutUs_BtnSite);
		Singleton<AnalyticManager>.Instance.SendAboutUs(EnumAboutUs.Website);
		linkBtnClick(btn, ConstValue.WEB_LINK);
	}

	private void OnLinkBtnClick (GameObject btn)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.AboutUs_Slide_Zip);

		// Indexes 0 to 2 each send their own analytics event; any other index inside ourgameLinks
		// still opens its link but sends no event.
		if(nowIdx >= 0 && nowIdx < ourgameLinks.Length) {
			switch(nowIdx) {
			case 0:
				Singleton<AnalyticManager>.Instance.SendAboutUs(EnumAboutUs.CastleRider);
				break;
			case 1:
				Singleton<AnalyticManager>.Instance.SendAboutUs(EnumAboutUs.HyperSquare);
				break;
			case 2:
				Singleton<AnalyticManager>.Instance.SendAboutUs(EnumAboutUs.Earthworm);
				break;
			}
			linkBtnClick(btn, ourgameLinks[nowIdx]);
		}
	}

	#endregion
}
