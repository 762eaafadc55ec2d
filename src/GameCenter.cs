/*
 * Thin wrapper over Unity's Social API for the local user: sign-in, loading achievements and
 * scores, showing the platform screens and reporting scores. Several calls check
 * IsUserAuthenticated first and quietly do nothing, or return false, when nobody is signed in.
 * Answers from the platform arrive later through callbacks rather than as return values.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenter
{
    static Action<bool> so;

    public GameCenter()
    {
    }

    public bool IsUserAuthenticated
    {
        get
        {
            return Social.Active.localUser.authenticated;
        }
    }

    /// <summary>
    /// If already signed in, the callback runs at once with true and no sign-in is attempted;
    /// otherwise the callback goes to Authenticate and runs when the platform answers.
    /// </summary>
    public void Initialize(Action<bool> callback)
    {
        if (!IsUserAuthenticated)
        {
            Social.Active.localUser.Authenticate(callback);
        }
        else if (callback != null)
        {
            callback(true);
        }
    }

    public void InitializeAndLoadDatas(string[] leadboards)
    {
        if (!IsUserAuthenticated)
        {
            // Starts sign-in and discards its result.
            Social.Active.localUser.Authenticate(result =>
            {
            });
        }
    }

    public void ShowDefaultAchievementCompletionBanner(bool enable)
    {
    }

    public void LoadAchievements(Action<IAchievement[]> callback)
    {
        Social.LoadAchievements(callback);
    }

    public void LoadScores(string leadboardId, Action<IScore[]> callback)
    {
        Social.LoadScores(leadboardId, callback);
    }

    public void ShowAchievementUI()
    {
        // When nobody is signed in, nothing is shown and no sign-in is started.
        if (IsUserAuthenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    public void ShowLeaderboardUI()
    {
        if (IsUserAuthenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void ShowLeaderboardUI(string leaderboardId)
    {
        if (IsUserAuthenticated)
        {
            ShowLeaderboardUI();
        }
    }


    public bool ReportAchievementProgress(string achievementID, float progressCompleted, Action<bool> callback)
    {
        if (IsUserAuthenticated)
        {
            return false;
        }
        else
        {
            Debug.Log("ReportAchievementProgress Fail achievementID: " + achievementID);
        }
        return false;
    }

    /// <summary>
    /// Returns whether the score was sent; the platform answers later, so its result is logged
    /// then.
    /// </summary>
    public bool ReportScore(string boardID, int score)
    {
        if (IsUserAuthenticated)
        {
            // The lambda keeps boardID so the later log names the board this answer belongs to.
            Social.ReportScore(score, boardID, result =>
            {
                Debug.Log(string.Format("ReportScore boardID[{0}] Success[{1}] ", boardID, result));
            });
            return true;
        }
        else
        {
            Debug.Log("ReportScore Fail boardID: " + boardID);
        }
        return false;
    }

    public void ResetAchievements()
    {
    }
}
