/*
 * Reads the story report table, where one story id can cover several rows. It answers whether a
 * story id exists and returns all of that story's rows.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 劇情關係資料表內容的View
/// </summary>
public class StoryReportDataView : GoogleDataBase<StoryReportData>
{
    public bool ContainsData(string storyId)
    {
        var data = datas.Find(t => t.storyId.Equals(storyId));
        // True when at least one row has the id.
        return !(data == null);
    }

    public List<StoryReportData> GetDatas(string storyId)
    {
        // Returns the rows in table order, or an empty list when none match.
        return datas.FindAll(t => t.storyId.Equals(storyId));
    }
}

/// <summary>
/// 劇情關係表的一列
/// </summary>
[System.Serializable]
public class StoryReportData
{
    public string storyId;
    public EnumStoryReportType type;
    public string avatar;
    public string item;
    public string dialoguer;
    public string locKey;
    public string triggerEvent;
    public string eventId;
    public string heroAni;
    public string heroineAni;
}
