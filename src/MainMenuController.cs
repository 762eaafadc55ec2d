/*
 * Controls the main menu panel. Awake routes the play, restart and talk buttons to handlers for
 * both click and submit, and the platform quit event is subscribed only while the panel is
 * enabled. Show sets which texts and buttons are visible and stores the play callback that
 * MainController passes in. buttonClicking is a lock shared by every handler: each one returns
 * early while it is set and sets it before opening a dialog or running a callback. Declined
 * dialogs and a finished talk release the lock after a 0.1 s delay. The play handler never
 * releases it, and only the next Show call resets it.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    
    public GameObject playBtn;
    public GameObject playText;
    public GameObject continueText;
    public GameObject restartBtn;
    public GameObject talkBtn;

    private Action playCallback;

    public Text versionText;

    /// <summary>
    /// Set by every handler before it acts and checked first, so a second press cannot open a
    /// second dialog or run the play callback twice.
    /// </summary>
    private bool buttonClicking = false;
    
    void Awake(){
        EventTriggerListener.Get(playBtn).onClick = OnPlayBtnClick;
        EventTriggerListener.Get(restartBtn).onClick = OnRestartBtnClick;
        EventTriggerListener.Get(talkBtn).onClick = OnTalkBtnClick;

        // Submit events go to the same handlers as clicks, so a controller or keyboard submit
        // behaves like a pointer click.
        EventTriggerListener.Get(playBtn).onSubmit = OnPlayBtnClick;
        EventTriggerListener.Get(restartBtn).onSubmit = OnRestartBtnClick;
        EventTriggerListener.Get(talkBtn).onSubmit = OnTalkBtnClick;
    }

    void OnEnable(){
        PlatformControllerManager.Instance.onQuit += OnQuitGame;
    }

    void OnDisable(){
        // Unsubscribes only while applicationIsInstance is true, so disabling does not reach for
        // PlatformControllerManager.Instance otherwise.
        if(PlatformControllerManager.applicationIsInstance){
            PlatformControllerManager.Instance.onQuit -= OnQuitGame;
        }
    }

    /// <summary>
    /// The isDown argument is ignored. Any quit event opens the exit confirmation unless another
    /// action holds the lock.
    /// </summary>
    private void OnQuitGame (bool isDown)
    {
        if(buttonClicking){ return; }

        QuitGame();
    }

    public void Show(bool isNewGame, Action setPlayCallback){

        PlatformControllerManager.Instance.SetSelectObject(playBtn);

        // Clears any lock left by an earlier play press, because the play handler does not clear
        // it itself.
        buttonClicking = false;
        
        gameObject.SetActive(true);

        FixUnityAnimatorBug.SkipAnimatorFirstFrame(gameObject.GetComponent<Animator>());

        // A new game shows only the play text. A saved game shows the continue text and the
        // restart button.
        playText.SetActive(isNewGame);
        continueText.SetActive(!isNewGame);
        restartBtn.SetActive(!isNewGame);

        // The talk button appears only once the save records that Earth was found.
        talkBtn.SetActive(SaveInfoManager.Instance.playerInfo.isFoundEarth);
        
        playCallback = setPlayCallback;

        AnalyticManager.Instance.SendMainMenuEnter();

        versionText.text = string.Format("v{0}", CurrentBundleVersion.version);

        GameAnalyticsSDK.Settings setting = GameAnalyticsSDK.GameAnalytics.SettingsGA;
    }

    public void Free(){
        
        Destroy(gameObject);
    }

    void OnPlayBtnClick(GameObject obj){

        if(buttonClicking){ return; }
        AudioController.Instance.PlayAudioDefault(AudioDefault.AudioCallType.MainMenu_BtnPlay);

        // Memory is restored before the play callback starts MainController's mode and loading
        // flow.
        SaveInfoManager.Instance.RestoreMemory();
        if(SaveInfoManager.Instance.playerInfo.isFoundEarth){
            AnalyticManager.Instance.SendGoogleEvent_EndMenuContinue();
        }
            
        // The menu stays non-interactive and locked from here, because the play flow ends the menu
        // instead of returning to it.
        PlatformControllerManager.Instance.SetSelectTableInteractable(gameObject, false);
        
        buttonClicking = true;
        
        if(playCallback != null){
            playCallback();
        }
    }

    void OnRestartBtnClick(GameObject obj){

        if(buttonClicking){ return; }
        AudioController.Instance.PlayAudioDefault(AudioDefault.AudioCallType.MainMenu_BtnReset);

        buttonClicking = true;

        UIRootController.Instance.notificationCtrl.ShowConfirm("UINotification_Confirm_Restart", ConstValue.SYSTEM_AVATAR_IMG, ConstValue.SYSTEM_AVATAR_NAME_LOCKEY, (bool isYes)=>{
            
            if(isYes){
                AnalyticManager.Instance.SendRestartYes();

                // References to the current player and option info are taken before every
                // PlayerPrefs key is deleted, so the objects can be written back afterwards.
                PlayerInfo memory = SaveInfoManager.Instance.playerInfo;

                OptionInfo optionInfo = SaveInfoManager.Instance.optionInfo;

                PlayerPrefs.DeleteAll();
                
                if(optionInfo != null){
                    // Difficulty is reset to NONE, so the next play press in MainController opens
                    // the difficulty picker again.
                    optionInfo.difficultyMode = EnumDifficultyMode.NONE;
                    SaveInfoManager.Instance.SaveOptionInfo();
                }

                if(memory != null){
                    // The player info is rebuilt from the kept object and saved again into the
                    // emptied preferences.
                    SaveInfoManager.Instance.InitPlayerInfo(memory);
                    SaveInfoManager.Instance.SaveGame();
                }

                SaveInfoManager.Instance.RestoreDeviceId();

                HintV2Manager.Instance.InitHintV2Info();
                SocialController.Instance.InitSocialInfo();
                // Reloads scene 0, which gives a fresh menu, while hint and social info have
                // already been reset.
                MainController.Instance.BackToMainMenu();

                buttonClicking = false;
            }
            else{
                // Declining releases the lock after 0.1 s instead of at once.
                StartCoroutine(TSUtil.WaitForSeconds(0.1f, ()=>{
                    buttonClicking = false;
                }));
            }
        }, false, false);

        
    }

    void QuitGame(){

        // Checked again here as well as in OnQuitGame.
        if(buttonClicking){ return; }

        AudioController.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.BtnReposition_Click);

        buttonClicking = true;

        UIRootController.Instance.notificationCtrl.ShowConfirm(ConstValue.LOCKEY_EXITGAME, ConstValue.SYSTEM_AVATAR_IMG, ConstValue.SYSTEM_AVATAR_NAME_LOCKEY, (bool isYes)=>{
            
            if(isYes){
                Application.Quit();
            }
            else{
                StartCoroutine(TSUtil.WaitForSeconds(0.1f, ()=>{
                    buttonClicking = false;
                }));
            }

        }, false, false);
    }
    
    void OnTalkBtnClick(GameObject obj){
        if(buttonClicking){ return; }
        AudioController.Instance.PlayAudioDefault(AudioDefault.AudioCallType.MainMenu_BtnPlay);

        AnalyticManager.Instance.SendMainMenu_Talk();
        AnalyticManager.Instance.SendGoogleEvent_EndBonus();

        buttonClicking = true;
        
        // Menu music is muted while the talk plays and restarted in the close callback, when the
        // menu becomes interactive again.
        AudioController.Instance.MuteBGM();

        PlatformControllerManager.Instance.SetSelectTableInteractable(gameObject, false);

        UITalkController.instance.Show(()=>{

            PlatformControllerManager.Instance.SetSelectTableInteractable(gameObject, true);

            AudioController.Instance.PlayMainMenuBGM();

            StartCoroutine(TSUtil.WaitForSeconds(0.1f, ()=>{
                buttonClicking = false;
            }));
        });
    }
}
