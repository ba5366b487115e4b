/*
 * Pairs 14 trophy thresholds with 14 part rewards by list index and unlocks each part once the
 * user's trophy total reaches its threshold.
 */
using System.Collections.Generic;

public class TrophyUnlocks
{
	public static readonly List<int> trophyLevels = new List<int>()
	{
		2, 5, 9, 14, 19, 24, 29, 34, 39, 44, 49, 54, 59, 64
	};

	public static readonly List<PartPathData> trophyLevelRewards = new List<PartPathData>()
	{
		Parts.Middle.Throne,
		Parts.Wheel.HoverPad,
		Parts.Front.Unicorn,
		Parts.Back.Copter,
		Parts.Middle.Ufo,
		Parts.Front.Drill,
		Parts.Back.Furnace,
		Parts.Wheel.FlamingWheels,
		Parts.Back.Turret,
		Parts.Middle.Tank,
		Parts.Front.Dragon,
		Parts.Back.QuadBooster,
		Parts.Middle.QuadJet,
		Parts.Wheel.HogWheels
	};

	public static PartPathData RewardForLevel(int level)
	{
		// Level is 1-based: level 1 gives Throne and level 14 gives HogWheels, while 0 or anything
		// above 14 throws.
		return trophyLevelRewards[level-1];
	}

	public static void UnlockTrophies()
	{
		// Unlocks every part whose threshold is at or below the total, not just the newest one, so
		// repeated calls pass already-unlocked parts again.
		for(int i = 0; i < trophyLevels.Count; i++)
		{
			int trophyLevelRequirement = trophyLevels[i];
			PartPathData part = trophyLevelRewards[i];

			if (UserData.TotalTrophies >= trophyLevelRequirement)
			{
				Unlocked.UnlockPart(part);
			}
		}
	}

	public static int TrophiesRequiredForCurrentLevel(int fromTrophies)
	{
		// The thresholds ascend, so the first one above fromTrophies is the next goal: 5 gives 9,
		// and 64 or more gives -1.
		for(int i = 0; i < trophyLevels.Count; i++)
		{
			int trophyLevelRequirement = trophyLevels[i];

			if (trophyLevelRequirement > fromTrophies)
			{
				return trophyLevelRequirement;
			}
		}
		return -1;
	}
}
