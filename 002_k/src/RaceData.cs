/*
 * Keeps race results per day, nested as a month_year string key, then a day number. Both lookups
 * create an empty record the first time a key is asked for. Each static helper reads
 * UserData.RaceData, works on the day record and, when writing, assigns the whole object back to
 * UserData.RaceData.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;
using CodeStage.AntiCheat.ObscuredTypes;

public class RaceData {
	public readonly Dictionary<string, RaceMonthData> raceMonthData;
	
	public RaceData() {
		raceMonthData = new Dictionary<string, RaceMonthData>();
	}
	
	public RaceMonthData RaceMonth(int month, int year) {
		// The key has no padding; month 11, year 9 gives "11_9". The underscore keeps every month
		// and year pair distinct.
		var key = month + "_" + year;
		if (raceMonthData.ContainsKey(key))
			return raceMonthData[key];
		
		// Read-only callers such as TrophyForDay also add empty entries here.
		raceMonthData[key] = new RaceMonthData();
		return raceMonthData[key];
	}
	
	/// <summary>
	/// Keeps the best trophy per day, so a lower one never replaces a higher one.
	/// alreadyHadWorthyTrophy reports whether the stored trophy was Bronze or better before this call.
	/// The return value is the stored trophy, which may be higher than the one passed in.
	/// </summary>
	public static Trophy SetTrophy(Trophy trophy, ObscuredInt day, ObscuredInt month, ObscuredInt year, out bool alreadyHadWorthyTrophy) {
		var data = UserData.RaceData;
		var monthData = data.RaceMonth(month, year);
		
		alreadyHadWorthyTrophy = false;
		var dayData = monthData.RaceDayDataForDay(day);
		// This flag reflects the stored trophy before this call changes it.
		if (dayData.trophy >= Trophy.Bronze)
			alreadyHadWorthyTrophy = true;
		
		// Trophy values are compared by enum order.
		if (trophy > dayData.trophy)
			dayData.trophy = trophy;
		
		UserData.RaceData = data;
		return dayData.trophy;
	}
	
	public static void SetTime(long time, long[] splittimes, ObscuredInt day, ObscuredInt month, ObscuredInt year) {
		var data = UserData.RaceData;
		var monthData = data.RaceMonth(month, year);
		
		var dayData = monthData.RaceDayDataForDay(day);
		// Time and split times are overwritten without comparing them to the stored best.
		dayData.time = time;
		dayData.splitTimes = splittimes;
		
		UserData.RaceData = data;
	}
	
	public static Trophy TrophyForDay(int day, int month, int year) {
		var data = UserData.RaceData;
		var monthData = data.RaceMonth(month, year);
		
		return monthData.RaceDayDataForDay(day).trophy;
	}
	
	public static void SetCoinCache(List<bool> coinCache, ObscuredInt day, ObscuredInt month, ObscuredInt year) {
		var data = UserData.RaceData;
		var monthData = data.RaceMonth(month, year);
		
		monthData.RaceDayDataForDay(day).coinCache = coinCache;
		
		UserData.RaceData = data;
	}
	
	public static List<bool> CoinCacheForDay(int day, int month, int year) {
		var data = UserData.RaceData;
		var monthData = data.RaceMonth(month, year);
		
		return monthData.RaceDayDataForDay(day).coinCache;
	}
	
	public static RaceDayData RaceDayDataForDay(int day, int month, int year) {
		var data = UserData.RaceData;
		var monthData = data.RaceMonth(month, year);
		
		return monthData.RaceDayDataForDay(day);
	}
}

public class RaceDayData {
	public Trophy trophy;
	
	public List<bool> coinCache;
	
	public long time;
	
	public long[] splitTimes;
	
	public RaceDayData() {
		trophy = Trophy.None;
		coinCache = new List<bool>();
		// long.MaxValue marks a day with no time, so any recorded time compares smaller.
		time = long.MaxValue;
		// One zero-filled slot per checkpoint.
		splitTimes = new long[GameValues.CHECKPOINT_COUNT];
	}
}

public class RaceMonthData {
	public readonly Dictionary<int, RaceDayData> raceDayData;
	
	public RaceMonthData() {
		raceDayData = new Dictionary<int, RaceDayData>();
	}
	
	public RaceDayData RaceDayDataForDay(int day) {
		if (raceDayData.ContainsKey(day))
			return raceDayData[day];

		raceDayData[day] = new RaceDayData();
		return raceDayData[day];
	}
}
