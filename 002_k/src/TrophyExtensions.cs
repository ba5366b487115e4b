/// <summary>
/// Maps a trophy to its rewards: bronze gives 50 XP and 100 coins, silver 100 and 200, gold 200 and
/// 400, and any other trophy, such as Participation, gives 0 of both.
/// </summary>
public static class TrophyExtensions
{
	public static int XPReward(this Trophy  trophy)
	{
		switch(trophy)
		{
			case Trophy.Bronze: return 50;
			case Trophy.Silver: return 100;
			case Trophy.Gold: return 200;
		}
		
		return 0;
	}
	
	public static int CoinsReward(this Trophy trophy)
	{
		switch (trophy)
		{
			case Trophy.Bronze:
				return 100;
			case Trophy.Silver:
				return 200;
			case Trophy.Gold:
				return 400;
		}
		return 0;
	}
}
