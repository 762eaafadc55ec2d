using Steamworks;

namespace Opus.Socializations
{
    /// <summary>
    /// A tracked leaderboard: its id, the service's handle once found, and the score waiting to be
    /// uploaded while Updated is set.
    /// </summary>
    public class LeaderboardEntry
    {
        public string Id { get; set; }
        public SteamLeaderboard_t Entry { get; set; }
        public LeaderboardStatus Status { get; set; }
        public int Score { get; set; }
        public bool Updated { get; set; }
    }
}
