// The ship hub and its scenes (jobs 2, 3, 4, 5, 18's shop, 23, 24), played from the start of the
// game through the Player's registry; and the ad dispatch and coin bank they rest on.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class HubTests : EngineTest
{
	static string Scene { get { return SceneManager.GetActiveScene().name; } }
	/// <summary>
	/// Energy is kept in the "Strength" preference, so tests read it and set it there directly.
	/// </summary>
	static int Energy { get { return PlayerPrefs.GetInt("Strength"); } }

	/// <summary>
	/// Presses the hub's race button, then waits 150 frames for the descent scene to load; tests
	/// that begin at the calendar use it.
	/// </summary>
	static void ToDescent()
	{
		Host.Call("PlayerShipEvents.startRace");
		Engine.Frames(150);
	}

	[Fact]
	public void TheHubOpensWithFullEnergyAndEachButtonLoadsItsScene_TheGiftPanelWaitsForTheTutorialsEnd()
	{
		StartOnTheHub();
		Engine.Frames(2);
		var ship = Live<PlayerShipEvents>();
		// A fresh start gives the full 20 points, shown as "20/20". Today has no trophy yet, so
		// its image is the None sprite, and the gift panel stays hidden.
		Assert.Equal(20, Energy);
		Assert.Equal("20/20", ship.currentEnergy.text);
		Assert.False(ship.everydayReward.activeSelf);
		Assert.Same(ResourceSystem.singleton.trophyImages[(int)Trophy.None], ship.todaysRaceImage.sprite);
		// Under the tutorial's line no button answers; read, it lets them through.
		Host.Call("PlayerShipEvents.startShop");
		Engine.Frames(90);
		Assert.Equal(R.Scene.PlayerShip, Scene);
		Host.Call("Dialog.Tap");
		Host.Call("Dialog.Tap");
		Engine.Frames(2);

		// Each button is pressed on a freshly loaded ship. Every scene is named after its button
		// with the five-letter "start" prefix cut off by Substring(5), except the race button,
		// which opens the descent.
		foreach (var button in new[] { "startShop", "startSettings", "startTavern", "startRace" })
		{
			Host.Load(R.Scene.PlayerShip);
			Engine.Frames(2);
			Host.Call("PlayerShipEvents." + button);
			Engine.Frames(90);
			Assert.Equal(button == "startRace" ? R.Scene.Descent : button.Substring(5), Scene);
		}
		// No engine error may have been logged during the whole round.
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void EnergyComesBackOfflineAPointEverySixMinutesOfTheTimeServiceKeepingTheRest_AFailedRequestGrantsNothingUntilTheNext()
	{
		var now = new DateTime(2026, 3, 1, 12, 0, 0, DateTimeKind.Utc);
		// The time service's clock is replaced by this local so the test can move time forward
		// between loads; the finally block puts back the real UTC clock.
		TimeService.now = () => now;
		try
		{
			Host.Start(false);
			// Energy starts from 10. The first load stamps the time. The second, 1000 s later,
			// grants 1000 / 360 = 2 points, giving 12, and keeps 280 s.
			PlayerPrefs.SetInt("Strength", 10);
			Host.Load(R.Scene.PlayerShip);
			Engine.Frames(2);
			now = now.AddSeconds(1000);
			Host.Load(R.Scene.PlayerShip);
			Engine.Frames(2);
			Assert.Equal(12, Energy);

			// The 280 s left over count towards the next point.
			now = now.AddSeconds(100);
			Host.Load(R.Scene.PlayerShip);
			Engine.Frames(2);
			// 280 + 100 = 380 s passes one 360 s period, giving 13 and carrying 20 s on.
			Assert.Equal(13, Energy);

			// A failed request grants nothing; the next one grants the whole time.
			now = now.AddSeconds(720);
			var netTime = Live<GetNetTime>();
			// Pointing the request somewhere unreachable makes it fail. The failure shows up as a
			// single FormatException in the engine's error log, and energy stays at 13.
			netTime.timeURL = "http://127.0.0.1:1/";
			netTime.GetNetTimes();
			Engine.Frames(2);
			Assert.Equal(13, Energy);
			Assert.IsType<FormatException>(Engine.errors.Single());

			// The next successful load counts all the time since the last grant: 20 + 720 = 740 s,
			// two points, so 15.
			Host.Load(R.Scene.PlayerShip);
			Engine.Frames(2);
			Assert.Equal(15, Energy);
		}
		finally { TimeService.now = () => DateTime.UtcNow; }
	}

	[Fact]
	public void OnTheHubEnergyRisesAPointEverySixMinutesFromWhatIsStored()
	{
		StartOnTheHub();
		// 60 × 361 frames is 361 s at sixty frames a second, just past one six-minute period; a
		// full store of 20 stays at 20.
		Engine.Frames(60 * 361);
		Assert.Equal(20, Energy);

		// The value is changed while the hub is open, and the next point is added to it: 5 becomes
		// 6.
		PlayerPrefs.SetInt("Strength", 5);
		Engine.Frames(60 * 361);
		Assert.Equal(6, Energy);
	}

	[Fact]
	public void TheDailyGiftAndTheFreeCoinsAdGrantOnceThenCountDown_ASecondTapIsRefusedUntilTheCooldownEnds()
	{
		// With the tutorial marked done, the gift and ad buttons answer from the first start.
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
		Host.Start(false);
		// The rate-us prompt and the limited offer come up over the hub first.
		Engine.Frames(2);
		Host.Call("DoYouLikeUsUI.Dismiss");
		Engine.Frames(40);
		Host.Call("SpecialOfferUI.HideModal");
		Engine.Frames(30);
		// The first daily gift adds 200 coins and opens a loot crate. A second tap, then the
		// reloaded hub, show it is spent: the gift panel is hidden and coins stay at 200.
		Host.Call("PlayerShipEvents.TryEverydayReward");
		Engine.Frames(2);
		Assert.Equal(200, UserData.Coins);
		Assert.NotNull(Live<LootCrate>());
		Host.Call("PlayerShipEvents.TryEverydayReward");
		Host.Load(R.Scene.PlayerShip);
		Engine.Frames(2);
		Assert.False(Live<PlayerShipEvents>().everydayReward.activeSelf);
		Host.Call("PlayerShipEvents.TryEverydayReward");
		Engine.Frames(2);
		Assert.Equal(200, UserData.Coins);

		// The free-coins ad completes within 62 frames and adds another 200. The dimmer then
		// covers the button, and the label counts down from AD_INTERVAL_IN_MINUTES - 1 minutes and
		// 59 seconds.
		Host.Call("PlayerShipEvents.TryGetFreeCoinss");
		Engine.Frames(62);
		Assert.Equal(400, UserData.Coins);
		var ship = Live<PlayerShipEvents>();
		Assert.True(ship.dimmerPanel.activeSelf);
		Assert.Equal(string.Format(Localisation.StringForKey(LocaleKey.BackInLabel), GameValues.AD_INTERVAL_IN_MINUTES - 1, 59), ship.freeGiftLabel.text);
		// Tapped during the cooldown, the ad grants nothing.
		Host.Call("PlayerShipEvents.TryGetFreeCoinss");
		Engine.Frames(2);
		Assert.Equal(400, UserData.Coins);

		// Back-dating the last ad by the whole interval ends the cooldown. The next grant is
		// between 80 and 150, taking 400 to between 480 and 550.
		UserData.LastAdShipFinishedDate = DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES).ToBinary();
		Host.Load(R.Scene.PlayerShip);
		Engine.Frames(2);
		Host.Call("PlayerShipEvents.TryGetFreeCoinss");
		Engine.Frames(2);
		Assert.InRange(UserData.Coins, 480, 550);
	}

	[Fact]
	public void TheCalendarShowsTheMonthsTrophiesAndAPastDayIsRacedForOneEnergyAfterAnAd()
	{
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
		var today = DateTime.UtcNow;
		// The seeded day is yesterday, or the 1st when today is the 1st, so a past day is raced
		// except in that one case.
		int day = today.Day > 1 ? today.Day - 1 : 1;
		bool alreadyHad;
		RaceData.SetTrophy(Trophy.Gold, day, today.Month, today.Year, out alreadyHad);
		// A time of 83456 ms shows on the mini leaderboard as 01:23.456; the splits are all zero,
		// one per checkpoint.
		RaceData.SetTime(83456, new long[GameValues.CHECKPOINT_COUNT], day, today.Month, today.Year);
		Host.Start(false);
		ToDescent();
		var calendar = Live<CalendarUI>();
		Assert.Equal(RaceManager.singleton.MonthTitle(), calendar.monthLabel.text);
		// Only as many day images are shown as the month has days, and the seeded day carries the
		// gold trophy sprite.
		Assert.Equal(DateTime.DaysInMonth(today.Year, today.Month), calendar.dayImages.Count(d => d.gameObject.activeSelf));
		Assert.Same(ResourceSystem.singleton.trophyImages[(int)Trophy.Gold], calendar.dayImages[day - 1].sprite);

		// Tapping the day selects it. The next button shows only when the chosen day is today,
		// which here happens only on the 1st of the month.
		Host.Command("tap Day" + day);
		Assert.Equal(day, RaceManager.singleton.DayNumber());
		Assert.Equal(day == today.Day, Live<Descent>().uinextbtn.activeSelf);
		Assert.Equal("1. Player 01:23.456", Live<MiniLeaderboardsUI>().rowLabels[0].text);
		// Racing the chosen date costs one energy, 20 to 19, and the descent scene is gone within
		// 90 more frames.
		Host.Call("Descent.GoToDate");
		Engine.Frames(2);
		Assert.Equal(19, Energy);
		Engine.Frames(90);
		Assert.Null(Live<Descent>());
	}

	[Fact]
	public void WithNoEnergyLeftARaceOpensTheEnergyPanelWhoseAdRefillsIt()
	{
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
		Host.Start(false);
		// With zero energy, the race button opens the energy panel instead of the race and leaves
		// energy unchanged.
		PlayerPrefs.SetInt("Strength", 0);
		ToDescent();
		Host.Call("Descent.GoToGame");
		Assert.True(Live<Descent>().energyBack.activeSelf);
		Assert.Equal(0, Energy);
		// The ad refills energy to 10 and keeps the descent scene open.
		Host.Call("FreeEnergyButton.TryWatchAdForEnergy");
		Engine.Frames(90);
		Assert.Equal(10, Energy);
		Assert.NotNull(Live<Descent>());
	}

	[Fact]
	public void TheShopsAdButtonsGrantTheirRewardsAfterTheAdAndGoBackWhereTheShopWasOpened()
	{
		StartOnTheHub();
		// The shop goes back to whatever backToScene holds; it is set to the descent here to show
		// the value is followed and then reset.
		Shop.backToScene = R.Scene.Descent;
		Host.Load(R.Scene.Shop);
		Engine.Frames(2);
		// All four ad buttons are pressed in a row. The test expects one free checkpoint, 10 more
		// energy (20 to 30), coins between 75 and 124, and a loot crate.
		Host.Call("FreeCheckButton.TryWatchAdForCheck");
		Host.Call("FreeEnergyButton.TryWatchAdForEnergy");
		Host.Call("FreeGiftAdButton.TryWatchAdForCoins");
		Host.Call("FreeLootboxAdButton.TryWatchAdForLootbox");
		Engine.Frames(2);
		Assert.NotNull(Live<LootCrate>());
		Assert.Equal(1, PlayerPrefs.GetInt("CheckPoint"));
		Assert.Equal(30, Energy);
		Assert.InRange(UserData.Coins, 75, 124);
		// 60 frames later the coin ad's dimmer shows its cooldown.
		Engine.Frames(60);
		Assert.True(Live<FreeGiftAdButton>().dimmerPanel.activeSelf);

		// Back goes to the stored scene and sets backToScene to the ship again.
		Host.Call("Shop.Back");
		Engine.Frames(60);
		Assert.Equal(R.Scene.Descent, Scene);
		Assert.Equal(R.Scene.PlayerShip, Shop.backToScene);
	}

	[Fact]
	public void SettingsOpenTheCreditsWhichGoBackToSettings_SettingsAndTheTavernGoBackToTheShip()
	{
		Host.Start(false);
		// Settings, its credits and back twice; then the tavern and back.
		foreach (var (open, button, next) in new[] { (R.Scene.Settings, "CreditsButton", R.Scene.Credits), (null, "BackButton", R.Scene.Settings),
			(null, "BackButton", R.Scene.PlayerShip), (R.Scene.Tavern, "BackButton", R.Scene.PlayerShip) })
		{
			// A null scene means the button is tapped in whatever scene the previous step reached.
			if (open != null) Host.Load(open);
			Engine.Frames(2);
			Host.Command("tap " + button);
			Engine.Frames(60);
			Assert.Equal(next, Scene);
		}
	}

	[Fact]
	public void TheFirstDescentShowsTheTutorialDialogAndWaitsForThePlayButton()
	{
		StartOnTheHub();
		ToDescent();
		// The tutorial dialog is up on the first descent; four taps read it to its end.
		var dialog = Live<Dialog>();
		Assert.True(dialog.gameObject.activeSelf);
		for (int i = 0; i < 4; i++)
		{
			Host.Call("Dialog.Tap");
			Engine.Frames(2);
		}
		Assert.True(dialog.finished);
		Engine.Frames(60);
		// Finishing the dialog alone leaves the tutorial step short of Done.
		Assert.NotEqual(UserData.MetaTutorialStep.Done, UserData.MetaTutorialStepProgress);

		// Only the play button marks the tutorial done, and that race costs one energy, 20 to 19.
		Live<Descent>().nextButton.onClick.Invoke();
		Engine.Frames(2);
		Assert.Equal(UserData.MetaTutorialStep.Done, UserData.MetaTutorialStepProgress);
		Assert.Equal(19, Energy);
	}

	[Fact]
	public void TheCoinBankSpendsNothingWhenCoinsAreShort()
	{
		StartOnTheHub();
		UserData.Coins = 40;
		var bank = Live<PlayerShipEvents>().piggyPanel;
		// Asking for 50 with 40 held is refused and spends nothing; asking for exactly 40 succeeds
		// and leaves 0.
		Assert.False(bank.SpendCoins(50));
		Assert.Equal(40, UserData.Coins);
		Assert.True(bank.SpendCoins(40));
		Assert.Equal(0, UserData.Coins);
	}
}
