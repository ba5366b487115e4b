using System.Collections.Generic;

/// <summary>
/// A leaderboard as loaded, best first.
/// </summary>
public class LeaderboardResult
{
    public List<LeaderboardRow> rows = new List<LeaderboardRow>();
}
