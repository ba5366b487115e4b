using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Descent calendar: the race date's month with the trophy won on each day, the trophy count
/// towards the next level's reward, and the day picker. Tapping a past day of the month races
/// that date; the owner hears of every change of day through OnChangeDayEvent.
/// </summary>
public class CalendarUI : MonoBehaviour
{
	public delegate void OnChangeDay(bool today);
	public event OnChangeDay OnChangeDayEvent;

	public MenuTween[] menuItems;
	/// <summary>
	/// One cell a day of the longest month, day 1 first; cells past the month's end are hidden.
	/// </summary>
	public Image[] dayImages;
	public Color selectedDayColor = Color.white;
	public Color otherDayColor = new Color(1, 1, 1, 0.6f);
	public TextMeshProUGUI yearLabel;
	public TextMeshProUGUI monthLabel;
	public TextMeshProUGUI dayLabel;
	public TextMeshProUGUI trophiesLabel;
	public Image nextRewardImage;

	int totalTrophies;

	/// <summary>
	/// trophy is one just won on the race date, shown there if it beats the stored one.
	/// </summary>
	public void ShowCalendar(int totalTrophies, Trophy trophy)
	{
		gameObject.SetActive(true);
		foreach (MenuTween item in menuItems)
			item.startTween();
		this.totalTrophies = totalTrophies;
		Refresh(trophy);
	}

	public void HideCalendar()
	{
		foreach (MenuTween item in menuItems)
			item.reverseTween();
	}

	public void ResetToToday()
	{
		RaceManager.singleton.ResetDate();
		Refresh(Trophy.None);
	}

	/// <summary>
	/// A day cell's tap. Today goes back to today's race; a later day has no race yet.
	/// </summary>
	public void SelectDay(int day)
	{
		int today = RaceManager.singleton.AlwaysTodaysDate().Day;
		if (day == today)
		{
			ResetToToday();
		}
		else if (day < today)
		{
			RaceManager.singleton.SetDate(0, day);
			Refresh(Trophy.None);
		}
	}

	void Refresh(Trophy won)
	{
		RaceManager race = RaceManager.singleton;
		yearLabel.text = race.YearTitle();
		monthLabel.text = race.MonthTitle();
		dayLabel.text = race.DayTitle() + " " + race.DayNumber();

		Dictionary<int, RaceDayData> days = race.MonthRaceData().raceDayData;
		for (int i = 0; i < dayImages.Length; i++)
		{
			int day = i + 1;
			dayImages[i].gameObject.SetActive(day <= race.MonthNumberOfDays());
			RaceDayData data;
			Trophy trophy = days.TryGetValue(day, out data) ? data.trophy : Trophy.None;
			if (day == race.DayNumber() && won > trophy)
				trophy = won;
			dayImages[i].sprite = ResourceSystem.singleton.trophyImages[(int)trophy];
			dayImages[i].color = day == race.DayNumber() ? selectedDayColor : otherDayColor;
		}

		// The next level is the first threshold above the count; past the last one there is none.
		int required = TrophyUnlocks.TrophiesRequiredForCurrentLevel(totalTrophies);
		nextRewardImage.gameObject.SetActive(required > 0);
		if (required > 0)
		{
			trophiesLabel.text = totalTrophies + "/" + required;
			PartPathData reward = TrophyUnlocks.RewardForLevel(TrophyUnlocks.trophyLevels.IndexOf(required) + 1);
			nextRewardImage.sprite = Resources.Load<Sprite>(reward.imagePath);
		}
		else
		{
			trophiesLabel.text = totalTrophies.ToString();
		}

		if (OnChangeDayEvent != null)
			OnChangeDayEvent(race.playingRealToday);
	}
}
