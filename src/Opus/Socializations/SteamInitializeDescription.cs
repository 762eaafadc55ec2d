namespace Opus.Socializations
{
    /// <summary>
    /// Initialize payload of the desktop platform's social helper: the ids of the leaderboards and
    /// achievements to track.
    /// </summary>
    public class SteamInitializeDescription
    {
        public string[] LeaderboardIds { get; set; }
        public string[] AchievementIds { get; set; }
    }
}
