/*
 * Grants purchased content and talks to the redeem server for the current device. A store product
 * id is looked up in the IAP data from GoogleDataManager. Each non-empty product name found there
 * is parsed into an EnumProduct and saved, and the save file is written once at the end. Register
 * and redeem requests send the escaped device id. Their responses are accepted only when the body
 * parses and returns that same device id, and a successful register then opens a claim page in the
 * browser.
 */
using LitJson;
using Newtonsoft.Json;
using System;
using System.Collections;
using UnityEngine;

public class ProductManager
{
    /// <summary>
    /// Read from SaveInfoManager on each access, not cached.
    /// </summary>
    public static string DeviceId {
        get { return Singleton<SaveInfoManager>.Instance.DeviceId; }
    }

    public static bool GetEnumProductByString(string productName, out EnumProduct product) {
        // After a failed parse, product still holds FULL_GAME, so callers must check the return
        // value before using it.
        product = EnumProduct.FULL_GAME;
        try {
            // Enum.Parse here is case-sensitive and throws for null, empty or unknown names, which
            // the catch turns into false.
            product = (EnumProduct)Enum.Parse(typeof(EnumProduct), productName);
            return true;
        }
        catch {
            Debug.LogError("GetEnumProductByString productName ERROR: " + productName);
            return false;
        }
    }

    public static bool SaveProductByProductName(string productName) {
        EnumProduct p;
        if (GetEnumProductByString(productName, out p)) {
            // Every recognised product is saved, but only FULL_GAME makes this return true.
            Singleton<SaveInfoManager>.Instance.AddProduct(p, true);

            if (p == EnumProduct.FULL_GAME)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Asks the store for the completed purchases and adds the products of each one it hands back,
    /// on a later frame; offline the store hands back an empty id, which adds nothing.
    /// </summary>
    public static void CheckRestoreIAP() {
        Singleton<IAPController>.Instance.RestoreCompletedTransactions((string productId) => {
            if (!productId.Equals(string.Empty))
                AddProductByGoogleData(productId);
        });
    }

    public static bool AddProductByGoogleData(string IAPID) {
        // Example: a row whose slots hold FULL_GAME and one other valid product saves both and
        // returns true; a row with only the other product saves it but returns false.
        bool success = false;
        var data = Singleton<GoogleDataManager>.Instance.IAPDataView.GetIAPData(IAPID);
        if (data == null) {
            Debug.LogError("AddProductByGoogleData IAPID ERROR: " + IAPID);
            // An unknown id returns here, before anything is saved and before SaveGame.
            return success;
        }

        if (!data.product_0.Equals(string.Empty)) {
            if (SaveProductByProductName(data.product_0))
                success = true;
        }

        if (!data.product_1.Equals(string.Empty)) {
            if (SaveProductByProductName(data.product_1))
                success = true;
        }

        if (!data.product_2.Equals(string.Empty)) {
            if (SaveProductByProductName(data.product_2))
                success = true;
        }

        if (!data.product_3.Equals(string.Empty)) {
            if (SaveProductByProductName(data.product_3))
                success = true;
        }

        if (!data.product_4.Equals(string.Empty)) {
            if (SaveProductByProductName(data.product_4))
                success = true;
        }

        if (!data.product_5.Equals(string.Empty)) {
            if (SaveProductByProductName(data.product_5))
                success = true;
        }

        if (!data.product_6.Equals(string.Empty)) {
            if (SaveProductByProductName(data.product_6))
                success = true;
        }

        if (!data.product_7.Equals(string.Empty)) {
            if (SaveProductByProductName(data.product_7))
                success = true;
        }

        if (!data.product_8.Equals(string.Empty)) {
            if (SaveProductByProductName(data.product_8))
                success = true;
        }

        // Saves once after all nine slots, even when none of them held a valid name.
        Singleton<SaveInfoManager>.Instance.SaveGame();
        return success;
    }

    public static void SendRegister(Action onSuccess, Action onFail) {
        string deviceId = DeviceId;
        // The device id is URL-escaped so characters such as spaces or ampersands stay inside its
        // query value.
        string url = string.Format(ConstValue.REGISTER_LINK, WWW.EscapeURL(deviceId));
        Singleton<HttpManager>.Instance.SendRequest(new WWW(url), (int statusCode, string text) => {
            OnRegisterResponse(statusCode, text, onSuccess, onFail);
        });
    }

    public static void SendRedeemCode(string code, Action<RedeemResult> onSuccess, Action onFail) {
        string deviceId = DeviceId;
        string url = string.Format(ConstValue.REDEEM_EXCHANGE_LINK, WWW.EscapeURL(deviceId), WWW.EscapeURL(code));
        Singleton<HttpManager>.Instance.SendRequest(new WWW(url), (int statusCode, string text) => {
            OnRedeemResponse(statusCode, text, onSuccess, onFail);
        });
    }

    static void OnRedeemResponse(int statusCode, string text, Action<RedeemResult> onSuccess, Action onFail) {
        Debug.Log($"OnRedeemResponse: statusCude[{statusCode}], {text}");
        // Any status other than 200 fails without reading the body.
        if (statusCode != 200) {
            onFail();
        } else {
            try {
                // A body that fails to parse, or parses to null, throws here or at result.Device
                // and lands in the catch. So does any exception thrown by onSuccess inside the
                // try.
                RedeemResult result = JsonConvert.DeserializeObject<RedeemResult>(text);
                string deviceId = DeviceId;
                Debug.Log($"OnRedeemResponse: Device[{deviceId}], Result[{result.Device}] [{result.Items}]");
                // A reply for a different device counts as a failure.
                if (deviceId != result.Device) {
                    onFail();
                } else {
                    onSuccess(result);
                }
            } catch {
                onFail();
            }
        }
    }

    static void OnRegisterResponse(int statusCode, string text, Action onSuccess, Action onFail) {
        Debug.Log($"OnRegisterResponse: statusCude[{statusCode}]");
        if (statusCode != 200) {
            onFail();
        } else {
            try {
                RegisterResult result = JsonConvert.DeserializeObject<RegisterResult>(text);
                string deviceId = DeviceId;
                Debug.Log($"OnRegisterResponse: Device[{deviceId}], Token[{result.Device}]");
                if (deviceId != result.Device) {
                    onFail();
                } else {
                    // The device and token from the reply are escaped into the claim link, which
                    // Application.OpenURL opens before onSuccess runs.
                    string url = string.Format(ConstValue.REDEEM_CLAIM_LINK, WWW.EscapeURL(result.Device), WWW.EscapeURL(result.Token));
                    Application.OpenURL(url);
                    onSuccess();
                }
            } catch {
                onFail();
            }
        }
    }
}

/// <summary>
/// Shapes of the JSON replies; by default Newtonsoft matches these property names to the JSON keys
/// without regard to case.
/// </summary>
public class RedeemResult {
    public string Device { get; set; }
    public System.Collections.Generic.IList<string> Items { get; set; }
}

public class RegisterResult {
    public string Device { get; set; }
    public string Token { get; set; }
}
