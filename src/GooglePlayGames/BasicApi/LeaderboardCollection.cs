namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collection.
    /// </summary>
    public enum LeaderboardCollection {
        /// <summary>
        /// Values start at 1, so default(LeaderboardCollection), which is 0, names no member.
        /// </summary>
        Public = 1,
        Social = 2,
    }
}
