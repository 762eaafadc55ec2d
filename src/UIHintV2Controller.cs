/*
 * Presents HintV2 hints on screen. Start assigns this object's handlers to HintV2Manager's
 * callback fields, and OnDestroy sets them back to null. Through these the manager turns the
 * direction arrow, fires stage triggers on the booster animator, shows a timed hint filter, and
 * toggles the guide button and its cooldown fill. A guide click or the hint key asks the manager
 * to activate a hint only when the fill is full.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIHintV2Controller : MonoBehaviour
{
    public Transform directCenterTrans;
    public GameObject uiDirect;

    // 大推進器動畫
    public Animator animator;
    private const string state2Trigger = "STAGE2PLAY";
    private const string state3Trigger = "STAGE3PLAY";

    public GameObject hintFilter;
    private Coroutine disableHintFilter;

    public GameObject guideBtn;
    public Animator guideAni;
    public Image guideImg;

    void Start()
    {
        // Plain assignment, not +=, so each Start replaces whatever handler the manager held
        // before.
        Singleton<HintV2Manager>.Instance.onDirectStar = OnDirectStar;
        Singleton<HintV2Manager>.Instance.onShowDirect = OnShowDirect;
        Singleton<HintV2Manager>.Instance.onSetTriggerDirect = OnSetDirectTrigger;
        Singleton<HintV2Manager>.Instance.onShowHintFilter = OnShowHintFilter;
        Singleton<HintV2Manager>.Instance.onShowGuideBtn = OnShowGuideBtn;
        Singleton<HintV2Manager>.Instance.onGuideBtnCooldown = OnSetGuideBtnCooldownValue;
        EventTriggerListener.Get(guideBtn).onClick = OnGuideBtnClick;
        guideBtn.SetActive(false);
    }

    void OnEnable()
    {
        Singleton<PlatformControllerManager>.Instance.onHintDown += OnHintDonw;
    }

    void OnDisable()
    {
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
            Singleton<PlatformControllerManager>.Instance.onHintDown -= OnHintDonw;
    }

    private void OnHintDonw(bool isDown)
    {
        // isDown is ignored; the hint key acts like a guide click only while the camera can move
        // and the guide button is visible.
        if (TSRootBehaviour<GameController>.Instance.spaceCtrl.canMoveCamera &&
            guideBtn.activeInHierarchy)
        {
            StartGuide();
        }
    }

    void OnDestroy()
    {
        if (Singleton<HintV2Manager>.applicationIsInstance)
            Singleton<HintV2Manager>.Instance.onDirectStar = null;
        if (Singleton<HintV2Manager>.applicationIsInstance)
            Singleton<HintV2Manager>.Instance.onShowDirect = null;
        if (Singleton<HintV2Manager>.applicationIsInstance)
            Singleton<HintV2Manager>.Instance.onSetTriggerDirect = null;
        if (Singleton<HintV2Manager>.applicationIsInstance)
            Singleton<HintV2Manager>.Instance.onShowHintFilter = null;
        if (Singleton<HintV2Manager>.applicationIsInstance)
            Singleton<HintV2Manager>.Instance.onShowGuideBtn = null;
        if (Singleton<HintV2Manager>.applicationIsInstance)
            Singleton<HintV2Manager>.Instance.onGuideBtnCooldown = null;
    }

    // 將動畫器 鎖頭向
    private void OnDirectStar(Vector3 starPos)
    {
        directCenterTrans.LookAt(starPos, Vector3.forward);

        // Only the z angle is kept, negated, with x and y zeroed, so the arrow turns flat in the
        // screen plane.
        directCenterTrans.eulerAngles = new Vector3(0, 0, -directCenterTrans.eulerAngles.z);
    }

    private void OnShowDirect(bool isShow)
    {
        uiDirect.SetActive(isShow);
    }

    private void OnSetDirectTrigger(EnumHintV2State status)
    {    // 設定觸發事件 in 大推進器
        switch (status)
        {
            case EnumHintV2State.STATE_2:
                animator.SetTrigger(state2Trigger);
                break;
            case EnumHintV2State.STATE_3:
                animator.SetTrigger(state3Trigger);
                break;
            default:
                // Any other state resets both triggers so a pending one cannot fire later.
                animator.ResetTrigger(state2Trigger);
                animator.ResetTrigger(state3Trigger);
                break;
        }

    }

    private void OnShowHintFilter(bool isShow, bool setDisableTimer)
    {
        // Showing without a timer leaves any running timer in place. Hiding with setDisableTimer
        // set still starts a new timer.
        hintFilter.SetActive(isShow);

        // An earlier timer is stopped, so the filter stays its full time.
        if (setDisableTimer)
        {
            if (null != disableHintFilter)
                StopCoroutine(disableHintFilter);
            disableHintFilter = StartCoroutine(DisableHintFilter(TSRootBehaviour<GameDataController>.Instance.hintFilterShowTime));
        }
    }

    private IEnumerator DisableHintFilter(float sec)
    {
        yield return new WaitForSeconds(sec);

        hintFilter.SetActive(false);
    }

    private void StartGuide()
    {
        // SE
        TSRootBehaviour<AudioController>.Instance.PlayAudioSpaceHUD(AudioSpaceHUD.AudioCallType.BtnGuideClick);

        // The sound plays on every press, but the hint activates only at full fill; for example, a
        // fill of 0.6 plays the sound only.
        if (guideImg.fillAmount >= 1)
        {
            Singleton<HintV2Manager>.Instance.ActiveHintV2();
        }
    }

    private void OnGuideBtnClick(GameObject obj)
    {
        StartGuide();
    }

    private void OnShowGuideBtn(bool isShow, EnumHintV2State state)
    {
        var status = "STATE3";

        // The STATE3 trigger is set only for STATE_3 and reset for every other state, each only
        // once the animator is initialised; the button's visibility is then set either way.
        switch (state)
        {
            case EnumHintV2State.STATE_3:
                if (guideAni.isInitialized)
                    guideAni.SetTrigger(status);
                break;

            default:
                if (guideAni.isInitialized)
                    guideAni.ResetTrigger(status);
                break;
        }

        guideBtn.SetActive(isShow);
    }

    private void OnSetGuideBtnCooldownValue(float value)
    {
        const string READY = "READY";

        guideImg.fillAmount = value;

        // The fill always updates, but the READY bool changes only while the button is active in
        // the hierarchy: 0.99 gives false, 1 gives true.
        if (!guideBtn.activeInHierarchy) return;

        if (guideImg.fillAmount < 1)
        {
            guideAni.SetBool(READY, false);
        }
        else
        {
            guideAni.SetBool(READY, true);
        }
    }
}
