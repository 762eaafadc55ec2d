// Stand-ins for UnityEngine.Social and UnityEngine.SocialPlatforms (the engine's front end to the
// platform's game service). No sign-in service exists here: the local platform prints what it is
// asked, sign-in answers false, and loads answer empty lists.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// The static calls go to one platform object, made on the first use of Active and kept after
    /// that; that object is also its own local user.
    /// </summary>
    public static class Social
    {
        private static ISocialPlatform s_Active;

        /// <summary>
        /// Get only here, unlike Unity, where Active can also be set to put another platform in
        /// place.
        /// </summary>
        public static ISocialPlatform Active
        {
            get { return s_Active ?? (s_Active = new LocalSocialPlatform()); }
        }

        public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadAchievements(Action<IAchievement[]> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
    }

    public interface IScore
    {
    }

    /// <summary>The stand-in platform: nobody can sign in.</summary>
    internal class LocalSocialPlatform : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser { get { return this; } }

        public bool authenticated { get { return false; } }

        public void Authenticate(Action<bool> callback)
        {
            EngineHost.Output("[social] sign-in: no service");
            if (callback != null) callback(false);
        }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            if (callback != null) callback(new IAchievement[0]);
        }

        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            if (callback != null) callback(new IScore[0]);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            EngineHost.Output(string.Format("[social] report score {0} to {1}: not signed in", score, board));
            if (callback != null) callback(false);
        }

        public void ShowAchievementsUI() { EngineHost.Output("[social] achievements"); }
        public void ShowLeaderboardUI() { EngineHost.Output("[social] leaderboards"); }
    }
}
