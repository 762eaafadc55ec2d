/*
 * Leaderboard start positions, numbered from 1, so zero matches neither.
 */
namespace GooglePlayGames.BasicApi
{
    
    public enum LeaderboardStart {
        TopScores = 1,
        PlayerCentered = 2,
    }
}
