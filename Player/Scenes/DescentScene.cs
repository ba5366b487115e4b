// Descent: the calendar and leaderboard screen before a race (Descent, CalendarUI,
// MiniLeaderboardsUI), its play, today and ad buttons, the energy panel and the tutorial dialog.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class DescentScene
{
	public static void Build()
	{
		var canvas = global::Build.Object("Canvas").transform;
		ExtrasPrefabs.MenuMusic();
		var dialog = HubPrefabs.Dialog(canvas);
		var descent = global::Build.Add<Descent>("Descent");
		descent.dialogUI = dialog;
		descent.touchIcon = dialog.touchIcon;
		descent.transitionPanel = HubPrefabs.TransitionPanel(canvas);
		descent.menuTweens = new[] { HubPrefabs.Item("Header", canvas), HubPrefabs.Item("BackButton", canvas) };
		HubPrefabs.Tap(descent.menuTweens[1].gameObject, descent.GoToShip);

		var calendar = global::Build.Add<CalendarUI>("Calendar", canvas);
		calendar.menuItems = new[] { calendar.gameObject.AddComponent<MenuTween>() };
		// Each day cell is a button that selects its day.
		calendar.dayImages = Enumerable.Range(1, 31).Select(day => HubPrefabs.Button("Day" + day, calendar.transform, () => calendar.SelectDay(day)).gameObject.AddComponent<Image>()).ToArray();
		calendar.yearLabel = HubPrefabs.Label("Year", calendar.transform);
		calendar.monthLabel = HubPrefabs.Label("Month", calendar.transform);
		calendar.dayLabel = HubPrefabs.Label("Day", calendar.transform);
		calendar.trophiesLabel = HubPrefabs.Label("Trophies", calendar.transform);
		calendar.nextRewardImage = global::Build.Add<Image>("NextReward", calendar.transform);
		descent.calendarPanel = calendar;

		var board = global::Build.Add<MiniLeaderboardsUI>("Leaderboard", canvas);
		board.menuItems = new[] { board.gameObject.AddComponent<MenuTween>() };
		board.rowLabels = Enumerable.Range(1, 5).Select(i => HubPrefabs.Label("Row" + i, board.transform)).ToArray();
		descent.leaderboardPanel = board;

		// Play races the date shown, today's race only unless the free checkpoints are bought.
		descent.nextButton = HubPrefabs.Button("NextButton", canvas, descent.GoToGame);
		descent.uinextbtn = descent.nextButton.gameObject;
		descent.nextbuttonTween = descent.uinextbtn.AddComponent<MenuTween>();
		// On a past day: back to today, or race that day after an ad.
		descent.todayButtonTween = HubPrefabs.Item("TodayButton", canvas);
		HubPrefabs.Tap(descent.todayButtonTween.gameObject, descent.BackToToday);
		ExtrasPrefabs.Label("Label", descent.todayButtonTween.transform, LocaleKey.DescentTodayButton);
		descent.todayADButtonTween = HubPrefabs.Item("TodayAdButton", canvas);
		HubPrefabs.Tap(descent.todayADButtonTween.gameObject, descent.GoToDate);

		descent.energyBack = global::Build.Object("EnergyPanel", canvas, false);
		HubPrefabs.AdButton<FreeEnergyButton>("FreeEnergyButton", descent.energyBack.transform, b => b.TryWatchAdForEnergy);
	}
}
