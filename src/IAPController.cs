/*
 * Wraps Prime31's IAP calls, gating each on TSUtil.CheckInternet and relaying store answers to the
 * caller's optional callback. The fetched product list is kept in products and handed back again
 * on later offline requests. A separate timer pair arms and disarms a single timeout action
 * through Unity's Invoke.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SolvoVik;

/// <summary>
/// Store purchase front end over Prime31's IAP. Offline, each request answers at once (purchases
/// false with an empty string); online, the store answers on a later frame.
/// </summary>
public class IAPController : Singleton<IAPController>
{
    public List<Prime31.IAPProduct> products;

    /// <summary>
    /// Holds the one pending timeout action; each SetIAPRequireTimeUp replaces it and
    /// CancelIAPRequireTimeUp clears it.
    /// </summary>
    private Action requireTimeUpCallback = null;

    public void InitIAP(string key)
    {
    }

    void SetIAPRequireTimeUp(Action callback, float timeUp = 20.0f)
    {
        Debug.Log("SetIAPRequireTimeUp");

        requireTimeUpCallback = callback;

        // CancelInvoke drops every pending Invoke on this component, so an earlier timeout cannot
        // fire after a new one is armed; with the default of 20, IAPRequireTimeUp runs 20 seconds
        // later.
        CancelInvoke();

        Invoke("IAPRequireTimeUp", timeUp);


    }

    void CancelIAPRequireTimeUp()
    {
        Debug.Log("CancelIAPRequireTimeUp");

        CancelInvoke();

        requireTimeUpCallback = null;
    }

    void IAPRequireTimeUp()
    {
        Debug.Log("IAPRequireTimeUp");
        if (requireTimeUpCallback != null)
        {
            requireTimeUpCallback();
        }
    }

    public void RequestProductData(string[] iosProductIds, string[] androidSkus, Action<List<Prime31.IAPProduct>> callback = null)
    {
        // Offline, the callback gets the products list as it stands, that is whatever the last
        // successful request stored.
        if (!TSUtil.CheckInternet())
        {
            if (callback != null)
            {
                callback(products);
            }
            return;
        }

        Action OnEndTask = () =>
        {
            if (callback != null)
            {
                callback(products);
            }
        };

        // The store's list replaces products before the callback runs, so later offline calls
        // return this list.
        Prime31.IAP.requestProductData(iosProductIds, androidSkus, (List<Prime31.IAPProduct> list) => { products = list; OnEndTask(); });
    }

    public void RestoreCompletedTransactions(Action<string> callback = null)
    {
        if (!TSUtil.CheckInternet())
        {
            if (callback != null)
            {
                // Offline, the callback runs once with an empty string in place of a product id.
                callback(string.Empty);
            }
            return;
        }

        // Called back once per restored product id.
        Action<string> OnEndTask = (string productId) =>
        {
            if (callback != null)
            {
                callback(productId);
            }
        };

        Prime31.IAP.restoreCompletedTransactions(OnEndTask);
    }

    public void PurchaseConsumableProduct(string productId, Action<bool, string> callback = null)
    {
        if (!TSUtil.CheckInternet())
        {
            if (callback != null)
            {
                callback(false, string.Empty);
            }
            return;
        }

        // The store's success flag and error text pass through unchanged.
        Prime31.IAP.purchaseConsumableProduct(productId, (bool didSucceed, string error) =>
        {
            if (callback != null)
            {
                callback(didSucceed, error);
            }
        });
    }

    public void PurchaseNonConsumableProduct(string productId, Action<bool, string> callback = null)
    {
        if (!TSUtil.CheckInternet())
        {
            if (callback != null)
            {
                callback(false, string.Empty);
            }
            return;
        }

        Action<bool, string> OnEndTask = (bool didSucceed, string error) =>
        {
            if (callback != null)
            {
                callback(didSucceed, error);
            }
        };

        Prime31.IAP.purchaseNonconsumableProduct(productId, OnEndTask);
    }
}
