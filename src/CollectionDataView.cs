/*
 * Looks up rows of the star log table held in the inherited datas list, either every row of one
 * star group, every row of one series, or the single row with a given id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 獲取觀星日誌資料表中的Data
/// </summary>
public class CollectionDataView : GoogleDataBase<CollectionData>
{
    public List<CollectionData> GetCollectionDatas(EnumStarGroup tab)
    {
        return datas.FindAll(t => t.group == tab);
    }

    public List<CollectionData> GetCollectionDatasBySeries(string series)
    {
        // FindAll returns an empty list, never null, when no row has this series.
        return datas.FindAll(t => t.series.Equals(series));
    }

    public CollectionData GetCollectionData(string id)
    {
        // Returns the first row whose id matches, or null when none does.
        return datas.Find(t => t.id == id);
    }
}

/// <summary>
/// 觀星日誌資料表的一列
/// </summary>
[System.Serializable]
public class CollectionData
{
    public string id;
    public int index;
    public EnumStarGroup group;
    public string series;
    public string type;
    public string typeLock;
    public string bgm;
}
