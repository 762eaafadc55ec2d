using System.Collections.Generic;
using UnityEngine;
using Opus.Socializations;

/// <summary>
/// Achievements and leaderboards on the platform's social service: Steam through SteamSocialHelper
/// on PC, Unity's Social API through GameCenter elsewhere. Unlocked achievements and inspected
/// props are kept in a save of their own, so each achievement is reported once when earned and
/// again by ResendAchievements. Achievement and leaderboard ids are the names of
/// EnumGameCenterAchievemnetId and EnumGameCenterLeaderBoardId.
/// </summary>
public class SocialController : Singleton<SocialController>
{
    private const string socialKey = "SOCIALINFO";

    // Counts at which the numbered achievements of a kind unlock, first to last.
    [Header("Achievement Steps")]
    public int[] propInspectSteps = { 1, 5, 10, 20 };
    public int[] starScanSteps = { 1, 10, 30, 60, 100 };
    public int[] subMissionSteps = { 1, 3, 6, 10 };
    public int[] rowBadSteps = { 3, 5 };
    public int[] rowNormalSteps = { 3, 5 };
    public int[] renameSteps = { 1, 10 };
    public int[] lisaStarSteps = { 1, 2, 3 };
    public int[] solarPlanetSteps = { 1, 4, 8 };

    private ISocialHelper socialHelper;
    private GameCenter gameCenter;

    private SocialInfo _SocialInfo;
    /// <summary>
    /// Loads lazily, so a missing save gives an empty record.
    /// </summary>
    private SocialInfo socialInfo
    {
        get
        {
            if (_SocialInfo == null)
            {
                _SocialInfo = TSSaveUtil.Instance.LoadFile<SocialInfo>(socialKey);
                if (_SocialInfo == null)
                {
                    _SocialInfo = new SocialInfo();
                }
            }
            return _SocialInfo;
        }
    }

    /// <summary>
    /// Picks the platform's service once; later calls (the main scene is loaded again on every
    /// return to the main menu) keep it.
    /// </summary>
    public void Initialize()
    {
        if (null != socialHelper || null != gameCenter)
        {
            return;
        }
        switch (PlatformManager.nowPlatform)
        {
            case EnumPlatform.PC:
                SteamSocialHelper steamHelper = gameObject.AddComponent<SteamSocialHelper>();
                steamHelper.Initialize(new SteamInitializeDescription
                {
                    AchievementIds = GetAchievementIds(),
                    LeaderboardIds = GetLeaderboardIds()
                });
                socialHelper = steamHelper;
                break;
            default:
                gameCenter = new GameCenter();
                gameCenter.Initialize(null);
                break;
        }
    }

    #region Save/Load
    public void InitSocialInfo()
    {
        _SocialInfo = new SocialInfo();
        SaveSocialInfo();
    }

    private void SaveSocialInfo()
    {
        TSSaveUtil.Instance.SaveFile(socialInfo, socialKey);
    }
    #endregion

    #region Report
    /// <summary>
    /// Counts each story's prop once; the Prop_Inspect achievements follow the count.
    /// </summary>
    public void ReportPropInspect(string storyId)
    {
        if (socialInfo.inspectedProps.Contains(storyId))
        {
            return;
        }
        socialInfo.inspectedProps.Add(storyId);
        SaveSocialInfo();

        CheckSteps(socialInfo.inspectedProps.Count, propInspectSteps,
            EnumGameCenterAchievemnetId.Achievement_Prop_Inspect1,
            EnumGameCenterAchievemnetId.Achievement_Prop_Inspect2,
            EnumGameCenterAchievemnetId.Achievement_Prop_Inspect3,
            EnumGameCenterAchievemnetId.Achievement_Prop_Inspect4);
    }

    /// <summary>
    /// Unlocks the achievements that the player's save has earned (stars found, scans in a row,
    /// renamed stars, Lisa's stars and solar planets scanned, zones and sub missions done) and
    /// reports the leaderboard scores. Called after a scan or a mission changes the save.
    /// </summary>
    public void ReportProgress()
    {
        PlayerInfo playerInfo = Singleton<SaveInfoManager>.Instance.playerInfo;

        CheckSteps(playerInfo.findStarCount, starScanSteps,
            EnumGameCenterAchievemnetId.Achievement_Star_Scan1,
            EnumGameCenterAchievemnetId.Achievement_Star_Scan2,
            EnumGameCenterAchievemnetId.Achievement_Star_Scan3,
            EnumGameCenterAchievemnetId.Achievement_Star_Scan4,
            EnumGameCenterAchievemnetId.Achievement_Star_Scan5);

        if (playerInfo.rowScanType == SubStarType.BAD)
        {
            CheckSteps(playerInfo.rowScanCount, rowBadSteps,
                EnumGameCenterAchievemnetId.Achievement_Star_Bad1,
                EnumGameCenterAchievemnetId.Achievement_Star_Bad2);
        }
        else if (playerInfo.rowScanType == SubStarType.NORMAL)
        {
            CheckSteps(playerInfo.rowScanCount, rowNormalSteps,
                EnumGameCenterAchievemnetId.Achievement_Star_Normal1,
                EnumGameCenterAchievemnetId.Achievement_Star_Normal2);
        }

        CheckSteps(playerInfo.renameStarCount, renameSteps,
            EnumGameCenterAchievemnetId.Achievement_Star_Name1,
            EnumGameCenterAchievemnetId.Achievement_Star_Name2);

        CheckSteps(playerInfo.scanedLisaStar.Count, lisaStarSteps,
            EnumGameCenterAchievemnetId.Achievement_Star_Lisa1,
            EnumGameCenterAchievemnetId.Achievement_Star_Lisa2,
            EnumGameCenterAchievemnetId.Achievement_Star_Lisa3);

        CheckSteps(playerInfo.scanedSolarPlanet.Count, solarPlanetSteps,
            EnumGameCenterAchievemnetId.Achievement_Star_Solar1,
            EnumGameCenterAchievemnetId.Achievement_Star_Solar2,
            EnumGameCenterAchievemnetId.Achievement_Star_Solar3);

        CheckMissions(playerInfo);

        ReportScores(playerInfo);
    }

    /// <summary>
    /// Reports every achievement unlocked so far again, with the leaderboard scores, for reports
    /// the service missed (offline, or not signed in yet).
    /// </summary>
    public void ResendAchievements()
    {
        for (int i = 0; i < socialInfo.achievements.Count; i++)
        {
            ReportAchievement(socialInfo.achievements[i]);
        }
        ReportScores(Singleton<SaveInfoManager>.Instance.playerInfo);
    }

    /// <summary>
    /// A zone (mission level) is complete when all its completion missions are done; the sub
    /// missions count every done mission of the Sub group.
    /// </summary>
    private void CheckMissions(PlayerInfo playerInfo)
    {
        MissionDataView missionDataView = Singleton<GoogleDataManager>.Instance.missionDataView;
        HashSet<string> doneMissionIds = new HashSet<string>();
        for (int i = 0; i < playerInfo.missions.Length; i++)
        {
            foreach (MissionInfo missionInfo in playerInfo.missions[i].FindAll(t => t.isDone))
            {
                doneMissionIds.Add(missionInfo.missionId);
            }
        }
        int subMissionCount = 0;
        foreach (List<MissionInfo> series in Singleton<SaveInfoManager>.Instance.GetMissionInfos(EnumStarGroup.Sub).Values)
        {
            subMissionCount += series.FindAll(t => t.isDone).Count;
        }
        CheckSteps(subMissionCount, subMissionSteps,
            EnumGameCenterAchievemnetId.Achievement_Sub_Mission1,
            EnumGameCenterAchievemnetId.Achievement_Sub_Mission2,
            EnumGameCenterAchievemnetId.Achievement_Sub_Mission3,
            EnumGameCenterAchievemnetId.Achievement_Sub_Mission4);

        int[] zoneTotal = new int[(int)EnumMissionLevel.MAX];
        int[] zoneDone = new int[(int)EnumMissionLevel.MAX];
        for (int i = 0; i < missionDataView.datas.Count; i++)
        {
            MissionData missionData = missionDataView.datas[i];
            if (!missionData.isCompletion)
            {
                continue;
            }
            int zone = (int)Singleton<SaveInfoManager>.Instance.SeriesConvertToMissionLevel(missionData.series);
            zoneTotal[zone]++;
            if (doneMissionIds.Contains(missionData.missionId))
            {
                zoneDone[zone]++;
            }
        }
        EnumGameCenterAchievemnetId[] zoneAchievements = {
            EnumGameCenterAchievemnetId.Achievement_Complete_Zone1,
            EnumGameCenterAchievemnetId.Achievement_Complete_Zone2,
            EnumGameCenterAchievemnetId.Achievement_Complete_Zone3,
            EnumGameCenterAchievemnetId.Achievement_Complete_Zone4,
            EnumGameCenterAchievemnetId.Achievement_Complete_Zone5 };
        for (int i = 0; i < zoneAchievements.Length; i++)
        {
            if (zoneTotal[i] > 0 && zoneDone[i] == zoneTotal[i])
            {
                Unlock(zoneAchievements[i]);
            }
        }
    }

    private void CheckSteps(int count, int[] steps, params EnumGameCenterAchievemnetId[] ids)
    {
        for (int i = 0; i < ids.Length && i < steps.Length; i++)
        {
            if (count >= steps[i])
            {
                Unlock(ids[i]);
            }
        }
    }

    /// <summary>
    /// Records a newly earned achievement and reports it; one already earned is left to
    /// ResendAchievements.
    /// </summary>
    private void Unlock(EnumGameCenterAchievemnetId id)
    {
        if (socialInfo.achievements.Contains(id))
        {
            return;
        }
        socialInfo.achievements.Add(id);
        SaveSocialInfo();
        ReportAchievement(id);
    }

    private void ReportAchievement(EnumGameCenterAchievemnetId id)
    {
        if (null != socialHelper)
        {
            socialHelper.ReportAchievementProgress(id.ToString(), 100f, null);
        }
        else if (null != gameCenter)
        {
            gameCenter.ReportAchievementProgress(id.ToString(), 100f, null);
        }
    }

    private void ReportScores(PlayerInfo playerInfo)
    {
        ReportScore(EnumGameCenterLeaderBoardId.Leaderboard_Collection, playerInfo.totalCollectionCount);
        ReportScore(EnumGameCenterLeaderBoardId.Leaderboard_TotalScan, playerInfo.findStarCount);
    }

    private void ReportScore(EnumGameCenterLeaderBoardId id, int score)
    {
        if (null != socialHelper)
        {
            socialHelper.ReportScore(id.ToString(), score);
        }
        else if (null != gameCenter)
        {
            gameCenter.ReportScore(id.ToString(), score);
        }
    }
    #endregion

    #region UI
    public void ShowLeaderboardUI()
    {
        if (null != socialHelper)
        {
            socialHelper.ShowLeaderboard();
        }
        else if (null != gameCenter)
        {
            gameCenter.ShowLeaderboardUI();
        }
    }

    public void ShowAchievementUI()
    {
        if (null != socialHelper)
        {
            socialHelper.ShowAchievement();
        }
        else if (null != gameCenter)
        {
            gameCenter.ShowAchievementUI();
        }
    }
    #endregion

    private static string[] GetAchievementIds()
    {
        string[] ids = new string[(int)EnumGameCenterAchievemnetId.MAX];
        for (int i = 0; i < ids.Length; i++)
        {
            ids[i] = ((EnumGameCenterAchievemnetId)i).ToString();
        }
        return ids;
    }

    private static string[] GetLeaderboardIds()
    {
        string[] ids = new string[(int)EnumGameCenterLeaderBoardId.MAX];
        for (int i = 0; i < ids.Length; i++)
        {
            ids[i] = ((EnumGameCenterLeaderBoardId)i).ToString();
        }
        return ids;
    }
}

/// <summary>
/// SocialController's save: the props inspected (by story id) and the achievements unlocked.
/// </summary>
public class SocialInfo
{
    public List<string> inspectedProps = new List<string>();
    public List<EnumGameCenterAchievemnetId> achievements = new List<EnumGameCenterAchievemnetId>();
}
