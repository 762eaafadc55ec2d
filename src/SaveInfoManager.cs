/*
 * Keeps the player's save profile and option settings in memory and persists them through
 * TSSaveUtil under three fixed keys, together with the data classes that make up what gets saved.
 * LoadGame or InitPlayerInfo has to run before most methods, because nearly all of them
 * dereference playerInfo's arrays, lists and dictionaries directly. Some mutators, such as
 * AddCollectionInfo, CheckScan, AddDeadInfo and AddDirectorTalk, write to storage through
 * SaveGame. Others, such as AddProgress, AddRoom, AddProduct, UpdateProduct and
 * AddCollectionMemory, only change memory and need a later SaveGame. Star collections are bucketed
 * first by mission level (the array index) and then by mission group key, memories by collection
 * series, and the lookups scan those buckets linearly.
 */
#define DEF_DISABLE_DEBUGLOG

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TypeSafe;
using static AudioBGM;
using System;

/// <summary>
/// Singleton owner of the live profile; other code can also read and change the public playerInfo
/// field directly, outside these methods.
/// </summary>
public class SaveInfoManager : Singleton<SaveInfoManager>
{
    /// <summary>
    /// Keys handed to TSSaveUtil for the device id, player profile and option records; data stored
    /// under a previous key value is not read by these methods.
    /// </summary>
    public const string deviceIdKey = "DEVICEID";
    public const string playInfoKey = "PLAYERINFO";
    public const string optionInfoKey = "OPTIONINFO";

    /// <summary>
    /// 裝置唯一值
    /// </summary>
    public string DeviceId { get; private set; }

    /// <summary>
    /// Null until LoadGame, InitPlayerInfo or SaveGame assigns it; most methods below use it with
    /// no null check.
    /// </summary>
    public PlayerInfo playerInfo;

    /// <summary>
    /// Cache behind optionInfo; it stays null until that property is first read.
    /// </summary>
    OptionInfo _OptionInfo = null;


    /// <summary>
    /// OptionInfo doesn't need to be initialized explicitly.
    /// </summary>
    public OptionInfo optionInfo { get
    {
        // Lazy load on first access: stored options are used if present, otherwise a fresh
        // OptionInfo gets a language from GetDefaultLanguage. That fresh object is not written to
        // storage here; only SaveOptionInfo persists it.
        if (_OptionInfo == null)
        {
            _OptionInfo = Singleton<TSSaveUtil>.Instance.LoadFile<OptionInfo>(optionInfoKey);
            if (_OptionInfo == null)
            {
                _OptionInfo = new OptionInfo();
                _OptionInfo.language = GetDefaultLanguage();
            }
        }
        return _OptionInfo;
    }}

    /// <summary>
    /// Reuses a stored id when one exists, otherwise builds a new one and saves it, so the id stays
    /// stable across runs once generated. DeviceId is set in both paths.
    /// </summary>
    public void InitialDeviceId()
    {
        string deviceId = Singleton<TSSaveUtil>.Instance.LoadStringFromFile(deviceIdKey);
        if (string.IsNullOrEmpty(deviceId))
        {
            string type = "u";
            string guid = System.Guid.NewGuid().ToString("N");
            long ticks = System.DateTime.Now.Ticks;
            // The current local time in ticks is a large positive number, so the sum stays
            // positive and the remainder falls in 0..255, which fits two hex digits; e.g. hash
            // 1000 plus ticks 5000 gives 6000 % 256 = 112, written as "70".
            long sumbyte = (guid.GetHashCode() + ticks) % 256;
            // Layout is "u", the 32 hex digits of the "N" GUID format, the ticks as 16 zero-padded
            // lowercase hex digits, and the two-digit remainder, for 51 characters in all.
            deviceId = string.Format("{0}{1}{2:x16}{3:x2}", type, guid, ticks, sumbyte);

            // Written only when a new id was generated.
            Singleton<TSSaveUtil>.Instance.SaveStringToFile(deviceId, deviceIdKey);
        }
        DeviceId = deviceId;
    }
    /// <summary>
    /// Writes the cached id back under the device id key; returns without writing while DeviceId is
    /// still null or empty, i.e. before InitialDeviceId has run.
    /// </summary>
    public void RestoreDeviceId()
    {
        if (string.IsNullOrEmpty(DeviceId))
            return;
        Singleton<TSSaveUtil>.Instance.SaveStringToFile(DeviceId, deviceIdKey);
    }

    /// <summary>
    /// Only saving explicitly.
    /// </summary>
    public void SaveOptionInfo()
    {
        // Reading optionInfo here can trigger the lazy load, so saving before any option was
        // touched stores the loaded or default values.
        Singleton<TSSaveUtil>.Instance.SaveFile(optionInfo, optionInfoKey);
    }

    /// <summary>
    /// 初始化玩家設定檔資料
    /// </summary>
    public void InitPlayerInfo(PlayerInfo oldInfo = null)
    {
        // Replaces any current profile with a new one; nothing is written to storage here, so
        // callers need SaveGame to persist it.
        playerInfo = new PlayerInfo();
        playerInfo.firstPlayDateTime = System.DateTime.UtcNow.Ticks;
        // One slot per mission level: index (int)EnumMissionLevel matches the level, and the
        // arrays hold MAX entries.
        playerInfo.collectionInfos = new Dictionary<string,List<CollectionInfo>>[(int)EnumMissionLevel.MAX];
        playerInfo.missions = new List<MissionInfo>[(int)EnumMissionLevel.MAX];
        for(int i = 0 ; i < (int)EnumMissionLevel.MAX ; i++)
        {
            playerInfo.collectionInfos[i] = new Dictionary<string, List<CollectionInfo>>();
            // Level 0 is seeded with an empty "M1_1" group. This call must come after
            // collectionInfos[0] is created on the line above, because AddMissionGroup indexes
            // into it.
            if(i == 0)
            {
                AddMissionGroup(i,"M1_1",false);//新增第一關的摘要標題群組
            }
            playerInfo.missions[i] = new List<MissionInfo>();
        }
        playerInfo.memoryInfos = new Dictionary<string, List<CollectionInfo>>();
        playerInfo.roomVoltageState = VoltageState.BLACKOUT;
        playerInfo.currentRoom = ConstValue.FIRSTROOM_NAME;
        playerInfo.currentRoomBGM = AudioCallType.BGM_STAGE_ONE;
        playerInfo.lastStarId = "M1_ArielPotato_Bright";
        playerInfo.isRestoreMemory = false;
        // A new profile starts with these three progress keys already recorded, so CheckProgress
        // reports them as reached.
        AddProgress(EnumGameProgress.TUTORIAL_TITLE);
        AddProgress(EnumGameProgress.INTRO_CUTSCENE);
        AddProgress(EnumGameProgress.TUTORIAL_ROOMHUD);

        // Carry-over from a previous profile: product entries are copied one by one into the new
        // profile's own dictionary, directorTalks is assigned by reference so both profiles share
        // that list, and the two flags are copied as values.
        if(oldInfo != null)
        {
            foreach(var pair in oldInfo.products)
            {
                playerInfo.products.Add(pair.Key,pair.Value);
            }

            playerInfo.isFoundEarth = oldInfo.isFoundEarth;
            playerInfo.directorTalks = oldInfo.directorTalks;

            playerInfo.isGetRedeem = oldInfo.isGetRedeem;
        }

        // Unlocks the first room through the singleton accessor, so CheckRoom on it returns true
        // for a new profile.
        Singleton<SaveInfoManager>.Instance.AddRoom(ConstValue.FIRSTROOM_NAME);
    }

    /// <summary>
    /// 讀取遊戲存檔並且回傳是否需要執行初始設定
    /// </summary>
    /// <returns></returns>
    public bool LoadGame()
    {
        // Exceptions from loading are swallowed with a warning; in that case playerInfo keeps
        // whatever value it held before this call.
        try{
            playerInfo = Singleton<TSSaveUtil>.Instance.LoadFile<PlayerInfo>(playInfoKey);
        }
        catch
        {
            Debug.LogWarning("LoadGame Fail");
        }
        // Returns false only when a brand-new profile was created (a null result from loading,
        // with nothing held earlier), and true when an existing profile is in use.
        if(playerInfo == null)
        {
            InitPlayerInfo();
            return false;
        }

        return true;
    }
    /// <summary>
    /// 儲存資料到檔案
    /// </summary>
    public void RestoreMemory()
    {
        // Runs at most once per profile: the flag set below makes later calls return immediately.
        if(playerInfo.isRestoreMemory)
            return;

        // For every recorded story id, each report row triggered by a cutscene with a non-empty
        // event id is turned into a memory. AddCollectionMemory itself skips ids it does not know
        // and ids already collected in that series.
        for(int i = 0 ; i < playerInfo.storyReportIds.Count ; i++)
        {
            string storyId = playerInfo.storyReportIds[i];
            List<StoryReportData> storyReportDatas = Singleton<GoogleDataManager>.Instance.storyReportDataView.GetDatas(storyId);
            foreach(StoryReportData data in storyReportDatas)
            {
                if(!data.triggerEvent.Equals(ConstValue.STORYTRIGGER_CUTSCENE))
                    continue;

                if(string.IsNullOrEmpty(data.eventId))
                    continue;
                
                Debug.Log(string.Format("## Memory {0}",data.eventId));
                AddCollectionMemory(data.eventId);
            }

        }
        // The flag and the memories added above are persisted together by this save.
        playerInfo.isRestoreMemory = true;
        SaveGame();
    }
    /// <summary>
    /// 儲存資料到檔案
    /// </summary>
    public void SaveGame()
    {
        // Saving with no profile loaded creates a fresh one first, so the written file always
        // holds a complete profile. Write errors are logged and not rethrown.
        if(playerInfo == null)
        {
            InitPlayerInfo();
        }
        try{
            Singleton<TSSaveUtil>.Instance.SaveFile(playerInfo,playInfoKey);
        }
        catch
        {
            Debug.LogError("SaveGame ERROR");
        }
    }
    /// <summary>
    /// 用GoogleData的Series當成MissionTab，轉換成EnumMissionTab
    /// </summary>
    /// <param name="series"></param>
    /// <returns></returns>
    public EnumMissionLevel SeriesConvertToMissionLevel(string series)
    {
        // Exact, case-sensitive matches on five series names. Any other string falls through to
        // M1, and a null series throws from the Equals call.
        if(series.Equals("Series_Z1"))
            return EnumMissionLevel.M1;
        else if(series.Equals("Series_Z2"))
            return EnumMissionLevel.M2;
        else if(series.Equals("Series_Z3"))
            return EnumMissionLevel.M3;
        else if(series.Equals("Series_Z4"))
            return EnumMissionLevel.M4;
        else if(series.Equals("Series_Z5"))
            return EnumMissionLevel.M5;

        return EnumMissionLevel.M1;
    }
    /// <summary>
    /// 根據MissionTab和groupId來新增摘要的標題集合
    /// </summary>
    /// <param name="group">任務主標題ID，星球的資料中有個欄位依據叫MissionGroup，也就相當於這個ID</param>
    public void AddMissionGroup(int missionLv, string missionGroup, bool isSave = false)
    {
        // 彙整主標題
        int missTab = missionLv;
        // Guards the array index; out-of-range levels are logged and ignored.
        if (missTab < 0 || missTab >= playerInfo.collectionInfos.Length)
        {
            Debug.LogError("AddMissionGroup missionLv error: " + missTab);
            return;
        }

        // Adding a group that already exists is a no-op, and nothing is saved. A save happens only
        // when a new group is created and isSave is true.
        if(!playerInfo.collectionInfos[missTab].ContainsKey(missionGroup))
        {
            Debug.Log("AddMissionGroup New: " + missionGroup);
            playerInfo.collectionInfos[missTab].Add(missionGroup,new List<CollectionInfo>());
            if (isSave)
                SaveGame();
        }
    }
    /// <summary>
    /// 宇宙圖鑑的星球集合
    /// </summary>
    /// <param name="starId"></param>
    /// <returns></returns>
    public bool AddCollectionInfo(StarGoogleData starGoogleData, string planetName,string systemName)
    {
        // 加入星球
        MissionData missData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionData(starGoogleData.missionId);
        // The star's mission row decides both the level bucket and the group key; a star with no
        // mission row is rejected before anything changes.
        if (missData == null)
        {
            Debug.LogError("AddCollectionInfo missionData null StarId: " + starGoogleData.starId);
            return false;
        }

        // SeriesConvertToMissionLevel only yields M1..M5, so this check depends on those values
        // lying below MAX.
        int missTab = (int)SeriesConvertToMissionLevel(missData.series);
        if (missTab < 0 || missTab >= playerInfo.collectionInfos.Length)
        {
            Debug.LogError("AddCollectionInfo missionTab error StarId: " + starGoogleData.starId);
            return false;
        }

        List<CollectionInfo> list = null;
        // Get-or-create: the group list is created on demand, so AddMissionGroup is not a
        // precondition here.
        if(!playerInfo.collectionInfos[missTab].TryGetValue(missData.missionGroup,out list))
        {
            list = new List<CollectionInfo>();
            playerInfo.collectionInfos[missTab].Add(missData.missionGroup,list);
        }

        // New entries start with isNew true and isShow false, so they count for both the "new"
        // checks and the "not yet shown" checks until UI code clears those flags.
        CollectionInfo starInfo = new CollectionInfo();
        starInfo.stardId = starGoogleData.starId;
        starInfo.systemName = systemName;
        starInfo.planetName = planetName;
        starInfo.isShow = false;
        starInfo.isNew = true;

        list.Add(starInfo);

        // Remembered as the last star entered; SaveGame then persists the entry and this id
        // together.
        playerInfo.lastStarId = starGoogleData.starId;

        SaveGame();
        return true;
    }
    /// <summary>
    /// 宇宙圖鑑的回憶集合
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool AddCollectionMemory(string id)
    {
        // Ids with no collection row are logged and rejected; nothing changes in that case.
        CollectionData data = Singleton<GoogleDataManager>.Instance.collectionDataView.GetCollectionData(id);
        if (data == null)
        {
            Debug.Log("AddCollectionMemory collectionData null id: "+ id);
            return false;
        }
        List<CollectionInfo> list = null;
        // Memories are bucketed by the collection row's series, creating the bucket on first use.
        if (!playerInfo.memoryInfos.TryGetValue(data.series, out list))
        {
            list = new List<CollectionInfo>();
            playerInfo.memoryInfos.Add(data.series, list);
        }

        // The duplicate check only looks inside this series bucket; a repeat id returns false
        // before any backfill runs.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].stardId.Equals(id))
            {
                Debug.Log("AddCollectionMemory alreay haved: " + id);
                return false;
            }
        }
        CollectionInfo info = new CollectionInfo()
        {
            stardId = id,
            systemName = string.Empty,
            isNew = true,
            isShow = false
        };
        list.Add(info);

        //加入這個系列裡面且index小於目前加入的
        if(data.series.Equals(ConstValue.SERIES_SEASON_1))
        {            
            // Season 1 memories also backfill every earlier entry of that series, skipping rows
            // whose index is at least the new row's index and ids already present. For example,
            // adding index 3 also adds the missing entries with indexes 0, 1 and 2. Nothing is
            // saved here; RestoreMemory saves after its loop.
            List<CollectionData> datas = Singleton<GoogleDataManager>.Instance.collectionDataView.GetCollectionDatasBySeries(ConstValue.SERIES_SEASON_1);
            for(int i = 0 ; i < datas.Count ; i++)
            {
                CollectionData collection = datas[i];
                if(collection.index >= data.index)
                    continue;

                if(list.Find(c=>c.stardId.Equals(collection.id)) != null)
                    continue;

                info = new CollectionInfo()
                {
                    stardId = collection.id,
                    systemName = string.Empty,
                    planetName = string.Empty,
                    isNew = true,
                    isShow = false
                };
                list.Add(info);
            }            
        }
        return true;
    }
    /// <summary>
    /// 取得最近添加且沒看過的星星
    /// </summary>
    /// <param name="collectionInfos"></param>
    /// <returns></returns>
    public bool GetNewCollections(out List<CollectionInfo> collectionInfos)
    {
        // Collects every star entry whose isShow is still false across all levels and groups;
        // memories are not included. The list is always created, even when empty, and the bool is
        // true when it is non-empty.
        bool isAnyNew = false;
        collectionInfos = new List<CollectionInfo>();
        for (int i = 0; i < playerInfo.collectionInfos.Length; i++)
        {
            foreach (KeyValuePair<string, List<CollectionInfo>> pair in playerInfo.collectionInfos[i])
            {
                for (int j = 0; j < pair.Value.Count; j++)
                {
                    if (!pair.Value[j].isShow)
                    {
                        collectionInfos.Add(pair.Value[j]);
                        isAnyNew = true;
                    }
                }
            }
        }
        return isAnyNew;
    }
    /// <summary>
    /// 檢查是否有最近添加的星星
    /// </summary>
    public bool CheckCollectionNew()
    {
        // Unlike GetNewCollections, this tests isNew and also covers memories, returning on the
        // first hit.
        for(int i = 0 ; i < playerInfo.collectionInfos.Length ; i++)
        {
            foreach(KeyValuePair<string,List<CollectionInfo>> pair in playerInfo.collectionInfos[i])
            {
                for(int j = 0 ; j < pair.Value.Count ; j++)
                {
                    if(pair.Value[j].isNew)
                    {
                        return true;
                    }
                }
            }
        }
        foreach(KeyValuePair<string,List<CollectionInfo>> pair in playerInfo.memoryInfos)
        {
            for(int i = 0 ; i < pair.Value.Count ; i++)
            {
                if(pair.Value[i].isNew)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Counts the same entries CheckCollectionNew looks at: isNew star entries in every level and
    /// group, plus isNew memories.
    /// </summary>
    public int GetCollectionNewCount()
    {
        int count = 0;
        for (int i = 0; i < playerInfo.collectionInfos.Length; i++)
        {
            foreach (KeyValuePair<string, List<CollectionInfo>> pair in playerInfo.collectionInfos[i])
            {
                for (int j = 0; j < pair.Value.Count; j++)
                {
                    if (pair.Value[j].isNew)
                    {
                        count++;
                    }
                }
            }
        }
        foreach (KeyValuePair<string, List<CollectionInfo>> pair in playerInfo.memoryInfos)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                if (pair.Value[i].isNew)
                {
                    count++;
                }
            }
        }
        return count;
    }
    //====掃描==================================================================
    public SubStarType CheckScan(StarBase starBase,string starName)
    {
        // Sorts a scanned star into a SubStarType and updates scan counters; star types not listed
        // in the switch leave the result NONE.
        SubStarType type = SubStarType.NONE;
        //有飛過才算有掃描
        switch(starBase.starGoogleData.starType)
        {
            case EnumStarType.Exoplanet://系外行星
            case EnumStarType.Unknown://未知
                // Exoplanet and Unknown stars score GOOD either when their mission is in the Sub
                // group or when the name passed in differs from the data name, and each GOOD adds
                // one to renameStarCount. If neither holds, the type stays NONE.
                MissionData missData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionData(starBase.starGoogleData.missionId);
                if(missData != null && missData.group == EnumStarGroup.Sub)
                {
                    type = SubStarType.GOOD;
                    playerInfo.renameStarCount++;
                }
                else if(starBase.starGoogleData.starName != starName)
                {
                    type = SubStarType.GOOD;
                    playerInfo.renameStarCount++;
                }
                break;
            case EnumStarType.Dead://失聯
                type = SubStarType.BAD;
                break;
            case EnumStarType.DeadWithPlanet://失聯但有行星
                type = SubStarType.NORMAL;
                break;
            case EnumStarType.FoundSolar://太陽系的星球
                type = SubStarType.SOLAR_PLANET;
                // Solar and Lisa stars are recorded by name in hash sets, so scanning the same
                // name again adds nothing; the Contains check is redundant with HashSet.Add but
                // harmless.
                if(!playerInfo.scanedSolarPlanet.Contains(starName))
                {
                    playerInfo.scanedSolarPlanet.Add(starName);
                }
                break;
            case EnumStarType.FoundLisa://莉莎的星球
                type = SubStarType.LISA_STAR;
                if(!playerInfo.scanedLisaStar.Contains(starName))
                {
                    playerInfo.scanedLisaStar.Add(starName);
                }
                break;
        }
        //判斷是否有連續掃描，使用計數器檢查次數
        if(playerInfo.rowScanType != type)
        {
            // Tracks a streak of identical results: a different type restarts the count at 1, the
            // same type increments it. For example, GOOD, GOOD, BAD gives counts 1, 2, then 1 with
            // type BAD. NONE results take part in the streak too.
            playerInfo.rowScanType = type;
            playerInfo.rowScanCount = 1;
        }
        else
        {
            playerInfo.rowScanCount++;
        }
        SaveGame();
        return type;
    }
    /// <summary>
    /// 宇宙圖鑑的死星和行星
    /// </summary>
    /// <param name="starId"></param>
    /// <returns></returns>
    public bool AddDeadInfo(StarBase starBase,string systemName)
    {
        // A star already recorded, as judged by CheckOwnStarInfo for its type, is rejected;
        // otherwise it is stored under its starKey with the given system name and saved right
        // away.
        if(CheckOwnStarInfo(starBase))
        {
            Debug.LogError("AddDead already Contains:"+starBase.starBaseData.starKey);
            return false;
        }
        DeadInfo info = new DeadInfo();
        info.systemName = systemName;
        playerInfo.deadInfos.Add(starBase.starBaseData.starKey, info);
        SaveGame();
        return true;
    }
    /// <summary>
    /// 檢查個星球是否有被探索過
    /// </summary>
    /// <param name="starId"></param>
    /// <returns></returns>
    public bool CheckOwnStarInfo(StarBase starBase)
    {
        // Ownership depends on star type: exoplanet and unknown stars need a collection entry with
        // their starId, dead stars need a deadInfos entry under their starKey, and solar and Lisa
        // stars always count as owned.
        switch (starBase.starGoogleData.starType)
        {
            case EnumStarType.Exoplanet://系外行星
            case EnumStarType.Unknown://未知
                return null == GetCollectionInfo(starBase.starGoogleData.starId) ? false : true;
            case EnumStarType.Dead://失聯
            case EnumStarType.DeadWithPlanet://失聯但有行星
                return playerInfo.deadInfos.ContainsKey(starBase.starBaseData.starKey);
            case EnumStarType.FoundSolar://太陽系的星球
            case EnumStarType.FoundLisa://莉莎的星球
                return true;
        }
        return false;
    }
    /// <summary>
    /// Same isShow test as GetNewCollections, but it stops at the first unseen star entry and logs
    /// its id.
    /// </summary>
    public bool CheckHaveNewStar()
    {
        for(int i = 0 ; i < playerInfo.collectionInfos.Length ; i++)
        {
            foreach(KeyValuePair<string,List<CollectionInfo>> pair in playerInfo.collectionInfos[i])
            {
                for(int j = 0 ; j < pair.Value.Count ; j++)
                {
                    if(!pair.Value[j].isShow)
                    {
                        Debug.Log("CheckHaveNewStar :" + pair.Value[j].stardId);
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 取得已被探索過的星星資料
    /// </summary>
    /// <param name="starId"></param>
    /// <returns></returns>
    public object GetStarInfo(StarGoogleData starGoogleData,StarBaseData starBaseData)
    {
        // Returns a CollectionInfo, a DeadInfo or a SolarInfo depending on star type, or null, so
        // callers must cast by type. A missing dead entry is logged and returns null.
        switch (starGoogleData.starType)
        {
            case EnumStarType.Exoplanet://系外行星
            case EnumStarType.Unknown://未知
                return GetCollectionInfo(starGoogleData.starId);
            case EnumStarType.Dead://失聯的星球
            case EnumStarType.DeadWithPlanet://失聯但有行星
                if (!playerInfo.deadInfos.ContainsKey(starBaseData.starKey))
                {
                    Debug.LogError("GetStarInfo playerInfo.deadInfos no data: " + starBaseData.starKey);
                    return null;
                }
                return playerInfo.deadInfos[starBaseData.starKey];
            case EnumStarType.FoundSolar://太陽系的星球
            case EnumStarType.FoundLisa://莉莎的星球
                // Solar and Lisa data comes from SolarInfoController's list rather than from the
                // profile, matched by starId.
                return TSRootBehaviour<SolarInfoController>.Instance.solarInfos.Find(t => t.starId.Equals(starGoogleData.starId));
        }
        return null;
    }
    /// <summary>
    /// Linear search over every level and group; the first entry with a matching starId wins, and
    /// null means the star is not collected.
    /// </summary>
    public CollectionInfo GetCollectionInfo(string starId)
    {
        for(int a = 0;a < playerInfo.collectionInfos.Length ; a++)
        {
            foreach(KeyValuePair<string,List<CollectionInfo>> pair in playerInfo.collectionInfos[a])
            {
                List<CollectionInfo> list = pair.Value;
                CollectionInfo findInfo = list.Find(t => t.stardId.Equals(starId));
                if(findInfo != null)
                    return findInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// 取得回憶裡面的CollectionInfo
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public CollectionInfo GetMemoryInfo(string id)
    {
        // Same linear first-match search, over the memory buckets.
        foreach(KeyValuePair<string,List<CollectionInfo>> pair in playerInfo.memoryInfos)
        {
            List<CollectionInfo> list = pair.Value;
            CollectionInfo findInfo = list.Find(t => t.stardId.Equals(id));
            if (findInfo != null)
                return findInfo;
        }
        return null;
    }
    /// <summary>
    /// 回傳第一關的主標題ID集合
    /// </summary>
    public List<CollectionInfo> GetMissionGroupColleInfos(string missionGroup)
    {
        // Merges the entries of every bucket whose key matches, across all levels, into a new
        // list; an unknown group gives an empty list.
        List<CollectionInfo> missions = new List<CollectionInfo>();
        for(int i = 0 ; i < playerInfo.collectionInfos.Length ; i++)
        {
            foreach(KeyValuePair<string,List<CollectionInfo>> pair in playerInfo.collectionInfos[i])
            {
                if(pair.Key.Equals(missionGroup))
                {
                    missions.AddRange(pair.Value);
                }
            }
        }
        return missions;
    }
    /// <summary>
    /// 檢查是否有該任務主標題的進度
    /// </summary>
    /// <param name="missionGroup"></param>
    /// <returns></returns>
    public bool CheckMissionGroup(string missionGroup)
    {
        for(int i = 0 ; i < playerInfo.collectionInfos.Length ; i++)
        {
            // Skips null level slots, which can occur if a loaded profile holds them.
            if(playerInfo.collectionInfos[i] == null)
                continue;

            if(playerInfo.collectionInfos[i].ContainsKey(missionGroup))
                return true;
        }
        return false;
    }
    /// <summary>
    /// 檢查該主標題是否已經滿足條件
    /// </summary>
    public bool CheckMissionGroupPreMission(MissionData missData)
    {
        // The free-mode marker id is satisfied by having found Earth. Any other prerequisite group
        // must exist and hold at least preStars entries; e.g. preStars 3 with 2 collected returns
        // false.
        if(ConstValue.FREEMODE_PREMISSIONID.Equals(missData.preMission))
        {
            return playerInfo.isFoundEarth;
        }
        else
        {
            if(CheckMissionGroup(missData.preMission))
            {
                List<CollectionInfo> collections = GetMissionGroupColleInfos(missData.preMission);
                if(collections.Count >= missData.preStars)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 取得摘要里面MissionLevel的Tab
    /// </summary>
    public List<MissionInfo> GetMissionTabList(EnumMissionLevel mission)
    {
        // Returns the live list for that level, not a copy, so changes made by the caller land in
        // the profile. Out-of-range levels log an error and return null.
        int index = (int)mission;
        if(index < 0 || index >= playerInfo.missions.Length)
        {
            Debug.LogError("GetMissionTabList mission error: " + index);
            return null;
        }

        return playerInfo.missions[index];
    }
    /// <summary>
    /// 回傳筆記的任務資料集合
    /// </summary>
    public Dictionary<string,List<MissionInfo>> GetMissionInfos(EnumStarGroup group)
    {
        // Regroups every stored mission whose mission row belongs to the requested group, keyed by
        // that row's series, keeping each series' entries in level-then-list order.
        Dictionary<string,List<MissionInfo>> missionInfos = new Dictionary<string, List<MissionInfo>>();
        for(int i = 0 ; i < playerInfo.missions.Length ; i++)
        {
            for(int j = 0 ; j < playerInfo.missions[i].Count ; j++)
            {
                MissionData mData = Singleton<GoogleDataManager>.Instance.missionDataView.GetMissionData(playerInfo.missions[i][j].missionId);
                if(mData.group.Equals(group))
                {
                    List<MissionInfo> missions = null;
                    if(!missionInfos.TryGetValue(mData.series,out missions))
                    {
                        missions = new List<MissionInfo>();
                        missionInfos.Add(mData.series,missions);
                    }
                    missions.Add(playerInfo.missions[i][j]);
                }
            }
        }
        return missionInfos;
    }
    /// <summary>
    /// 挑出指定任務的資料
    /// </summary>
    /// <param name="starId"></param>
    public MissionInfo GetMissionInfo(string starId)
    {
        // First mission entry matching the star id across all levels, or null when none does.
        for(int i = 0 ; i < playerInfo.missions.Length ; i++)
        {
            List<MissionInfo> missions = playerInfo.missions[i];
            for(int j = 0 ; j < missions.Count ; j++)
            {
                if(missions[j].starId.Equals(starId))
                {
                    return missions[j];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 檢查遊戲進度
    /// </summary>
    public bool CheckProgress(EnumGameProgress progress)
    {
        // progressKeys is a list used as a set: AddProgress and RemoveProgress keep at most one
        // copy of each key and report whether anything changed. Neither one saves.
        return playerInfo.progressKeys.Contains(progress);        
    }
    /// <summary>
    /// 新增遊戲進度
    /// </summary>
    /// <param name="progress"></param>
    /// <returns></returns>
    public bool AddProgress(EnumGameProgress progress)
    {
        if(!CheckProgress(progress))
        {
            playerInfo.progressKeys.Add(progress);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 移除遊戲進度
    /// </summary>
    /// <param name="progress"></param>
    /// <returns></returns>
    public bool RemoveProgress(EnumGameProgress progress)
    {
        if(CheckProgress(progress))
        {
            playerInfo.progressKeys.Remove(progress);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 檢查場景是否已經開啟
    /// </summary>
    /// <param name="roomName">Room name.</param>
    public bool CheckRoom(string roomName)
    {
        // rooms follows the same list-as-set rule, through AddRoom; unlocking a room is not saved
        // here.
        return playerInfo.rooms.Contains(roomName);
    }
    /// <summary>
    /// 開啟新的場景
    /// </summary>
    public bool AddRoom(string roomName)
    {
        if (!CheckRoom(roomName))
        {
            playerInfo.rooms.Add(roomName);
            return true;
        }
        return false;
    }
    public bool CheckProduct(EnumProduct product)
    {
        return playerInfo.products.ContainsKey(product);        
    }
    /// <summary>
    /// Reports ownership and, through the out value, the stored equip flag; isEquip is false when
    /// the product is not owned.
    /// </summary>
    public bool CheckProduct(EnumProduct product, out bool isEquip)
    {
        if(playerInfo.products.TryGetValue(product, out isEquip))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Adding a product that is already owned keeps its existing equip flag.
    /// </summary>
    public void AddProduct(EnumProduct product, bool isEquip = true)
    {
        if (!CheckProduct(product))
        {
            playerInfo.products.Add(product, isEquip);
        }
    }
    public void UpdateProduct(EnumProduct product, bool isEquip)
    {
        if (CheckProduct(product))
        {
            // Replaces the stored flag by removing and re-adding the key; products that are not
            // owned are left unchanged.
            playerInfo.products.Remove(product);
            playerInfo.products.Add(product, isEquip);
        }
    }
    /// <summary>
    /// 是否有說過該段導演解說
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool CheckDirectorTalk(string key)
    {
        return playerInfo.directorTalks.Contains(key);
    }
    /// <summary>
    /// 添加已說過的導演解說
    /// </summary>
    /// <param name="key"></param>
    public void AddDirectorTalk(string key)
    {
        // Records a director talk once and saves immediately; repeated keys do nothing.
        if(!CheckDirectorTalk(key))
        {
            playerInfo.directorTalks.Add(key);        
            SaveGame();
        }
    }
    /// <summary>
    /// 解任務次數
    /// </summary>
    /// <returns></returns>
    public int GetCompletionCollectionCount()
    {
        // Counts collected star entries whose star data links to a mission flagged isCompletion.
        // Entries with no star data or no mission row are not counted.
        int count = 0;
        for (int i = 0; i < playerInfo.collectionInfos.Length; i++)
        {
            foreach (KeyValuePair<string,List<CollectionInfo>> pair in playerInfo.collectionInfos[i])
            {
                List<CollectionInfo> list = pair.Value;
                for (int j = 0; j < list.Count; j++)
                {
                    StarGoogleData data = Singleton<GoogleDataManager>.Instance.starGoogleDataView.GetData(list[j].stardId);
                    if (data != null && data.missionData != null && data.missionData.isCompletion)
                    {
                        count++;
                    }
                }
            }
        }
        return count;
    }
    /// <summary>
    /// 更新進展角色文字
    /// </summary>
    /// <param name="progressData"></param>
    public void UpdateProgressAvataTalk(ProgressionEditor progressData)
    {
        // Only non-empty values that differ from the current ones replace the hero and Lisa talk
        // keys; nothing is saved here.
        if (!string.IsNullOrEmpty(progressData.randomTalkHero) && !progressData.randomTalkHero.Equals(playerInfo.currentHeroTalk))
        {
            Singleton<SaveInfoManager>.Instance.playerInfo.currentHeroTalk = progressData.randomTalkHero;
        }
        if (!string.IsNullOrEmpty(progressData.randomTalkLisa) && !progressData.randomTalkLisa.Equals(playerInfo.currentHeroineTalk))
        {
            Singleton<SaveInfoManager>.Instance.playerInfo.currentHeroineTalk = progressData.randomTalkLisa;
        }
    }

    private EnumLanguage GetDefaultLanguage()
    {
        // Without an initialized Steam client, the system language is used. Otherwise Steam's
        // language code is mapped, with both "brazilian" and "portuguese" becoming PT and any
        // unlisted code also falling back to the system language.
        if (!SteamManager.Initialized)
        {
            return Singleton<TSGetSystemLanguage>.Instance.GetSystemLanguage();
        }
        switch (Steamworks.SteamApps.GetCurrentGameLanguage())
        {
            case "brazilian":
            case "portuguese":
                return EnumLanguage.PT;
            case "english":
                return EnumLanguage.EN;
            case "french":
                return EnumLanguage.FR;
            case "japanese":
                return EnumLanguage.JP;
            case "schinese":
                return EnumLanguage.CHS;
            case "tchinese":
                return EnumLanguage.CHT;
            default:
                return Singleton<TSGetSystemLanguage>.Instance.GetSystemLanguage();
        }
    }
}
/// <summary>
/// 玩家設定檔資訊
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// Stored as UtcNow ticks when the profile is created by InitPlayerInfo.
    /// </summary>
    public long firstPlayDateTime;
    /// <summary>
    /// 宇宙圖鑑的星球集合
    /// </summary>
    public Dictionary<string, List<CollectionInfo>>[] collectionInfos;
    /// <summary>
    /// 曾經有的任務資訊集合
    /// </summary>
    public List<MissionInfo>[] missions;

    public EnumMissionLevel currentMission;
    /// <summary>
    /// Collections created by field initializers exist on every new PlayerInfo, but the two
    /// per-level arrays above are only filled by InitPlayerInfo.
    /// </summary>
    public List<EnumGameProgress> progressKeys = new List<EnumGameProgress>();
    /// <summary>
    /// Dead and dead-with-planet stars keyed by their starKey, as written by AddDeadInfo and read
    /// by CheckOwnStarInfo and GetStarInfo.
    /// </summary>
    public Dictionary<int,DeadInfo> deadInfos = new Dictionary<int, DeadInfo>();
    /// <summary>
    /// Memory entries keyed by collection series, filled by AddCollectionMemory.
    /// </summary>
    public IDictionary<string,List<CollectionInfo>> memoryInfos = new Dictionary<string, List<CollectionInfo>>();

    #region controlScene
    /// <summary>
    /// 最後一次進行的任務故事代號
    /// </summary>
    public string lastStoryId = string.Empty;
    /// <summary>
    /// 只要玩過的故事代號
    /// </summary>
    public List<string> storyReportIds = new List<string>();
    /// <summary>
    /// 已經看過的教學星星集合
    /// </summary>
    public List<int> tutorialStarKeys = new List<int>();
    /// <summary>
    /// 停電還是發電
    /// </summary>
    public VoltageState roomVoltageState;
    public List<string> rooms = new List<string>();
    /// <summary>
    /// 目前的房間
    /// </summary>
    public string currentRoom;
    /// <summary>
    /// 目前房間BGM
    /// </summary>
    public AudioCallType currentRoomBGM;
    /// <summary>
    /// 目前飛行BGM
    /// </summary>
    public AudioCallType currentSpaceBGM;
    /// <summary>
    /// 是否選擇五分好評
    /// </summary>
    public bool isRateUsYes;
    /// <summary>
    /// 是否喜歡遊戲
    /// </summary>
    public EnumAsk likeGame;
    /// <summary>
    /// 是否拿過伴隨衣服
    /// </summary>
    public bool isGetRedeem;
    /// <summary>
    /// 是否回復回憶了
    /// </summary>
    public bool isRestoreMemory;
    /// <summary>
    /// 是否找到家
    /// </summary>
    public bool isFoundEarth;
    /// <summary>
    /// 給星星改名的次數
    /// </summary>
    public int renameStarCount;
    /// <summary>
    /// 連續掃描種類
    /// </summary>
    public SubStarType rowScanType;
    /// <summary>
    /// 連續掃描計數
    /// </summary>
    public int rowScanCount;

    /// <summary>
    /// 是否可以進入自由模式
    /// </summary>
    public bool canPlayFreeMode;
    /// <summary>
    /// 拍照模式進入方式
    /// </summary>
    /// <value>The post mode.</value>
    public EnumPostMode postMode;
    /// <summary>
    /// Starts true for any newly constructed profile.
    /// </summary>
    public bool isFirstFreeMode = true;
    #endregion 

    #region hud
    /// <summary>
    /// Owned products mapped to whether each one is equipped.
    /// </summary>
    public Dictionary<EnumProduct,bool> products = new Dictionary<EnumProduct, bool>();
    /// <summary>
    /// 上一次進入任務的星球資料
    /// </summary>
    public string lastStarId = string.Empty;
    public string currentHeroTalk = string.Empty;
    public string currentHeroineTalk = string.Empty;
    public List<string> directorTalks = new List<string>();
    /// <summary>
    /// Names of scanned solar and Lisa stars, kept unique by CheckScan.
    /// </summary>
    public HashSet<string> scanedSolarPlanet = new HashSet<string>();
    public HashSet<string> scanedLisaStar = new HashSet<string>();

    #endregion

    /// <summary>
    /// Total of star collection entries across every level and group; memories are not counted, and
    /// it returns 0 when the array was never created.
    /// </summary>
    public int totalCollectionCount{
        get{
            int count = 0;
            if(collectionInfos == null)
                return count;

            for(int i = 0 ; i < collectionInfos.Length ; i++)
            {
                foreach(KeyValuePair<string,List<CollectionInfo>> pair in collectionInfos[i])
                {
                    count += pair.Value.Count;
                }
            }
            return count;
        }
    }
    /// <summary>
    /// Stars found so far: dead-star records plus collected star entries.
    /// </summary>
    public int findStarCount{
        get{
            return deadInfos.Count + totalCollectionCount;
        }
    }
}
/// <summary>
/// Settings kept separately from the profile under their own key; music and sound start enabled and
/// isAskSurvey starts false.
/// </summary>
public class OptionInfo
{
    public bool enableMusic = true;
    public bool enableSound = true;
    /// <summary>
    /// Filled from GetDefaultLanguage when optionInfo has to create fresh settings.
    /// </summary>
    public EnumLanguage language;
    public EnumDifficultyMode difficultyMode;
    public bool isAskSurvey = false;
}
/// <summary>
/// 星球資訊
/// </summary>
public class StarInfo
{
    public string systemName;
}
/// <summary>
/// 失聯星球
/// </summary>
public class DeadInfo:StarInfo
{
}
/// <summary>
/// 收藏資訊
/// </summary>
public class CollectionInfo:StarInfo
{
    /// <summary>
    /// Star id for star entries, or the collection row id for memory entries.
    /// </summary>
    public string stardId;
    /// <summary>
    /// name是GoogleData裡的name
    /// </summary>
    public string planetName;
    /// <summary>
    /// Entries with isShow false are what GetNewCollections and CheckHaveNewStar report; it starts
    /// false.
    /// </summary>
    public bool isShow;
    /// <summary>
    /// Entries with isNew true are what CheckCollectionNew and GetCollectionNewCount report; it
    /// starts true.
    /// </summary>
    public bool isNew;
}
/// <summary>
/// 任務資訊
/// </summary>
public class MissionInfo
{
    /// <summary>
    /// StarGoogleData的ID
    /// </summary>
    public string starId;
    /// <summary>
    /// MissionData的ID
    /// </summary>
    public string missionId;
    /// <summary>
    /// 是否解任務了
    /// </summary>
    public bool isDone;
}
/// <summary>
/// 太陽系資訊
/// </summary>
[System.Serializable]
public class SolarInfo:StarInfo
{
    /// <summary>
    /// Matched against the star's data id when GetStarInfo looks up solar and Lisa stars.
    /// </summary>
    public string starId;
    public string planetName;
}
