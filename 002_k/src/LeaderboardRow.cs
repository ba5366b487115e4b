/// <summary>
/// One player's place on a leaderboard: the time is in milliseconds.
/// </summary>
public class LeaderboardRow
{
    public int rank;
    public string name;
    public long time;
    public bool isPlayer;
}
