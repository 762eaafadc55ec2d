/*
 * Drives one mission row in a list. Init stores the mission data and info, sets the title, and
 * tints the status background, completion image and tag with one colour. Show switches between two
 * looks: the pending look shows the title, and the done look shows the earth-likeness text and the
 * saved planet name. Show also sets the animator's isComplete flag. EffectDone waits, then types
 * both done texts out under a looping sound and fires Enter. The callback handed to EffectDone
 * runs once, when the animator leaves the completion state. Clicks and navigation selection go to
 * callbacks given to Init.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class UIMissionItemBase : TSBaseBehaviour {

    public Image frame;
    public Text titleText;          // 任務目標
    public Text completeLocatedText;   // 完成時定位度
    public Text completeNameText;      // 完成時改名
    public Image statusBg;          // 任務分類
    public Image completeImg;       // 任務完成時的圖片
    public Image colorTag;      // 標記任務
    
    public MissionInfo missionInfo;
    public MissionData missionData;

    /// <summary>
    /// Set by Init and called with the row's current data and info on each button click. It stays
    /// null until Init runs.
    /// </summary>
    private System.Action<MissionData, MissionInfo> ItemClick;

    public Color frameDefColor;
    public Color frameDoneColor;
    // Ani
    private Animator animator;
    private CanvasGroup canvasGroup;
    /// <summary>
    /// Kept so that Show(false) can put the title back after the done look has cleared it.
    /// </summary>
    private string titleStr;            // 只有標題
    /// <summary>
    /// One-shot callback: EffectDone sets it, and OnSMExit calls it and then clears it.
    /// </summary>
    private System.Action doneEffectCallback;

    private System.Action<GameObject> onSelect;

    /// <summary>
    /// Needs a Button, an Animator and a CanvasGroup on this same object, because the other methods
    /// use the cached references without null checks.
    /// </summary>
    private void Awake()    {
        var btn = GetComponent<Button>();
        btn.onClick.AddListener(OnItemClick);

        animator = GetComponent<Animator>();
        canvasGroup = GetComponent<CanvasGroup>();

        UGUINavigationCtrl _nav = gameObject.GetComponent<UGUINavigationCtrl>();
        if ( null != _nav ) {
            _nav.onSelect = OnItemSelect;
        }
    }

    private void OnEnable() {
        // Rehooked each time the object is enabled. Awake has already cached the animator by then.
        StandardStateMachine stateMachine = animator.GetBehaviour<StandardStateMachine>();
        stateMachine.onStateExit = OnSMExit;
    }

    public void Init( MissionData setData, MissionInfo setInfo, Color color, System.Action<MissionData, MissionInfo> clickCallback, System.Action<GameObject> selectCallback) {
        this.missionData = setData;
        this.missionInfo = setInfo;

        if ( missionData != null ) {
            titleStr = missionData.missionTitle;
        }
        else {
            // With null data, titleStr keeps whatever an earlier Init left in it.
            Debug.LogError("MissionItem Init missionData null : " + ( null != setInfo ? setInfo.missionId.ToString() : string.Empty ));
        }
        titleText.text = titleStr;
        
        var statusBgColor = color;
        // Keeps the background's own alpha, so only the hue changes. For example, colour (1,0,0,1)
        // on a background with alpha 0.3 gives (1,0,0,0.3).
        statusBgColor.a = this.statusBg.color.a;
        statusBg.color = statusBgColor;
        completeImg.color = color;
        colorTag.color = color;

        completeLocatedText.gameObject.SetActive( false ) ;
        completeNameText.text = string.Empty;

        ItemClick = clickCallback;
        onSelect = selectCallback;
    }
	
    /// <summary>
    /// Clears only the data references. The click and select callbacks stay set.
    /// </summary>
    public void End() {
        this.missionData = null;
        this.missionInfo = null;        
    }

    public void Show( bool isDone ) {
        if ( isDone ) {
            frame.color = frameDoneColor;
            titleText.text = string.Empty;

            completeLocatedText.gameObject.SetActive( true ) ;
            completeLocatedText.text = GetLikeEarthPercent();

            completeNameText.text = GetPlanetName();
        } else {
            frame.color = frameDefColor;
            titleText.text = titleStr;

            completeLocatedText.gameObject.SetActive( false ) ;
            completeNameText.text = string.Empty;
        }

        this.animator.SetBool("isComplete", isDone);
        
    }

    /// <summary>
    /// 設定透明度
    /// </summary>
    /// <param name="alpha"></param>
    public void SetAlpha( float alpha ) {
        canvasGroup.alpha = alpha;
    }

    /// <summary>
    /// 非App啟動時的入場動畫
    /// </summary>
    /// <returns></returns>
    public Tweener EffectIn() {
        // Killing first stops any fade still running on this canvas group, so two tweens never
        // drive alpha at once. The fade then always starts from 0.
        DOTween.Kill( canvasGroup );
        canvasGroup.alpha = 0f;
        return canvasGroup.DOFade( 1f, 0.5f );
    }


    /// <summary>
    /// Fades out from whatever alpha the group has now.
    /// </summary>
    public Tweener EffectOut() {
        DOTween.Kill( canvasGroup );

        return canvasGroup.DOFade( 0f, 0.5f );
    }

    /// <summary>
    /// 任務變成完成
    /// </summary>
    /// <param name="callback"></param>
    public void EffectDone( System.Action callback ) {
        // Starts from the pending look, then blanks the title so the row is empty during the wait.
        Show( false );
        titleText.text = string.Empty;
        float delayTitle = 1.2f;
        float durationEnd = 0.8f;
        // The sequence holds only a 1.2 s interval, so its OnComplete is what starts the reveal.
        var _sequence = DOTween.Sequence();
        _sequence.AppendInterval( delayTitle );
        _sequence.OnComplete(()=>{
            Debug.Log( "OnComplete" );

            completeNameText.text = string.Empty;
            // DOText types from the empty string up to the full name over 0.8 s.
            completeNameText.DOText( GetPlanetName(), durationEnd );

            completeLocatedText.gameObject.SetActive( true ) ;
            completeLocatedText.text = string.Empty;
            completeLocatedText.DOText( GetLikeEarthPercent(), durationEnd )
                .OnStart( ()=> {
				// The loop sound runs only while the percent text is being typed, and it stops
				// when that text is done.
				TSRootBehaviour<AudioController>.Instance.PlayAudioMissionLoop(AudioMission.AudioCallType.MissionItem_RunText);
                } )
                .OnComplete(()=>{
				TSRootBehaviour<AudioController>.Instance.StopSfxLoopAudio();
                animator.SetTrigger( "Enter" );
            } );
        });

        // Stored at once, but it only runs after the Enter trigger has moved the animator out of
        // the completion state.
        doneEffectCallback = callback;
    }

    private string GetPlanetName() {    // 星球改名
        if ( missionInfo == null ) {
            Debug.LogError( "UIMissionItemBase SetPlanetName missioninfo null" );
            return string.Empty;
        }
        // Looks up the saved collection entry by star id. It returns empty when there is none.
        var info = Singleton<SaveInfoManager>.Instance.GetCollectionInfo( missionInfo.starId );
        if ( info != null ) {
            return info.planetName;
        }
        return string.Empty;
    }

    private string GetLikeEarthPercent() {
        if ( missionInfo == null ) {
            Debug.LogError( "UIMissionItemBase GetLikeEarthPercent missioninfo null" );
            return string.Empty;
        }
        var data = Singleton<GoogleDataManager>.Instance.starGoogleDataView.GetData( missionInfo.starId );
        if ( data != null ) {
            // planetScore is a fraction. 0.873 gives 87, so the text is "title = 87%". 0.004 gives
            // 0, so only the title is shown.
            var planetInt = (int)( data.planetScore * 100f );
            if ( planetInt == 0 ) {
                return string.Format( "{0}", titleStr );
            }
            return string.Format("{0} = {1:00}%", titleStr, data.planetScore * 100f);
        }
        return string.Empty;
    }

    private void OnItemClick() {
        if ( ItemClick != null ) {
            ItemClick( missionData, missionInfo );
        }
    }

    private void OnSMExit( AnimatorStateInfo info ) {
        // Only leaving the state with this exact name fires the stored callback.
        if ( info.IsName( "UIMissionListItemComplete" ) && doneEffectCallback != null ) {
            doneEffectCallback();
            doneEffectCallback = null;
        }
    }

    private void OnItemSelect(GameObject obj) {
        if (onSelect != null) {
            // Passes this row's own GameObject, not the object the navigation control reported.
            onSelect(gameObject);
        }
    }
}
