/*
 * Shows a planet survey report with stat numbers and bars, a planet model spawned under colleView,
 * a score, and a name that is either editable or fixed. ShowForRoom and ShowForSpace both run
 * ShowInit first, which fills the texts and zeroes the bars. Each then plays an entry animation
 * through SREntry and, after a delay, animates the bars and reveals the close button in
 * ShowEffect. The back and submit hotkeys are ignored until enableHotkey is set after the entry.
 * Closing goes through CloseBtnClick, which may ask the player to confirm a new name, and ends in
 * End.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;

/// <summary>
/// 星報告顯示介面
/// </summary>
public class StarReportController : TSBaseBehaviour
{
	private const float aniEntryDuration = 0.5f;        //入場動畫的時間

	public GameObject closeBtn;                         //關閉按鈕
	public Text diameterText;                           //直徑數值
	public Slider diameterSlider;                       //直徑bar值
	public Text massText;                               //質量數值
	public Slider massSlider;                           //質量bar值
	public Text temperatureText;                        //溫度數值
	public Slider temperatureSlider;                    //溫度bar值
	public Text waterText;                              //含水數值
	public Slider waterSlider;                          //含水bar值
	public Transform colleView;                         //星球圖鑑生成點
	[HideInInspector]
	public GameObject planetObj;                        //生成的星球圖鑑

	public InputField inputField;                       //星球名稱輸入欄
	public Text systemNameText;                         //星系名稱
	public Text descriptionText;                        //星球描述
	public Text scoreText;                              //分數文字
	public UIStarReportEntry SREntry;                   //UIStarReport的入場管理

	/// <summary>
	/// Set by each successful ShowInit and cleared in End, so it fires at most once per show.
	/// </summary>
	private Action<string, string> closeBtnCallback;	//關閉按鈕時的回調
	/// <summary>
	/// Name put back into an emptied input: the planet's starName when renaming is allowed,
	/// otherwise the planetName passed in.
	/// </summary>
	private string starDefName;                         //星球名稱預設值
	/// <summary>
	/// Once true, OnInputSelect stops sending the rename analytics event; ShowForRoom sets it true
	/// up front.
	/// </summary>
	private bool isTouchRename;                         //判斷是否手動改名
	private StarGoogleData starGoogleData;              //星球資料
	private StarReportColleBase colleBase;              //星球

	/// <summary>
	/// Cursor state captured by JoystickStart and restored by JoystickEnd.
	/// </summary>
	private bool cursorAct;

	/// <summary>
	/// Gate for OnBack and OnEnter; false during entry animations and while the rename confirmation
	/// is open.
	/// </summary>
	private bool enableHotkey;

	#region unity function

	void Start()
	{
		EventTriggerListener.Get(closeBtn).onClick = OnCloseBtnClick;
		EventTriggerListener.Get(inputField.gameObject).onSelect = OnInputSelect;
	}

	void OnEnable ()
	{
		// Hotkeys are registered on enable and removed on disable, so they reach this panel only
		// while it is active.
		Singleton<PlatformControllerManager>.Instance.RegisterOnBackDown(OnBack);
		Singleton<PlatformControllerManager>.Instance.RegisterOnSubmit(OnEnter);
	}

	void OnDisable ()
	{
		if(Singleton<PlatformControllerManager>.applicationIsInstance) {
			Singleton<PlatformControllerManager>.Instance.DeregisterOnBackDown (OnBack);
		}
		if(Singleton<PlatformControllerManager>.applicationIsInstance) {
			Singleton<PlatformControllerManager>.Instance.DeregisterOnSubmit (OnEnter);
		}
	}

	void OnBack (bool isDown)
	{
		if(!enableHotkey) {
			return;
		}
		CloseBtnClick ();
	}

	void OnEnter (bool isDown)
	{
		if(!enableHotkey) {
			return;
		}
		// With an editable name, Enter submits the typed name and so can open the rename
		// confirmation; otherwise it closes like the close button.
		if(inputField.interactable) {
			OnSubmit (inputField.text);
		} else {
			CloseBtnClick ();
		}
	}

	void FixedUpdate()
	{
		//判斷空白時，是否顯示input回置文字
		if (EventSystem.current.currentSelectedGameObject == inputField.gameObject)
		{
			inputField.placeholder.gameObject.SetActive(false);
		}
		else
		{
			inputField.placeholder.gameObject.SetActive(true);
		}
	}

	#endregion
	#region interface function

	/// <summary>
	/// 顯示在太空的調查資料
	/// </summary>
	/// <param name="starData">星球資料.</param>
	/// <param name="planetName">星球的名稱</param>
	/// <param name="systemName">星系名稱</param>
	/// <param name="closeCallback">關閉按鈕的回調.</param>
	public void ShowForRoom (StarGoogleData starData, string planetName, string systemName, Action<string, string> closeCallback = null)
	{
		// ShowInit fails only on null starData, after it has already run JoystickStart, so End is
		// needed to pop that state and hide the panel.
		if (!ShowInit (starData, planetName, systemName, false, closeCallback)) {
			End ();
			return;
		}
		// Setting the flag here keeps the room view from ever sending rename analytics.
		isTouchRename = true;

		Singleton<PlatformControllerManager>.Instance.SetSelectObject (closeBtn);

		SREntry.EntryReview();
		// Hotkeys and the bar animation start together, aniEntryDuration (0.5 s) after the review
		// entry begins.
		StartCoroutine(TSUtil.WaitForSeconds (aniEntryDuration, delegate() {
			enableHotkey = true;
			ShowEffect (starData);
		}));
	}

	/// <summary>
	/// 顯示在aruco場景的調查資料
	/// </summary>
	/// <param name="starData">星球資料.</param>
	/// <param name="planetName">星球的名稱</param>
	/// <param name="systemName">星系名稱</param>
	/// <param name="canSetName">是否能編輯星球名稱</param>
	/// <param name="closeCallback">關閉按鈕的回調.</param>
	public void ShowForSpace (StarGoogleData starData, string planetName, string systemName, bool canSetName, Action<string, string> closeCallback = null)
	{
		if (!ShowInit (starData, planetName, systemName, canSetName, closeCallback)) {
			End ();
			return;
		}
		isTouchRename = false;
		// Earth gets no naming step: when the entry ends, audio fades to silence over 3 s and the
		// panel closes itself after that same time.
		if (starData.starId.Equals(ConstValue.EARTH_STARID)) {
			SREntry.EntryEnd (delegate () {
				float fadeTime = 3;
				TSRootBehaviour<AudioController>.Instance.ChangeSnapshot(EnumAudioSnapShot.Silent, fadeTime);
				StartCoroutine(TSUtil.WaitForSeconds(fadeTime, delegate() {
					End ();
				}));
			});
		} else {
			// For other planets the input is focused at once so the player can start typing.
			EventSystem.current.SetSelectedGameObject(inputField.gameObject);
			inputField.ActivateInputField ();
			inputField.Select ();

			// Here hotkeys turn on when the entry animation completes, and the bars animate a
			// further 0.5 s later.
			SREntry.EntryNew (delegate () {
				enableHotkey = true;
				StartCoroutine(TSUtil.WaitForSeconds(aniEntryDuration, delegate() {
					ShowEffect (starData);
				}));
			});
		}
	}

	/// <summary>
	/// 初始化介面
	/// </summary>
	/// <returns>The init.</returns>
	/// <param name="starData">星球資料.</param>
	/// <param name="planetName">星球的名稱</param>
	/// <param name="systemName">星系名稱</param>
	/// <param name="canSetName">是否能編輯星球名稱</param>
	/// <param name="closeCallback">關閉按鈕的回調.</param>
	private bool ShowInit (StarGoogleData starData, string planetName, string systemName, bool canSetName = false, Action<string, string> closeCallback = null)
	{
		enableHotkey = false;

		// Runs before the null check, so either result leaves a pushed state that End pops.
		JoystickStart ();

		if (starData == null) {
			Debug.LogError ("ShowInit googleData null");
			return false;
		}
		//star id不同時就先摧毀現有的
		if (null != planetObj) {
			if (!planetObj.name.Equals(starData.starId)) {
				Destroy(planetObj);
				planetObj = null;
			}
		}
		starGoogleData = starData;
		cacheGameObj.SetActive (true);
		closeBtn.SetActive (false);
		if (null == planetObj) {
			// When no prefab exists for this starId, no model is spawned and the report shows
			// without one.
			GameObject planetColleObj = Singleton<ResourceManager>.Instance.GetStarReportCollPrefab (starData.starId);
			if (null != planetColleObj) {
				planetObj = TSUtil.Instantiate (planetColleObj, colleView, true, true);
				planetObj.name = starData.starId;
				colleBase = planetObj.GetComponent<StarReportColleBase> ();
			}
		}
		if (null != planetObj) {
			planetObj.SetActive (true);
		}
		// The 0,0 pattern groups thousands and pads to two digits: 12756 shows as 12,756 and 5 as
		// 05.
		diameterText.text = string.Format ("{0:0,0}", starData.planetDiameter);
		// Bars start at zero so that ShowEffect can animate them up.
		diameterSlider.value = 0;
		massText.text = string.Format ("{0:0,0}", starData.planetMass);
		massSlider.value = 0;
		// The 00 pattern pads to two digits, so 7 shows as 07℃.
		temperatureText.text = string.Format ("{0:00}℃", starData.planetLight);
		temperatureSlider.value = 0;
		waterText.text = string.Format ("{0}%", starData.planetWater);
		waterSlider.value = 0;

		//設定是否能改名
		inputField.interactable = canSetName;
		// An editable name starts empty; starDefName only comes back if the player closes with the
		// field still empty.
		if (canSetName) {
			//編輯的話直接進去 以遊戲星球名字為主
			starDefName = string.Format ("{0}", starData.starName);
			inputField.text = string.Empty;
		} else {
			//顯示的話 寫死見習
			starDefName = planetName;
			inputField.text = starDefName;
		}

		//星系名稱 遊戲寫死 下面描述也是寫死
		systemNameText.text = systemName;
		descriptionText.text = starData.planetDescription;

		//分數為零時特別判斷
		int intPercent = (int)(starData.planetScore * 100);
		if (intPercent == 0) {
			scoreText.text = ConstValue.PLANET_PERCENT_ZERO;
		} else {
			scoreText.text = string.Format ("{0:00.00}%", starData.planetScore * 100);
		}
		closeBtnCallback = closeCallback;
		return true;
	}

	/// <summary>
	/// 開啟數值條資訊的效果
	/// </summary>
	/// <param name="starData">星球資料.</param>
	private void ShowEffect (StarGoogleData starData)
	{
		// Diameter tweens up from the zero ShowInit set. The other three bars first get their
		// final value and then use From() to tween from 0 up to it. All four run for 1 s with
		// OutQuad easing, and the close button only appears once they start.
		float duration = 1;
		diameterSlider.DOValue (starData.planetDiameterBar, duration).SetEase (Ease.OutQuad);
		massSlider.value = starData.planetMassBar;
		massSlider.DOValue (0, duration).From().SetEase (Ease.OutQuad);
		temperatureSlider.value = starData.planetLightBar;
		temperatureSlider.DOValue (0, duration).From().SetEase (Ease.OutQuad);
		waterSlider.value = starData.planetWaterBar;
		waterSlider.DOValue (0, duration).From().SetEase (Ease.OutQuad);
		closeBtn.SetActive (true);
	}

	#endregion
	#region relative function

	// joystick控制設定
	private void JoystickStart()
	{
		// Must be paired with JoystickEnd: this one saves the cursor state and pushes the current
		// selection, and the other restores and pops them.
		cursorAct = TSRootBehaviour<MainController>.Instance.cursorCtrl.GetAndDisableCursorActive();
		Singleton<PlatformControllerManager>.Instance.PushSelectObject();
	}

	private void JoystickEnd()
	{
		TSRootBehaviour<MainController>.Instance.cursorCtrl.SetCursorActive(cursorAct);
		Singleton<PlatformControllerManager>.Instance.PopSelectObject();
	}

	/// <summary>
	/// 關閉結束的動畫
	/// </summary>
	private void End ()
	{
		// Restores the cursor and selection, resets the camera size, then hides the model rather
		// than destroying it so a later show of the same starId can reuse it. Last, it hides the
		// panel and hands the name and system name to the callback, which is then cleared.
		JoystickEnd();

		TSRootBehaviour<CameraGroupController>.Instance.ResetCameraOrthographicSize ();
		//關閉星球但不摧毀
		if (null != planetObj) {
			planetObj.SetActive (false);
		}
		cacheGameObj.SetActive (false);
		if (null != closeBtnCallback) {
			closeBtnCallback (inputField.text, systemNameText.text);	//給太空新的星球資料
		}
		closeBtnCallback = null;
	}

	/// <summary>
	/// 播放星球圖鑑的第一次入場動畫
	/// </summary>
	public void PlayColleEntryNew (float entryTime, AnimationCurve curve)
	{
		// The three colle methods do nothing when colleBase is null.
		if (null == colleBase) {
			return;
		}

		colleBase.ColleEntryNew (entryTime, curve);
	}

	/// <summary>
	/// 播放星球圖鑑的回顧入場動畫
	/// </summary>
	public void PlayColleEntryReview(float entryTime)
	{
		if (null == colleBase) {
			return;
		}

		colleBase.ColleEntryReview (entryTime);
	}

	public void EnableColleBaseParticles (bool isShow)
	{
		if (null == colleBase) {
			return;
		}
		colleBase.EnableParticles (isShow);
	}

	#endregion
	#region event handle

	/// <summary>
	/// 點擊關閉按鈕的處理
	/// </summary>
	private void CloseBtnClick ()
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.StarReport_BtnClose);
		//空白時改回預設值
		if (inputField.text.Equals (string.Empty)) {
			inputField.text = starDefName;
		}
		if (inputField.interactable) {
			//星球讓玩家自行更名時 要跳出來詢問是否接受
			StartCoroutine(TSUtil.WaitForEndOfFrame(delegate() {
				enableHotkey = false;
				TSRootBehaviour<UIRootController>.Instance.notificationCtrl.ShowConfirmName (ConstValue.SYSTEM_AVATAR_IMG, ConstValue.SYSTEM_AVATAR_NAME_LOCKEY, inputField.text, delegate (bool isYes) {
					if (isYes) {
						End ();
					} else {
						StartCoroutine(TSUtil.WaitForSeconds(0.1f, delegate() {
							enableHotkey = true;
						}));
					}
				});
			}));
		} else {
			//解鎖的星球沒有修改 可以直接關閉
			End ();
		}
	}

	/// <summary>
	/// 點擊關閉按鈕的處理 (client)
	/// </summary>
	private void OnCloseBtnClick (GameObject obj)
	{
		CloseBtnClick ();
	}

	//點擊編輯框
	private void OnInputSelect (GameObject obj)
	{
		TSRootBehaviour<AudioController>.Instance.PlayAudioDefault (AudioDefault.AudioCallType.StarReport_PlanetColle);
		// Sends the rename analytics event only the first time the field is selected during a
		// space show.
		if (!isTouchRename) {
			isTouchRename = true;
			Singleton<AnalyticManager>.Instance.SendSolarRename (starGoogleData.starId);
		}
	}

	//星球更名成功時用enter關閉畫面
	private void OnSubmit (string inputName)
	{
		// Reached from OnEnter when the name is editable.
		Debug.Log ("OnSubmit: " + inputName);
		//空白時改回預設值
		if (inputField.text.Equals (string.Empty)) {
			inputField.text = starDefName;
		}
		CloseBtnClick ();
	}

	#endregion
}
