/*
 * Acts as the single root of the game's uGUI canvas. Awake builds the always-present HUD and
 * dialog controllers and leaves them hidden. The remaining controllers are built on first access
 * by lazy properties, and every prefab instance is parented under cacheTrans. Other code reaches
 * this object through TSRootBehaviour<UIRootController>.Instance and calls its Show helpers. Each
 * helper pairs a setup step (blurring the main camera, fading the space HUD, hiding lock images)
 * with a close callback that undoes it before calling the caller's own callback. Draw order is
 * handled through sibling indices, since later siblings render on top.
 */
#define DEF_DISABLE_DEBUGLOG

using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TypeSafe;
using DG.Tweening;

public class UIRootController : TSRootBehaviour<UIRootController> {

	#region SubController

	/// <summary>
	/// Created in Awake and left inactive until other code shows it; HideInInspector keeps this
	/// runtime-assigned reference out of the inspector.
	/// </summary>
	[HideInInspector]
	public UIHUDController spaceHUDCtrl;

	[HideInInspector]
	public UIRoomHUDController roomHUDCtrl;

	/// <summary>
	/// Created eagerly in Awake and reached only through the Show methods below, unlike the lazily
	/// created controllers further down.
	/// </summary>
	private StarReportController starReportCtrl;
	private UIStarScanController starScanCtrl;
	private UIStoryDialogController storyDialogCtrl;

    [HideInInspector]
    public UIMissionDialogController missionDialogCtrl;

    [HideInInspector]
    public UINotificationController notificationCtrl;

    private UISpaceDialogueController spaceDiaglogueCtrl;

    private UIResultsController _UiResultsCtrl;
	private UIShopController _ShopCtrl;
    private UIPaywallController _PaywallCtrl;
	private UINotificationFullController _NotificationFullCtrl;
	private UIHeadphonesController _HeadphonesCtrl;
	private UIDatabaseController _DatabaseCtrl;
	private UIAboutUsController _AboutUsCtrl;
    private UIOptionController _OptionCtrl;

    private MainMenuController _MainMenuController;
	private UILoaderController _LoaderController;

    /// <summary>
    /// Instantiates the main-menu prefab on first access. The null test uses Unity's overloaded
    /// equality, so once the instance is destroyed the next access builds a new one. Setting it as
    /// first sibling makes it draw beneath every other child of the root.
    /// </summary>
    public MainMenuController mainMenuController
    {
        get
        {
            if (null == _MainMenuController)
            {
                _MainMenuController = TSUtil.InstantiateForUGUI(SRResources.Prefabs.UIMainMenu.Load(), cacheTrans).GetComponent<MainMenuController>();
                _MainMenuController.transform.SetAsFirstSibling();
            }

            return _MainMenuController;
        }
    }

	public UILoaderController loaderCtrl
	{
		get
		{
			if (null == _LoaderController)
			{
				_LoaderController = TSUtil.InstantiateForUGUI(SRResources.Prefabs.UILoader.Load(), cacheTrans).GetComponent<UILoaderController>();
			}

			return _LoaderController;
		}
	}

	/// <summary>
	/// Same lazy pattern, but from an inspector-assigned prefab and with no sibling change, so the
	/// instance keeps the position it gets when instantiated.
	/// </summary>
	public UIResultsController uiResultsCtrl
	{
		get
		{
			if (null == _UiResultsCtrl)
			{
				_UiResultsCtrl = TSUtil.InstantiateForUGUI(uiResultsPrefab, cacheTrans).GetComponent<UIResultsController>();
			}

			return _UiResultsCtrl;
		}
	}

	/// <summary>
	/// The shop is raised to last sibling only once, at creation; later accesses do not raise it
	/// again.
	/// </summary>
	public UIShopController shopCtrl 
	{
		get
		{
			if (null == _ShopCtrl)
			{
				_ShopCtrl = TSUtil.InstantiateForUGUI(shopPrefab, cacheTrans).GetComponent<UIShopController>();
                _ShopCtrl.cacheTrans.SetAsLastSibling();
			}

			return _ShopCtrl;
		}
	}

    public UIPaywallController paywallCtrl
    {
        get
        {
            if (null == _PaywallCtrl)
            {
                _PaywallCtrl = TSUtil.InstantiateForUGUI(paywallPrefab, cacheTrans).GetComponent<UIPaywallController>();
                _PaywallCtrl.transform.SetAsLastSibling();
            }

            return _PaywallCtrl;
        }
    }

	public UINotificationFullController notificationFullCtrl
	{
		get
		{
			if (null == _NotificationFullCtrl)
			{
				_NotificationFullCtrl = TSUtil.InstantiateForUGUI(notificationFullPrefab, cacheTrans).GetComponent<UINotificationFullController>();
                _NotificationFullCtrl.transform.SetAsLastSibling();
            }

			return _NotificationFullCtrl;
		}
	}

    public UIHeadphonesController headphonesCtrl
    {
        get
        {
            if (null == _HeadphonesCtrl)
            {
                _HeadphonesCtrl = TSUtil.InstantiateForUGUI(SRResources.Prefabs.UIHeadphones.Load(), cacheTrans).GetComponent<UIHeadphonesController>();
            }

            return _HeadphonesCtrl;
        }
    }

    public UIDatabaseController databaseCtrl
	{
		get
		{
			if (null == _DatabaseCtrl)
			{
                _DatabaseCtrl = TSUtil.InstantiateForUGUI(databasePrefab, cacheTrans).GetComponent<UIDatabaseController>();
            }

			return _DatabaseCtrl;
		}
	}

	public UIAboutUsController aboutUsCtrl
	{
		get
		{
			if (null == _AboutUsCtrl)
			{
				_AboutUsCtrl = TSUtil.InstantiateForUGUI(aboutUsPrefab, cacheTrans).GetComponent<UIAboutUsController>();
			}

			return _AboutUsCtrl;
		}
	}

    public UIOptionController optionCtrl
    {
        get
        {
            if (null == _OptionCtrl)
            {
                _OptionCtrl = TSUtil.InstantiateForUGUI(optionPrefab, cacheTrans).GetComponent<UIOptionController>();
            }

            return _OptionCtrl;
        }
    }

	#endregion

    private int _CharOfLine = 28;
    private RectTransform _rectTrans;
    /// <summary>
    /// Characters per text line. On WEB it is derived once from the root's width and cached while
    /// _rectTrans stays set: a sizeDelta.x of 1080 gives (1080 - 274) / 28 = 28.78, truncated to
    /// 28. Any width under 302 gives 0 or a negative count. On other platforms it is set to 46 and
    /// logged on every read.
    /// </summary>
    public int charOfLine
    {
        get
        {
            if (EnumPlatform.WEB == PlatformManager.nowPlatform)
            {
                if (null == _rectTrans)
                {
                    _rectTrans = GetComponent<RectTransform>();
                    _CharOfLine = (int)((_rectTrans.sizeDelta.x - 274) / 28);
                    Debug.Log("_CharOfLine is " + _CharOfLine);
                }
            }
            else
            {
				_CharOfLine = 46;
				Debug.Log("_CharOfLine is " + _CharOfLine);
            }

            return _CharOfLine;
        }
    }

    public GameObject spaceHUDPrefab;

    public GameObject roomHUDPrefab;

    public GameObject starReportPrefab;

    public GameObject starScanPrefab;

    public GameObject storyDialogPrefab;

    public GameObject missionDialogPrefab;

    public GameObject notificationPrefab;

    public GameObject spaceDialoguePrefab;

    public GameObject uiResultsPrefab;

    public GameObject shopPrefab;

    public GameObject paywallPrefab;

    public GameObject notificationFullPrefab;

    public GameObject databasePrefab;

	public GameObject aboutUsPrefab;

    public GameObject optionPrefab;

	public GameObject spaceTermianlPrefab;
	private GameObject _SpaceTerminalObj;
	[HideInInspector]
	public GameObject spaceTerminalObj
	{
		get
		{
			if (null == _SpaceTerminalObj)
			{
				_SpaceTerminalObj = TSUtil.InstantiateForUGUI(spaceTermianlPrefab, cacheTrans);
			}

			return _SpaceTerminalObj;
		}

	}

	private Text _SpaceTerminalText;
	/// <summary>
	/// Finds the child named "Text" and caches its Text component; reading this also creates the
	/// terminal if it does not exist yet.
	/// </summary>
	public Text spaceTerminalText
	{
		get
		{
			if (null == _SpaceTerminalText)
			{
				_SpaceTerminalText = spaceTerminalObj.transform.FindChild("Text").GetComponent<Text>();
			}

			return _SpaceTerminalText;
		}
	}

	public GameObject uiSelectPrefab;
	private UISelectController _SelectCtrl;
	/// <summary>
	/// UISelectController destroys its own GameObject when it closes, so the overloaded null test
	/// then passes and the next access instantiates a fresh panel.
	/// </summary>
	public UISelectController selectCtrl
	{
		get 
		{
			if (null == _SelectCtrl)
			{
				_SelectCtrl = TSUtil.InstantiateForUGUI(uiSelectPrefab, cacheTrans).GetComponent<UISelectController>();
			}

			return _SelectCtrl;
		}
	}

	public GameObject uiFollowPrefab;
	private UIFollowController _FollowCtrl;
	public UIFollowController followCtrl
	{
		get 
		{
			if (null == _FollowCtrl)
			{
				_FollowCtrl = TSUtil.InstantiateForUGUI(uiFollowPrefab, cacheTrans).GetComponent<UIFollowController>();
			}

			return _FollowCtrl;
		}
	}

	public GameObject uiUnlockPrefab;
	private UIUnlockItemController _UnlockCtrl;
	public UIUnlockItemController unlockCtrl
	{
		get 
		{
			if (null == _UnlockCtrl)
			{
				_UnlockCtrl = TSUtil.InstantiateForUGUI(uiUnlockPrefab, cacheTrans).GetComponent<UIUnlockItemController>();
                _UnlockCtrl.transform.SetAsLastSibling();
            }

			return _UnlockCtrl;
		}
	}

    private UIModeController _ModeController;
    public UIModeController modeController
    {
        get
        {
            if (null == _ModeController)
            {
                _ModeController = TSUtil.InstantiateForUGUI(SRResources.Prefabs.UIMode.Load(), cacheTrans).GetComponent<UIModeController>();
                _ModeController.transform.SetAsLastSibling();
            }

            return _ModeController;
        }
    }

	private UICutscenePlayerController _CutscenePlayerCtrl;
	public UICutscenePlayerController cutscenePlayerCtrl
	{
		get 
		{
			if (null == _CutscenePlayerCtrl)
			{
				_CutscenePlayerCtrl = TSUtil.InstantiateForUGUI(SRResources.Prefabs.UICutscenePlayer.Load(), cacheTrans).GetComponent<UICutscenePlayerController>();
				_CutscenePlayerCtrl.transform.SetAsLastSibling();
			}

			return _CutscenePlayerCtrl;
		}
	}

	private UILanguageController _LanguageCtrl;
	public UILanguageController languageCtrl
	{
		get 
		{
			if (null == _LanguageCtrl)
			{
				_LanguageCtrl = TSUtil.InstantiateForUGUI(SRResources.Prefabs.UILangauge.Load(), cacheTrans).GetComponent<UILanguageController>();
				_LanguageCtrl.transform.SetAsLastSibling();
			}

			return _LanguageCtrl;
		}
	}

	#region generic Ctrl

	/// <summary>
	/// Full-screen image shared by the fade and GotoColor methods; its current alpha is the fade
	/// state that later calls start from.
	/// </summary>
	public Image changePanel;
	public Image touchBlockPanel;

	/// <summary>
	/// ShowAllLock and EndAllLock walk this pool's objPool list, and each entry there needs a
	/// UILockBase component.
	/// </summary>
	public ObjectPool uiLockPool;

	#endregion

	#region base function

	void Awake()
    {
		//HUD
        spaceHUDCtrl = TSUtil.InstantiateForUGUI(spaceHUDPrefab, cacheTrans).GetComponent<UIHUDController>();
		// Each eager controller is instantiated and then deactivated, so none of them appears
		// until its own Show call.
		spaceHUDCtrl.cacheGameObj.SetActive(false);

        roomHUDCtrl = TSUtil.InstantiateForUGUI(roomHUDPrefab, cacheTrans).GetComponent<UIRoomHUDController>();
		roomHUDCtrl.cacheGameObj.SetActive(false);

		//mission star report
		starReportCtrl = TSUtil.InstantiateForUGUI(starReportPrefab, cacheTrans).GetComponent<StarReportController>();
		starReportCtrl.cacheGameObj.SetActive(false);

		//scan star
		starScanCtrl = TSUtil.InstantiateForUGUI(starScanPrefab, cacheTrans).GetComponent<UIStarScanController>();
		starScanCtrl.cacheGameObj.SetActive(false);

		//story report
		storyDialogCtrl = TSUtil.InstantiateForUGUI(storyDialogPrefab, cacheTrans).GetComponent<UIStoryDialogController>();
		storyDialogCtrl.cacheGameObj.SetActive(false);

		//mission dialogs
		missionDialogCtrl = TSUtil.InstantiateForUGUI(missionDialogPrefab, cacheTrans).GetComponent<UIMissionDialogController>();
		missionDialogCtrl.cacheGameObj.SetActive(false);
		
		//notification
		notificationCtrl = TSUtil.InstantiateForUGUI(notificationPrefab, cacheTrans).GetComponent<UINotificationController>();
		notificationCtrl.cacheGameObj.SetActive(false);

        spaceDiaglogueCtrl = TSUtil.InstantiateForUGUI(spaceDialoguePrefab, cacheTrans).GetComponent<UISpaceDialogueController>();
        spaceDiaglogueCtrl.cacheGameObj.SetActive(false);

		// Moved after the eager controllers so the fade panel draws over them and the touch
		// blocker draws over everything, including the fade.
		changePanel.transform.SetAsLastSibling();
		touchBlockPanel.transform.SetAsLastSibling();

		// Hides the blocker. Reading spaceTerminalObj creates the terminal here, and it is then
		// switched off.
		ShowTouchBlock(false);
		spaceTerminalObj.SetActive(false);
	}

	void Start()
    {
	}

	#endregion

	#region mainMenu

	public void MainMenuEnd()
	{
		if (null != mainMenuController)
		{
			mainMenuController.Free();
		}
	}

	#endregion

	#region UILoader

	public void UILoaderEnd()
	{
		if (null != loaderCtrl)
		{
			loaderCtrl.Free();
		}
	}

	#endregion

	#region report

	// show the space star for plays to enter star.
	public void ShowStarReportForSpace(StarGoogleData starData, string planetName, string systemName, bool canSetName, System.Action<string, string> closeCallback = null)
	{
		CameraGroupController cameraCtrl = TSRootBehaviour<CameraGroupController>.Instance;

		// Blurs the camera, fades the space HUD from alpha 1 to 0 over 0.25 seconds, and locks
		// camera size changes while the report is open.
		cameraCtrl.BlurMainCamera(true);
		spaceHUDCtrl.FadeHUD(1, 0, 0.25f);

		cameraCtrl.enableCamSizeChange = false;
		// The close callback reverses these steps before passing on the two names the report
		// returns.
		starReportCtrl.ShowForSpace(starData, planetName, systemName, canSetName, (string rePlanetName, string reSystemName) => {
			cameraCtrl.enableCamSizeChange = true;
            cameraCtrl.BlurMainCamera(false);
			spaceHUDCtrl.FadeHUD(0, 1, 0.25f);
            if (null != closeCallback)
            {
                closeCallback(rePlanetName, reSystemName);
            }
        });
	}

	// mission star style report data event callback
	public void ShowStarReportForRoom(StarGoogleData starData, string planetName, string systemName, System.Action<string, string> closeCallback=null)
	{
		TSRootBehaviour<CameraGroupController>.Instance.BlurMainCamera(true);
		spaceHUDCtrl.FadeHUD(1, 0, 0.25f);

		// The filter is forced off and its toggle hidden; the close callback does not turn them
		// back on.
		TSRootBehaviour<GameController>.Instance.ForceDisableFilter();
		spaceHUDCtrl.filterCtrl.ShowToggle(false);

		// The state of each camera effect is captured before it is switched off, so the close
		// callback restores exactly what was running. Drift goes back to its old value, standby
		// resumes only if its tween existed, and shake restarts only if it was active.
		bool enableCamDrift = TSRootBehaviour<CameraGroupController>.Instance.mainCamDrift.enabled;
		TSRootBehaviour<CameraGroupController>.Instance.EnableDrift(false);
		bool enableCamStandby = null != TSRootBehaviour<CameraGroupController>.Instance.camStandbyTW ? true : false;
		TSRootBehaviour<CameraGroupController>.Instance.EnableCameraStandbyForSpace(false);
		bool enableCamShaker = TSRootBehaviour<CameraGroupController>.Instance.mainCamShaker.CheckCameraShake();
		TSRootBehaviour<CameraGroupController>.Instance.mainCamShaker.PauseCameraShake();

		starReportCtrl.ShowForRoom(starData, planetName, systemName, (string rePlanetName, string reSystemName) => {
			TSRootBehaviour<CameraGroupController>.Instance.BlurMainCamera(false);
			spaceHUDCtrl.FadeHUD(0, 1, 0.25f);

			TSRootBehaviour<CameraGroupController>.Instance.EnableDrift(enableCamDrift);
			TSRootBehaviour<CameraGroupController>.Instance.EnableCameraStandbyForSpace(enableCamStandby);
			TSRootBehaviour<CameraGroupController>.Instance.ResetCameraPos(false);

			if(enableCamShaker)
			{
				TSRootBehaviour<CameraGroupController>.Instance.mainCamShaker.StartCameraShake(true);
			}

			if(null != closeCallback)
			{
				closeCallback(rePlanetName, reSystemName);
			}
		});
	}

	//scan star
	public void EffectStarScen(StarBase starBase, StarGoogleData starData, System.Action callback)
	{
		// Waits for the space view to reach the star's focus position. Only then are detection,
		// lock and the scan button disabled and the scan effect played, and callback runs after
		// the effect ends.
		TSRootBehaviour<GameController>.Instance.spaceCtrl.MoveToPosition(starBase.GetPosForFocusStar(), () => {
			TSRootBehaviour<GameController>.Instance.spaceCtrl.EnableDetector(false);
			TSRootBehaviour<GameController>.Instance.ResetLock();
			SetHUDScanBtn(false);
			starScanCtrl.ShowEffect(starBase, starData, () => {
				if(null != callback)
				{
					callback();
				}
			});
		});
	}

	public void ShowTouchBlock(bool isShow)
	{
		// Raised only when shown, so it also covers controllers created after Awake; hiding leaves
		// its index alone.
		if(isShow)
		{
			touchBlockPanel.transform.SetAsLastSibling();
		}
			
		touchBlockPanel.gameObject.SetActive(isShow); 
	}

	//story report
	public void ShowStoryReportDialog(List<StoryReportData> datas, bool enableEntry, System.Action callback, EnumDialogTransferIcon transferIcon = EnumDialogTransferIcon.disable)
	{		
		// Lifted above all siblings while open and put back at the saved index on close, so its
		// usual layer position is kept.
		int siblingIdx = storyDialogCtrl.cacheTrans.GetSiblingIndex();
		storyDialogCtrl.cacheTrans.SetAsLastSibling();
		storyDialogCtrl.Show(datas, enableEntry, transferIcon, () => {
			storyDialogCtrl.cacheTrans.SetSiblingIndex(siblingIdx);

			if(null != callback)
			{
				callback();
			}
		});
	}

    public bool CheckSpaceDialogueShow()
    {
        return spaceDiaglogueCtrl.cacheGameObj.activeInHierarchy;
    }

    public void ShowSpaceDialogue(List<StoryReportData> datas, bool isEntry, System.Action callback)
    {
        spaceDiaglogueCtrl.Show(datas, isEntry, callback);
    }

    //some story report call right
    public void ShowSpaceDiaglogueRealTime(List<StoryReportData> datas, float duration = 3, System.Action callback = null)
    {
        spaceDiaglogueCtrl.ShowRealTime(datas, duration, callback);
    }

    public void ShowOffSpaceDialogueRealTime()
    {
        spaceDiaglogueCtrl.EndRealTime();
    }

	/// <summary>
	/// Toggles only each pooled lock's image, so the lock objects stay active; EndAllLock
	/// deactivates them instead.
	/// </summary>
	public void ShowAllLock(bool isShow)
	{
		for(int i=0; i<uiLockPool.objPool.Count; i++)
		{
			uiLockPool.objPool[i].GetComponent<UILockBase>().image.enabled = isShow;
		}
	}

	public void EndAllLock()
	{
		for(int i=0; i<uiLockPool.objPool.Count; i++)
		{
			uiLockPool.objPool[i].SetActive(false);
		}
	}

	//mission dialog
	public void ShowMission(List<MissionInfo>[] newMissions, System.Action callback, string targetStarId)
	{
		// While the dialog is open the camera is blurred, the HUD faded out and the lock images
		// hidden. The close callback reverses all three before the caller's callback.
		TSRootBehaviour<CameraGroupController>.Instance.BlurMainCamera(true);
		spaceHUDCtrl.FadeHUD(1, 0, 0.25f);
		ShowAllLock(false);
		missionDialogCtrl.Show(newMissions, () =>{
			spaceHUDCtrl.FadeHUD(0, 1, 0.25f);
			ShowAllLock(true);
			TSRootBehaviour<CameraGroupController>.Instance.BlurMainCamera(false);
            if (null != callback)
            {
                callback();
            }
		}, targetStarId);
	}

	public void ShowMissionDone(List<MissionInfo> doneMissions, System.Action callback)
	{
		TSRootBehaviour<CameraGroupController>.Instance.BlurMainCamera(true);
		spaceHUDCtrl.FadeHUD(1, 0, 0.25f);
		ShowAllLock(false);
		missionDialogCtrl.ShowDone(doneMissions, () =>{
			spaceHUDCtrl.FadeHUD(0, 1, 0.25f);
			ShowAllLock(true);
			TSRootBehaviour<CameraGroupController>.Instance.BlurMainCamera(false);
            if (null != callback)
            {
                callback();
            }
        });
	}

	public void ForceCloseMissionDialog()
	{
		missionDialogCtrl.cacheGameObj.SetActive(false);
	}

	//star scan btn
	public void SetHUDScanBtn(bool isInteractable, bool isScanned = false)
	{
		spaceHUDCtrl.scanCtrl.EnableScan(isInteractable);

		if(isInteractable && !isScanned)
		{
			spaceHUDCtrl.scanCtrl.EffectScan(true);
			spaceHUDCtrl.scanCtrl.SetScanColor(TSRootBehaviour<GameDataController>.Instance.lockColor);
		}
		else
		{
			spaceHUDCtrl.scanCtrl.EffectScan(false);
			spaceHUDCtrl.scanCtrl.SetScanColor(Color.white);
		}
	}

	//color feded
	public void FadeToColor(Color color, bool isFadeTo, float duration, System.Action callback, bool isOriginAlpha = true)
	{
		// Enables the panel and raises it to the top; nothing here disables it again, even at
		// alpha 0.
		changePanel.transform.SetAsLastSibling();
		changePanel.enabled = true;

		// isFadeTo picks the direction: true animates alpha from 0 to 1, covering the screen in
		// the color, and false goes from 1 to 0.
		float from = 1.0f;
		float to = 0.0f;

		if(isFadeTo)
		{
			from = 0.0f;
			to = 1.0f;
		}

		// With isOriginAlpha the fade starts from the panel's current alpha, so a fade already
		// partway continues without a jump. An alpha of 0.4 with isFadeTo true goes from 0.4 to 1.
		if(isOriginAlpha)
		{
			color.a = changePanel.color.a;
		}
		else
		{
			color.a = from;
		}

		changePanel.color = color;

		// A zero or negative duration calls back at once with the target alpha applied and no
		// tween.
		if(duration > 0)
		{
			// DOFade animates alpha only; the RGB of the new color is applied at once.
			changePanel.DOFade(to, duration).OnComplete(() => {
				if(null != callback)
				{
					callback();
				}
			});
		}
		else
		{
			color.a = to;
			changePanel.color = color;
			if(null != callback)
			{
				callback();
			}
		}
	}

	public void FadeToBlack(bool isFadeTo, float duration, System.Action callback, bool isOriginAlpha = true)
	{
		FadeToColor(Color.black, isFadeTo, duration, callback, isOriginAlpha);
    }

    /// <summary>
    /// This and the two setters below make the panel opaque at once with no tween. They neither
    /// enable nor raise changePanel, so the color shows only if the panel is already enabled and on
    /// top.
    /// </summary>
    public void GotoBlack() {
        Color black = Color.black;
        black.a = 1;
        changePanel.color = black;
    }

    public void GotoWhite()
    {
        Color white = Color.white;
        white.a = 1;
        changePanel.color = white;
    }

    public void GotoColor(Color col)
    {
        Color opaque = col;
        opaque.a = 1;
        changePanel.color = opaque;
    }

	public void ShowRoomHUD(bool isShow, bool haveNewColle = false, bool btnSpaceShowNew = false)
	{
        roomHUDCtrl.Show(isShow, haveNewColle, btnSpaceShowNew);
	}

	/// <summary>
	/// A glitch starts only on HUDs whose own object is active, but stopping goes to both, so a HUD
	/// hidden mid-glitch is stopped too.
	/// </summary>
	public void ExecuteGlitch(bool isExecute)
	{
		if(isExecute)
		{
			//room
			if(roomHUDCtrl.cacheGameObj.activeSelf)
			{
				roomHUDCtrl.hudGlitch.ExecuteGlitch(true);
			}

			//space
			if(spaceHUDCtrl.cacheGameObj.activeSelf)
			{
				spaceHUDCtrl.hudGlitch.ExecuteGlitch(true);
			}
		}
		else
		{
			//room
			roomHUDCtrl.hudGlitch.ExecuteGlitch(false);

			//space
			spaceHUDCtrl.hudGlitch.ExecuteGlitch(false);
		}
	}

	#endregion
}
