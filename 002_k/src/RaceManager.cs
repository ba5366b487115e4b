/*
 * Tracks which day's race is being played and turns that day into a seed string and into the keys
 * for saved race results. The date is kept as a DateTime binary value in an obscured long.
 * ResetDate sets it to the current UTC time and SetDate to a shifted month or chosen day, and the
 * readers decode it with FromBinary. A challenge replaces the seed but not the date, so coin
 * cache, trophy and time lookups still use the stored day. The single instance is created on first
 * access and survives scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Serialization;

public class RaceManager : MonoBehaviour 
{
	static RaceManager _singleton;
	/// <summary>
	/// The first read builds a persistent GameObject, adds the component and runs Setup, so the
	/// date and seed are set before the getter returns. The check uses Unity's bool conversion, so
	/// a destroyed instance also causes a new one to be made.
	/// </summary>
	public static RaceManager singleton
	{
		get
		{
			if(!_singleton)
			{
				GameObject manager = new GameObject("RaceManager");
				GameObject.DontDestroyOnLoad(manager);
				_singleton = manager.AddComponent<RaceManager>();
				_singleton.Setup();
			}
			return _singleton;
		}
	}
	
	public bool playingRealToday = true;
	
	ObscuredLong _todaysRaceDate;
	ChallengeData _challenge = null;
	ObscuredString _seed;

	public bool IsChallenge
	{
		get
		{
			return _challenge != null;
		}
	}

	public ChallengeData Challenge
	{
		get
		{
			return _challenge;
		}
	}

	public ObscuredString seed
	{
		get
		{
			return _seed; 
		}
	}

	void Setup()
	{
		ResetDate();
	}


	public void ResetDate()
	{
		playingRealToday = true;
		_todaysRaceDate = DateTime.UtcNow.ToBinary();
		_seed = DateTime.FromBinary(_todaysRaceDate).ToString("yyyy-MM-dd",Localisation.singleton.culture);
		_challenge = null;
	}

	/// <summary>
	/// AddMonths clamps to the target month's last day, so a day-31 date moved one month ahead
	/// lands on the 30th or earlier. A day larger than that month's length throws. Unlike
	/// ResetDate, this leaves any challenge in place.
	/// </summary>
	public void SetDate(int monthOffset, int day = -1)
	{
		playingRealToday = false;
		DateTime now = DateTime.UtcNow.AddMonths(monthOffset);
		if(day > 0)
		{
			now = new DateTime(now.Year,now.Month, day);
		}
		_todaysRaceDate = now.ToBinary();
		_seed = DateTime.FromBinary(_todaysRaceDate).ToString("yyyy-MM-dd",Localisation.singleton.culture);
	}
	
	/// <summary>
	/// The date stays unchanged; a null challenge throws when its seed is read.
	/// </summary>
	public void SetChallenge(ChallengeData challenge)
	{
		_challenge = challenge;
		_seed = challenge.seed;
	}
	
	public List<bool> CoinCacheToday()
	{
		DateTime date = DateTime.FromBinary(_todaysRaceDate);
		return RaceData.CoinCacheForDay(date.Day,date.Month,date.Year);
	}
	
	public void SetCoinCacheToday(List<bool> cache)
	{
		DateTime date = DateTime.FromBinary(_todaysRaceDate);
		RaceData.SetCoinCache(cache, date.Day,date.Month,date.Year);
	}

	public string YearTitle()
	{
		var time = DateTime.FromBinary(_todaysRaceDate);
		// The displayed year is the stored year plus 1000.
		return time.AddYears(1000).ToString("yyyy",Localisation.singleton.culture);
	}

	public string MonthTitle()
	{
		return DateTime.FromBinary(_todaysRaceDate).ToString("MMMM",Localisation.singleton.culture);
	}

	public string DayTitle()
	{
		return DateTime.FromBinary(_todaysRaceDate).ToString("dddd",Localisation.singleton.culture);
	}

	public int DayNumber()
	{
		return DateTime.FromBinary(_todaysRaceDate).Day;
	}

	public RaceMonthData MonthRaceData()
	{
		var time = DateTime.FromBinary(_todaysRaceDate);
		return UserData.RaceData.RaceMonth(time.Month, time.Year);
	}

	public int MonthNumberOfDays()
	{
		var time = DateTime.FromBinary(_todaysRaceDate);
		return DateTime.DaysInMonth(time.Year,time.Month);
	}

	public int Today()
	{
		return DateTime.FromBinary(_todaysRaceDate).Day;
	}

	public DateTime TodaysDate()
	{
		return DateTime.FromBinary(_todaysRaceDate);
	}
	
	/// <summary>
	/// Ignores SetDate and returns the real current UTC time.
	/// </summary>
	public DateTime AlwaysTodaysDate()
	{
		return DateTime.UtcNow;
	}
	
	public Trophy TrophyForPosition(int position)
	{
		// Any position other than 1 to 3, including 0 or a negative number, gets Participation.
		if(position == 1) return Trophy.Gold;
		if(position == 2) return Trophy.Silver;
		if(position == 3) return Trophy.Bronze;
		return Trophy.Participation;
	}
	
	public Trophy AwardTrophyToCurrentRace(Trophy trophy, long time, long[] splittimes, out bool alreadyHadWorthyTrophy)
	{
		DateTime date = DateTime.FromBinary(_todaysRaceDate);
		// Returns whatever RaceData.SetTrophy reports as the existing trophy and passes its flag
		// out unchanged; the day data below is read after this write.
		Trophy existingTrophy = RaceData.SetTrophy(trophy, date.Day,date.Month,date.Year, out alreadyHadWorthyTrophy);
		RaceDayData raceData = RaceDayDataToday();
		// A stored time of 0 counts as no time yet, so the first finish is always saved. After
		// that, only a strictly lower time replaces it: 5200 replaces 5400, but an equal 5400 does
		// not.
		if(raceData.time == 0 || time < raceData.time)
		{
			RaceData.SetTime(time, splittimes, date.Day,date.Month,date.Year); 
		}
		return existingTrophy;
	}
	
	public Trophy TrophyToday()
	{
		DateTime date = DateTime.FromBinary(_todaysRaceDate);
		return RaceData.TrophyForDay(date.Day,date.Month,date.Year);
	}
	
	public RaceDayData RaceDayDataToday()
	{
		DateTime date = DateTime.FromBinary(_todaysRaceDate);
		return RaceData.RaceDayDataForDay(date.Day,date.Month,date.Year);
	}


}
