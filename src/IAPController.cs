using UnityEngine;
using System.Collections.Generic;
using System;
using SolvoVik;

/// <summary>
/// Store purchase front end. With a non-null callback, each request answers synchronously, even
/// offline. Purchases always answer false with an empty string.
/// </summary>
public class IAPController : Singleton<IAPController>
{
    public List<Prime31.IAPProduct> products;

    private Action requireTimeUpCallback = null;

    public void InitIAP(string key)
    {
    }

    /// <summary>
    /// Arms one timeout, 20 seconds by default. CancelInvoke clears every pending Invoke on this
    /// component, so only the latest callback can fire.
    /// </summary>
    void SetIAPRequireTimeUp(Action callback, float timeUp = 20.0f)
    {
        Debug.Log("SetIAPRequireTimeUp");

        requireTimeUpCallback = callback;

        CancelInvoke();

        // Invoke finds the method by this string, so renaming IAPRequireTimeUp silently stops the
        // timeout.
        Invoke("IAPRequireTimeUp", timeUp);


    }

    void CancelIAPRequireTimeUp()
    {
        Debug.Log("CancelIAPRequireTimeUp");

        CancelInvoke();

        requireTimeUpCallback = null;
    }

    /// <summary>
    /// The callback is not cleared after firing. It stays set until CancelIAPRequireTimeUp runs or
    /// the next SetIAPRequireTimeUp replaces it.
    /// </summary>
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
        if (!TSUtil.CheckInternet())
        {
            if (callback != null)
            {
                // Offline, the callback still gets the products list as it currently stands.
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

        OnEndTask();
    }

    public void RestoreCompletedTransactions(Action<string> callback = null)
    {
        if (!TSUtil.CheckInternet())
        {
            if (callback != null)
            {
                callback(string.Empty);
            }
            return;
        }

        Action OnEndTask = () =>
        {
            if (callback != null)
            {
                callback(string.Empty);
            }
        };

        OnEndTask();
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

        if (callback != null)
        {
            callback(false, string.Empty);
        }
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

        Action OnEndTask = () =>
        {
            if (callback != null)
            {
                callback(false, string.Empty);
            }
        };

        OnEndTask();
    }
}
