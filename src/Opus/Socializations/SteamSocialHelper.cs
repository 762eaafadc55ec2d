/*
 * Sends leaderboard scores and achievement unlocks to Steam through Steamworks, spreading the work
 * over FixedUpdate ticks. Steam reports results through call results and callbacks. FixedUpdate
 * asks for the current user stats once and waits while that request is pending. After that it acts
 * on two flags: one set by ReportScore and the leaderboard handlers, the other by
 * ReportAchievementProgress. Leaderboards are handled one at a time. updatingLeaderboardId works
 * as a lock: UpdateLeaderboard starts a find or an upload call, and the matching handler clears
 * the lock and raises the flag again so the next pending board is picked up. Initialize must
 * register board ids before ReportScore accepts them.
 */
#define DEF_DISABLE_DEBUGLOG
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Steamworks;
using System;

using Object = System.Object;

namespace Opus.Socializations
{
public class SteamSocialHelper : MonoBehaviour, ISocialHelper
{
    /// <summary>
    /// Stats request lifecycle: Unrequest moves to Requesting when RequestCurrentStats is sent. It
    /// moves to Requested on an OK result, or back to Unrequest on any other result, so the request
    /// is repeated on the next tick.
    /// </summary>
    private enum UserStatsStatus {
        Unrequest,
        Requesting,
        Requested,
    }
    /// <summary>
    /// Starts as the invalid app id and is replaced in OnEnable. Both stats callbacks compare it
    /// with the callback's game id and ignore results that do not match.
    /// </summary>
    private UInt32 gameId;

    /// <summary>
    /// Defaults to Unrequest, the first enum value, so the first initialized FixedUpdate sends the
    /// stats request.
    /// </summary>
    private UserStatsStatus updateStatus;
    private bool updateLeaderboard;
    private bool updateAchivement;

    /// <summary>
    /// Each CallResult is created once and reused; Set rebinds it to the handle of the latest API
    /// call.
    /// </summary>
    private CallResult<LeaderboardFindResult_t> findLeaderboardCallback;
    private CallResult<LeaderboardScoreUploaded_t> uploadLeaderboardScoreCallback;

    private Callback<UserStatsReceived_t> userStatsReceived;
    private Callback<UserStatsStored_t> userStatsStored;

    /// <summary>
    /// Empty while no leaderboard call is in flight; otherwise it holds the id of the board whose
    /// find or upload result is awaited.
    /// </summary>
    private string updatingLeaderboardId;
    private IDictionary<string, LeaderboardEntry> leaderboards;
    /// <summary>
    /// Values stay null until UpdateUserAchivement fills them from Steam.
    /// </summary>
    private IDictionary<string, AchievementEntry> achievements;

    public SteamSocialHelper()
    {
        gameId = AppId_t.Invalid.m_AppId;

        updatingLeaderboardId = string.Empty;
        leaderboards = new Dictionary<string, LeaderboardEntry>();
        achievements = new Dictionary<string, AchievementEntry>();
    }
    /// <summary>
    /// If Steam is not initialized here, no handlers are created and no results are ever delivered
    /// to this component.
    /// </summary>
    void OnEnable()
    {
        if(!SteamManager.Initialized) return;
        gameId = SteamUtils.GetAppID().m_AppId;
        findLeaderboardCallback = CallResult<LeaderboardFindResult_t>.Create(OnFindLeaderboardCallback);
        uploadLeaderboardScoreCallback = CallResult<LeaderboardScoreUploaded_t>.Create(OnUploadLeaderboardScoreCallback);
        userStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        userStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
    }
    void FixedUpdate()
    {
        if(!SteamManager.Initialized) return;
        // Only the Requesting state returns early. The Unrequest tick sends the request and still
        // falls through to the flag handling, and Requested falls through as well.
        switch(updateStatus)
        {
        case UserStatsStatus.Unrequest:
        {
            updateStatus = UserStatsStatus.Requesting;
            SteamUserStats.RequestCurrentStats();
        }
        break;
        case UserStatsStatus.Requesting:
        {
            
        }
        // Flags set while stats are pending stay raised and are handled once the stats arrive.
        return;
        }
        if(this.updateLeaderboard)
        {
            // Cleared before the call; every leaderboard handler raises it again, so a board left
            // pending is picked up on a later tick.
            this.updateLeaderboard = false;
            UpdateLeaderboard();
        }
        if(this.updateAchivement)
        {
            this.updateAchivement = false;
            // Commits achievements marked by SetAchievement; the outcome is reported to
            // OnUserStatsStored.
            SteamUserStats.StoreStats();
        }
    }
    /// <summary>
    /// Walks the boards in dictionary order and acts on the first one that has a pending score in
    /// an actionable state. An unresolved board gets a FindLeaderboard call; a resolved one gets
    /// its score uploaded. At most one call is started per pass.
    /// </summary>
    void UpdateLeaderboard()
    {
        // The lock allows only one find or upload at a time, because the handlers look up the
        // board through this id.
        if(!string.IsNullOrEmpty(updatingLeaderboardId)) return;
        foreach(var kv in leaderboards)
        {
            var entry = kv.Value;
            if(entry == null || !entry.Updated) continue;
            if(entry.Status == LeaderboardStatus.Uninitialize)
            {
                updatingLeaderboardId = entry.Id;
                
                SteamAPICall_t handle = SteamUserStats.FindLeaderboard(entry.Id);
                findLeaderboardCallback.Set(handle);
                entry.Status = LeaderboardStatus.Initializing;
                return;
            }
            else if(entry.Status == LeaderboardStatus.Initialized)
            {
                updatingLeaderboardId = entry.Id;
                // KeepBest leaves the stored Steam score unchanged when the new one is not better;
                // no detail values are sent.
                SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(entry.Entry, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, entry.Score, null, 0);
                uploadLeaderboardScoreCallback.Set(handle);
                entry.Status = LeaderboardStatus.Updating;
                return;
            }
        }
    }
    /// <summary>
    /// Does nothing unless the payload is a SteamInitializeDescription. Dictionary.Add throws on a
    /// duplicate id, including ids registered by an earlier call.
    /// </summary>
    public void Initialize(object payload)
    {
        Debug.Log("[Steam] Initialize Steam!");
        SteamInitializeDescription description = payload as SteamInitializeDescription;
        if(description == null) return;
        if(description.LeaderboardIds != null)
        {
            foreach(string id in description.LeaderboardIds)
            {
                LeaderboardEntry entry = new LeaderboardEntry { Id = id };
                leaderboards.Add(id, entry);
            }
        }
        if(description.AchievementIds != null)
        {
            foreach(string id in description.AchievementIds)
            {
                // A null placeholder that UpdateUserAchivement replaces with a filled entry.
                achievements.Add(id, null);
            }
        }
        
    }
    public void ShowLeaderboard()
    {
        
    }
    public void ShowAchievement()
    {
    }
    /// <summary>
    /// Without Steam, reports failure to both the callback and the caller. Otherwise the callback
    /// receives SetAchievement's result right away, and storing is deferred to the next FixedUpdate
    /// through the flag.
    /// </summary>
    public bool ReportAchievementProgress(string id, float progressCompleted, Action<bool> callback)
    {
        if(!SteamManager.Initialized)
        {
            if(callback != null) callback(false);
            return false;
        }
        bool success = SteamUserStats.SetAchievement(id);
        if(callback != null) callback(success);
        this.updateAchivement = true;
        return success;
    }
    /// <summary>
    /// Only the latest score per board is kept; two reports before an upload send just the second
    /// one. Unregistered ids return false.
    /// </summary>
    public bool ReportScore(string id,int score)
    {
        if(!leaderboards.ContainsKey(id)) return false;
        leaderboards[id].Score = score;
        leaderboards[id].Updated = true;
        updateLeaderboard = true;
        return true;
    }
    /// <summary>
    /// On failure, when the board is not found, or when the state no longer says Initializing, the
    /// board goes back to Uninitialize with its pending flag cleared, so it is retried only after
    /// the next ReportScore. On success, the handle is stored and Updated stays true, so the next
    /// UpdateLeaderboard pass uploads the score.
    /// </summary>
    void OnFindLeaderboardCallback(LeaderboardFindResult_t callback, bool failed)
    {
        Debug.Log(string.Format("[Steam] OnFindLeaderboardCallback! {0}", updatingLeaderboardId));
        if(string.IsNullOrEmpty(updatingLeaderboardId)) {
            updateLeaderboard = true;
            return;
        }
        if(!leaderboards.ContainsKey(updatingLeaderboardId)) {
            updatingLeaderboardId = string.Empty;
            updateLeaderboard = true;
            return;
        }

        LeaderboardEntry entry = leaderboards[updatingLeaderboardId];
        // A board found by Steam reports m_bLeaderboardFound as nonzero.
        if(failed || (callback.m_bLeaderboardFound == 0) || (entry.Status != LeaderboardStatus.Initializing)) 
        {
            entry.Status = LeaderboardStatus.Uninitialize;
            entry.Updated = false;
            updatingLeaderboardId = string.Empty;
            updateLeaderboard = true;
            return;
        }
        entry.Status = LeaderboardStatus.Initialized;
        entry.Entry = callback.m_hSteamLeaderboard;
        updatingLeaderboardId = string.Empty;
        updateLeaderboard = true;
    }
    /// <summary>
    /// Every path returns the board to Initialized and releases the lock. A failed upload also
    /// clears Updated, so the score is not resent until another ReportScore.
    /// </summary>
    void OnUploadLeaderboardScoreCallback(LeaderboardScoreUploaded_t callback, bool failed)
    {
        Debug.Log(string.Format("[Steam] OnUploadLeaderboardScoreCallback! {0}", updatingLeaderboardId));
        if(string.IsNullOrEmpty(updatingLeaderboardId)) {
            updateLeaderboard = true;
            return;
        }
        if(!leaderboards.ContainsKey(updatingLeaderboardId)) {
            updatingLeaderboardId = string.Empty;
            updateLeaderboard = true;
            return;
        }

        
        LeaderboardEntry entry = leaderboards[updatingLeaderboardId];
        if(failed || (callback.m_bSuccess != 1) || (entry.Status != LeaderboardStatus.Updating)) 
        {
            entry.Status = LeaderboardStatus.Initialized;
            entry.Updated = false;
            updatingLeaderboardId = string.Empty;
            updateLeaderboard = true;
            return;
        }
        entry.Status = LeaderboardStatus.Initialized;
        entry.Updated = false;

        updatingLeaderboardId = string.Empty;
        updateLeaderboard = true;
    }
    /// <summary>
    /// Results for other game ids are ignored. Any result other than OK resets the state so
    /// FixedUpdate asks again.
    /// </summary>
    void OnUserStatsReceived(UserStatsReceived_t callback)
    {
        if(!SteamManager.Initialized || gameId != callback.m_nGameID) return;
        {
            Debug.Log(string.Format("[Steam] OnUserStatsReceived!, Result: {0}", callback.m_eResult.ToString()));
            if(callback.m_eResult == EResult.k_EResultOK) updateStatus = UserStatsStatus.Requested;
            else updateStatus = UserStatsStatus.Unrequest;
        }
    }
    /// <summary>
    /// Only logs the store result; a rejected value does not raise the flag again.
    /// </summary>
    void OnUserStatsStored(UserStatsStored_t callback)
    {
        if(!SteamManager.Initialized || gameId != callback.m_nGameID) return;
        {
            Debug.Log(string.Format("[Steam] OnUserStatsStored!, Result: {0}", callback.m_eResult.ToString()));

            if (callback.m_eResult == EResult.k_EResultInvalidParam)
            {
                // One or more stats we set broke a constraint.
                Debug.Log("[Steam] StoreStats - some failed to validate");
            }
        }
    }
    /// <summary>
    /// Copies the keys first because the loop assigns into the dictionary, which would break a live
    /// enumeration of it. An id that GetAchievement rejects is logged and its entry is left as it
    /// was.
    /// </summary>
    void UpdateUserAchivement()
    {
        List<string> keys = achievements.Keys.ToList();
        foreach(string key in keys)
        {
            bool achieved = false;
            if(!SteamUserStats.GetAchievement(key, out achieved))
            {
                Debug.Log(string.Format("[Steam] Achivement Failed! Id: {0}", key));
                continue;
            }
            
            AchievementEntry entry = achievements[key];
            if(entry == null) 
            {
                entry = new AchievementEntry();
                achievements[key] = entry;
            }
            entry.Id = key;
            entry.Name = SteamUserStats.GetAchievementDisplayAttribute(key, "name");
            entry.Description = SteamUserStats.GetAchievementDisplayAttribute(key, "desc");
            entry.Achieved = achieved;
            Debug.Log(string.Format("[Steam] Achivement Success! Id: {0}, Name: {1}, Description: {2}", key, entry.Name, entry.Description));
        }
    }
}
}
