// Stand-in for Prime31's IAP combo plugin (its static IAP class): the store answers on a later frame of the
// player loop, lists every asked id at its own price, and is UNPAID: a purchase fails ("unpaid") and a restore
// finds nothing, unless a test's own GrantPurchase call has paid for that product. A host reset forgets it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class IAP
    {
        // The store's price list: one tier, in dollars.
        const string Price = "0.99";
        const string CurrencyCode = "USD";
        const string CurrencySymbol = "$";

        static readonly List<KeyValuePair<int, Action>> answers = new List<KeyValuePair<int, Action>>();   // frame asked, answer
        static readonly List<string> paid = new List<string>();

        static IAP()
        {
            EngineHost.TweenTick += Tick;
            EngineHost.Resetting += OnReset;
        }

        /// <summary>Test hook: the next purchase of productId succeeds (a non-consumable stays owned and
        /// is restored). Nothing else grants a purchase.</summary>
        public static void GrantPurchase(string productId)
        {
            if (!paid.Contains(productId)) paid.Add(productId);
        }

        public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
        {
            string[] ids = Application.platform == RuntimePlatform.Android ? androidSkus : iosProductIdentifiers;
            var list = new List<IAPProduct>();
            foreach (string id in ids)
            {
                var p = new IAPProduct(id, id, Price, string.Empty, CurrencySymbol);
                p.currencyCode = CurrencyCode;
                list.Add(p);
            }
            Answer(() => completionHandler(list));
        }

        public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            bool ok = paid.Remove(productId);
            Answer(() => completionHandler(ok, ok ? string.Empty : "unpaid"));
        }

        public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            bool ok = paid.Contains(productId);
            Answer(() => completionHandler(ok, ok ? string.Empty : "unpaid"));
        }

        /// <summary>Calls back once per restored product id; unpaid, never.</summary>
        public static void restoreCompletedTransactions(Action<string> completionHandler)
        {
            string[] owned = paid.ToArray();
            Answer(() =>
            {
                foreach (string id in owned)
                    completionHandler(id);
            });
        }

        static void Answer(Action answer)
        {
            answers.Add(new KeyValuePair<int, Action>(EngineHost.s_FrameCount, answer));
        }

        static void Tick(float deltaTime)
        {
            // Answered on the frame after the one asked in.
            var due = answers.FindAll(a => a.Key < EngineHost.s_FrameCount);
            answers.RemoveAll(a => a.Key < EngineHost.s_FrameCount);
            foreach (var answer in due)
            {
                try
                {
                    answer.Value();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static void OnReset()
        {
            answers.Clear();
            paid.Clear();
        }
    }
}
