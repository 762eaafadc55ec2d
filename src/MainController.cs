/*
 * Runs the main-menu scene. Awake creates the data, audio and solar prefabs under this object and
 * initializes the save, social, settings and language singletons. Start applies the saved audio
 * flags, runs Init, and starts IAP setup and the product fetch. Init loads the save and shows the
 * main menu, the first time behind a headphones screen. Pressing play may pass through a language
 * screen and then a difficulty or post-story mode picker before ShowLoadingUI starts
 * LoadGameScene. That coroutine preloads fonts, additively loads the "Game" scene, and hands over
 * to GameController.PreStartGame. BackToMainMenu reloads scene 0.
 */
#define ENABLE_SOCIAL
#define DEF_DISABLE_DEBUGLOG

using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Prime31;

public class MainController : TSRootBehaviour<MainController>
{
    public GameObject googleDataPrefab;
    [HideInInspector]
    public GoogleDataController googleDataCtrl;
    public GameObject gameDataPrefab;

    public GameObject solarCtrlPrefab;
    public GameObject audioCtrlPrefab;

    public GameObject hideRoomObj;

    public NotificationController notificationCtrl;
    public FontCacheManager fontCacheDefaultCtrl;
    
    /// <summary>
    /// Found by object name once the "Game" scene has loaded. It stays null until LoadGameScene
    /// reaches that point.
    /// </summary>
    private GameController gameCtrl;

    public CursorController cursorCtrl;

    public EventSystem eventSystem;

    [TextArea]
    public string IAPAndroidKey;

    /// <summary>
    /// True when SaveInfoManager.LoadGame returns false. It picks the play or continue text on the
    /// menu and decides whether the language screen is shown.
    /// </summary>
    private bool isNewGame = false;

    public EnumPlatformControl EditorController;

    [Header("Develop")]
    public GUISkin developGuiSkin;
    public FPSUGui fpsLink;

    void Awake(){
        
        // Caps rendering at 30 frames per second.
        Application.targetFrameRate = 30;

        // Only one touch is reported at a time.
        Input.multiTouchEnabled = false;

        googleDataCtrl = TSUtil.Instantiate(googleDataPrefab, cacheTrans, true, true).GetComponent<GoogleDataController>();

        TSUtil.Instantiate(gameDataPrefab, cacheTrans, true, true);

        TSUtil.Instantiate(audioCtrlPrefab, cacheTrans, true, true);

        TSUtil.Instantiate(solarCtrlPrefab, cacheTrans, true, true);

        Opus.Encodings.SaveEncoder saveEncoder = new Opus.Encodings.SaveEncoder();
        // The save utility gets its encoder ahead of all the SaveInfoManager reads and writes
        // later in Awake.
        Singleton<TSSaveUtil>.Instance.Initialize(saveEncoder);

        SavedGamesController.Instance.Initialize();

        SocialController.Instance.Initialize();

        GameSettingController.Instance.Initialize();

        TSGetSystemLanguage.Instance.PreGetSystemLanguage();
        
        // The saved language is applied to localization before the option info is written back on
        // the next line.
        TSSingleton<LocalizationManager>.Instance.nowLanguage = SaveInfoManager.Instance.optionInfo.language;
        
        SaveInfoManager.Instance.SaveOptionInfo();

        SaveInfoManager.Instance.InitialDeviceId();

        // Gives nowControl its own value. If nowControl is a property, this runs its setter again
        // with the current value.
        PlatformControllerManager.Instance.nowControl = PlatformControllerManager.Instance.nowControl;

    }

    void Start(){

        // The mixer takes the saved music and sound in Start, not in Awake.
        TSRootBehaviour<AudioController>.Instance.EnableMusic(SaveInfoManager.Instance.optionInfo.enableMusic);
        TSRootBehaviour<AudioController>.Instance.EnableSound(SaveInfoManager.Instance.optionInfo.enableSound);

        // Init runs before the first-launch event is sent, so the analytics info it loads is
        // already in place.
        Init();
        AnalyticManager.Instance.SendFirstLaunch();
        
        // Billing
        IAPController.Instance.InitIAP(IAPAndroidKey);
        // OnMainFetchProducts ignores the list it receives and only runs the restore check.
        FetchShopProducts(OnMainFetchProducts);
    }

    //遊戲初始化
    public void Init(){
        
        //判斷是否有紀錄玩家遊戲資料，決定要接續遊戲或是顯示新遊戲顯示標籤
        isNewGame = !SaveInfoManager.Instance.LoadGame();

        // When the GA object is missing, the error is logged and AnalyticManager keeps whatever
        // googleAnalytics it already had.
        if(null == GoogleAnalyticsManager.instance.googleAnalytics){
            Debug.LogError("googleAnalyticsManager GAv4 is null");
        }
        else{ 
            AnalyticManager.Instance.googleAnalytics = GoogleAnalyticsManager.instance.googleAnalytics; 
        }

        AnalyticManager.Instance.LoadAnalyticInfo();

        // 滑鼠關閉
        TSRootBehaviour<MainController>.Instance.cursorCtrl.SetCursorActive(false);

        // Deferred so it can run either at once or after the headphones screen closes. It shows
        // the menu wired to OnMainMenuPlayClick, starts the menu music and resends achievements.
        System.Action mainMenuStart = ()=>{
            
            UIRootController.Instance.mainMenuController.Show(isNewGame, OnMainMenuPlayClick);
            AudioController.Instance.PlayMainMenuBGM();

            AnalyticManager.Instance.ShowMainMenu();

            SocialController.Instance.ResendAchievements();

            // Show Survey
            if (SaveInfoManager.Instance.playerInfo.isFoundEarth && 
                !SaveInfoManager.Instance.optionInfo.isAskSurvey){

                Debug.Log("Survey Ask Done");

                // The flag is set and saved before the random roll. The survey is therefore
                // considered at most once per saved option set, even when the roll does not show
                // it.
                SaveInfoManager.Instance.optionInfo.isAskSurvey = true;
                SaveInfoManager.Instance.SaveOptionInfo();

                // A float in [0, 100) is compared with surveyShowPercent. With a setting of 25, a
                // roll of 12.3 shows the survey and a roll of 30.5 does not.
                float randomValue = UnityEngine.Random.Range(0, 100.0f);

                if(randomValue < GameSettingController.Instance.surveyShowPercent){
                    UINotificationFullController.Setting setting = new UINotificationFullController.Setting();
                    setting.TitleLocalKey = "UISurvey_Title";
                    setting.MessageLocalKey = "UISurvey_Text";
                    setting.OkLocalKey = "UISurvey_Yes";
                    setting.NoLocalKey = "UISurvey_No";
                    setting.OnOkClick = ()=>{

                        AnalyticManager.Instance.SendEndSurvey(/*isYes*/ true);
                        
                        string htmlLink = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UISurvey_Link");

                        // Appends "&platform=" plus the GAME_GROUP name to the localized link.
                        htmlLink = htmlLink + "&platform=" + ConstValue.GAME_GROUP.ToString();

                        Debug.Log("OnBtnOkClick: " + htmlLink);

                        Application.OpenURL(htmlLink);
                    };
                    setting.OnNoClick = ()=>{
                        AnalyticManager.Instance.SendEndSurvey(/*isYes*/ false);
                    };

                    UIRootController.Instance.notificationFullCtrl.Show(setting);

                }
            }
            


        };

        // isShowHeadphones is static, so it survives the scene reload in BackToMainMenu. The
        // headphones screen appears once per app run, and every later Init goes straight to
        // mainMenuStart.
        if(!isShowHeadphones){
            isShowHeadphones = true;
            UIRootController.Instance.headphonesCtrl.Show(()=>{
                mainMenuStart();
            });
        }
        else{
            mainMenuStart();
        }
        
    }

    private static bool isShowHeadphones = false;

    /// <summary>
    /// Changes only the y coordinate of the main camera and keeps x and z.
    /// </summary>
    public void SetCameraPosY(float setY){
        Vector3 camPos = Camera.main.transform.position;
        camPos.y = setY;
        Camera.main.transform.position = camPos;
    }

    // IAP
    public void FetchShopProducts(Action<List<Prime31.IAPProduct>> callback)
    {
        Debug.Log("FetchShopProducts");

        // With no cached products, the IAP IDs are requested and the callback is handed to that
        // request. Once products are cached, the callback runs at once with the cached list.
        if (IAPController.Instance.products == null)
        {
            String[] keys = Singleton<GoogleDataManager>.Instance.IAPDataView.GetIAPIDs();
            // The same ID array is passed for both key arguments.
            IAPController.Instance.RequestProductData(keys, keys, callback);
            return;
        }

        if (callback != null)
            callback(IAPController.Instance.products);
    }

    private void OnMainFetchProducts(List<IAPProduct> products){
        ProductManager.CheckRestoreIAP();
    }

    // ================================================== //
    private void ShowLoadingUI(){
        // Once the loader panel is shown, the main menu is ended, a garbage collection is forced,
        // and only then does the scene load start.
        UIRootController.Instance.loaderCtrl.Show( ()=>{

            UIRootController.Instance.MainMenuEnd();

            GC.Collect();

            StartCoroutine(LoadGameScene());
        });
    }

    private void OnMainMenuPlayClick(){

        // After any language screen, one of three routes is taken: choose a difficulty if none is
        // saved, choose a post-story mode if free mode is unlocked, or go straight to loading.
        System.Action checkDifficultyMode = ()=>{

            // NONE is the value the restart confirmation in MainMenuController writes back, so a
            // restarted game asks for difficulty again.
            if (SaveInfoManager.Instance.optionInfo.difficultyMode == EnumDifficultyMode.NONE){

                UIModeController.Setting difficultyModeSetting = MakeDifficultyModeSetting();
                // pre story setup player select dificulty mode
                AnalyticManager.Instance.ShowModeSelect();
                UIRootController.Instance.modeController.Show(difficultyModeSetting, (selectMode)=>{

                    // The picker returns the int Mode stored on the chosen button in
                    // MakeDifficultyModeSetting, and it is cast back to the enum here.
                    EnumDifficultyMode setMode = (EnumDifficultyMode)selectMode;
                    
                    // Analytic
                    AnalyticManager.Instance.SendModeSelect(setMode);
                    AnalyticManager.Instance.SendGoogleEvent_SelectMode(setMode);

                    UIRootController.Instance.MainMenuEnd();

                    // The difficulty is kept in the option info and saved with SaveOptionInfo,
                    // apart from the player's game save.
                    SaveInfoManager.Instance.optionInfo.difficultyMode = setMode;
                    SaveInfoManager.Instance.SaveOptionInfo();

                    // ========================== //
                    ShowLoadingUI();

                });

            }
            else if (SaveInfoManager.Instance.playerInfo.canPlayFreeMode) {

                UIModeController.Setting postModeSetting = MakePostModeSetting();
                AnalyticManager.Instance.ShowPostModeSelect();

                UIRootController.Instance.modeController.Show(postModeSetting, (selectMode)=>{

                    EnumPostMode setMode = (EnumPostMode)selectMode;

                    // Analytics
                    AnalyticManager.Instance.SendPostModeSelect(setMode);

                    // Clean UI
                    UIRootController.Instance.MainMenuEnd();

                    // Change Event

                    if(setMode == EnumPostMode.FREE){
                        // Progress flags, voltage state and music are changed on playerInfo here,
                        // and the SaveGame below writes them out together with postMode.
                        SetPostModeFree();
                    }
                    else if(setMode == EnumPostMode.NORMAL){
                        SetPostModeNormal();
                    }

                    // Save post mode
                    SaveInfoManager.Instance.playerInfo.postMode = setMode;
                    SaveInfoManager.Instance.SaveGame();

                    // ========================== //
                    ShowLoadingUI();

                });
            }
            else{
                // A difficulty is already saved and free mode is not unlocked, so no picker is
                // shown.
                ShowLoadingUI();
            }
        };

        
        // The language screen appears only for a new game that does not own FULL_GAME. Every other
        // case goes straight to the mode check.
        if(isNewGame && !SaveInfoManager.Instance.CheckProduct(EnumProduct.FULL_GAME)){
            AnalyticManager.Instance.SendMainMenu_Start();
            
            UIRootController.Instance.languageCtrl.Show(()=>{
                checkDifficultyMode();
            });
        }
        else{
            AnalyticManager.Instance.SendMainMenu_Continue();
            checkDifficultyMode();
        }
    }

    private UIModeController.Setting MakeDifficultyModeSetting(){
        UIModeController.Setting modeSetting = new UIModeController.Setting();

        modeSetting.TitleLocalKey = "UIMode_Title";
        modeSetting.NoteLocalKey = "UIMode_Reminder";
        
        // LIBIO gets three difficulty buttons: VERY_EASY, EASY and HARD. Every other platform gets
        // two: PC_2 and PC_3.
        if(PlatformManager.nowPlatform == EnumPlatform.LIBIO){
            // Mode 0
            UIModeBtnBase.Setting veryEasySetting = new UIModeBtnBase.Setting();
            veryEasySetting.Mode = (int)EnumDifficultyMode.VERY_EASY;
            veryEasySetting.TitleLocalKey = "UIMode_VeryEasyTitle";
            veryEasySetting.DescriptionLocalKey = "UIMode_VeryEasyText";
            veryEasySetting.UiTexture = SRResources.UIModeIcons.UI_Mode_IconBook;
            modeSetting.ButtonSettings.Add(veryEasySetting);

            // Mode 1
            UIModeBtnBase.Setting easySetting = new UIModeBtnBase.Setting();
            easySetting.Mode = (int)EnumDifficultyMode.EASY;
            easySetting.TitleLocalKey = "UIMode_EasyTitle";
            easySetting.DescriptionLocalKey = "UIMode_EasyText";
            easySetting.UiTexture = SRResources.UIModeIcons.UI_Mode_IconPc;
            modeSetting.ButtonSettings.Add(easySetting);

            // Mode 2
            UIModeBtnBase.Setting hardSetting = new UIModeBtnBase.Setting();
            hardSetting.Mode = (int)EnumDifficultyMode.HARD;
            hardSetting.TitleLocalKey = "UIMode_HardTitle";
            hardSetting.DescriptionLocalKey = "UIMode_HardText";
            hardSetting.UiTexture = SRResources.UIModeIcons.UI_Mode_IconStar;
            modeSetting.ButtonSettings.Add(hardSetting);
        }
        else{
            UIModeBtnBase.Setting pc2Setting = new UIModeBtnBase.Setting();
            pc2Setting.Mode = (int)EnumDifficultyMode.PC_2;
            pc2Setting.TitleLocalKey = "UIMode_Pc2Title";
            pc2Setting.DescriptionLocalKey = "UIMode_Pc2Text";
            pc2Setting.UiTexture = SRResources.UIModeIcons.UI_Mode_IconBook;
            modeSetting.ButtonSettings.Add(pc2Setting);
            
            UIModeBtnBase.Setting pc3Setting = new UIModeBtnBase.Setting();
            pc3Setting.Mode = (int)EnumDifficultyMode.PC_3;
            pc3Setting.TitleLocalKey = "UIMode_Pc3Title";
            pc3Setting.DescriptionLocalKey = "UIMode_Pc3Text";
            pc3Setting.UiTexture = SRResources.UIModeIcons.UI_Mode_IconStar;
            modeSetting.ButtonSettings.Add(pc3Setting);
        }

        return modeSetting;
    }

    /// <summary>
    /// Builds the post-story picker with two buttons, NORMAL and FREE. Their Mode ints are read
    /// back as EnumPostMode in OnMainMenuPlayClick.
    /// </summary>
    private UIModeController.Setting MakePostModeSetting(){
        UIModeController.Setting postModeSetting = new UIModeController.Setting();

        postModeSetting.TitleLocalKey = "UIPostStoryMode_Title";
        postModeSetting.NoteLocalKey = "UIPostStoryMode_Reminder";

        UIModeBtnBase.Setting normalSetting = new UIModeBtnBase.Setting();
        normalSetting.Mode = (int)EnumPostMode.NORMAL;
        normalSetting.TitleLocalKey = "UIPostStoryMode_EndingTitle";
        normalSetting.DescriptionLocalKey = "UIPostStoryMode_EndingDescription";
        normalSetting.UiTexture = SRResources.UIModeIcons.UI_PostMode_IconNormal;
        postModeSetting.ButtonSettings.Add(normalSetting);

        UIModeBtnBase.Setting freeSetting = new UIModeBtnBase.Setting();
        freeSetting.Mode = (int)EnumPostMode.FREE;
        freeSetting.TitleLocalKey = "UIPostStoryMode_FreeModeTitle";
        freeSetting.DescriptionLocalKey = "UIPostStoryMode_FreeModeDescription";
        freeSetting.UiTexture = SRResources.UIModeIcons.UI_PostMode_IconFree;
        postModeSetting.ButtonSettings.Add(freeSetting);

        return postModeSetting;
    }

    /// <summary>
    /// Swaps the FINAL_MISSION progress for FREE_MODE, sets a stable voltage and the stage-one room
    /// music, and mutes the space music.
    /// </summary>
    private void SetPostModeFree(){
        SaveInfoManager.Instance.RemoveProgress(EnumGameProgress.FINAL_MISSION);
        SaveInfoManager.Instance.AddProgress(EnumGameProgress.FREE_MODE);

        // Hint state is reset only when a hint is in progress and points at the Earth star.
        if (HintV2Manager.Instance.hintV2Info.isProcess &&
            HintV2Manager.Instance.hintV2Info.nowStarId.Equals(ConstValue.EARTH_STARID)) {

            HintV2Manager.Instance.InitHintV2Info();
        }

        SaveInfoManager.Instance.playerInfo.roomVoltageState = VoltageState.STABLE;
        SaveInfoManager.Instance.playerInfo.currentRoomBGM = AudioBGM.AudioCallType.BGM_STAGE_ONE;
        SaveInfoManager.Instance.playerInfo.currentSpaceBGM = AudioBGM.AudioCallType.BGM_MUTE;       
    }

    /// <summary>
    /// The reverse of SetPostModeFree: it restores FINAL_MISSION, drops FREE_MODE and sets the
    /// alert voltage with the last-stage music in both places. Hint state is left as it is.
    /// </summary>
    private void SetPostModeNormal(){

        SaveInfoManager.Instance.AddProgress(EnumGameProgress.FINAL_MISSION);
        SaveInfoManager.Instance.RemoveProgress(EnumGameProgress.FREE_MODE);

        SaveInfoManager.Instance.playerInfo.roomVoltageState = VoltageState.ALERT;
        SaveInfoManager.Instance.playerInfo.currentRoomBGM = AudioBGM.AudioCallType.BGM_LAST;
        SaveInfoManager.Instance.playerInfo.currentSpaceBGM = AudioBGM.AudioCallType.BGM_LAST;

    }

    // ================================================== //

    public void BackToMainMenu(){
        // Clean Doutween
        DOTween.Clear(true);

        // The menu's Init loads the analytics info again, so this session's is saved first.
        AnalyticManager.Instance.SaveAnalyticInfo();

        // Loads the scene at build index 0 in single mode. Tweens were cleared before this so none
        // outlive the objects the load destroys.
        Application.LoadLevel(0);
    }

    // ================================================== //
    public void StartWaitForEndOfFrame(Action callback){
        // The callback runs once the current frame ends, through a coroutine on this object.
        StartCoroutine(TSUtil.WaitForEndOfFrame(callback));
    }

    // ================================================== //

    IEnumerator LoadGameScene()
    {
        float loadingPercent = 0.0f;

        // Menu music is muted and the audio snapshot is switched before the first yield, so the
        // change is made before the loading panel's first rendered frame.
        AudioController.Instance.MuteBGM();

        AudioController.Instance.ChangeSnapsht_MainMenuToLoading();

        // wait a frame, let the loading panel to render
         
        yield return new WaitForEndOfFrame();

        fontCacheDefaultCtrl.StartPreLoadFonts(TSSingleton<LocalizationManager>.Instance.GetLocalizationString("Fontcache"));

        // Polls up to 100 times at 0.25 s each. After about 25 seconds the load carries on even if
        // the fonts are not done.
        int preloadPollsLeft = 100;

        // Each finished font adds 0.3 to the bar, recounted from zero on every poll.
        float perPercent = 0.3f;
        while(preloadPollsLeft > 0 && !fontCacheDefaultCtrl.CheckPreLoadDone()){

            // + temp pre load fonts and scenes
            loadingPercent = 0.0f;
            for(int i = 0; i < fontCacheDefaultCtrl.preLoadFonts.Length; ++i){
                if(fontCacheDefaultCtrl.preLoadFonts[i].isPreLoadDone){
                    loadingPercent += perPercent;
                }
            }
            UIRootController.Instance.loaderCtrl.SetProgress( loadingPercent);
            // wait load overlay panel animation
            yield return new WaitForSeconds( 0.25f);
            --preloadPollsLeft;
        }

        // Once polling ends, the font stage is set to full whether or not every font finished.
        // With one font this gives 0.3, and the scene stage then adds up to 0.7.
        loadingPercent = fontCacheDefaultCtrl.preLoadFonts.Length * perPercent;
        UIRootController.Instance.loaderCtrl.SetProgress( loadingPercent);

        float levelPercent = 0.7f;

        // + preload game scene
        AsyncOperation sceneLoad = Application.LoadLevelAdditiveAsync("Game");
        while(!sceneLoad.isDone){
            // Scene progress fills the 0.7 remainder. For example, with one font and progress 0.5
            // the bar reads 0.3 + 0.35 = 0.65.
            UIRootController.Instance.loaderCtrl.SetProgress( loadingPercent + sceneLoad.progress * levelPercent);
            yield return new WaitForSeconds( 0.25f);
        }
        
        loadingPercent += levelPercent;
        // The loaded "Game" scene must contain an active object named GameController that carries
        // a GameController component. GameObject.Find does not return inactive objects.
        gameCtrl = GameObject.Find("GameController").GetComponent<GameController>();

        loadingPercent = 1.0f;
        UIRootController.Instance.loaderCtrl.SetProgress( loadingPercent);

        // Short waits let the bar show full and the loader's end effect play before the game takes
        // over.
        yield return new WaitForSeconds( 0.2f);

        UIRootController.Instance.loaderCtrl.EndEffectProgress();
        
        yield return new WaitForSeconds( 0.25f);

        gameCtrl.PreStartGame();
    }
    
}
