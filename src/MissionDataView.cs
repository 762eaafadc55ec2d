/*
 * Reads the mission table. It finds a row by mission id, takes the first row or every row of a
 * mission group, and counts rows in the Sub star group and rows marked complete. Each MissionData
 * row builds its title, header and description text from localization keys each time they are
 * read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任務資料表內容的View
/// </summary>
public class MissionDataView : GoogleDataBase<MissionData>
{
    public MissionData GetMissionData(string missionId)
    {
        // Returns the first row with this id, or null.
        return datas.Find(t => t.missionId.Equals(missionId));
    }

    public MissionData GetMissionDataByGroup(string missionGroup)
    {
        // Returns only the first row of the group in table order, while GetMissionGroupDatas
        // returns all of them.
        return datas.Find(t => t.missionGroup.Equals(missionGroup));
    }

    public List<MissionData> GetMissionGroupDatas(string missionGroup)
    {
        return datas.FindAll(t => t.missionGroup.Equals(missionGroup));
    }

    /// <summary>
    /// 附屬任務總數
    /// </summary>
    public int subMissionTotalCount
    {
        get
        {
            // Counts the rows, not distinct mission groups, whose group is Sub.
            var missions = datas.FindAll(t => t.group == EnumStarGroup.Sub);
            if (missions != null)
            {
                return missions.Count;
            }
            return 0;
        }
    }

    /// <summary>
    /// 已完成的任務數
    /// </summary>
    public int completionMissionCount
    {
        get
        {
            // Counts the rows whose isCompletion value is true in the loaded table.
            var missions = datas.FindAll(t => t.isCompletion == true);
            if (missions != null)
            {
                return missions.Count;
            }
            return 0;
        }
    }
}

/// <summary>
/// 任務資料表的一列
/// </summary>
[System.Serializable]
public class MissionData
{
    public string missionId;
    public string missionGroup;
    public string missionSection;
    public string missionCoordinateX;
    public string missionCoordinateY;
    public string missionImage;
    public string preMission;
    public int preStars;
    public bool isCompletion;
    public EnumStarGroup group;
    public string series;
    public string starType;

    /// <summary>
    /// Uses starType as the localization key itself.
    /// </summary>
    public string missionTitle
    {
        get
        {
            return TSSingleton<LocalizationManager>.Instance.GetLocalizationString(starType);
        }
    }

    public string missionHeader
    {
        get
        {
            // The key is LOCKEY_MISSIONHEADER followed by the mission id, and it is resolved again
            // on every read.
            return TSSingleton<LocalizationManager>.Instance.GetLocalizationString(ConstValue.LOCKEY_MISSIONHEADER + missionId);
        }
    }

    public string missionDescription
    {
        get
        {
            // The key is built the same way from LOCKEY_MISSIONDESCRIPTION.
            return TSSingleton<LocalizationManager>.Instance.GetLocalizationString(ConstValue.LOCKEY_MISSIONDESCRIPTION + missionId);
        }
    }
}
