/*
 * Builds a shop screen from the IAP data table, with each product row placed under one of three
 * category containers and a tab for each container that has children. Awake runs Init once, and
 * the screen only opens when Show is called. Show fetches store product data while a connect
 * overlay blocks input, then fills the rows and picks the joystick focus. SelectTab is the one
 * place that switches which container, restore button and title are shown. Closing, or a finished
 * purchase while a select callback is set, hands control back through a callback and destroys the
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Prime31;

public class UIShopController : TSBaseBehaviour
{
    public GameObject closeBtn;
    public ScrollRect scrollRect;
    public Scrollbar scrollbar;
    public UGUIDynamicScrollbar dynamicScrollBar;
    /// <summary>
    /// Overlay shown while product data is being fetched; while it is active in the hierarchy, the
    /// back and tab hotkeys are ignored.
    /// </summary>
    public GameObject connectBlock;
    public Text titleText;
    public GameObject shopItemPrefab;
    public Transform categoryUnlock;
    public Transform categoryFashion;
    public Transform categoryMisc;
    public Button restoreBtn;
    public Button redeemBtn;

    public GameObject tabPrefab;
    public Transform tabGroupTrans;

    /// <summary>
    /// Tab whose container is visible; set by Init and SelectTab, and read by the hotkeys and
    /// ResetSelectableObject to find the current tab and focus target.
    /// </summary>
    private EnumShopTab nowTab;

    private System.Action closeCallback;
    /// <summary>
    /// When set, a finished purchase with the full game owned closes the shop and passes the IAP id
    /// here instead of calling closeCallback.
    /// </summary>
    private System.Action<string> uiSelectCallback;

    private UGUIScrollMouseWheel scrollMouseWheel;
    private DG.Tweening.Tweener scrollTweener;

    /// <summary>
    /// Cursor state saved by JoystickStart and restored by JoystickEnd; every path that destroys
    /// the shop calls JoystickEnd first so the pair stays balanced.
    /// </summary>
    private bool cursorAct;

    /// <summary>
    /// False until Show runs, and turned off while the redeem input dialog is open, so back and tab
    /// hotkeys cannot act behind it.
    /// </summary>
    private bool enableHotkey;

    public ScrollRectEnsureVisible scrollRectEnsureVisible;

    private List<UIShopTabBase> tabs = new List<UIShopTabBase>();
    private List<UIShopItemBaseCtrl> itemCtrls = new List<UIShopItemBaseCtrl>();


    /// <summary>
    /// Static, so it is shared by all instances; it is true from Awake to OnDestroy and lets
    /// OnRequestProductData ignore a fetch that completes after the shop is gone.
    /// </summary>
    public static bool isInstance = false;


    #region MONO_BEHAVIOR
    /// <summary>
    /// Init runs here, so items and tabs exist before any Show call; the redeem button is hidden
    /// first because Init reads its active state when deciding the Game tab.
    /// </summary>
    void Awake()
    {
        isInstance = true;

        connectBlock.SetActive(false);
        // The close button reacts both to a click and to a submit event, so joystick confirm also
        // closes the shop.
        EventTriggerListener.Get(closeBtn).onClick = OnCloseBtnClick;
        restoreBtn.onClick.AddListener(OnRestoreBtnClick);
        redeemBtn.onClick.AddListener(OnRedeemBtnClick);
        EventTriggerListener.Get(closeBtn).onSubmit = OnCloseBtnClick;
        ShowRedeemBtn(false);
        
        // SelectTab and ResetProducts call Reset on this component, so it is added when the scroll
        // view lacks one.
        scrollMouseWheel = scrollRect.GetComponent<UGUIScrollMouseWheel>();
        if (null == scrollMouseWheel)
        {
            scrollMouseWheel = scrollRect.gameObject.AddComponent<UGUIScrollMouseWheel>();
        }

        Init();
    }

    /// <summary>
    /// These four subscriptions are removed again in OnDisable.
    /// </summary>
    void OnEnable()
    {
        Singleton<PlatformControllerManager>.Instance.RegisterOnBackDown(OnBack);
        Singleton<PlatformControllerManager>.Instance.onShopDown += OnBack;
        Singleton<PlatformControllerManager>.Instance.onNextTab += OnNextTab;
        Singleton<PlatformControllerManager>.Instance.onLastTab += OnLastTab;
    }

    void OnDisable()
    {
        if (Singleton<PlatformControllerManager>.applicationIsInstance)
        {
            Singleton<PlatformControllerManager>.Instance.DeregisterOnBackDown(OnBack);
        }

        if (Singleton<PlatformControllerManager>.applicationIsInstance)
        {
            Singleton<PlatformControllerManager>.Instance.onShopDown -= OnBack;
        }

        if (Singleton<PlatformControllerManager>.applicationIsInstance)
        {
            Singleton<PlatformControllerManager>.Instance.onNextTab -= OnNextTab;
        }

        if (Singleton<PlatformControllerManager>.applicationIsInstance)
        {
            Singleton<PlatformControllerManager>.Instance.onLastTab -= OnLastTab;
        }
    }

    /// <summary>
    /// The isDown flag is not read; any back or shop press closes the shop unless hotkeys are off
    /// or the connect overlay is up.
    /// </summary>
    private void OnBack(bool isDown)
    {
        if (enableHotkey && !connectBlock.activeInHierarchy)
        {
            OnCloseBtnClick(closeBtn);
        }
    }

    /// <summary>
    /// Looks up nowTab's position in tabs, which follow enum order, and moves one step right
    /// without wrapping. With 3 tabs and the current one at index 2, nextIndex is 3 and nothing
    /// happens. If nowTab is not found, nowIndex stays -1, so nextIndex 0 selects the first tab.
    /// </summary>
    private void OnNextTab(bool isDown)
    {
        if (enableHotkey && !connectBlock.activeInHierarchy)
        {
            int nowIndex = -1;
            for (int i = 0; i < tabs.Count; i++)
            {
                if (nowTab == tabs[i].theTab)
                {
                    nowIndex = i;
                    break;
                }
            }

            int nextIndex = nowIndex + 1;            
            if (nextIndex >= 0 && nextIndex < tabs.Count)
            {
                SelectTab(tabs[nextIndex].theTab);
            }
        }
    }

    /// <summary>
    /// Same lookup, stepping left without wrapping: from index 0, nextIndex -1 fails the range
    /// check. If nowTab is not found, nextIndex is -2 and nothing happens.
    /// </summary>
    private void OnLastTab(bool isDown)
    {
        if (enableHotkey && !connectBlock.activeInHierarchy)
        {
            int nowIndex = -1;
            for (int i = 0; i < tabs.Count; i++)
            {
                if (nowTab == tabs[i].theTab)
                {
                    nowIndex = i;
                    break;
                }
            }
            int nextIndex = nowIndex - 1;

            if (nextIndex >= 0 && nextIndex < tabs.Count)
            {
                SelectTab(tabs[nextIndex].theTab);
            }
        }
    }

    void OnDestroy()
    {
        isInstance = false;
    }
    #endregion

    #region INIT
    void Init()
    {
        var shopDatas = Singleton<GoogleDataManager>.Instance.IAPDataView.datas;

        itemCtrls.Clear();
        for (int i = 0; i < shopDatas.Count; i++)
        {
            Transform tempCategory = null;
            // Maps each data entry to its container; an unknown category is logged and leaves
            // tempCategory null, so that entry is skipped.
            switch (shopDatas[i].category)
            {
                case EnumIAPCategory.Unlock:
                    tempCategory = categoryUnlock;
                    break;
                case EnumIAPCategory.Fashion:
                    tempCategory = categoryFashion;
                    break;
                case EnumIAPCategory.Store:
                case EnumIAPCategory.Social:
                    tempCategory = categoryMisc;
                    break;
                default:
                    Debug.LogError("UIShopCtrl category ERROR: " + shopDatas[i].category);
                    break;
            }

            // Unlock and Fashion entries are then cleared as well, so of the mapped entries only
            // Store and Social ones continue, all into categoryMisc.
            switch (shopDatas[i].category)
            {
                case EnumIAPCategory.Unlock:
                case EnumIAPCategory.Fashion:
                    tempCategory = null;
                    break;
            }

            // Only entries of the General version get an item in the shop.
            if (shopDatas[i].version != EnumIAPVersion.General)
            {
                tempCategory = null;
            }

            if (null != tempCategory)
            {
                // The row is instantiated under its container even if it lacks a
                // UIShopItemBaseCtrl; such a row counts as a child for CheckCategoryShow but is
                // never tracked in itemCtrls.
                var itemGo = TSUtil.InstantiateForUGUI(shopItemPrefab, tempCategory);

                var uishopItemBase = itemGo.GetComponent<UIShopItemBaseCtrl>();
                if (null != uishopItemBase)
                {
                    itemCtrls.Add(uishopItemBase);
                    uishopItemBase.Init(
                        shopDatas[i],
                        OnProductBuyDone,
                        false,
                        OnItemSelect
                        );
                }
            }
        }

        tabs.Clear();
        // Walks enum values 0 to MAX-1 in order, so the tabs list, and the hotkey stepping through
        // it, follows enum order. A value that fails to parse is logged and skipped.
        for (int i = 0; i < (int)EnumShopTab.MAX; i++)
        {
            try
            {
                var tabType = (EnumShopTab)System.Enum.Parse(typeof(EnumShopTab), i.ToString());
                bool tabActive = true;

                // A tab is built only if its container has children. Game is also built when the
                // restore or redeem button is active, so those buttons stay reachable. Enum values
                // not listed keep tabActive true.
                switch (tabType)
                {
                    case EnumShopTab.Game:
                        tabActive = CheckCategoryShow(categoryUnlock);
                        if (restoreBtn.gameObject.activeSelf || redeemBtn.gameObject.activeSelf)
                        {
                            tabActive = true;
                        }
                        break;
                    case EnumShopTab.Fashion:
                        tabActive = CheckCategoryShow(categoryFashion);
                        break;
                    case EnumShopTab.Misc:
                        tabActive = CheckCategoryShow(categoryMisc);
                        break;
                }

                if (!tabActive)
                {
                    continue;
                }

                var tabGo = TSUtil.InstantiateForUGUI(tabPrefab, tabGroupTrans);
                var tabBase = tabGo.GetComponent<UIShopTabBase>();
                tabBase.Init(tabType, OnTabClick);
                tabs.Add(tabBase);
            }
            catch
            {
                Debug.LogError("UIShopController Init EnumShopTab Convert Error: " + i);
            }            
        }

        // The starting tab is Game unless the full game is owned and the Fashion container has
        // children. If the chosen tab was not built, the first built tab is used; with no tabs,
        // nowTab keeps its value.
        nowTab = EnumShopTab.Game;

        if (!Singleton<SaveInfoManager>.Instance.CheckProduct(EnumProduct.FULL_GAME))
        {
            nowTab = EnumShopTab.Game;
        }
        else
        {
            nowTab = EnumShopTab.Fashion;
            if (!CheckCategoryShow(categoryFashion))
            {
                nowTab = EnumShopTab.Game;
            }
        }

        bool tabCheck = false;
        for (int i = 0; i < tabs.Count; i++)
        {
            if (tabs[i].theTab == nowTab)
            {
                tabCheck = true;

                break;
            }
        }
        if (!tabCheck && tabs.Count > 0)
        {
            nowTab = tabs[0].theTab;
        }        
    }

    /// <summary>
    /// Order matters: joystick state is pushed before focus changes, and the overlay is raised
    /// before the fetch so OnRequestProductData can lower it. Tab selection and focus run straight
    /// away on the rows' current data. The final focus call passes true, so rows not active in the
    /// hierarchy can still take focus.
    /// </summary>
    public void Show(System.Action callback, System.Action<string> uiSelectCallbackAct = null)
    {
        this.uiSelectCallback = uiSelectCallbackAct;
        closeCallback = callback;

        JoystickStart();
        enableHotkey = true;

        ResetTitleText(nowTab);
        cacheGameObj.SetActive(true);
        FixUnityAnimatorBug.SkipAnimatorFirstFrame(cacheGameObj.GetComponent<Animator>());
        ShowConnectBlock(true);

        ResetProducts();
        TSRootBehaviour<MainController>.Instance.FetchShopProducts(OnRequestProductData);

        Singleton<AnalyticManager>.Instance.ShowShop();

        SelectTab(nowTab);

        ResetSelectableObject(nowTab, true);
    }
    #endregion

    #region - Joystick  -
    /// <summary>
    /// Pushes the platform manager's select object so JoystickEnd can pop it when the shop closes.
    /// </summary>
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

    public void ShowConnectBlock(bool isShow)
    {
        connectBlock.SetActive(isShow);
    }
    #endregion

    #region UI
    private void ShowRestoreBtn(bool isShow)
    {
        restoreBtn.gameObject.SetActive(isShow);
    }

    private void ShowRedeemBtn(bool isShow)
    {
        isShow = false;
        redeemBtn.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// A container counts as showable when it has at least one child of any kind.
    /// </summary>
    private bool CheckCategoryShow(Transform categroy)
    {
        if (categroy.childCount == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// An empty container is always hidden, even when isShow is true.
    /// </summary>
    private void ShowCategory(Transform categroy, bool isShow)
    {
        if (!CheckCategoryShow(categroy))
        {
            isShow = false;
        }
        categroy.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Any tab value other than Fashion or Misc gets the Game title.
    /// </summary>
    private void ResetTitleText(EnumShopTab tab)
    {
        switch (tab)
        {
            case EnumShopTab.Game:
            default:
                titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIShop_Title_Game");
                break;
            case EnumShopTab.Fashion:
                titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIShop_Title_Fashion");
                break;
            case EnumShopTab.Misc:
                titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIShop_Title_Misc");
                break;
        }
    }

    /// <summary>
    /// Updates every tab's highlight, then shows only the chosen tab's container. The restore and
    /// redeem buttons are offered only on the Game tab. Focus is reset after visibility changes so
    /// it can skip hidden rows.
    /// </summary>
    private void SelectTab(EnumShopTab selTab)
    {
        nowTab = selTab;
        ResetTitleText(selTab);

        for (int i = 0; i < tabs.Count; i++)
        {
            tabs[i].SetSelect(nowTab);
        }

        switch (nowTab)
        {
            case EnumShopTab.Game:
                ShowCategory(categoryUnlock, true);
                ShowCategory(categoryFashion, false);
                ShowCategory(categoryMisc, false);
                ShowRestoreBtn(true);
                ShowRedeemBtn(true);
                break;
            case EnumShopTab.Fashion:
                ShowCategory(categoryUnlock, false);
                ShowCategory(categoryFashion, true);
                ShowCategory(categoryMisc, false);
                ShowRestoreBtn(false);
                ShowRedeemBtn(false);
                break;
            case EnumShopTab.Misc:
                ShowCategory(categoryUnlock, false);
                ShowCategory(categoryFashion, false);
                ShowCategory(categoryMisc, true);
                ShowRestoreBtn(false);
                ShowRedeemBtn(false);
                break;
        }

        ResetSelectableObject(nowTab);

        // Moves the scrollbar to its value-1 end before the dynamic scrollbar refreshes; the wheel
        // reset waits for end of frame so it sees the new layout.
        scrollbar.value = 1f;
        dynamicScrollBar.UpdateScrollBar(false);

        StartCoroutine(TSUtil.WaitForEndOfFrame(() => { scrollMouseWheel.Reset(); }));
    }
    #endregion

    #region PLATFORM
    public void ResetSelectableObject()
    {
        ResetSelectableObject(nowTab);
    }


    /// <summary>
    /// Flushes pending canvas updates before picking focus. It walks the tab's container children
    /// in sibling order and focuses the button of the first child that is a tracked item; inactive
    /// children are skipped unless inactive is true. With no match, the close button gets focus.
    /// </summary>
    private void ResetSelectableObject(EnumShopTab selTab, bool inactive = false)
    {
        Canvas.ForceUpdateCanvases();

        Transform focusTarget = null;

        switch (selTab)
        {
            case EnumShopTab.Game:
                focusTarget = categoryUnlock;
                break;
            case EnumShopTab.Fashion:
                focusTarget = categoryFashion;
                break;
            case EnumShopTab.Misc:
                focusTarget = categoryMisc;
                break;
        }

        if (null != focusTarget && focusTarget.childCount > 0)
        {
            for (int s = 0; s < focusTarget.childCount; s++)
            {
                Transform child = focusTarget.GetChild(s);
                if (null == child || (!inactive && !child.gameObject.activeInHierarchy))
                {
                    continue;
                }

                for (int i = 0; i < itemCtrls.Count; i++)
                {
                    if (child.gameObject.Equals(itemCtrls[i].gameObject))
                    {
                        Singleton<PlatformControllerManager>.Instance.SetSelectObject(itemCtrls[i].GetNowUseBtn());
                        return;
                    }
                }
            }
        }

        Singleton<PlatformControllerManager>.Instance.SetSelectObject(closeBtn);
    }
    #endregion

    /// <summary>
    /// Each tracked row reloads its data; the wheel reset is deferred to end of frame when
    /// resetScroll is true.
    /// </summary>
    public void ResetProducts(bool resetScroll = true)
    {
        for (int i = 0; i < itemCtrls.Count; i++)
        {
            itemCtrls[i].ResetData();
        }

        if (resetScroll)
        {
            StartCoroutine(TSUtil.WaitForEndOfFrame(() => { scrollMouseWheel.Reset(); }));
        }
    }

    /// <summary>
    /// Resets only the first tracked Fashion row whose non-empty product_0 parses to targetProduct,
    /// then stops; rows of other categories are never checked.
    /// </summary>
    public void ResetProduct(EnumProduct targetProduct)
    {
        for (int i = 0; i < itemCtrls.Count; i++)
        {
            if (itemCtrls[i].googleData != null 
                && itemCtrls[i].googleData.category == EnumIAPCategory.Fashion
                && !itemCtrls[i].googleData.product_0.Equals(string.Empty))
            {
                EnumProduct p;
                if (ProductManager.GetEnumProductByString(itemCtrls[i].googleData.product_0, out p)
                    && targetProduct == p)
                {
                    itemCtrls[i].ResetData();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Does nothing unless a select callback was given and the full game is owned; otherwise the
    /// shop stays open after the purchase. This path skips closeCallback.
    /// </summary>
    private void CheckUISelectResult(string iapId)
    {
        if (null != uiSelectCallback)
        {
            if (Singleton<SaveInfoManager>.Instance.CheckProduct(EnumProduct.FULL_GAME))
            {
                JoystickEnd();
                uiSelectCallback(iapId);
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// A null product list only lowers the overlay, and rows keep their current data. Otherwise
    /// each tracked row is matched to the store product whose productId equals its iap_id, and rows
    /// without a match are left unchanged. After the restore check, rows reload, focus is picked
    /// again and the overlay is lowered.
    /// </summary>
    private void OnRequestProductData(List<IAPProduct> products)
    {
        if (!isInstance)
        {
            Debug.LogWarning("OnRequestProductData call but gameobject is Destroy");
            return;
        }

        if (null == products)
        {
            ShowConnectBlock(false);
            Debug.LogWarning("OnRequestProductData products null");
            return;
        }

        for (int i = 0; i < itemCtrls.Count; i++)
        {
            if (itemCtrls[i].googleData != null)
            {
                IAPProduct p = products.Find(t => t.productId.Equals(itemCtrls[i].googleData.iap_id)); 
                if (null != p)
                {
                    itemCtrls[i].SetProductData(p);
                }
            }
        }

		ProductManager.CheckRestoreIAP();
        
        ResetProducts();
        ResetSelectableObject(nowTab);
        ShowConnectBlock(false);
    }
    
    /// <summary>
    /// Pops joystick state before running the close callback, so the caller sees the restored
    /// cursor and selection.
    /// </summary>
    void OnCloseBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioDefault(AudioDefault.AudioCallType.Option_BtnClose);

        Singleton<AnalyticManager>.Instance.SendShopCloseBtn();

        JoystickEnd();

        if (null != closeCallback)
            closeCallback();

        Destroy(gameObject);
    }
    void OnRestoreBtnClick()
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);

        Singleton<AnalyticManager>.Instance.SendShopRestoreBtn();

        // Runs the same restore check that OnRequestProductData does after a fetch.
        ProductManager.CheckRestoreIAP();
    }
    void OnRedeemBtnClick()
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);

        Singleton<AnalyticManager>.Instance.SendShopRedeemBtn();       
        
        // The notification panel is moved to the last sibling so it draws above the shop; its old
        // index is kept so it can be put back when the dialog closes.
        var oldIndex = TSRootBehaviour<UIRootController>.Instance.notificationCtrl.transform.GetSiblingIndex();
        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.transform.SetAsLastSibling();

        enableHotkey = false;
        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.ShowConfirmInput(
            ConstValue.SYSTEM_AVATAR_IMG,
            ConstValue.SYSTEM_AVATAR_NAME_LOCKEY,
            ConstValue.LOCKEY_INPUT_REDEEM,
            (isYes, code) =>
            {
                enableHotkey = true;
                
                Singleton<AnalyticManager>.Instance.SendShopRedeemConfirm(isYes);

                if (isYes)
                {
                    OnRedeemFailed(oldIndex);
                }
                else
                {
                    // On cancel the notification panel returns to its old sibling position.
                    TSRootBehaviour<UIRootController>.Instance.notificationCtrl.transform.SetSiblingIndex(oldIndex);
                }
            }
            );
    }

    /// <summary>
    /// Lowers the overlay and keeps the notification panel on top for the retry notice; its sibling
    /// index is restored only when that notice is dismissed.
    /// </summary>
    void OnRedeemFailed(int oldIndex)
    {
        ShowConnectBlock(false);

        Singleton<AnalyticManager>.Instance.SendShopRedeemFailed();

        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.transform.SetAsLastSibling();
        TSRootBehaviour<UIRootController>.Instance.notificationCtrl.ShowNotification(
            ConstValue.SYSTEM_AVATAR_IMG,
            ConstValue.SYSTEM_AVATAR_NAME_LOCKEY,
            TSSingleton<LocalizationManager>.Instance.GetLocalizationString(ConstValue.LOCKEY_REDEEM_INPUT_RETRY),
            () =>
            {
                TSRootBehaviour<UIRootController>.Instance.notificationCtrl.transform.SetSiblingIndex(oldIndex);
            }
            );
    }

    /// <summary>
    /// Passed to every row in Init as its purchase-finished callback.
    /// </summary>
    void OnProductBuyDone(string iapId)
    {
        CheckUISelectResult(iapId);
    }

    void OnTabClick(UIShopTabBase tabBase)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);

        SelectTab(tabBase.theTab);
    }

    /// <summary>
    /// Centering on the selected row happens only under joystick control, so mouse or touch
    /// selection does not move the scroll view.
    /// </summary>
    void OnItemSelect(GameObject selectItem)
    {
        if (Singleton<PlatformControllerManager>.Instance.nowControl != EnumPlatformControl.JOYSTICK)
        {
            return;
        }

        scrollRectEnsureVisible.CenterOnItem(selectItem.transform as RectTransform);
    }
}
