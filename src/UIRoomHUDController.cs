#define ENABLE_SOCIAL
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIRoomHUDController : TSBaseBehaviour
{
	public GameObject goToSpaceBtn;

	public GameObject iapBtn;
	public GameObject optionsBtn;
	public GameObject databaseBtn;
	public GameObject gamecenterBtn;
	public GameObject AboutUsBtn;

	public Animator databaseBtnAni;
	public UI_RoomHUD_DatabaseStatus databaseBtnEffect;
	public GameObject spaceBtnInstructor;
	[HideInInspector]
	public HUDGlitch hudGlitch;

	private bool showSubGameCenter = false;

#if ENABLE_SOCIAL
	public GameObject googleplayBtn;
	public GameObject leaderboardBtn;
	public GameObject achievementBtn;
#endif

	public GameObject stickLeaderboardBtn;
	public GameObject stickAchievementBtn;

	public GameObject tutorialMoveKeyboard;
	public GameObject tutorialMoveJoystick;
	public GameObject tutorialProp;
	public GameObject tutorialPropJoystick;

	public GameObject databaseNewHint;
	public Text databaseNewCnt;

	#region Unity callback

	private void Awake()
	{
		EventTriggerListener.Get(goToSpaceBtn).onClick = OnGotoSpaceBtnClick;

		EventTriggerListener.Get(iapBtn).onClick = OnIAPBtnClick;
		EventTriggerListener.Get(optionsBtn).onClick = OnOptionsBtnClick;
		EventTriggerListener.Get(databaseBtn).onClick = OnDatabaseBtnClick;
		EventTriggerListener.Get(gamecenterBtn).onClick = OnGameCenterBtnClick;
		EventTriggerListener.Get(AboutUsBtn).onClick = OnAboutUsBtnClick;

#if ENABLE_SOCIAL
		EventTriggerListener.Get(googleplayBtn).onClick = OnGooglePlayBtnClick;
		EventTriggerListener.Get(leaderboardBtn).onClick = OnLeaderboardBtnClick;
		EventTriggerListener.Get(achievementBtn).onClick = OnAchievementBtnClick;
#endif

		EventTriggerListener.Get(stickLeaderboardBtn).onClick = OnLeaderboardBtnClick;
		EventTriggerListener.Get(stickAchievementBtn).onClick = OnAchievementBtnClick;

		hudGlitch = GetComponent<HUDGlitch>();

		AboutUsBtn.SetActive(true);

		//(Reset)
		iapBtn.SetActive(false);
		gamecenterBtn.SetActive(false);
#if ENABLE_SOCIAL
		googleplayBtn.SetActive(false);
		leaderboardBtn.SetActive(false);
		achievementBtn.SetActive(false);
#endif

		stickLeaderboardBtn.SetActive(false);
		stickAchievementBtn.SetActive(false);
	}

	private void OnEnable()
	{
		PlatformControllerManager.Instance.onSpaceDown += OnSpaceDown;
		PlatformControllerManager.Instance.onDatabaseDown += OnDatabaseDown;
		PlatformControllerManager.Instance.onSettingDown += OnSettingDown;
		PlatformControllerManager.Instance.onShopDown += OnShopDown;
		PlatformControllerManager.Instance.onAboutUsDown += OnAboutUsDown;
		PlatformControllerManager.Instance.onLeaderboard += OnStickLeaderboard;
		PlatformControllerManager.Instance.onAchievement += OnStickAchievement;
	}

	private void OnDisable()
	{
		if (PlatformControllerManager.applicationIsInstance)
			PlatformControllerManager.Instance.onSpaceDown -= OnSpaceDown;
		if (PlatformControllerManager.applicationIsInstance)
			PlatformControllerManager.Instance.onDatabaseDown -= OnDatabaseDown;
		if (PlatformControllerManager.applicationIsInstance)
			PlatformControllerManager.Instance.onSettingDown -= OnSettingDown;
		if (PlatformControllerManager.applicationIsInstance)
			PlatformControllerManager.Instance.onShopDown -= OnShopDown;
		if (PlatformControllerManager.applicationIsInstance)
			PlatformControllerManager.Instance.onAboutUsDown -= OnAboutUsDown;
		if (PlatformControllerManager.applicationIsInstance)
			PlatformControllerManager.Instance.onLeaderboard -= OnStickLeaderboard;
		if (PlatformControllerManager.applicationIsInstance)
			PlatformControllerManager.Instance.onAchievement -= OnStickAchievement;
	}
	#endregion

	private void OnSpaceDown(bool isDown)
	{
		if (!GameController.Instance.roomCtrl.canMoveCamera)
			return;

		if (goToSpaceBtn.activeInHierarchy)
			OnGotoSpaceBtnClick(goToSpaceBtn);
	}

	private void OnDatabaseDown(bool isDown)
	{
		if (!GameController.Instance.roomCtrl.canMoveCamera)
			return;

		if (databaseBtn.activeInHierarchy)
			OnDatabaseBtnClick(databaseBtn);
	}

	private void OnSettingDown(bool isDown)
	{
		if (!GameController.Instance.roomCtrl.canMoveCamera)
			return;

		if (optionsBtn.activeInHierarchy)
			OnOptionsBtnClick(optionsBtn);
	}

	private void OnShopDown(bool isDown)
	{
		if (!GameController.Instance.roomCtrl.canMoveCamera)
			return;

		if (iapBtn.activeInHierarchy)
			OnIAPBtnClick(iapBtn);
	}

	private void OnAboutUsDown(bool isDown)
	{
		if (!GameController.Instance.roomCtrl.canMoveCamera)
			return;

		if (AboutUsBtn.activeInHierarchy)
			OnAboutUsBtnClick(AboutUsBtn);
	}

	private void OnStickLeaderboard(bool isDown)
	{
		if (!GameController.Instance.roomCtrl.canMoveCamera)
			return;

		if (stickLeaderboardBtn.activeInHierarchy)
			OnLeaderboardBtnClick(stickLeaderboardBtn);
	}

	private void OnStickAchievement(bool isDown)
	{
		if (!GameController.Instance.roomCtrl.canMoveCamera)
			return;

		if (stickAchievementBtn.activeInHierarchy)
			OnAchievementBtnClick(stickAchievementBtn);
	}

	public void Show(bool isShow, bool haveNewColle, bool btnSpaceShowNew = false)
	{
		cacheGameObj.SetActive(isShow);

		spaceBtnInstructor.SetActive(Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.TUTORIAL_ROOMHUD));

		if (isShow)
		{
			SetDatabaseNew(haveNewColle);
			Singleton<HeatmapManager>.Instance.ResetTimer(); //statistics
		}

		if (isShow && Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.ENABLE_BLACKOUT))
		{
			if (cacheGameObj.activeSelf)
				hudGlitch.ExecuteGlitch(true);
		}
		else
		{
			hudGlitch.ExecuteGlitch(false);
		}

		if (btnSpaceShowNew)
		{
			goToSpaceBtn.GetComponent<Animator>().SetTrigger("NEW");
		}

		//Room PC tutorial

		stickLeaderboardBtn.SetActive(false);
		stickAchievementBtn.SetActive(false);

		tutorialMoveKeyboard.SetActive(false);
		tutorialMoveJoystick.SetActive(false);
		ResetTutorialRoomMoveKeyboard();

		tutorialProp.SetActive(false);
		tutorialPropJoystick.SetActive(false);
		ResetTutorialRoomProp();
	}

	private void ShowRoomPCTutorial(GameObject target, bool isShow)
	{
		CanvasGroup targetCanvas = target.GetComponent<CanvasGroup>();
		if (!isShow)
		{
			if (target.activeInHierarchy && targetCanvas != null && targetCanvas.alpha == 1)
				targetCanvas.DOFade(0f, 0.5f).OnComplete(() =>
				{
					target.SetActive(false);
				});
			else
				target.SetActive(false);
		}
		else
		{
			if (targetCanvas != null)
				targetCanvas.alpha = 1;
			target.SetActive(isShow);
		}
	}

	private void SetDatabaseNew(bool haveNew)
	{
		databaseBtnEffect.DataNew(haveNew);
		databaseBtnAni.SetBool("NEW", haveNew);
		databaseNewHint.SetActive(haveNew);
		databaseNewCnt.text = Singleton<SaveInfoManager>.Instance.GetCollectionNewCount().ToString();
	}

	public void ResetTutorialRoomMoveKeyboard()
	{
		if (Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.TUTORIAL_ROOMMOVE_KEYBOARD))
		{
			if (Singleton<PlatformControllerManager>.Instance.nowControl == EnumPlatformControl.JOYSTICK)
			{
				ShowRoomPCTutorial(tutorialMoveJoystick, true);
			}
			else
			{
				ShowRoomPCTutorial(tutorialMoveKeyboard, true);
			}
		}
		else
		{
			ShowRoomPCTutorial(tutorialMoveKeyboard, false);
			ShowRoomPCTutorial(tutorialMoveJoystick, false);
		}
	}

	public void ResetTutorialRoomProp()
	{
		if (Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.TUTORIAL_ROOMPROP))
		{
			if (Singleton<PlatformControllerManager>.Instance.nowControl == EnumPlatformControl.JOYSTICK)
			{
				ShowRoomPCTutorial(tutorialPropJoystick, true);
			}
			else
			{
				ShowRoomPCTutorial(tutorialProp, true);
			}
		}
		else
		{
			ShowRoomPCTutorial(tutorialProp, false);
			ShowRoomPCTutorial(tutorialPropJoystick, false);
		}
	}

	private void ShowSubGameCenterIcons(bool isShow)
	{
		leaderboardBtn.SetActive(isShow);
		achievementBtn.SetActive(isShow);

		if (isShow)
		{
			leaderboardBtn.transform.DOLocalMoveX(0, 0.2f).From();
			achievementBtn.transform.DOLocalMoveX(0, 0.2f).From();
		}
	}

	private void OnGotoSpaceBtnClick(GameObject obj)
	{
		//statistics
		Singleton<HeatmapManager>.Instance.LogTimeEvent("UI_RoomHUD", obj.transform);
		if (Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.TUTORIAL_ROOMMOVE_KEYBOARD))
		{
			if (Singleton<SaveInfoManager>.Instance.RemoveProgress(EnumGameProgress.TUTORIAL_ROOMMOVE_KEYBOARD))
				Singleton<SaveInfoManager>.Instance.SaveGame();
		}

		if (Singleton<SaveInfoManager>.Instance.CheckProgress(EnumGameProgress.TUTORIAL_ROOMPROP))
		{
			if (Singleton<SaveInfoManager>.Instance.RemoveProgress(EnumGameProgress.TUTORIAL_ROOMPROP))
				Singleton<SaveInfoManager>.Instance.SaveGame();
		}

		AudioController.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnSpace);
		Singleton<AnalyticManager>.Instance.SendRoomUp();
		GameController.Instance.EnterSpace();
	}

	private void OnIAPBtnClick(GameObject obj)
	{
		//statistics
		Singleton<HeatmapManager>.Instance.LogTimeEvent("UI_RoomHUD", obj.transform);
		AudioController.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);
		Singleton<AnalyticManager>.Instance.SendShopBtn();

		GameController.Instance.roomCtrl.canMoveCamera = false;
		Show(false, false);

		UIRootController.Instance.shopCtrl.Show(() =>
		{
			GameController.Instance.roomCtrl.canMoveCamera = true;
			Show(true, Singleton<SaveInfoManager>.Instance.CheckCollectionNew());
		}, null);
	}

	private void OnOptionsBtnClick(GameObject obj)
	{
		//statistics
		Singleton<HeatmapManager>.Instance.LogTimeEvent("UI_RoomHUD", obj.transform);
		AudioController.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);
		Singleton<AnalyticManager>.Instance.SendOptionBtn();

		GameController.Instance.roomCtrl.canMoveCamera = false;
		Show(false, false);

		UIRootController.Instance.optionCtrl.Show(() =>
		{
			GameController.Instance.roomCtrl.canMoveCamera = true;
			Show(true, Singleton<SaveInfoManager>.Instance.CheckCollectionNew());
		});
	}

	private void OnDatabaseBtnClick(GameObject obj)
	{
		//statistics
		Singleton<HeatmapManager>.Instance.LogTimeEvent("UI_RoomHUD", obj.transform);
		AudioController.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);
		Singleton<AnalyticManager>.Instance.SendDatabaseBtn(Singleton<SaveInfoManager>.Instance.playerInfo.lastStoryId);

		SetDatabaseNew(false);

		GameController.Instance.roomCtrl.canMoveCamera = false;
		Show(false, false);

		UIRootController.Instance.databaseCtrl.Show(true, true, () =>
		{
			GameController.Instance.roomCtrl.canMoveCamera = true;
			Show(true, false);
		});
	}

	private void OnGameCenterBtnClick(GameObject obj)
	{
		//statistics
		Singleton<HeatmapManager>.Instance.LogTimeEvent("UI_RoomHUD", obj.transform);
		AudioController.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);

		Singleton<SocialController>.Instance.ShowLeaderboardUI();
	}

	private void OnGooglePlayBtnClick(GameObject obj)
	{
		//statistics
		Singleton<HeatmapManager>.Instance.LogTimeEvent("UI_RoomHUD", obj.transform);
		AudioController.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);

		showSubGameCenter = !showSubGameCenter;
		ShowSubGameCenterIcons(showSubGameCenter);
	}

	private void OnLeaderboardBtnClick(GameObject obj)
	{
		//statistics
		Singleton<HeatmapManager>.Instance.LogTimeEvent("UI_RoomHUD", obj.transform);
		AudioController.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);

		Singleton<SocialController>.Instance.ShowLeaderboardUI();
	}

	private void OnAchievementBtnClick(GameObject obj)
	{
		AudioController.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);

		Singleton<SocialController>.Instance.ShowAchievementUI();
	}

	private void OnAboutUsBtnClick(GameObject obj)
	{
		//statistics
		Singleton<HeatmapManager>.Instance.LogTimeEvent("UI_RoomHUD", obj.transform);
		AudioController.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);
		Singleton<AnalyticManager>.Instance.SendAboutUsBtn();

		GameController.Instance.roomCtrl.canMoveCamera = false;
		Show(false, false);

		UIRootController.Instance.aboutUsCtrl.Show(true, () =>
		{
			GameController.Instance.roomCtrl.canMoveCamera = true;
			Show(true, Singleton<SaveInfoManager>.Instance.CheckCollectionNew());
		});
	}
}
