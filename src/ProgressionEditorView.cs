/*
 * Reads the progression table of difficulty and chapter rows. It can return the whole list, the
 * rows of a mission group, the row for a story report id, or the rows of a mission level. The
 * level query can also leave out Sub missions by looking up each row's mission group in the
 * mission table.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 難度和章節設定資料表內容的View
/// </summary>
public class ProgressionEditorView : GoogleDataBase<ProgressionEditor>
{
    public List<ProgressionEditor> GetProgressDatas()
    {
        // Returns the datas list itself, so changes a caller makes to it change the stored table.
        return datas;
    }

    public List<ProgressionEditor> GetProgressDatas(string missionGroup)
    {
        return datas.FindAll(t => t.missionGroup.Equals(missionGroup));
    }

    public ProgressionEditor GetProgressData(string storyId)
    {
        // Matches on storyReportId and returns the first row or null.
        return datas.Find(t => t.storyReportId.Equals(storyId));
    }

    public List<ProgressionEditor> GetProgressDatas(EnumMissionLevel lv, bool skipSub = false)
    {
        // With skipSub the row is dropped when the first mission row of its missionGroup is in the
        // Sub group. A row with no matching mission is kept.
        if (skipSub)
        {
            return datas.FindAll(t =>
            {
                if (t.missionTab.Equals(lv))
                {
                    if (skipSub)
                    {
                        MissionData missionData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionDataByGroup(t.missionGroup);
                        if (missionData != null && missionData.group == EnumStarGroup.Sub)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            });
        }
        else
        {
            // Without skipSub it keeps all rows of the level and makes no mission lookups.
            return datas.FindAll(t => t.missionTab.Equals(lv));
        }
    }
}

/// <summary>
/// 難度和章節設定表的一列
/// </summary>
[System.Serializable]
public class ProgressionEditor
{
    public string missionGroup;
    public EnumMissionLevel missionTab;
    public int numOfStars;
    public string storyReportId;
    public string spaceStoryId;
    public string randomTalkHero;
    public string randomTalkLisa;
    public string heroStayRoom;
    public string notification1;
    public string notification2;
}
