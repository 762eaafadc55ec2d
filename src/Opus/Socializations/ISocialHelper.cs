using System;

namespace Opus.Socializations
{
    /// <summary>
    /// One social service (leaderboards and achievements) behind the game's social calls.
    /// </summary>
    public interface ISocialHelper
    {
        /// <summary>The payload describes what to track; each service reads the kind it knows.</summary>
        void Initialize(object payload);
        void ShowLeaderboard();
        void ShowAchievement();
        bool ReportAchievementProgress(string id, float progressCompleted, Action<bool> callback);
        bool ReportScore(string id, int score);
    }
}
