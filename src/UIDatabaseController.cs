/*
 * Builds and runs the collection database panel. On the first Show it creates a tab button for
 * each entry of tabOrders except Iap, and for each tab one zone per distinct series, all under the
 * same zone container. SetTab marks the chosen tab selected, shows only that tab's zones and
 * writes its found/total score into the title. Show refreshes every item from save data and saves
 * when any item was newly found. Back, database and tab-cycle inputs are hooked in OnEnable and
 * released in OnDisable. Closing restores the cursor and selection pushed on first Show, runs the
 * close callback and destroys the panel.
 */
#define DEF_DISABLE_DEBUGLOG

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIDatabaseController : MonoBehaviour
{
    public GameObject closeBtn;
    public Text titleText;
    public Text titleScoreText;
    public Animator animator;
    public UGUIScrollMouseWheel scrollMouseWheel;
    public Scrollbar scrollbar;

    [Header("Tab")]
    public Transform tabTrans;
    public GameObject tabPrefab;
    /// <summary>
    /// Tab order used for next/previous navigation; Init fills it in tabOrders order with Iap left
    /// out.
    /// </summary>
    private IList<EnumStarGroup> tabs = new List<EnumStarGroup>();

    [Header("Zone")]
    public Transform girdZoneTrans;
    public GameObject zonePrefab;

    [Header("ScrollRectEnsureVisible")]
    public ScrollRectEnsureVisible scrollRectEnsureVisible;

    public EnumStarGroup startTab;    
    public EnumStarGroup[] tabOrders;
    /// <summary>
    /// Maps each created tab button to its zones keyed by series name; SetTab, UpdateZones and
    /// ResetSelectableObject all walk this map.
    /// </summary>
    private Dictionary<UIDatabaseTabBase, Dictionary<string, UIDatabaseZoneBase>> allDatas = new Dictionary<UIDatabaseTabBase, Dictionary<string, UIDatabaseZoneBase>>();
    /// <summary>
    /// Set once Init has run, so tabs and zones are built only on the first Show.
    /// </summary>
    private bool isInit;
    /// <summary>
    /// Read by CloseBtnClick; it is false for a short time after each Show(true).
    /// </summary>
    private bool enableClose;
    /// <summary>
    /// Currently shown tab; it starts as startTab and survives hide/show cycles, so reopening
    /// returns to the last tab viewed.
    /// </summary>
    private EnumStarGroup nowTab;
    /// <summary>
    /// Only replaced when Show gets a non-null callback, so a later Show without one keeps the
    /// earlier callback.
    /// </summary>
    private Action closeCallback;

    //Cache Cursor
    private bool cursorAct;

    private void Awake()
    {
        // The close button reacts to both click and submit events, so a confirm input closes the
        // panel as well as a pointer click.
        EventTriggerListener.Get(closeBtn).onClick = OnCloseBtnClick;
        EventTriggerListener.Get(closeBtn).onSubmit = OnCloseBtnClick;
    }

    private void OnEnable()
    {
        // Back, database and tab-cycle inputs are hooked only while the panel is active, so they
        // stop once it is hidden or destroyed.
        PlatformControllerManager.Instance.RegisterOnBackDown(OnBack);
        PlatformControllerManager.Instance.onDatabaseDown += OnBack;
        PlatformControllerManager.Instance.onNextTab += OnNextTab;
        PlatformControllerManager.Instance.onLastTab += OnLastTab;
    }

    private void OnDisable()
    {
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.DeregisterOnBackDown(OnBack);
        }
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.onDatabaseDown -= OnBack;
        }
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.onNextTab -= OnNextTab;
        }
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.onLastTab -= OnLastTab;
        }
    }

    /// <summary>
    /// Back and database inputs both go through the same close path; the isDown argument is
    /// ignored.
    /// </summary>
    private void OnBack(bool isDown)
    {
        CloseBtnClick();
    }

    private void OnNextTab(bool isDown)
    {
        // Finds the current tab's index; if nowTab is not in tabs, tabIndex stays -1 and becomes 0,
        // so next-tab jumps to the first tab.
        var tabIndex = -1;
        for (var i = 0; i < tabs.Count; i++)
        {
            if (nowTab != tabs[i]) continue;
            tabIndex = i;
            break;
        }
        // With tabs [Main, Sub, Memory] and nowTab Sub, the index goes from 1 to 2 and Memory is
        // selected; from Memory it becomes 3, out of range, so nothing changes and there is no
        // wraparound.
        tabIndex++;
        if (tabIndex >= 0 && tabIndex < tabs.Count)
        {
            SetTab(tabs[tabIndex]);
        }
    }

    private void OnLastTab(bool isDown)
    {
        // If nowTab is not found, tabIndex goes from -1 to -2 and previous-tab does nothing.
        var tabIndex = -1;
        for (var i = 0; i < tabs.Count; i++)
        {
            if (nowTab != tabs[i]) continue;
            tabIndex = i;
            break;
        }
        // From the first tab the index becomes -1 and the call does nothing, so there is no
        // backward wraparound either.
        tabIndex--;
        if (tabIndex >= 0 && tabIndex < tabs.Count)
        {
            SetTab(tabs[tabIndex]);
        }
    }

    /// <summary>
    /// Every tab's zones are instantiated here at once, not when a tab is first opened; SetTab
    /// later only toggles their visibility.
    /// </summary>
    private void Init()
    {
        allDatas = new Dictionary<UIDatabaseTabBase, Dictionary<string, UIDatabaseZoneBase>>();
        tabs.Clear();

        // 遍歷所有子區塊資料
        for(var i = 0; i < tabOrders.Length; i++)
        {
            try
            {
                var tab = tabOrders[i];
                // Iap entries get no tab button, no zones and no place in tabs.
                if (tab.Equals(EnumStarGroup.Iap))
                    continue;
                // 子區塊物件生成
                var subTabObj = TSUtil.InstantiateForUGUI(tabPrefab, tabTrans);
                var subTabBase = subTabObj.GetComponent<UIDatabaseTabBase>();
                // The tab button reports clicks back through OnTabClick.
                subTabBase.Init(tab, OnTabClick);
                tabs.Add(tabOrders[i]);

                // 子區塊底下內容物件生成
                var zoneDict = new Dictionary<string, UIDatabaseZoneBase>();
                // 資料庫特定標籤底下天體資料
                var allColleDatas = GoogleDataManager.Instance.collectionDataView.GetCollectionDatas(tab);                
                for (var j = 0; j < allColleDatas.Count; j++)
                {
                    // 此系列還沒區塊物件就生成一個(會有重覆系列，跳過不處理)
                    if (zoneDict.ContainsKey(allColleDatas[j].series) == false)
                    {
                        var zoneObj = TSUtil.InstantiateForUGUI(zonePrefab, girdZoneTrans);
                        if (null == zoneObj)
                        {
                            Debug.LogError("UIDatabaseController Init zoneObj null: " + j);
                            continue;
                        }
                        var zoneBase = zoneObj.GetComponent<UIDatabaseZoneBase>();
                        if (null == zoneBase)
                        {
                            Debug.LogError("UIDatabaseController Init zoneBase null: " + j);
                            continue;
                        }
                        // The zone fetches and builds all items of the series from the name alone;
                        // its returned count is not used here, since SetTab reads
                        // completeMissionCnt instead.
                        zoneBase.Init(allColleDatas[j].series, OnItemSelect);
                        zoneDict.Add(allColleDatas[j].series, zoneBase);
                    }
                }
                // Reached only when the whole tab was built without an exception; otherwise the
                // tab is left out of allDatas and the catch logs its index.
                allDatas.Add(subTabBase, zoneDict);
            }
            catch
            {
                Debug.LogError("UIDatabaseController Tab Create Error: " + i);
            }
        }
        scrollMouseWheel.Reset();
        nowTab = startTab;
        isInit = true;
    }

    /// <summary>
    /// Refreshes every item of every tab, shown or hidden, and saves once if any item reported a
    /// new find; UpdateData has already cleared that item's isNew flag, so the save keeps the
    /// change.
    /// </summary>
    public void UpdateZones(bool isEntry)
    {
        var isNewPlanet = false;
        foreach (var tabData in allDatas)
        {
            foreach (var zoneData in tabData.Value)
            {
                if (zoneData.Value.UpdateItemBases(isEntry)) isNewPlanet = true;
            }
        }
        if (isNewPlanet) Singleton<SaveInfoManager>.Instance.SaveGame();
    }

    /// <summary>
    /// With isShow false the title is still updated and the panel is deactivated, and the very
    /// first call still runs Init and joystick setup. With isEntry false the NO_ENTRY trigger plays
    /// on the panel and items and new marks are not force-cleared; the report views reopen the
    /// panel this way.
    /// </summary>
    public void Show(bool isShow, bool isEntry = true, Action callback = null)
    {
        if (callback != null)
        {
            closeCallback = callback;
        }

        if (!isInit)
        {
            Init();
            JoystickStart();
        }
        ResetTitleText(nowTab);
        gameObject.SetActive(isShow);
        if (isShow)
        {
            FixUnityAnimatorBug.SkipAnimatorFirstFrame(animator);
            if (!isEntry)
            {
                animator.SetTrigger("NO_ENTRY");
            }
            // isEntry doubles as resetSelectObj, so reopening after a report keeps the current
            // joystick selection instead of jumping to the first item.
            SetTab(nowTab, isEntry);
            UpdateZones(isEntry);

            // 是否強制要清除NEW
            if (isEntry)
            {
                // UpdateZones has already run, so items get the new state this time; any isNew
                // flag still set in the memory infos is then cleared and saved once.
                var isSave = false;
                foreach (var colInfos in Singleton<SaveInfoManager>.Instance.playerInfo.memoryInfos)
                {
                    for (var i = 0; i < colInfos.Value.Count; i++)
                    {
                        if (colInfos.Value[i].isNew)
                        {
                            colInfos.Value[i].isNew = false;
                            isSave = true;
                        }
                    }
                }
                if (isSave) Singleton<SaveInfoManager>.Instance.SaveGame();
            }

            // CloseBtnClick returns early while this is false, so back, database and close inputs
            // are all ignored until the delay fires.
            enableClose = false;
            // Blocks closing for 0.1 s after opening.
            StartCoroutine(TSUtil.WaitForSeconds(0.1f, () => { enableClose = true; }));
        }
    }

    //Joystick: Method
    private void JoystickStart()
    {
        // Stores the cursor state before disabling it and pushes the selection; JoystickEnd undoes
        // both, so the pair must stay matched, once on first Show and once on close.
        cursorAct = TSRootBehaviour<MainController>.Instance.cursorCtrl.GetAndDisableCursorActive();
        Singleton<PlatformControllerManager>.Instance.PushSelectObject();
    }

    private void JoystickEnd()
    {
        TSRootBehaviour<MainController>.Instance.cursorCtrl.SetCursorActive(cursorAct);
        Singleton<PlatformControllerManager>.Instance.PopSelectObject();
    }

    /// <summary>
    /// Gives joystick focus to the first item of the first non-empty zone the selected tab's map
    /// yields; if the tab has no items or is not found, focus goes to the close button.
    /// </summary>
    private void ResetSelectableObject(EnumStarGroup selTab)
    {
        foreach (var tabData in allDatas)
        {
            if (tabData.Key.tab != selTab) continue;
            foreach (var zoneData in tabData.Value)
            {
                var itemBases = zoneData.Value.itemBases;
                if (itemBases.Count <= 0) continue;
                Singleton<PlatformControllerManager>.Instance.SetSelectObject(itemBases[0].gameObject);
                return;
            }
        }
        Singleton<PlatformControllerManager>.Instance.SetSelectObject(closeBtn);
    }

    //BtnClick: Method
    private void CloseBtnClick()
    {
        if (!enableClose) return;
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.Option_BtnClose);
        // Cursor and selection are restored before the callback runs; destroying the panel then
        // triggers OnDisable, which drops the input hooks.
        JoystickEnd();
        if (closeCallback != null) closeCallback();
        Destroy(gameObject);
    }

    //Other: Method
    private void ResetTitleText(EnumStarGroup tab)
    {
        // Values not listed fall through to the Main title through default.
        switch (tab)
        {
            case EnumStarGroup.Main:
            default:
                titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIDatabase_Title_Main");
                break;
            case EnumStarGroup.Sub:
                titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIDatabase_Title_Side");
                break;
            case EnumStarGroup.Iap:
                titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIDatabase_Title_Shop");
                break;
            case EnumStarGroup.Memory:
                titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIDatabase_Title_Mem");
                break;
        }
    }

    /// <summary>
    /// The score sums completed entries and item counts over the selected tab's zones only; zones
    /// at 3/5 and 1/4 give "4/9". Every other tab is deselected and its zones hidden.
    /// </summary>
    private void SetTab(EnumStarGroup tab, bool resetSelectObj = true)
    {
        nowTab = tab;
        ResetTitleText(tab);

        var allComplete = 0;
        var all = 0;
        foreach (var tabData in allDatas)
        {
            var isZoneAct = false;

            if (tabData.Key.tab == tab)
            {
                isZoneAct = true;
                tabData.Key.SetSelect(true);
            }
            else
            {
                tabData.Key.SetSelect(false);
            }

            foreach (var zoneData in tabData.Value)
            {
                if (isZoneAct)
                {
                    allComplete += zoneData.Value.completeMissionCnt;
                    all += zoneData.Value.itemBases.Count;
                }
                zoneData.Value.gameObject.SetActive(isZoneAct);
            }            
        }
        titleScoreText.text = string.Format("{0}/{1}", allComplete, all);

        if (resetSelectObj)
        {
            ResetSelectableObject(nowTab);
        }

        // The scroll reset waits until the end of the frame, after this frame's zone activations.
        StartCoroutine(TSUtil.WaitForEndOfFrame(() => { scrollMouseWheel.Reset(); }));
    }

    //Click: Method
    private void OnCloseBtnClick(GameObject obj)
    {
        CloseBtnClick();
    }

    private void OnTabClick(UIDatabaseTabBase tabBase)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnOptions);
        // The scrollbar goes back to value 1 before the switch, so the new tab starts from that
        // end of the list.
        scrollbar.value = 1f;
        SetTab(tabBase.tab);
    }

    private void OnItemSelect(GameObject item)
    {
        // Centering runs only under joystick control; mouse or touch selection leaves scrolling
        // alone.
        if (Singleton<PlatformControllerManager>.Instance.nowControl != EnumPlatformControl.JOYSTICK)
            return;
        scrollRectEnsureVisible.CenterOnItem(item.transform as RectTransform);
    }
}
