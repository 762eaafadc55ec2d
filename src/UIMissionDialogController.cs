/*
 * Drives a mission list dialog with two views: a list of tabs and zones, and a single mission's
 * content panel, switched by isMissionContent. Awake wires buttons and builds one tab per group;
 * OnEnable subscribes to controller input; Show waits for the entry effect and then opens a target
 * mission, plays reveal effects for new missions, or shows the Main tab; ShowDone plays a
 * completion effect and then fades out and ends. ResetTab rebuilds the visible zones from pools
 * through AddMissionZone, and enablePlayCtrl gates clicks and controller input while effects run.
 * Closing triggers the EXIT animation, and OnSMExit calls End. End hides the dialog and fires
 * closeCallback and any pending tutorial close step.
 */
#define DEF_DISABLE_DEBUGLOG

using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMissionDialogController : TSBaseBehaviour
{
    public GameObject closeBtn;
    public UIMissionContentCtrl missionContentCtrl;
    public RectTransform zoneGridTrans;
    public Transform tabGridTrans;
    public Text titleText;
    public GameObject missionTabPrefab;
    public UIMissionMapCtrl mapCtrl;
    public GameObject blockObj;
    public GameObject blockMissionObj;
    public GameObject missionTabObj;
    public GameObject windowListObj;
    private UGUIScrollMouseWheel scrollMouseWheel;
    public GameObject switchBtn;
    public GameObject switchTitleObj;
    public Text switchTitleText;
    public UITextRunLeftAlign titleTextEffect;
    private Animator switchAnimator;
    /// <summary>
    /// Order in which Awake creates tab buttons, skipping Iap, and the order in which ShowDone
    /// looks for a tab holding done missions.
    /// </summary>
    public EnumStarGroup[] setMissionTabs;
    /// <summary>
    /// Only groups listed here collect missions in ConvertOldInfoToNewInfo; a mission of any other
    /// group is dropped from the new-mission reveal.
    /// </summary>
    public EnumStarGroup[] addMissionOrder;
    /// <summary>
    /// One entry per non-Iap group in setMissionTabs, in that order; OnNextTab and OnLastTab step
    /// through this list by index.
    /// </summary>
    private List<UIMissionTabBase> missionTabs = new List<UIMissionTabBase>();
    /// <summary>
    /// Zones now on screen; ResetTab ends and clears them before each rebuild, and only zones with
    /// at least one filtered mission are added.
    /// </summary>
    private List<UIMissionZoneBase> missionZones = new List<UIMissionZoneBase>();
    /// <summary>
    /// Source of zone objects in AddMissionZone; itemPool is passed to each zone's Init to supply
    /// its items.
    /// </summary>
    public ObjectPool zonePool;
    public ObjectPool itemPool;
    public GameObject scrollBarObj;
    public ScrollRect scrollRect;
    public UGUIDynamicScrollbar dynamicScrollBar;
    public GameObject tabNoData;
    public ScrollRectEnsureVisible scrollRectEnsureVisible;
    public GameObject joystickNextTab;
    public GameObject joystickLastTab;
    public GameObject joystickSwitch;
    [Header("Tutorial")]
    public GameObject missionItemTutorial;
    public GameObject missionDescriptionTutorial;
    public GameObject missionMapTutorial;
    public GameObject missionAcceptBtnTutorial;
    /// <summary>
    /// Seconds WaitEntryEffect waits before running Show's setup.
    /// </summary>
    public float entryEffectDuration = 0.45f;
    /// <summary>
    /// Set by Show or ShowDone and invoked by End once the dialog closes.
    /// </summary>
    private Action closeCallback;
    /// <summary>
    /// True while a mission's content panel replaces the list; OnBack then returns to the list
    /// instead of closing, and the tab handlers ignore input.
    /// </summary>
    private bool isMissionContent;
    /// <summary>
    /// Group whose zones ResetTab last built; Show starts it at Main unless a target mission
    /// belongs elsewhere.
    /// </summary>
    private EnumStarGroup nowSelectTab;
    private Animator animator;
    /// <summary>
    /// Tutorial step callbacks from MissionTutorialInit. Each one is non-null while its step is
    /// pending, and each is invoked once and then set to null. While the close-mission step is
    /// pending, back, tab and switch input is ignored.
    /// </summary>
    private Action missionTutorialNewItemEffectEndCallback;
    private Action missionTutorialNewItemTouchCallback;
    private Action missionTutorialItemDescEndCallback;
    private Action missionTutorialItemMapEndCallback;
    private Action missionTutorialItemCloseCallback;
    private Action missionTutorialCloseMissionCallback;
    /// <summary>
    /// Gates item clicks and controller input; false during the entry delay, during the new-mission
    /// reveal, and for 0.1 s after leaving the content view.
    /// </summary>
    private bool enablePlayCtrl;
    /// <summary>
    /// Countdown in seconds before a tutorial overlay click is accepted; the click handlers set it
    /// to 1 and FixedUpdate runs it down.
    /// </summary>
    private float tutorialWaitSec;
    /// <summary>
    /// Filter flag passed to every zone's Init; OnSwitchBtnClick toggles it through ResetSwitchBtn.
    /// </summary>
    private bool isShowIncomplete;
    
    private void Awake()
    {
        // The close button gets both onClick here and onSubmit below, so a pointer click and a
        // controller submit both reach OnCloseBtnClick.
        EventTriggerListener.Get(this.closeBtn).onClick = new EventTriggerListener.VoidDelegate(this.OnCloseBtnClick);
        EventTriggerListener.Get(this.missionDescriptionTutorial).onClick = new EventTriggerListener.VoidDelegate(this.OnItemDescTutorialClick);
        EventTriggerListener.Get(this.missionMapTutorial).onClick = new EventTriggerListener.VoidDelegate(this.OnItemMapTutorialClick);
        EventTriggerListener.Get(this.switchBtn).onClick = new EventTriggerListener.VoidDelegate(this.OnSwitchBtnClick);
        EventTriggerListener.Get(this.closeBtn).onSubmit = new EventTriggerListener.VoidDelegate(this.OnCloseBtnClick);
        // Yes on the content panel starts the mission and closes the dialog; No only returns to
        // the list.
        this.missionContentCtrl.Init(new Action<MissionData, MissionInfo>(this.OnContentBtnYesClick), new Action(this.OnContentBtnNoClick));
        this.missionContentCtrl.ShowOff();
        this.animator = base.GetComponent<Animator>();
        this.switchAnimator = this.switchBtn.GetComponent<Animator>();
        // Iap entries get no button, so missionTabs can be shorter than setMissionTabs, and an
        // index into one is not valid for the other.
        for (int i = 0; i < this.setMissionTabs.Length; i++)
        {
            EnumStarGroup tabGroup = this.setMissionTabs[i];
            if (tabGroup.Equals(EnumStarGroup.Iap))
            {
                continue;
            }
            UIMissionTabBase missionTab = TSUtil.InstantiateForUGUI(this.missionTabPrefab, this.tabGridTrans).GetComponent<UIMissionTabBase>();
            this.missionTabs.Add(missionTab);
            missionTab.Init(tabGroup, new Action<UIMissionTabBase>(this.OnMissionTabClick));
        }
        // ResetTab calls Reset on this component, so it is added when the list object lacks one.
        this.scrollMouseWheel = this.windowListObj.GetComponent<UGUIScrollMouseWheel>();
        if (null == this.scrollMouseWheel)
        {
            this.scrollMouseWheel = this.windowListObj.AddComponent<UGUIScrollMouseWheel>();
        }
        // A length mismatch is only logged; Awake carries on.
        if (this.addMissionOrder.Length != this.setMissionTabs.Length)
        {
            Debug.LogError("UIMissionDialogCtrl addMissionOrder.Length != setMissionTabs.Length");
        }
    }

    private void OnEnable()
    {
        // When the animator leaves a state, OnSMExit runs, and leaving EXIT calls End; this is how
        // the close started by CloseBtnClick finishes.
        StandardStateMachine stateMachine = this.animator.GetBehaviour<StandardStateMachine>();
        stateMachine.onStateExit = new Action<AnimatorStateInfo>(this.OnSMExit);
        // Back and the mission button both route to OnBack, so the mission button also closes the
        // dialog or its content view.
        PlatformControllerManager.Instance.RegisterOnBackDown(new Action<bool>(this.OnBack));
        PlatformControllerManager.Instance.onMissionDown += new Action<bool>(this.OnBack);
        PlatformControllerManager.Instance.onNextTab += new Action<bool>(this.OnNextTab);
        PlatformControllerManager.Instance.onLastTab += new Action<bool>(this.OnLastTab);
        PlatformControllerManager.Instance.onMissionSwitchDown += new Action<bool>(this.OnSwitch);
    }

    /// <summary>
    /// Removes the same five handlers added in OnEnable, each only while
    /// PlatformControllerManager.applicationIsInstance is true.
    /// </summary>
    private void OnDisable()
    {
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.DeregisterOnBackDown(new Action<bool>(this.OnBack));
        }
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.onMissionDown -= new Action<bool>(this.OnBack);
        }
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.onNextTab -= new Action<bool>(this.OnNextTab);
        }
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.onLastTab -= new Action<bool>(this.OnLastTab);
        }
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.onMissionSwitchDown -= new Action<bool>(this.OnSwitch);
        }
    }

    /// <summary>
    /// In the content view, back always returns to the list. In the list view it closes only when
    /// input is enabled and the close button is visible, so it does nothing during entry and reveal
    /// effects.
    /// </summary>
    private void OnBack(bool isDown)
    {
        if (null != this.missionTutorialCloseMissionCallback)
        {
            return;
        }
        if (!this.isMissionContent)
        {
            if (this.enablePlayCtrl && this.closeBtn.activeInHierarchy)
            {
                this.CloseBtnClick();
            }
        }
        else
        {
            this.CloseContentClick();
        }
    }

    /// <summary>
    /// Registered on submit by MissionTutorialInit. Submit advances the description and map steps
    /// the same way a click on their overlays does, and it does nothing while other steps are
    /// pending.
    /// </summary>
    private void OnTutorialNext(bool isDown)
    {
        if (null != this.missionTutorialNewItemEffectEndCallback)
        {
            return;
        }
        if (null != this.missionTutorialNewItemTouchCallback)
        {
            return;
        }
        if (null != this.missionTutorialItemDescEndCallback)
        {
            this.OnItemDescTutorialClick(this.missionDescriptionTutorial);
        }
        else if (null != this.missionTutorialItemMapEndCallback)
        {
            this.OnItemMapTutorialClick(this.missionMapTutorial);
        }
        else
        {
            if (null != this.missionTutorialItemCloseCallback)
            {
                return;
            }
            if (null != this.missionTutorialCloseMissionCallback)
            {
                return;
            }
        }
    }

    private void OnNextTab(bool isDown)
    {
        if (this.isMissionContent || !this.enablePlayCtrl)
        {
            return;
        }
        if (null != this.missionTutorialCloseMissionCallback)
        {
            return;
        }
        // If the selected tab isn't among missionTabs, tabIndex stays -1. Next then moves to index
        // 0, while previous (-2) does nothing. At either end the bounds check makes the move a
        // no-op, with no wrap-around.
        int tabIndex = -1;
        for (int i = 0; i < this.missionTabs.Count; i++)
        {
            if (this.nowSelectTab == this.missionTabs[i].tab)
            {
                tabIndex = i;
                break;
            }
        }
        tabIndex++;
        if (tabIndex >= 0 && tabIndex < this.missionTabs.Count)
        {
            // The scroll position is not reset here, unlike a tab click, which passes true for
            // isResetScrollBar.
            this.ResetTab(this.missionTabs[tabIndex].tab, true, false, false, null);
        }
    }

    /// <summary>
    /// Mirrors OnNextTab with the index moving down; from the first tab, index -1 fails the bounds
    /// check and nothing changes.
    /// </summary>
    private void OnLastTab(bool isDown)
    {
        if (this.isMissionContent || !this.enablePlayCtrl)
        {
            return;
        }
        if (null != this.missionTutorialCloseMissionCallback)
        {
            return;
        }
        int tabIndex = -1;
        for (int i = 0; i < this.missionTabs.Count; i++)
        {
            if (this.nowSelectTab == this.missionTabs[i].tab)
            {
                tabIndex = i;
                break;
            }
        }
        tabIndex--;
        if (tabIndex >= 0 && tabIndex < this.missionTabs.Count)
        {
            this.ResetTab(this.missionTabs[tabIndex].tab, true, false, false, null);
        }
    }

    /// <summary>
    /// Controller shortcut for the switch button, gated like the tab handlers but without the
    /// isMissionContent check.
    /// </summary>
    private void OnSwitch(bool isDown)
    {
        if (!this.enablePlayCtrl)
        {
            return;
        }
        if (null != this.missionTutorialCloseMissionCallback)
        {
            return;
        }
        this.OnSwitchBtnClick(this.switchBtn);
    }

    /// <summary>
    /// Runs tutorialWaitSec down in fixed steps; with a 0.02 s fixed step, a wait of 1 lasts 50
    /// steps. The value can end below zero, which the checks treat the same as zero.
    /// </summary>
    private void FixedUpdate()
    {
        if (this.tutorialWaitSec > 0f)
        {
            this.tutorialWaitSec -= Time.fixedDeltaTime;
        }
    }

    public void Show(List<MissionInfo>[] newMissions, Action callback, string targetStarId = "")
    {
        // Input stays off until the delayed setup picks a branch; each branch turns it back on at
        // its own point.
        this.enablePlayCtrl = false;
        this.nowSelectTab = EnumStarGroup.Main;
        bool gotoShowContent = false;
        MissionInfo missionInfo = null;
        MissionData missionData = null;
        // The target mission's content opens straight away only when both its save info and its
        // mission data are found; otherwise the dialog opens on Main.
        if (!targetStarId.Equals(string.Empty))
        {
            missionInfo = Singleton<SaveInfoManager>.Instance.GetMissionInfo(targetStarId);
            if (missionInfo != null)
                missionData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionData(missionInfo.missionId);
            if (missionData != null && missionInfo != null)
            {
                gotoShowContent = true;
                this.nowSelectTab = missionData.group;
            }
        }
        // The title is set before the entry delay so it is correct while the entry effect plays.
        this.ResetTitleText(this.nowSelectTab);
        this.SetJoystickHintsShow(false);
        // Runs after WaitEntryEffect has hidden the interactive parts and waited
        // entryEffectDuration.
        this.WaitEntryEffect(delegate
        {
            this.windowListObj.SetActive(true);
            this.zoneGridTrans.gameObject.SetActive(true);
            this.missionContentCtrl.ShowOff();
            this.closeBtn.SetActive(true);
            this.blockObj.SetActive(false);
            this.blockMissionObj.SetActive(false);
            this.missionItemTutorial.SetActive(false);
            this.missionAcceptBtnTutorial.SetActive(false);
            this.switchBtn.SetActive(true);
            this.ResetSwitchBtn(false);
            this.closeCallback = callback;
            this.switchTitleObj.SetActive(true);
            this.SetJoystickHintsShow(true);
            if (gotoShowContent)
            {
                // Must come before OnMissionItemClick, which returns early while enablePlayCtrl is
                // false.
                this.enablePlayCtrl = true;
                this.OnMissionItemClick(missionData, missionInfo);
                this.closeCallback = callback;
            }
            else
            {
                // Totals new missions across all arrays; arrays holding 2, 0 and 1 give 3, which
                // takes the reveal path.
                int newMissionCnt = 0;
                for (int i = 0; i < newMissions.Length; i++)
                {
                    newMissionCnt += newMissions[i].Count;
                }
                if (newMissionCnt != 0)
                {
                    if (null != this.titleTextEffect.tweener)
                    {
                        this.titleTextEffect.tweener.Kill(false);
                    }
                    // Regroups the new missions by group and series so the coroutine can reveal
                    // one group at a time; the coroutine re-enables input when it finishes.
                    Dictionary<EnumStarGroup, Dictionary<string, List<MissionInfo>>> addMissions = this.ConvertOldInfoToNewInfo(newMissions);
                    base.StartCoroutine(this.EffectNewMission(addMissions));
                }
                else
                {
                    // With nothing new, Main is shown in entry mode: zones at full alpha with no
                    // effect, and the scroll reset to the bottom.
                    this.ResetTab(EnumStarGroup.Main, true, true, true, null);
                    this.enablePlayCtrl = true;
                }
            }
        });
    }

    /// <summary>
    /// Builds an empty series map for every group in addMissionOrder; a repeated group gets only
    /// one map. It then files each mission under its data's group and series. For example, two Main
    /// missions of series A and one Sub mission of series B give Main: {A: [m1, m2]} and Sub: {B:
    /// [m3]}. A mission without data, or whose group is not listed, is skipped. A group that
    /// receives nothing keeps an empty map, which EffectNewMission skips.
    /// </summary>
    private Dictionary<EnumStarGroup, Dictionary<string, List<MissionInfo>>> ConvertOldInfoToNewInfo(List<MissionInfo>[] oldInfo)
    {
        Dictionary<EnumStarGroup, Dictionary<string, List<MissionInfo>>> groupInfos = new Dictionary<EnumStarGroup, Dictionary<string, List<MissionInfo>>>();
        for (int i = 0; i < this.addMissionOrder.Length; i++)
        {
            EnumStarGroup group = this.addMissionOrder[i];
            Dictionary<string, List<MissionInfo>> seriesInfos;
            if (!groupInfos.TryGetValue(group, out seriesInfos))
            {
                seriesInfos = new Dictionary<string, List<MissionInfo>>();
                groupInfos.Add(group, seriesInfos);
            }
        }
        for (int j = 0; j < oldInfo.Length; j++)
        {
            for (int k = 0; k < oldInfo[j].Count; k++)
            {
                MissionInfo missionInfo = oldInfo[j][k];
                MissionData missionData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionData(missionInfo.missionId);
                Dictionary<string, List<MissionInfo>> seriesInfos;
                if (missionData != null && groupInfos.TryGetValue(missionData.group, out seriesInfos))
                {
                    List<MissionInfo> seriesMissions;
                    if (!seriesInfos.TryGetValue(missionData.series, out seriesMissions))
                    {
                        seriesMissions = new List<MissionInfo>();
                        seriesInfos.Add(missionData.series, seriesMissions);
                    }
                    seriesMissions.Add(missionInfo);
                }
            }
        }
        return groupInfos;
    }

    /// <summary>
    /// Shows the list of the groups that hold the given done missions and plays the done effect on
    /// the first done item. It then fades to black and ends, passing through End to the caller's
    /// callback.
    /// </summary>
    public void ShowDone(List<MissionInfo> doneMissions, Action callback)
    {
        this.enablePlayCtrl = false;
        this.cacheGameObj.SetActive(true);
        // Uses the NOENTRY trigger and sets up at once instead of waiting for entryEffectDuration
        // as Show does.
        this.animator.SetTrigger("NOENTRY");
        this.closeBtn.SetActive(false);
        this.mapCtrl.Show(false, 0, false);
        this.missionTabObj.SetActive(false);
        this.SetJoystickHintsShow(false);
        this.windowListObj.SetActive(true);
        this.zoneGridTrans.gameObject.SetActive(true);
        this.missionContentCtrl.ShowOff();
        // The block object stays on and the close button hidden, and enablePlayCtrl stays false,
        // so nothing can be used while the done effect plays.
        this.blockObj.SetActive(true);
        this.closeCallback = callback;
        this.switchBtn.SetActive(true);
        this.ResetSwitchBtn(false);
        this.switchTitleObj.SetActive(true);
        // Calls ResetTab for each group in setMissionTabs that holds a done mission, in order.
        // Each call clears missionZones, so only the last matching group's zones remain for the
        // scan below.
        for (int i = 0; i < this.setMissionTabs.Length; i++)
        {
            for (int j = 0; j < doneMissions.Count; j++)
            {
                MissionData missionData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionData(doneMissions[j].missionId);
                if (missionData != null && this.setMissionTabs[i].Equals(missionData.group))
                {
                    this.ResetTab(this.setMissionTabs[i], true, false, false, doneMissions);
                    PlatformControllerManager.Instance.CleanSelectObj();
                    break;
                }
            }
        }
        // Counts one row per zone header plus one per item, the same measure EffectNewMission uses
        // for scroll targets.
        int totalRowCnt = 0;
        int itemsPassed = 0;
        for (int k = 0; k < this.missionZones.Count; k++)
        {
            totalRowCnt++;
            totalRowCnt += this.missionZones[k].items.Count;
        }
        bool onlyZone = false;
        for (int l = 0; l < this.missionZones.Count && !onlyZone; l++)
        {
            List<UIMissionItemBase> items = this.missionZones[l].items;
            int m = 0;
            while (m < items.Count)
            {
                UIMissionItemBase missItem = items[m];
                // Only the first done item found gets the effect: the break leaves this zone's
                // loop and onlyZone stops the zone loop.
                if (doneMissions.Contains(missItem.missionInfo))
                {
                    // EffectDone 到上方的範圍
                    if (totalRowCnt != 0)
                    {
                        // Rows count one per zone header plus one per item, but itemsPassed counts
                        // only the items passed. With two zones of three items each, totalRowCnt is
                        // 8; a done item second in the first zone gives itemsPassed = 1 and a
                        // position of (8 - 1) / 8 = 0.875, near the top.
                        this.scrollRect.verticalNormalizedPosition = (float)(totalRowCnt - itemsPassed) / totalRowCnt;
                    }
                    onlyZone = true;
                    // After the item's done effect, waits 1 s, fades to black over 0.3 s and then
                    // calls End, but only when a close callback was given.
                    missItem.EffectDone(delegate
                    {
                        if (null != this.closeCallback)
                        {
                            base.StartCoroutine(TSUtil.WaitForSeconds(1f, delegate
                            {
                                TSRootBehaviour<UIRootController>.Instance.FadeToBlack(true, 0.3f, delegate
                                {
                                    this.End();
                                }, true);
                            }));
                        }
                    });
                    break;
                }
                // Counts items in every zone scanned before the done item, not only in its own
                // zone.
                itemsPassed++;
                m++;
            }
        }
        // When no done item is on screen, the fade and End happen at once, without the 1 s wait.
        if (!onlyZone && null != this.closeCallback)
        {
            TSRootBehaviour<UIRootController>.Instance.FadeToBlack(true, 0.3f, delegate
            {
                this.End();
            }, true);
        }
    }

    /// <summary>
    /// Activates the dialog, hides the close button, map, tabs, list and switch, and runs the
    /// callback after entryEffectDuration (0.45 s by default).
    /// </summary>
    private void WaitEntryEffect(Action callback)
    {
        this.cacheGameObj.SetActive(true);
        this.closeBtn.SetActive(false);
        this.mapCtrl.Show(false, 0, false);
        this.missionTabObj.SetActive(false);
        this.windowListObj.SetActive(false);
        this.switchBtn.SetActive(false);
        base.StartCoroutine(TSUtil.WaitForSeconds(this.entryEffectDuration, delegate
        {
            callback();
        }));
    }

    /// <summary>
    /// Reveals new missions one group at a time, waiting for each group's sequence to finish before
    /// building the next. The close button stays hidden and the block object stays on throughout,
    /// and both are restored at the end.
    /// </summary>
    private IEnumerator EffectNewMission(Dictionary<EnumStarGroup, Dictionary<string, List<MissionInfo>>> addMissions)
    {
        this.closeBtn.SetActive(false);
        this.blockObj.SetActive(true);
        foreach (KeyValuePair<EnumStarGroup, Dictionary<string, List<MissionInfo>>> starGroup in addMissions)
        {
            // A group whose series maps hold no missions is skipped entirely and its tab is never
            // built.
            int newCnt = 0;
            foreach (KeyValuePair<string, List<MissionInfo>> newSeries in starGroup.Value)
            {
                newCnt += newSeries.Value.Count;
            }
            if (newCnt != 0)
            {
                // Builds the group's tab with items hidden, so AddMissionZone leaves each zone at
                // alpha 0 for the effects below.
                this.ResetTab(starGroup.Key, false, true, false, null);
                Dictionary<string, List<MissionInfo>> allMissionInfos = Singleton<SaveInfoManager>.Instance.GetMissionInfos(starGroup.Key);
                // For Main, when a saved series has as many missions as its new list, that whole
                // series is new. The map then plays its new effect for the current mission, holds
                // 1.5 s and hides. The break limits this to once per group.
                if (starGroup.Key == EnumStarGroup.Main)
                {
                    foreach (KeyValuePair<string, List<MissionInfo>> playerMissionSeries in allMissionInfos)
                    {
                        Dictionary<string, List<MissionInfo>> serires = starGroup.Value;
                        List<MissionInfo> newMissions = null;
                        if (serires.TryGetValue(playerMissionSeries.Key, out newMissions) && playerMissionSeries.Value.Count == newMissions.Count)
                        {
                            yield return this.mapCtrl.EffectNew((int)Singleton<SaveInfoManager>.Instance.playerInfo.currentMission).WaitForCompletion();
                            yield return new WaitForSeconds(1.5f);
                            this.mapCtrl.Show(false, 0, false);
                            break;
                        }
                    }
                }
                Sequence seq = DOTween.Sequence();
                // The total row count for this group; each new item's scroll target is its row
                // within it.
                int totalRowCnt = 0;
                for (int k = 0; k < this.missionZones.Count; k++)
                {
                    totalRowCnt++;
                    totalRowCnt += this.missionZones[k].items.Count;
                }
                // The sequence opens with 0.7 s and closes with another 0.7 s around the zone and
                // item effects.
                seq.AppendInterval(0.7f);
                int nowRowCnt = 0;
                for (int i = 0; i < this.missionZones.Count; i++)
                {
                    nowRowCnt++;
                    // Every zone is set to full alpha while the sequence is being built, before it
                    // starts playing.
                    this.missionZones[i].SetAlpha(1f);
                    Dictionary<string, List<MissionInfo>> serires = starGroup.Value;
                    List<MissionInfo> newMissions = null;
                    if (serires.TryGetValue(this.missionZones[i].series, out newMissions))
                    {
                        bool newZone = false;
                        List<UIMissionItemBase> missionItems = this.missionZones[i].items;
                        List<MissionInfo> playerMissions = null;
                        // A zone counts as new when the saved list for its series has as many
                        // entries as the new list, that is, every mission in it is new.
                        if (allMissionInfos.TryGetValue(this.missionZones[i].series, out playerMissions) && playerMissions.Count == newMissions.Count)
                        {
                            newZone = true;
                        }
                        if (newZone)
                        {
                            seq.AppendCallback(delegate
                            {
                                TSRootBehaviour<AudioController>.Instance.PlayAudioMission(AudioMission.AudioCallType.Mission_NewItem);
                            });
                            seq.Append(this.missionZones[i].EffectIn().OnUpdate(delegate
                            {
                                // Each update closes 20% of the gap to the bottom: from 1 the
                                // position goes to 0.8, then 0.64, then 0.512.
                                this.scrollRect.verticalNormalizedPosition = Mathf.Lerp(this.scrollRect.verticalNormalizedPosition, 0f, 0.2f);
                            }));
                            seq.AppendCallback(delegate
                            {
                                Canvas.ForceUpdateCanvases();
                            });
                            seq.AppendInterval(0.3f);
                        }
                        int j = 0;
                        while (j < missionItems.Count)
                        {
                            nowRowCnt++;
                            UIMissionItemBase missItem = missionItems[j];
                            if (newMissions.Contains(missItem.missionInfo))
                            {
                                seq.AppendCallback(delegate
                                {
                                    TSRootBehaviour<AudioController>.Instance.PlayAudioMission(AudioMission.AudioCallType.Mission_NewItem);
                                });
                                if (totalRowCnt != 0)
                                {
                                    int rowCnt = nowRowCnt;
                                    seq.Append(missItem.EffectIn().OnUpdate(delegate
                                    {
                                        // Row position runs from 1 at the top to 0 at the bottom.
                                        // With 8 rows in all and the fourth row new, the scroll
                                        // eases toward (8 - 4) / 8 = 0.5. The lambda reads the
                                        // row counted when it is appended.
                                        float targetPos = (float)(totalRowCnt - rowCnt) / totalRowCnt;
                                        this.scrollRect.verticalNormalizedPosition = Mathf.Lerp(this.scrollRect.verticalNormalizedPosition, targetPos, 0.2f);
                                    }));
                                }
                                seq.AppendCallback(delegate
                                {
                                    Canvas.ForceUpdateCanvases();
                                });
                            }
                            j++;
                        }
                    }
                }
                seq.AppendInterval(0.7f);
                // Waiting here makes the next group's ResetTab wait until this group's reveal has
                // finished.
                yield return seq.WaitForCompletion();
            }
        }
        this.closeBtn.SetActive(true);
        this.blockObj.SetActive(false);
        this.dynamicScrollBar.UpdateScrollBar(false);
        // The new-item tutorial step starts after the reveal: it shows its overlay and block and
        // fires once.
        if (null != this.missionTutorialNewItemEffectEndCallback)
        {
            this.blockMissionObj.SetActive(true);
            this.missionItemTutorial.SetActive(true);
            this.missionTutorialNewItemEffectEndCallback();
            this.missionTutorialNewItemEffectEndCallback = null;
        }
        this.enablePlayCtrl = true;
        yield break;
    }

    /// <summary>
    /// Unknown groups fall through to the Main title; returns the text now set.
    /// </summary>
    private string ResetTitleText(EnumStarGroup showTab)
    {
        switch (showTab)
        {
            case EnumStarGroup.Main:
            default:
                this.titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIMissionList_Title_Main");
                break;
            case EnumStarGroup.Sub:
                this.titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIMissionList_Title_Side");
                break;
            case EnumStarGroup.Iap:
                this.titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIMissionList_Title_Shop");
                break;
        }
        return this.titleText.text;
    }

    /// <summary>
    /// Ends and clears the current zones, then builds one zone per saved series of the group. It
    /// marks the matching tab as selected, shows the no-data object when no mission passes the
    /// filter, and moves controller selection.
    /// </summary>
    private void ResetTab(EnumStarGroup showTab, bool isShowItems = true, bool isResetScrollBar = false, bool isEntry = false, List<MissionInfo> doneMissions = null)
    {
        this.missionTabObj.SetActive(true);
        this.tabNoData.SetActive(false);
        this.nowSelectTab = showTab;
        this.ResetTitleText(showTab);
        for (int i = 0; i < this.missionZones.Count; i++)
        {
            this.missionZones[i].End();
        }
        this.missionZones.Clear();
        int shownMissionCnt = 0;
        Dictionary<string, List<MissionInfo>> missionInfos = Singleton<SaveInfoManager>.Instance.GetMissionInfos(this.nowSelectTab);
        GameObject lastObj = null;
        foreach (KeyValuePair<string, List<MissionInfo>> missionList in missionInfos)
        {
            shownMissionCnt += this.AddMissionZone(missionList.Key, missionList.Value, isShowItems, isEntry, doneMissions, ref lastObj);
        }
        for (int j = 0; j < this.missionTabs.Count; j++)
        {
            if (this.missionTabs[j].tab == this.nowSelectTab)
            {
                this.missionTabs[j].SetSelect(true);
            }
            else
            {
                this.missionTabs[j].SetSelect(false);
            }
        }
        if (shownMissionCnt == 0)
        {
            this.tabNoData.SetActive(true);
        }
        if (isResetScrollBar)
        {
            // Waits until the end of the frame, then sets position 0, which is the bottom of a
            // ScrollRect, and forces a canvas update.
            base.StartCoroutine(TSUtil.WaitForEndOfFrame(delegate
            {
                this.scrollRect.verticalNormalizedPosition = 0f;
                Canvas.ForceUpdateCanvases();
            }));
        }
        this.dynamicScrollBar.UpdateScrollBar(!isShowItems);
        this.scrollMouseWheel.Reset();
        // lastObj ends as the last item of the last zone that had items; without one, controller
        // selection goes to the close button.
        if (null != lastObj)
        {
            PlatformControllerManager.Instance.SetSelectObject(lastObj);
        }
        else
        {
            PlatformControllerManager.Instance.SetSelectObject(this.closeBtn);
        }
    }

    /// <summary>
    /// Returns how many of the series' missions the zone shows after filtering. An empty list only
    /// logs a warning and takes no zone from the pool.
    /// </summary>
    private int AddMissionZone(string zoneText, List<MissionInfo> infos, bool isShowItems, bool isEntry, List<MissionInfo> doneMissions, ref GameObject lastObj)
    {
        if (infos.Count <= 0)
        {
            Debug.LogWarning("AddMissionZone Infos count = 0 " + zoneText);
            return 0;
        }
        UIMissionZoneBase zone = this.zonePool.GetPoolObject<UIMissionZoneBase>();
        zone.transform.SetParent(this.zoneGridTrans);
        zone.gameObject.SetActive(true);
        
        int filteredMissionCnt = zone.Init(this.itemPool, zoneText, infos, isShowItems, isEntry, this.isShowIncomplete, new Action<MissionData, MissionInfo>(this.OnMissionItemClick), doneMissions, new Action<GameObject>(this.OnMissionItemSelect));
        if (zone.items.Count > 0)
        {
            // lastObj is updated before the filtered count is checked, so it can point into a zone
            // that is then deactivated.
            lastObj = zone.items[zone.items.Count - 1].gameObject;
        }
        // A zone that filters every mission out is deactivated and not added to missionZones.
        if (filteredMissionCnt == 0)
        {
            zone.gameObject.SetActive(false);
            return filteredMissionCnt;
        }
        // Entry mode shows the zone at once, a normal rebuild plays its effect-in, and a hidden
        // rebuild leaves it transparent for EffectNewMission to reveal.
        if (isEntry)
        {
            zone.SetAlpha(1f);
        }
        else if (isShowItems)
        {
            zone.EffectIn();
        }
        else
        {
            zone.SetAlpha(0f);
        }
        this.missionZones.Add(zone);
        return filteredMissionCnt;
    }

    /// <summary>
    /// Stores the callbacks for each tutorial step. They fire in this order: end of the new-mission
    /// reveal, first item touch, description close, map close, content close, and dialog close.
    /// Submit is registered so OnTutorialNext can advance steps from a controller.
    /// </summary>
    public void MissionTutorialInit(Action effectNewMissionCallback, Action touchNewItemEndCallback, Action itemDescEndCallback, Action itemMapEndCallback, Action itemCloseCallback, Action closeMissionCallback)
    {
        this.missionTutorialNewItemEffectEndCallback = effectNewMissionCallback;
        this.missionTutorialNewItemTouchCallback = touchNewItemEndCallback;
        this.missionTutorialItemDescEndCallback = itemDescEndCallback;
        this.missionTutorialItemMapEndCallback = itemMapEndCallback;
        this.missionTutorialItemCloseCallback = itemCloseCallback;
        this.missionTutorialCloseMissionCallback = closeMissionCallback;
        PlatformControllerManager.Instance.RegisterOnSubmit(new Action<bool>(this.OnTutorialNext));
    }

    /// <summary>
    /// Hides every tutorial overlay, drops all pending steps and unregisters the submit handler, so
    /// normal input rules apply again.
    /// </summary>
    public void MissionTutorialEnd()
    {
        this.blockMissionObj.SetActive(false);
        this.missionItemTutorial.SetActive(false);
        this.missionDescriptionTutorial.SetActive(false);
        this.missionMapTutorial.SetActive(false);
        this.missionAcceptBtnTutorial.SetActive(false);
        this.missionTutorialNewItemEffectEndCallback = null;
        this.missionTutorialNewItemTouchCallback = null;
        this.missionTutorialItemDescEndCallback = null;
        this.missionTutorialItemMapEndCallback = null;
        this.missionTutorialItemCloseCallback = null;
        this.missionTutorialCloseMissionCallback = null;
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.DeregisterOnSubmit(new Action<bool>(this.OnTutorialNext));
        }
    }

    /// <summary>
    /// Reached from OnSMExit after the EXIT animation or from ShowDone's fade. It hides the dialog,
    /// then fires closeCallback, then the tutorial close step once.
    /// </summary>
    private void End()
    {
        this.cacheGameObj.SetActive(false);
        if (null != this.closeCallback)
        {
            this.closeCallback();
        }
        if (null != this.missionTutorialCloseMissionCallback)
        {
            this.missionTutorialCloseMissionCallback();
            this.missionTutorialCloseMissionCallback = null;
        }
    }

    /// <summary>
    /// Hides the panels and sets the EXIT trigger; End runs later, when the animator leaves the
    /// EXIT state.
    /// </summary>
    private void CloseBtnClick()
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioMission(AudioMission.AudioCallType.Mission_BtnClose);
        Action closeAction = delegate
        {
            Singleton<AnalyticManager>.Instance.SendSpaceMissionClose();
            this.closeBtn.SetActive(false);
            this.mapCtrl.Show(false, 0, false);
            this.missionTabObj.SetActive(false);
            this.windowListObj.SetActive(false);
            this.missionContentCtrl.ShowOff();
            this.switchBtn.SetActive(false);
            this.SetJoystickHintsShow(false);
            this.animator.SetTrigger("EXIT");
        };
        closeAction();
    }

    /// <summary>
    /// The sound always plays, but the view changes only in content view. Leaving it fires the
    /// pending content-close tutorial step, then rebuilds the current tab without resetting the
    /// scroll.
    /// </summary>
    private void CloseContentClick()
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioMission(AudioMission.AudioCallType.Content_BtnClose);
        if (this.isMissionContent)
        {
            if (null != this.missionTutorialItemCloseCallback)
            {
                this.missionAcceptBtnTutorial.SetActive(false);
                this.missionTutorialItemCloseCallback();
                this.missionTutorialItemCloseCallback = null;
            }
            this.isMissionContent = false;
            this.zoneGridTrans.gameObject.SetActive(true);
            this.SetJoystickHintsShow(true);
            this.ResetTab(this.nowSelectTab, true, false, false, null);
            this.scrollBarObj.SetActive(true);
            this.missionContentCtrl.ShowOff();
            this.switchTitleObj.SetActive(true);
            this.enablePlayCtrl = false; // 因为进入 InGame 前会关闭任务列表, 在退出任务列表时同时进入 InGame, 如果玩家很快单击任务列表就会导致第二次能够进入任务界面
            // Turns input back on 0.1 s later, so a fast second click cannot open content again
            // right away.
            base.StartCoroutine(TSUtil.WaitForSeconds(0.1f, delegate
            {
                this.enablePlayCtrl = true;
            }));
        }
    }

    /// <summary>
    /// Sets the filter flag and its label; the animator's SWITCH bool is true when all missions are
    /// shown.
    /// </summary>
    private void ResetSwitchBtn(bool isIncomplete)
    {
        this.isShowIncomplete = isIncomplete;
        if (isIncomplete)
        {
            this.switchTitleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIMissionList_Status_Incomplete");
        }
        else
        {
            this.switchTitleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIMissionList_Status_All");
        }
        this.switchAnimator.SetBool("SWITCH", !this.isShowIncomplete);
    }

    /// <summary>
    /// Hints appear only under joystick control; a request to hide them always applies.
    /// </summary>
    private void SetJoystickHintsShow(bool isShow)
    {
        if (isShow && Singleton<PlatformControllerManager>.Instance.nowControl != EnumPlatformControl.JOYSTICK)
        {
            isShow = false;
        }
        this.joystickNextTab.SetActive(isShow);
        this.joystickLastTab.SetActive(isShow);
        this.joystickSwitch.SetActive(isShow);
    }

    /// <summary>
    /// Ignored while input is disabled. Otherwise it replaces the list with the content panel for
    /// this mission and hides tabs, scroll bar, switch title and hints.
    /// </summary>
    private void OnMissionItemClick(MissionData data, MissionInfo info)
    {
        if (!this.enablePlayCtrl)
        {
            return;
        }
        TSRootBehaviour<AudioController>.Instance.PlayAudioMission(AudioMission.AudioCallType.MissionItem_Click);
        this.isMissionContent = true;
        this.zoneGridTrans.gameObject.SetActive(false);
        this.scrollBarObj.SetActive(false);
        this.missionContentCtrl.Show(data, info);
        this.missionTabObj.SetActive(false);
        this.switchTitleObj.SetActive(false);
        this.SetJoystickHintsShow(false);
        // Tutorial
        if (null != this.missionTutorialNewItemTouchCallback)
        {
            this.missionContentCtrl.isTutorial = true;
            this.blockMissionObj.SetActive(false);
            this.missionItemTutorial.SetActive(false);
            this.missionDescriptionTutorial.SetActive(true);
            tutorialWaitSec = 1.000f;
            this.missionTutorialNewItemTouchCallback();
            this.missionTutorialNewItemTouchCallback = null;
        }
    }

    /// <summary>
    /// Only joystick selection scrolls the chosen item into the centre; pointer selection leaves
    /// the scroll alone.
    /// </summary>
    private void OnMissionItemSelect(GameObject item)
    {
        if (PlatformControllerManager.Instance.nowControl != EnumPlatformControl.JOYSTICK)
        {
            return;
        }
        this.scrollRectEnsureVisible.CenterOnItem(item.transform as RectTransform);
    }

    private void OnMissionTabClick(UIMissionTabBase tab)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioMission(AudioMission.AudioCallType.Mission_Tab);
        // A tab click resets the scroll to the bottom, unlike the controller tab shortcuts.
        this.ResetTab(tab.tab, true, true, false, null);
    }

    private void OnCloseBtnClick(GameObject obj)
    {
        // While the content-close tutorial step is pending, the close button does nothing.
        if (null != this.missionTutorialItemCloseCallback)
        {
            return;
        }
        this.CloseBtnClick();
    }

    /// <summary>
    /// Toggles between all and incomplete missions and rebuilds the current tab with the scroll
    /// reset.
    /// </summary>
    private void OnSwitchBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioMission(AudioMission.AudioCallType.Mission_Tab);
        this.ResetSwitchBtn(!this.isShowIncomplete);
        this.ResetTab(this.nowSelectTab, true, true, false, null);
    }

    /// <summary>
    /// Starts the chosen mission: it adds a hint for its star, resets the detector and HUD target,
    /// shows loading and sends analytics. CloseContentClick comes before CloseBtnClick, so the
    /// content-close tutorial step fires and the list state is restored before the exit animation
    /// starts.
    /// </summary>
    private void OnContentBtnYesClick(MissionData data, MissionInfo info)
    {
        Singleton<HintV2Manager>.Instance.AddNewHintV2(info.starId, data.missionGroup);
        TSRootBehaviour<GameController>.Instance.spaceCtrl.ResetDetector();
        UIHUDController spaceHUDCtrl = TSRootBehaviour<UIRootController>.Instance.spaceHUDCtrl;
        spaceHUDCtrl.ResetHUDTarget();
        spaceHUDCtrl.targetCtrl.ShowLoading();
        Singleton<AnalyticManager>.Instance.SendGameMissionStart();
        this.CloseContentClick();
        this.CloseBtnClick();
    }

    private void OnContentBtnNoClick()
    {
        // During the content-close tutorial step the No button cannot leave the content view.
        if (null != this.missionTutorialItemCloseCallback)
        {
            return;
        }
        this.CloseContentClick();
    }

    private void OnItemDescTutorialClick(GameObject obj)
    {
        // Accepted only after the 1 s wait and only while the description step is pending. It
        // moves to the map overlay and starts a new 1 s wait.
        if (this.tutorialWaitSec <= 0f && null != this.missionTutorialItemDescEndCallback)
        {
            this.missionDescriptionTutorial.SetActive(false);
            this.missionMapTutorial.SetActive(true);
            this.tutorialWaitSec = 1.000f;
            this.missionTutorialItemDescEndCallback();
            this.missionTutorialItemDescEndCallback = null;
        }
    }

    private void OnItemMapTutorialClick(GameObject obj)
    {
        // Accepted only after the wait and while the map step is pending. It shows the
        // accept-button overlay and clears the content panel's tutorial flag 1 s later.
        if (this.tutorialWaitSec <= 0f && null != this.missionTutorialItemMapEndCallback)
        {
            base.StartCoroutine(TSUtil.WaitForSeconds(1f, delegate
            {
                this.missionContentCtrl.isTutorial = false;
            }));
            this.missionMapTutorial.SetActive(false);
            this.missionAcceptBtnTutorial.SetActive(true);
            this.missionTutorialItemMapEndCallback();
            this.missionTutorialItemMapEndCallback = null;
        }
    }

    private void OnSMExit(AnimatorStateInfo info)
    {
        // Only leaving the EXIT state ends the dialog; exits from other states are ignored.
        if (info.IsName("EXIT"))
        {
            this.End();
        }
    }
}
