/*
 * Serves billing entries set up in the inspector and routes buy and exit requests to stored
 * callbacks. The public keys and valueGroups lists pair up by index into a dictionary built on
 * first use. Initialize replaces the static instance with the component from a prefab instantiated
 * under the target. The static isInit flag gates product listing, buying and the more-games call.
 */
using UnityEngine;
using TypeSafe;
using System.Collections.Generic;
using System;
using SolvoVik;

public class IAPWelsaNo : MonoBehaviour
{
    public static IAPWelsaNo instance = null;

    static bool isInit = false;

    public List<string> keys = new List<string>();
    [SerializeField]
    public List<WelsaNoBillingData> valueGroups = new List<WelsaNoBillingData>();

    Dictionary<string, WelsaNoBillingData> _billingDatas;
    /// <summary>
    /// Built once on first read: keys[i] maps to valueGroups[i], so keys {a, b} with groups {x, y}
    /// give a to x and b to y. A keys list shorter than valueGroups or a duplicate key makes this
    /// throw, and list edits after the first read are not seen.
    /// </summary>
    public Dictionary<string, WelsaNoBillingData> billingDatas
    {
        get
        {
            if (_billingDatas == null)
            {
                Debug.Log("WelsaNo: billingDatas Get");

                _billingDatas = new Dictionary<string, WelsaNoBillingData>();
                for (int i = 0; i < valueGroups.Count; i++)
                {
                    _billingDatas.Add(keys[i], valueGroups[i]);

                    Debug.Log("WelsaNo: billingDatas Get Item: " + keys[i]);
                }
            }
            return _billingDatas;
        }
    }

    public static void Initialize(GameObject target)
    {
        Debug.Log("WelsaNo: Initialize Start");

        IAPWelsaNo.instance = null;

        GameObject iapWelsaNoObject = SRResources.Prefabs.WelsaNo.Load();

        GameObject IAPWelsaNoObjectChild =
            TSUtil.Instantiate(iapWelsaNoObject, target.transform, true, true);

        IAPWelsaNo.instance = IAPWelsaNoObjectChild.GetComponent<IAPWelsaNo>();

        isInit = false;
    }

    void OnApplicationPause(bool pauseStatus)
    {
    }

    /// <summary>
    /// Returns without calling back while isInit is false, and builds nothing for a null callback.
    /// Each entry becomes a product whose id is the key and whose price is the entry's price, other
    /// text left empty.
    /// </summary>
    public void RequestBillingsData(Action<List<Prime31.IAPProduct>> callback)
    {
        if (!isInit)
            return;

        Debug.Log("WelsaNo: RequestBillingsData Start");

        if (callback != null)
        {
            List<Prime31.IAPProduct> products = new List<Prime31.IAPProduct>();

            foreach (KeyValuePair<string, WelsaNoBillingData> e in billingDatas)
            {
                Prime31.IAPProduct item = new Prime31.IAPProduct
                    (e.Key, string.Empty,
                        e.Value.price, string.Empty, string.Empty);

                products.Add(item);

                Debug.Log("WelsaNo: RequestBillingsData GetItem: " + item.ToString());
            }

            callback(products);
        }
    }

    public void BuyBilling(string iapId, Action<bool, string> callback)
    {
        if (!isInit)
        {
            if (callback != null)
            {
                callback(false, string.Empty);
            }
            return;
        }

        Debug.Log("WelsaNo: BuyBilling " + iapId);

        // The callback is kept in onBuyBilling and answered straight away by OnBuyBilling, so the
        // caller hears false with an empty string before BuyBilling returns.
        onBuyBilling = callback;

        OnBuyBilling(string.Empty);
    }

    void OnBuyBilling(string resultJson)
    {
        if (onBuyBilling != null)
        {
            onBuyBilling(false, string.Empty);
        }
    }

    Action<bool, string> onBuyBilling;

    public void ShowMoreGames()
    {
        if (!isInit)
            return;
    }

    public void ExitGame(Action<bool> callback)
    {
        // Only stores the callback; it runs when OnExitGame is called with the answer.
        onExitGame = callback;
    }

    void OnExitGame(string result)
    {
        bool isExitConfirmed = false;

        // Exactly "1" confirms exit and any other text reports false; a null result throws before
        // the callback runs.
        if (result.Equals("1"))
        {
            isExitConfirmed = true;
        }
        else
        {
            isExitConfirmed = false;
        }

        if (onExitGame != null)
        {
            onExitGame(isExitConfirmed);
        }
    }

    Action<bool> onExitGame;
}

[System.Serializable]
public class WelsaNoBillingData
{
    public int ChinaMobileBillingId;
    public int ChinaUnicomBillingId;
    public int ChinaTelecomBillingId;
    public string price;

    public int amount;
    public string amount_string;
    public string normal_discount;
}
