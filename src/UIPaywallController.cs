/*
 * Shows a single purchase offer in the paywall. Show instantiates one shop item for a fixed IAP
 * id, selects its button and requests store product data, which OnRequestProductData applies when
 * it arrives. A purchase click closes the paywall only if the save then shows the full game owned.
 * The shop button and the back input hide the paywall and open the shop, whose close action ends
 * the paywall. Every exit goes through End, which restores the cursor and selection saved by
 * JoystickStart, runs the caller's callback and destroys the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class UIPaywallController : MonoBehaviour
{
    public GameObject shopBtn;
    public GameObject shopItemPrefab;
    public Transform windowShopTrans;

    public Image avatarImg;
    public Text avatarName;

    public GameObject cancelBtn;

    private Action closeCallback;
    /// <summary>
    /// Item created in Show. OnRequestProductData fills it with store data, so that callback
    /// depends on Show having set it.
    /// </summary>
    private UIShopItemBaseCtrl paywallProductCtrl;

    bool cursorAct;

    private void Awake()
    {
        EventTriggerListener.Get(shopBtn).onClick = OnShopBtnClick;
        EventTriggerListener.Get(cancelBtn).onClick = OnCancelBtnClick;

        EventTriggerListener.Get(shopBtn).onSubmit = OnShopBtnClick;
        EventTriggerListener.Get(cancelBtn).onSubmit = OnCancelBtnClick;

        // Cancel starts hidden; while it is hidden, the paywall is left through the shop button,
        // the back input or a completed purchase.
        cancelBtn.SetActive(false);
    }

    /// <summary>
    /// Restores the state saved by JoystickStart, then runs the caller's callback, then destroys
    /// the panel. This also works when the panel is already inactive after OnShopBtnClick.
    /// </summary>
    private void End()
    {
        JoystickEnd();

        if (closeCallback != null)
        {
            closeCallback();
        }

        Destroy(gameObject);
    }

    private void OnEnable()
    {
        PlatformControllerManager.Instance.RegisterOnBackDown(OnBack);
    }

    private void OnDisable()
    {
        if (PlatformControllerManager.applicationIsInstance)
        {
            PlatformControllerManager.Instance.DeregisterOnBackDown(OnBack);
        }
    }

    /// <summary>
    /// The back input takes the same path as the shop button rather than closing the paywall.
    /// </summary>
    private void OnBack(bool isDown)
    {
        OnShopBtnClick(shopBtn);
    }

    public void Show(Action callback)
    {
        JoystickStart();

        gameObject.SetActive(true);
        FixUnityAnimatorBug.SkipAnimatorFirstFrame(gameObject.GetComponent<Animator>());

        this.closeCallback = callback;

        // The product is looked up by its IAP id and handed to the new item, with OnBuyProduct as
        // its purchase callback. Joystick selection goes to the item's button, or to shopBtn if
        // the prefab has no UIShopItemBaseCtrl.
        IAPData tmpData = GoogleDataManager.Instance.IAPDataView.GetIAPData("com.solvovik.opus01.unlockcomplete");

        var tmp = TSUtil.InstantiateForUGUI(shopItemPrefab, windowShopTrans);
        paywallProductCtrl = tmp.GetComponent<UIShopItemBaseCtrl>();

        if (null != paywallProductCtrl)
        {
            paywallProductCtrl.Init(tmpData, OnBuyProduct, true);
            PlatformControllerManager.Instance.SetSelectObject(paywallProductCtrl.GetNowUseBtn());
        }
        else
        {
            PlatformControllerManager.Instance.SetSelectObject(shopBtn);
        }

        // Store prices arrive later, through OnRequestProductData.
        TSRootBehaviour<MainController>.Instance.FetchShopProducts(OnRequestProductData);

        AnalyticManager.Instance.ShowPaywall();
    }

    private void JoystickStart()
    {
        cursorAct = TSRootBehaviour<MainController>.Instance.cursorCtrl.GetAndDisableCursorActive();
        PlatformControllerManager.Instance.PushSelectObject();
    }

    private void JoystickEnd()
    {
        TSRootBehaviour<MainController>.Instance.cursorCtrl.SetCursorActive(cursorAct);
        PlatformControllerManager.Instance.PopSelectObject();
    }

    /// <summary>
    /// 請求該關卡物品商品資訊
    /// </summary>
    /// <param name="products">Products.</param>
    private void OnRequestProductData(List<IAPProduct> products)
    {
        // A null list is logged and ignored. Otherwise the product whose productId equals the
        // item's iap_id is applied if one exists, and ResetData runs whether or not a match was
        // found.
        if (products == null)
        {
            Debug.LogWarning("Paywall OnRequestProductData products null");
            return;
        }

        if (paywallProductCtrl.googleData != null)
        {
            var target = products.Find(t => t.productId.Equals(paywallProductCtrl.googleData.iap_id));

            if (target != null)
            {
                paywallProductCtrl.SetProductData(target);
            }
        }

        paywallProductCtrl.ResetData();
    }

    /// <summary>
    /// 玩家點選購買物品
    /// </summary>
    /// <param name="iapID">Iap I.</param>
    private void OnBuyProduct(string iapID)
    {
        // The purchase click is always reported, but the paywall closes only when the save shows
        // the full game owned; otherwise it stays open.
        AnalyticManager.Instance.SendPaywallSelect(EnumPaywallSelect.Purchase);

        if (SaveInfoManager.Instance.CheckProduct(EnumProduct.FULL_GAME))
        {
            End();
        }
    }
    #region UIEvent

    /// <summary>
    /// 點選按鈕進入商店
    /// </summary>
    private void OnShopBtnClick(GameObject obj)
    {
        TSRootBehaviour<AudioController>.Instance.PlayAudioRoomHUD(AudioRoomHUD.AudioCallType.BtnIAP);

        AnalyticManager.Instance.SendPaywallSelect(EnumPaywallSelect.EnterShop);

        // Deactivating fires OnDisable, which removes the back handler. The shop's close action
        // later destroys this hidden panel through End.
        gameObject.SetActive(false);

        TSRootBehaviour<UIRootController>.Instance.shopCtrl.Show(() =>
        {
            End();
        }, null);
    }

    private void OnCancelBtnClick(GameObject obj)
    {
        End();
    }

    #endregion
}
