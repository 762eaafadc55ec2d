/*
 * Reads the star table: by star id through a one-entry cache of the last result, or by mission id.
 * Each StarGoogleData row loads its MissionData from the mission table when first read, and builds
 * its planet description from a localization key.
 */
using UnityEngine;

/// <summary>
/// 留給其他人存取才需要有這個
/// </summary>
public class StarGoogleDataView : GoogleDataBase<StarGoogleData>
{
    /// <summary>
    /// Holds the last result of GetData, so repeated reads of the same star skip the list search.
    /// </summary>
    private StarGoogleData _TempStarData;

    public StarGoogleData GetData(string starId)
    {
        // A hit needs the cached row to be non-null with an equal starId.
        if (_TempStarData != null && _TempStarData.starId.Equals(starId))
        {
            return _TempStarData;
        }
        // A miss overwrites the cache, and it stores null when no row matches.
        _TempStarData = datas.Find(t => t.starId.Equals(starId));
        return _TempStarData;
    }

    /// <summary>
    /// 透過任務ID尋找星球
    /// </summary>
    /// <param name="missionId"></param>
    /// <returns></returns>
    public StarGoogleData GetDataByMissionID(string missionId)
    {
        // Returns the first star linked to the mission, or null.
        return datas.Find(t => t.missionId.Equals(missionId));
    }
}

/// <summary>
/// 星球資料表的一列
/// </summary>
[System.Serializable]
public class StarGoogleData
{
    public string starId;
    public string missionId;
    /// <summary>
    /// Private and without SerializeField, so Unity does not serialize it; it only caches the
    /// result of the missionData getter.
    /// </summary>
    private MissionData _MissionData;
    public string starTranslateKey;
    public int detect;
    public EnumStarType starType;
    public int planetTotal;
    public int planetGood;
    public int planetNumber;
    public int planetDiameter;
    public float planetDiameterBar;
    public int planetMass;
    public float planetMassBar;
    public int planetLight;
    public float planetLightBar;
    public int planetWater;
    public float planetWaterBar;
    public float planetMetal;
    public float planetScore;
    public string starName;

    public MissionData missionData
    {
        get
        {
            // An empty missionId means no linked mission, so this returns null without a lookup.
            if (missionId.Equals(string.Empty))
            {
                return null;
            }
            // Caches a found mission. A null result is not cached, so the lookup runs again on the
            // next read.
            if (_MissionData == null)
            {
                _MissionData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionData(missionId);
            }
            return _MissionData;
        }
    }

    public string planetDescription
    {
        get
        {
            // The key is LOCKEY_PLANETDESCRIPTION followed by starTranslateKey.
            return TSSingleton<LocalizationManager>.Instance.GetLocalizationString(ConstValue.LOCKEY_PLANETDESCRIPTION + starTranslateKey);
        }
    }
}
