/// <summary>
/// Identifier constants for the game's Play Games leaderboards and achievement, read where scores
/// or unlocks are reported.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_hard_working_miner = "YOUR_LEADERBOARD_ID_HARD_WORKING_MINER";
    public const string achievement_junior_miner = "YOUR_ACHIEVEMENT_ID_JUNIOR_MINER";
    public const string leaderboard_golden_miner = "YOUR_LEADERBOARD_ID_GOLDEN_MINER";
}
