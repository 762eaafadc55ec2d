/*
 * Drives one entry in the shop list. Init fills in the title, the image, a description row and the
 * one action button that the item's category calls for. ResetData later swaps in the store price
 * and, once the save data reports the linked product, equip or unequip buttons. Buy, equip,
 * unequip, link and free clicks each write through the save, analytics, purchase and game
 * managers, then call ResetData so the buttons match the new state. Init must run before any
 * click, since every handler reads googleData. SetProductData must run before ResetData for the
 * price to replace the buy label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShopItemBaseCtrl : MonoBehaviour
{
    /// <summary>
    /// Indexes into btns: each value is the array slot of one button, and MAX sizes the default
    /// array to five slots.
    /// </summary>
    private enum EnumShopBtn
    {
        BUY = 0,
        EQUIP,
        UNEQUIP,
        LINK,
        FREE,
        MAX
    }

    /// <summary>
    /// Slot order must match EnumShopBtn, because Awake wires listeners by index and Init,
    /// ResetData and the click handlers show or select buttons by the same index.
    /// </summary>
    public UnityEngine.UI.Button[] btns = new Button[(int)UIShopItemBaseCtrl.EnumShopBtn.MAX];
    /// <summary>
    /// Catalog entry set by Init; its category, id, product_0, iap_id and url steer the layout and
    /// every click.
    /// </summary>
    public IAPData googleData;
    /// <summary>
    /// Store product set through SetProductData; when present, ResetData shows its currency code
    /// and price on the buy button.
    /// </summary>
    public Prime31.IAPProduct productData;
    public Text titleText;
    public Image itemImage;
    public Transform itemContentTrans;
    public GameObject itemContentPrefab;
    public GameObject particleSmall;
    public GameObject particleBig;
    public Text btnBuyPrice;
    public Text btnBuySavings;
    public GameObject savingBg;
    public Image frameImg;

    /// <summary>
    /// When true, purchases skip the shop's connect block, product refresh and focus handling.
    /// </summary>
    private bool isPaywall;
    /// <summary>
    /// Called with the iap_id after a successful purchase or a free follow, once the thank-you
    /// dialogue closes.
    /// </summary>
    private Action<string> buyCallback;
    /// <summary>
    /// Receives this item's GameObject whenever one of its buttons is selected through navigation.
    /// </summary>
    private Action<GameObject> onSelect;

    /// <summary>
    /// Binds each button slot to its handler by index, so a slot beyond FREE gets no click
    /// listener. It also hooks any navigation component so that selecting a button reports this
    /// item.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            switch (i)
            {
                case (int)UIShopItemBaseCtrl.EnumShopBtn.BUY:
                    btns[i].onClick.AddListener(OnBuyBtnClick);
                    break;

                case (int)UIShopItemBaseCtrl.EnumShopBtn.EQUIP:
                    btns[i].onClick.AddListener(OnEquipBtnClick);
                    break;

                case (int)UIShopItemBaseCtrl.EnumShopBtn.UNEQUIP:
                    btns[i].onClick.AddListener(OnUnequipBtnClick);
                    break;

                case (int)UIShopItemBaseCtrl.EnumShopBtn.LINK:
                    btns[i].onClick.AddListener(OnLinkBtnClick);
                    break;

                case (int)UIShopItemBaseCtrl.EnumShopBtn.FREE:
                    btns[i].onClick.AddListener(OnFreeBtnClick);
                    break;
            }

            UGUINavigationCtrl navCtrl = btns[i].gameObject.GetComponent<UGUINavigationCtrl>();

            if (null != navCtrl)
            {
                navCtrl.onSelect = this.OnItemSelect;
            }
        }
    }

    /// <summary>
    /// Init
    /// setData：判斷如何顯示
    /// setBuyCallbak：購買成功後觸發的一次性Callback
    /// </summary>
    /// <param name="setData">Set data.</param>
    /// <param name="setBuyCallbak">Set buy callbak.</param>
    public void Init(IAPData setData, Action<string> setBuyCallbak = null, bool setPlaywall = false, Action<GameObject> onSelectCallback = null)
    {
        // The callbacks and paywall flag are stored first because later clicks read them; a second
        // Init replaces them.
        googleData = setData;
        buyCallback = setBuyCallbak;
        isPaywall = setPlaywall;
        onSelect = onSelectCallback;

        // Every button starts hidden, so the category switch below shows exactly one, or none for
        // an unknown category.
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].gameObject.SetActive(false);
        }

        btnBuySavings.gameObject.SetActive(false);
        savingBg.SetActive(false);

        // The buy button first shows a localized label; ResetData later replaces it with the store
        // price if product data is set.
        btnBuyPrice.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString("UIShop_Buy");

        // An empty frameColor leaves the frame image with its existing color.
        if (!setData.frameColor.Equals(string.Empty))
        {
            frameImg.color = TSUtil.HexToColor(setData.frameColor);
        }

        switch (googleData.category)
        {
            case EnumIAPCategory.Unlock:
                titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(googleData.title);
                SetItemImage(googleData.image);

                btns[(int)UIShopItemBaseCtrl.EnumShopBtn.BUY].gameObject.SetActive(true);

                // The savings badge and its background appear only when a discount text is given,
                // and they show that text verbatim.
                if (!googleData.discount.Equals(string.Empty))
                {
                    btnBuySavings.gameObject.SetActive(true);
                    savingBg.SetActive(true);
                    btnBuySavings.text = googleData.discount;
                }

                // Three unlock ids add a particle effect on the item image, small for the premium
                // id and big for the other two; any other id gets none.
                if (googleData.id.Equals("IAP_Unlock_Premium"))
                {
                    TSUtil.Instantiate(particleSmall, itemImage.transform, false);
                }
                else if (googleData.id.Equals("IAP_Unlock_Complete"))
                {
                    TSUtil.Instantiate(particleBig, itemImage.transform, false);
                }
                else if (googleData.id.Equals("IAP_Unlock_799"))
                {
                    TSUtil.Instantiate(particleBig, itemImage.transform, false);
                }

                // Each call adds a new content row under itemContentTrans, here with its bullet
                // dot hidden.
                CreateItemContent(TSSingleton<LocalizationManager>.Instance.GetLocalizationString(googleData.description), false);
                break;

            case EnumIAPCategory.Fashion:
                titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(googleData.title);
                SetItemImage(googleData.image);
                CreateItemContent(TSSingleton<LocalizationManager>.Instance.GetLocalizationString(googleData.description), false);

                btns[(int)UIShopItemBaseCtrl.EnumShopBtn.BUY].gameObject.SetActive(true);
                break;

            // Store items open a URL instead of buying, so only the link button is shown.
            case EnumIAPCategory.Store:
                titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(googleData.title);
                SetItemImage(googleData.image);
                CreateItemContent(TSSingleton<LocalizationManager>.Instance.GetLocalizationString(googleData.description), false);
                btns[(int)UIShopItemBaseCtrl.EnumShopBtn.LINK].gameObject.SetActive(true);
                break;

            // Social items are claimed through the free button, which is the only one shown.
            case EnumIAPCategory.Social:
                titleText.text = TSSingleton<LocalizationManager>.Instance.GetLocalizationString(googleData.title);
                SetItemImage(googleData.image);
                CreateItemContent(TSSingleton<LocalizationManager>.Instance.GetLocalizationString(googleData.description), false);
                btns[(int)UIShopItemBaseCtrl.EnumShopBtn.FREE].gameObject.SetActive(true);
                break;

            default:
                Debug.LogError("UIShopItemBaseCtrl Init ERROR: " + googleData.category);
                break;
        }
    }

    /// <summary>
    /// 設定購買商品之Data
    /// </summary>
    /// <param name="data">Data.</param>
    public void SetProductData(Prime31.IAPProduct data)
    {
        productData = data;
    }

    /// <summary>
    /// 重新檢查狀態並顯示
    /// </summary>
    public void ResetData()
    {
        // With currencyCode "USD" and price "4.99" the label reads "USD 4.99"; without product
        // data the label from Init stays.
        if (null != productData)
        {
            btnBuyPrice.text = string.Format("{0} {1}", productData.currencyCode, productData.price);
        }

        if (null != googleData && !googleData.product_0.Equals(string.Empty))
        {
            try
            {
                // Enum.Parse throws when product_0 names no EnumProduct member. The catch below
                // swallows that and any other failure in this block, leaving the buttons as they
                // were.
                EnumProduct nowCheckProduct = (EnumProduct)Enum.Parse(typeof(EnumProduct), googleData.product_0);
                bool useProduct = false;

                // Nothing changes unless CheckProduct returns true; useProduct then tells whether
                // the product is currently in use.
                if (Singleton<SaveInfoManager>.Instance.CheckProduct(nowCheckProduct, out useProduct))
                {
                    switch (nowCheckProduct)
                    {
                        // A recorded full-game product hides the whole item, which also makes
                        // GetNowUseBtn return null for it.
                        case EnumProduct.FULL_GAME:
                            this.gameObject.SetActive(false);
                            break;

                        case EnumProduct.HAT_EMETH:
                        case EnumProduct.HAT_LISA:
                        case EnumProduct.DOG:
                        case EnumProduct.CAT:
                        case EnumProduct.FB_GIFT:
                        case EnumProduct.TWITTER_GIFT:
                        case EnumProduct.WEIBO_GIFT:
                        case EnumProduct.INSTAGRAM_GIFT:
                        case EnumProduct.HAT_ROCKET_EMETH:
                        case EnumProduct.HAT_STARS_LISA:
                        case EnumProduct.SKIN_DARK_EMETH:
                        case EnumProduct.SKIN_PROJECTION_EMETH:
                        case EnumProduct.BODY_ARMOR_EMETH:
                        case EnumProduct.HEAD_ARMOR_EMETH:
                        case EnumProduct.YOUTUBE_GIFT:

                            // Cosmetic and gift products replace whatever Init showed with one
                            // toggle: EQUIP when not in use, UNEQUIP when in use. Product values
                            // not listed here leave the buttons unchanged.
                            for (int i = 0; i < btns.Length; i++)
                            {
                                btns[i].gameObject.SetActive(false);
                            }

                            btns[(int)UIShopItemBaseCtrl.EnumShopBtn.EQUIP].gameObject.SetActive(!useProduct);
                            btns[(int)UIShopItemBaseCtrl.EnumShopBtn.UNEQUIP].gameObject.SetActive(useProduct);
                            break;
                    }
                }
            }
            catch
            {
                //什麼也不做 
                //此IAP只為Unlock showFullGame Key
            }
        }
    }

    /// <summary>
    /// 建立文字內容物件 
    /// </summary>
    /// <param name="text">Text.</param>
    private void CreateItemContent(string text, bool showDot = true)
    {
        // Relies on the prefab carrying a UIShopItemTextBase; showDot defaults to true, but every
        // call in Init passes false.
        GameObject itemContentObj = TSUtil.InstantiateForUGUI(itemContentPrefab, itemContentTrans);
        UIShopItemTextBase contentItemText = itemContentObj.GetComponent<UIShopItemTextBase>();
        contentItemText.showText.text = text;
        contentItemText.dotObj.SetActive(showDot);
    }

    /// <summary>
    /// 設定產品圖片
    /// </summary>
    /// <param name="imgName">Image name.</param>
    private void SetItemImage(string imgName)
    {
        // The image stays disabled when no sprite is found for imgName, so a missing asset leaves
        // a blank slot.
        itemImage.enabled = false;
        Sprite itemSprite = Singleton<ResourceManager>.Instance.GetIAPItemImg(imgName);

        if (null != itemSprite)
        {
            itemImage.enabled = true;
            itemImage.sprite = itemSprite;
        }
    }

    /// <summary>
    /// Returns the first active button in slot order, or null when this item's own active flag is
    /// off or no button shows. The purchase flow uses it to put navigation focus back after the
    /// thank-you dialogue.
    /// </summary>
    public GameObject GetNowUseBtn()
    {
        if (!gameObject.activeSelf)
        {
            return null;
        }

        for (int i = 0; i < btns.Length; i++)
        {
            if (btns[i].gameObject.activeSelf)
            {
                return btns[i].gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// 按下購買按鈕
    /// </summary>
    private void OnBuyBtnClick()
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);

        // Without catalog data the click only plays the sound.
        if (null != googleData)
        {
            Singleton<AnalyticManager>.Instance.SendShopProductBuyBtnClick(googleData.id);

            if (!isPaywall)
            {
                // The connect block covers the shop while the purchase runs; it is lifted at the
                // end of the callback whether or not the purchase succeeded.
                TSRootBehaviour<UIRootController>.Instance.shopCtrl.ShowConnectBlock(true);
            }

            // The purchase is made as non-consumable by iap_id, and everything below runs in its
            // completion callback.
            Singleton<IAPController>.Instance.PurchaseNonConsumableProduct(googleData.iap_id, (bool didSucceed, string error) =>
            {
                if (didSucceed)
                {
                    // The purchase-game event is sent only when AddProductByGoogleData returns
                    // true; the general purchase event below is sent on every success.
                    if (ProductManager.AddProductByGoogleData(googleData.iap_id))
                    {
                        Singleton<AnalyticManager>.Instance.SendPurchaseGame(googleData.iap_id);
                    }

                    if (!isPaywall)
                    {
                        TSRootBehaviour<UIRootController>.Instance.shopCtrl.ResetProducts(true);
                    }

                    if (null != TSRootBehaviour<GameController>.Instance)
                    {
                        TSRootBehaviour<GameController>.Instance.ResetAllIAPProduct();
                    }

                    // Stays empty when no product data was set; otherwise it carries
                    // productData.currencyCode into the purchase event.
                    string countryCode = string.Empty;

                    if (null != productData)
                    {
                        countryCode = productData.currencyCode;
                    }

                    Singleton<AnalyticManager>.Instance.SendPurchase(googleData.iap_id, googleData.id, countryCode);

                    // Selection is cleared before the dialogue opens and restored in its close
                    // callback.
                    Singleton<PlatformControllerManager>.Instance.CleanSelectObj();

                    // A single note from the system avatar, under the dialoguer "Ship", thanks the
                    // player.
                    List<StoryReportData> msgData = new List<StoryReportData>();
                    StoryReportData thanksMsg = new StoryReportData();
                    thanksMsg.type = EnumStoryReportType.NOTE;
                    thanksMsg.avatar = ConstValue.SYSTEM_AVATAR_IMG;
                    thanksMsg.dialoguer = "Ship";
                    thanksMsg.locKey = ConstValue.IAP_THANKFORBUY;
                    msgData.Add(thanksMsg);
                    TSRootBehaviour<UIRootController>.Instance.ShowStoryReportDialog(msgData, true, () =>
                    {
                        if (!isPaywall)
                        {
                            // Focus goes to the first visible button of this item; if the item is
                            // hidden or shows no button, the shop resets its own selectable.
                            GameObject nowUseBtn = GetNowUseBtn();

                            if (null != nowUseBtn)
                            {
                                Singleton<PlatformControllerManager>.Instance.SetSelectObject(nowUseBtn);
                            }
                            else
                            {
                                TSRootBehaviour<UIRootController>.Instance.shopCtrl.ResetSelectableObject();
                            }
                        }

                        // buyCallback runs only on success, and only after the dialogue closes.
                        if (null != buyCallback)
                        {
                            buyCallback(googleData.iap_id);
                        }
                    });
                }

                // Runs on both success and failure, right after the dialogue is opened in the
                // success case.
                if (!isPaywall)
                {
                    TSRootBehaviour<UIRootController>.Instance.shopCtrl.ShowConnectBlock(false);
                }
            });
        }
    }

    /// <summary>
    /// 按下更換服裝按鈕
    /// </summary>
    private void OnEquipBtnClick()
    {
        // Marks the cosmetic as in use and saves, then calls ResetData so EQUIP hides and UNEQUIP
        // shows. Focus moves to UNEQUIP only after that, so the selected button is already
        // visible.
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);

        if (null != googleData && !googleData.product_0.Equals(string.Empty))
        {
            EnumProduct useProduct = EnumProduct.MAX;

            // When product_0 matches no product, nothing is saved, but the buttons are still
            // refreshed and focus still moves.
            if (ProductManager.GetEnumProductByString(googleData.product_0, out useProduct))
            {
                Singleton<SaveInfoManager>.Instance.UpdateProduct(useProduct, true);

                if (null != TSRootBehaviour<GameController>.Instance)
                {
                    TSRootBehaviour<GameController>.Instance.UpdateIAPProduct(useProduct, true);
                }
                Singleton<SaveInfoManager>.Instance.SaveGame();
            }

            ResetData();
            Singleton<PlatformControllerManager>.Instance.SetSelectObject(btns[(int)UIShopItemBaseCtrl.EnumShopBtn.UNEQUIP].gameObject);
        }
    }

    /// <summary>
    /// 按下取消更換服裝按鈕
    /// </summary>
    private void OnUnequipBtnClick()
    {
        // Mirrors OnEquipBtnClick: clears the in-use flag, saves, refreshes the buttons and moves
        // focus to EQUIP.
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);

        if (null != googleData && !googleData.product_0.Equals(string.Empty))
        {
            EnumProduct useProduct = EnumProduct.MAX;

            if (ProductManager.GetEnumProductByString(googleData.product_0, out useProduct))
            {
                Singleton<SaveInfoManager>.Instance.UpdateProduct(useProduct, false);

                if (null != TSRootBehaviour<GameController>.Instance)
                {
                    TSRootBehaviour<GameController>.Instance.UpdateIAPProduct(useProduct, false);
                }

                Singleton<SaveInfoManager>.Instance.SaveGame();
            }

            ResetData();
            Singleton<PlatformControllerManager>.Instance.SetSelectObject(btns[(int)UIShopItemBaseCtrl.EnumShopBtn.EQUIP].gameObject);
        }
    }

    /// <summary>
    /// 按下連結按鈕
    /// </summary>
    private void OnLinkBtnClick()
    {
        // Logs the click under the item id and opens the item's url; nothing is bought or saved.
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);
        Singleton<AnalyticManager>.Instance.SendShopProductBuyBtnClick(googleData.id);
        Application.OpenURL(googleData.url);
    }

    /// <summary>
    /// 按下社群追蹤按鈕
    /// </summary>
    private void OnFreeBtnClick()
    {
        // Grants product_0 and saves before opening the url, so the reward is stored whatever the
        // player does on the opened page.
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);
        Singleton<AnalyticManager>.Instance.SendShopProductBuyBtnClick(googleData.id);
        ProductManager.SaveProductByProductName(googleData.product_0);
        Singleton<SaveInfoManager>.Instance.SaveGame();

        if (null != TSRootBehaviour<GameController>.Instance)
        {
            TSRootBehaviour<GameController>.Instance.ResetAllIAPProduct();
        }

        // ResetData runs after the save, so the item can switch to its equip or unequip buttons.
        ResetData();

        Application.OpenURL(googleData.url);

        // Unlike the purchase path, this note uses the follow message, and its close callback
        // calls buyCallback before moving focus to UNEQUIP.
        List<StoryReportData> msgData = new List<StoryReportData>();
        StoryReportData thanksMsg = new StoryReportData();
        thanksMsg.type = EnumStoryReportType.NOTE;
        thanksMsg.avatar = ConstValue.SYSTEM_AVATAR_IMG;
        thanksMsg.dialoguer = "Ship";
        thanksMsg.locKey = ConstValue.IAP_THANKFORFOLLOW;
        msgData.Add(thanksMsg);
        TSRootBehaviour<UIRootController>.Instance.ShowStoryReportDialog(msgData, true, () =>
        {
            if (null != buyCallback)
            {
                buyCallback(googleData.iap_id);
            }

            Singleton<PlatformControllerManager>.Instance.SetSelectObject(btns[(int)UIShopItemBaseCtrl.EnumShopBtn.UNEQUIP].gameObject);
        });
    }

    /// <summary>
    /// Ignores which button was selected and reports this item's GameObject to onSelect.
    /// </summary>
    private void OnItemSelect(GameObject obj)
    {
        if (null != onSelect)
        {
            onSelect(this.gameObject);
        }
    }
}
