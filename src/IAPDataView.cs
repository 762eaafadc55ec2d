/*
 * Reads the IAP table: it collects all non-empty store ids, or finds a row by its own id or by its
 * store id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// IAP資料表內容的View
/// </summary>
public class IAPDataView : GoogleDataBase<IAPData>
{
    public string[] GetIAPIDs()
    {
        List<string> result = new List<string>();
        // Rows whose iap_id equals the empty string are left out, so only rows with a store id
        // give an entry.
        List<IAPData> itemList = datas.FindAll(t => !t.iap_id.Equals(string.Empty));
        for        (int i = 0; i < itemList.Count; i++)
        {
            // The array keeps the table's row order.
            result.Add(itemList[i].iap_id);
        }
        return result.ToArray();
    }

    public IAPData GetIAPDataById(string id)
    {
        // Returns the first row with this id, or null.
        return datas.Find(t => t.id.Equals(id));
    }

    public IAPData GetIAPData(string IAPID)
    {
        // Looks up by store product id rather than row id, returning the first match or null.
        return datas.Find(t => t.iap_id.Equals(IAPID));
    }
}

/// <summary>
/// IAP資料表的一列
/// </summary>
[System.Serializable]
public class IAPData
{
    public string id;
    public EnumIAPVersion version;
    public EnumIAPCategory category;
    public string image;
    public string title;
    public string description;
    public string discount;
    public string iap_id;
    public string url;
    public string product_0;
    public string product_1;
    public string product_2;
    public string product_3;
    public string product_4;
    public string product_5;
    public string product_6;
    public string product_7;
    public string product_8;
    public string directBuy_Content;
    public string frameColor;
}
