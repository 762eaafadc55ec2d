namespace Opus.Socializations
{
    /// <summary>
    /// Where a leaderboard stands with the service: not looked up, being looked up, found, or a score
    /// upload under way.
    /// </summary>
    public enum LeaderboardStatus
    {
        Uninitialize,
        Initializing,
        Initialized,
        Updating,
    }
}
