// The daily race in the Game scene, as the Player runs it: the track, coins, checkpoints, resuming,
// crashes, the finish, pause and photo mode, the pools and the settings bits.
using System;
using System.Collections.Generic;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;

public class RaceTests : EngineTest
{
	/// <summary>Drives to the next checkpoint and waits for its screen.</summary>
	void ReachCheckpoint()
	{
		// The wait ends only when the state is CheckPoint and the checkpoint screen is active; 120
		// is the limit handed to Play.
		Assert.True(Play(() => game.menuState == MenuState.CheckPoint && game.inGameUI.checkpointUI.gameObject.activeSelf, 120));
	}

	List<string> Parts()
	{
		// By kind and place: a resumed run counts its parts from the checkpoint.
		return game.trackGen.activeGeneratedTracks.Select(t => t.gameObject.name.Split(' ')[0] + " " + t.endPoint.position).ToList();
	}

	[Fact]
	public void TodaysTrackIsTheSameOnEveryRunStreamedAheadAndReleasedBehindWithCoinsPositionAndClock()
	{
		OpenRace();
		// The rival placed ahead counts as a racer: the race opens last, and a wrecked one is passed.
		Engine.Frames(2);
		// Only today's generator is left on.
		Assert.Equal(new TrackGenerator[] { game.gameTrackGen }, UnityEngine.Object.FindObjectsOfType<TrackGenerator>());
		// With the rival placed ahead, the race opens in position NUMBER_OF_OPPONENTS + 1.
		Assert.Equal(GameValues.NUMBER_OF_OPPONENTS + 1, game.trackGen.position);
		var rival = game.trackGen.raceCars.Single();
		// Wrecking the only rival empties raceCars and moves the player up one place.
		rival.car.combatTarget.Crash(DamageSource.Bullet);
		Engine.Frames(2);
		Assert.Empty(game.trackGen.raceCars);
		Assert.Equal(GameValues.NUMBER_OF_OPPONENTS, game.trackGen.position);
		var seen = new List<string>();
		int coins = 0;
		// Each frame adds any part not seen before and records the round's coins, until the first
		// checkpoint.
		Play(() => { seen.AddRange(Parts().Except(seen)); coins = game.coinsThisRound; return game.menuState == MenuState.CheckPoint; }, 120);
		// By the checkpoint only two parts are live, although at least six were seen: parts are
		// made ahead and released behind. The first part seen is the Entry part.
		Assert.Equal(2, game.trackGen.activeGeneratedTracks.Count);
		Assert.True(seen.Count >= 6);
		Assert.StartsWith("Entry ", seen[0]);
		// The seed is today's UTC date as yyyy-MM-dd, so the same day gives the same track.
		Assert.Equal(DateTime.UtcNow.ToString("yyyy-MM-dd"), (string)game.trackGen.seed);
		Assert.True(coins > 0);
		// The coin counter shows the round's coins, and the position label shows the ordinal of
		// the race position.
		Assert.Equal(coins.ToString(), game.inGameUI.gameplayPanel.coinCounter.text);
		Assert.Equal(Localisation.OrdinalForNumber(game.trackGen.position), game.inGameUI.gameplayPanel.positionLabel.text);
		// The race clock must be past 20 by the first checkpoint.
		Assert.True(game.time > 20);

		// Raced again the same day: the same parts, and the coins taken before the checkpoint are gone.
		Host.Call("RepairUI.Retry");
		var again = new List<string>();
		int coinsAgain = 0;
		Play(() => { again.AddRange(Parts().Except(again)); coinsAgain = game.coinsThisRound; return game.menuState == MenuState.CheckPoint; }, 120);
		// The part lists must match element by element, and coinsAgain must be strictly below the
		// first run's count.
		Assert.Equal(seen, again);
		Assert.True(coinsAgain < coins);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ACheckpointChargesItsCostOrRefusesThenSavesTheSplitAndBanksTheCoins_ItsGarageAndBackKeepTheRace()
	{
		OpenRace();
		// Boosted just before the zone, as a battle won there leaves it: the car still holds at the stop.
		CheckpointTrack zone = null;
		// The test waits until a checkpoint part is live and its checkpoint is less than 35 units
		// ahead along x, then boosts.
		Assert.True(Play(() => (zone = game.trackGen.activeGeneratedTracks.OfType<CheckpointTrack>().FirstOrDefault()) != null
			&& zone.checkpoint.transform.position.x - car.position.x < 35, 120));
		// After Boost(3, false) so close to the zone, the car must still end within 1 unit of the
		// target stop.
		car.Boost(3, false);
		ReachCheckpoint();
		Assert.InRange(car.position.x, zone.checkpoint.targetStop.position.x - 1, zone.checkpoint.targetStop.position.x + 1);
		Assert.Equal(MenuState.CheckPoint, game.menuState);
		// Reaching the checkpoint moves the round's coins into the bank: coinsThisRound drops to
		// 0, and the saved total is between 1 and 49, short of the cost.
		Assert.Equal(0, game.coinsThisRound);
		int banked = UserData.Coins;
		Assert.True(banked > 0 && banked < 50);

		// With too few coins, unlocking saves no checkpoint and takes nothing.
		Host.Call("CheckPointUI.UnlockByCoins");
		Assert.Null(UserData.SavedCheckpoint);
		Assert.Equal(banked, UserData.Coins);

		// With 70 coins the unlock takes 50, leaving 20, and saves checkpoint 1 with the race
		// time. The split is that time in whole milliseconds: 23.4567 s gives 23456.
		UserData.Coins = 70;
		Host.Call("CheckPointUI.UnlockByCoins");
		Assert.Equal(20, UserData.Coins);
		Assert.Equal(1, (int)UserData.SavedCheckpoint.index);
		Assert.Equal((long)(game.time * 1000), game.splitTimes[0]);
		Assert.Equal(game.time, UserData.SavedCheckpoint.checkPointTime, 3);

		// Its own garage button, and back from the garage: the same race, at this checkpoint.
		Host.Command("tap Garage");
		// The garage opens within 60 frames. After backing out and waiting 90 frames, the race is
		// again at its checkpoint screen.
		Engine.Frames(60);
		Host.Call("GarageEvents.backToShip");
		Engine.Frames(90);
		Assert.True(Play(() => game.menuState == MenuState.CheckPoint && game.inGameUI.checkpointUI.gameObject.activeSelf, 10));
		// Ending the checkpoint sends the car off again at more than 10 units a second along x.
		Host.Call("CheckPointUI.EndCheckPoint");
		Assert.True(Play(() => game.menuState == MenuState.Game, 5));
		Assert.True(car.body.velocity.x > 10);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void QuittingAfterACheckpointResumesThereWithTheSameTrackTimeAndSplits()
	{
		OpenRace();
		ReachCheckpoint();
		// 100 coins cover the unlock, so checkpoint 1 is saved before driving on.
		UserData.Coins = 100;
		Host.Call("CheckPointUI.UnlockByCoins");
		Host.Call("CheckPointUI.EndCheckPoint");
		var ahead = new List<string>();
		// Collects more than four parts past the checkpoint, for comparison with the resumed run.
		Play(() => { ahead.AddRange(Parts().Except(ahead)); return ahead.Count > 4; }, 30);
		float savedTime = UserData.SavedCheckpoint.checkPointTime;
		long split = game.splitTimes[0];

		// After the restart, with the tutorial marked done, loading the Game scene resumes from
		// the saved checkpoint.
		Restart();
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
		Host.Load(R.Scene.Game);
		Engine.Frames(2);
		// The first active part is checkpoint 1. The car must be at its stop within 1 unit, the
		// clock within 3 decimal places of the saved time, and the first split unchanged.
		var checkpoint = game.trackGen.activeGeneratedTracks[0].GetComponent<CheckpointTrack>();
		Assert.Equal(1, checkpoint.index);
		Assert.Equal(checkpoint.checkpoint.targetStop.position.x, car.position.x, 1);
		Assert.Equal(savedTime, game.time, 3);
		Assert.Equal(split, game.splitTimes[0]);
		// The resumed run opens on the checkpoint screen.
		Assert.True(Play(() => game.menuState == MenuState.CheckPoint && game.inGameUI.checkpointUI.gameObject.activeSelf, 10));

		Host.Call("CheckPointUI.EndCheckPoint");
		var resumed = new List<string>();
		Play(() => { resumed.AddRange(Parts().Except(resumed)); return resumed.Count > 4; }, 30);
		// From the checkpoint on: the part before it goes only once the car has left the stop.
		Assert.Equal(ahead.SkipWhile(part => !part.StartsWith("CheckPoint")).Take(4), resumed.Take(4));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ACrashPastHalfwayOffersTheReviveAndOneBeforeRestartsTheRace()
	{
		OpenRace();
		// A crash before halfway, at x > 200, leads to the Repair state in slow motion (time scale
		// below 0.2). 70 frames later there is a new Game object at time scale 1, which means the
		// race was restarted.
		Play(() => car.position.x > 200, 30);
		var first = game;
		car.combatTarget.Crash(DamageSource.Ground);
		Engine.Frames(60);
		Assert.Equal(MenuState.Repair, game.menuState);
		Assert.True(Time.timeScale < 0.2f);
		Engine.Frames(70);
		Assert.NotSame(first, game);
		Assert.Equal(1, Time.timeScale);

		ReachCheckpoint();
		UserData.Coins = 100;
		Host.Call("CheckPointUI.UnlockByCoins");
		Host.Call("CheckPointUI.EndCheckPoint");
		// Halfway is the mean of the checkpoint curve at 0.2 and 0.4, scaled by TRACK_SIZE; the
		// car is driven 10 units past it.
		float halfway = (game.gameTrackGen.checkpointCurve.Evaluate(0.2f) + game.gameTrackGen.checkpointCurve.Evaluate(0.4f)) / 2 * GameValues.TRACK_SIZE;
		Assert.True(Play(() => car.position.x > halfway + 10, 60));
		float crashX = car.position.x;
		// A crash past halfway opens the revive screen within 130 frames.
		car.combatTarget.Crash(DamageSource.Ground);
		Engine.Frames(130);
		Assert.True(game.inGameUI.reviveUI.gameObject.activeSelf);

		// Reviving counts one use and returns to the Game state. The car is no longer crashed,
		// sits between 5 behind and 60 ahead of where it crashed, and is already moving.
		Host.Call("ReviveUI.Revive");
		Engine.Frames(150);
		Assert.Equal(1, (int)game.revivesUsed);
		Assert.Equal(MenuState.Game, game.menuState);
		Assert.False(car.combatTarget.crashed);
		Assert.InRange(car.position.x, crashX - 5, crashX + 60);
		Assert.True(car.body.velocity.x > 10);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheFinishAwardsTheTrophyByPositionAndShowsTheFinishScreen_ADayIsCountedOnce()
	{
		OpenRace();
		// Enough coins to pay for every checkpoint after the free one.
		UserData.Coins = 1000;
		// One free checkpoint, from the shop's ad: its button shows at the first checkpoint only.
		PlayerPrefs.SetInt("CheckPoint", 1);
		var free = new List<bool>();
		while (!game.finished)
		{
			// Each pass stops either at the finish or at the next checkpoint screen.
			Assert.True(Play(() => game.finished || game.menuState == MenuState.CheckPoint && game.inGameUI.checkpointUI.gameObject.activeSelf, 120));
			if (game.finished) break;
			// At each checkpoint: unlocked, the car repaired by the shop's ad, and on.
			free.Add(game.inGameUI.checkpointUI.freeCheckpointsButton.activeSelf);
			// The first checkpoint is opened with the free unlock and later ones with coins; the
			// free button's visibility is recorded at each.
			Host.Call(free.Count == 1 ? "CheckPointUI.FreeUnlock" : "CheckPointUI.UnlockByCoins");
			Host.Call("BuyButtons.TryRestoreCar");
			Host.Call("CheckPointUI.EndCheckPoint");
			Assert.True(Play(() => game.menuState == MenuState.Game, 5));
		}
		// Position and time in milliseconds are read at the finish, before the 300 frames that let
		// the finish screens come up.
		int position = game.trackGen.position;
		long time = (long)(game.time * 1000);
		Engine.Frames(300);
		// The free button must show at the first checkpoint only.
		Assert.True(free[0]);
		Assert.DoesNotContain(true, free.Skip(1));

		// Today's record holds the trophy for the finishing position, the time and the splits.
		Assert.Equal(RaceManager.singleton.TrophyForPosition(position), RaceManager.singleton.TrophyToday());
		Assert.Equal(time, RaceManager.singleton.RaceDayDataToday().time);
		Assert.Equal(game.splitTimes, RaceManager.singleton.RaceDayDataToday().splitTimes);
		// The total counts one trophy when the trophy's value is above 1, else none. The saved
		// checkpoint is cleared, and today's coin cache is filled.
		Assert.Equal((int)RaceManager.singleton.TrophyToday() > 1 ? 1 : 0, UserData.TotalTrophies);
		Assert.Null(UserData.SavedCheckpoint);
		Assert.NotEmpty(RaceManager.singleton.CoinCacheToday());
		Assert.True(game.inGameUI.finishUI.gameObject.activeSelf);
		Assert.Equal(Localisation.OrdinalForNumber(position), game.inGameUI.finishUI.positionText.text);
		Assert.True(game.endGameUI.gameObject.activeSelf);
		Assert.Empty(Engine.errors);

		// Retried and finished again, a day already won at Bronze or better adds no trophy.
		var today = RaceManager.singleton.AlwaysTodaysDate();
		bool counted;
		// Today is seeded with Bronze, then the race is restarted and finished directly; the total
		// must not change.
		RaceData.SetTrophy(Trophy.Bronze, today.Day, today.Month, today.Year, out counted);
		int total = UserData.TotalTrophies;
		Host.Call("IngameUI.RestartScene");
		Engine.Frames(60);
		Host.Call("Game.Finish");
		Engine.Frames(300);
		Assert.True(game.endGameUI.gameObject.activeSelf);
		Assert.Equal(total, UserData.TotalTrophies);
	}

	[Fact]
	public void ThePhonesBackKeyPausesTheRaceLeavesTheGarageAndOnTheShipClosesTheOfferThenQuits()
	{
		OpenRace();
		Play(() => car.position.x > 100, 30);
		// During the race the back key pauses, reaching the Menu state after one frame.
		Host.Command("key Escape");
		Engine.Frames(1);
		Assert.Equal(MenuState.Menu, game.menuState);

		Host.Load(R.Scene.Garage);
		Engine.Frames(60);
		// In the garage, the back key returns to the ship.
		Host.Command("key Escape");
		Engine.Frames(60);
		Assert.Equal(R.Scene.PlayerShip, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		// Quit requests are counted through Application.quitting; the handler is removed again
		// before the last assertion.
		int quits = 0;
		Action quit = () => quits++;
		Application.quitting += quit;
		Engine.Frames(60);
		// On the ship, the first press closes the special offer without quitting, and the second
		// press quits once.
		var offer = Live<SpecialOfferUI>();
		Assert.True(offer.IsVisible);
		Host.Command("key Escape");
		Engine.Frames(60);
		Assert.False(offer.IsVisible);
		Assert.Equal(0, quits);
		Host.Command("key Escape");
		Engine.Frames(1);
		Application.quitting -= quit;
		Assert.Equal(1, quits);
	}

	[Fact]
	public void PauseAndPhotoModeFreezeTimeMoveTheCameraAndPutBothBack()
	{
		OpenRace();
		Play(() => car.position.x > 100, 30);
		var camera = Camera.main.transform;
		var parent = camera.parent;

		// Pausing sets the time scale to 0, so the car stays put over 30 frames.
		Host.Call("GameplayUI.Pause");
		Engine.Frames(2);
		Assert.Equal(MenuState.Menu, game.menuState);
		Assert.Equal(0, Time.timeScale);
		Vector2 at = car.position;
		Engine.Frames(30);
		Assert.Equal(at, car.position);

		Host.Call("PauseUI.PhotoMode");
		Assert.Equal(MenuState.PhotoMode, game.menuState);
		Vector3 before = camera.position;
		var photo = UnityEngine.Object.FindObjectOfType<PhotoModeUI>();
		// A drag of -3 along x moves the camera in photo mode, and taking a photo fills the
		// polaroid texture.
		photo.Dragging(new Gesture { deltaPosition = new Vector2(-3, 0) });
		Assert.NotEqual(before, camera.position);
		photo.TakePhoto();
		Assert.NotNull(photo.polaroidImage.texture);
		// Even when called twice, going back leaves the camera under its original parent at zero
		// local position, and the state returns to a paused Menu.
		photo.GoBackToPause();
		photo.GoBackToPause();
		Assert.Same(parent, camera.parent);
		Assert.Equal(Vector3.zero, camera.localPosition);
		Engine.Frames(2);
		Assert.Equal(MenuState.Menu, game.menuState);
		Assert.Equal(0, Time.timeScale);

		// Resuming restores the Game state and time scale 1; the car then moves more than 5
		// further along x within 30 frames.
		Host.Call("PauseUI.Resume");
		Engine.Frames(2);
		Assert.Equal(MenuState.Game, game.menuState);
		Assert.Equal(1, Time.timeScale);
		Engine.Frames(30);
		Assert.True(car.position.x > at.x + 5);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PooledObjectsAreHandedOutReleasedAlsoAfterADelayAndReused()
	{
		OpenRace();
		// The track gives its coins back as the car goes by, and the parts ahead take them again.
		var places = new Dictionary<Coin, HashSet<int>>();
		Play(() => {
			foreach (var c in UnityEngine.Object.FindObjectsOfType<Coin>())
				(places.TryGetValue(c, out var at) ? at : places[c] = new HashSet<int>()).Add(Mathf.RoundToInt(c.transform.position.x));
			return car.position.x > 700;
		}, 60);
		Assert.Contains(places.Values, at => at.Count > 1);

		// An immediate release deactivates the coin, and the next request returns the same object.
		var coin = PoolSystem.resource(Resource.Coin);
		PoolSystem.singleton.Release(coin);
		Assert.False(coin.activeSelf);
		Assert.Same(coin, PoolSystem.resource(Resource.Coin));
		// After a release with a 0.5 delay, the coin is still active at 20 frames and inactive at
		// 40.
		PoolSystem.singleton.Release(coin, 0.5f);
		Engine.Frames(20);
		Assert.True(coin.activeSelf);
		Engine.Frames(20);
		Assert.False(coin.activeSelf);

		// Released twice, it is handed out once; a delayed release left over from an earlier use
		// doesn't take it from its next user.
		PoolSystem.singleton.Release(coin);
		Assert.Same(coin, PoolSystem.resource(Resource.Coin));
		Assert.NotSame(coin, PoolSystem.resource(Resource.Coin));
		// The 0.5 delay runs out within the 40 frames, yet the coin handed out in between stays
		// active.
		PoolSystem.singleton.Release(coin, 0.5f);
		PoolSystem.singleton.Release(coin);
		Assert.Same(coin, PoolSystem.resource(Resource.Coin));
		Engine.Frames(40);
		Assert.True(coin.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheCarLandsOnceForBothWheelsAndAFullTurnInTheAirBoostsOnLanding()
	{
		OpenRace();
		// Counts landing events, keeps the last flip count, and keeps the level of the last boost
		// that is not free.
		int landings = 0, flips = 0, boosts = 0;
		car.OnLandEvent += v => landings++;
		car.OnGainFlipEvent += n => flips = n;
		car.OnBoostEvent += (level, front, free) => { if (!free) boosts = level; };
		Engine.Frame();
		// Timed crashing is off until the first landing, and the opening drop gives exactly one
		// landing event although the car has two wheels.
		Assert.False(car.crashCheck.timedCrashEnabled);
		Assert.True(Play(() => game.menuState == MenuState.Game, 15));
		Assert.Equal(1, landings);
		Assert.True(car.crashCheck.timedCrashEnabled);

		// A jump, held to turn the car over backwards, let go to level it.
		Assert.True(Play(() => car.isGrounded && !game.inGameUI.warningUI.gameObject.activeSelf, 5));
		// The touch is held for 75 frames, with one touch-down event per frame, then released. The
		// second landing must bring one flip and a level 1 boost, with no crash.
		Touch(EasyTouch.EvtType.On_TouchStart);
		for (int frame = 0; frame < 75; frame++)
		{
			Engine.Frame();
			EasyTouch.Fire(new Gesture { type = EasyTouch.EvtType.On_TouchDown });
		}
		Touch(EasyTouch.EvtType.On_TouchUp);
		Assert.True(Play(() => landings == 2, 5));
		Assert.Equal(1, flips);
		Assert.Equal(1, boosts);
		Assert.False(car.combatTarget.crashed);
	}

	[Fact]
	public void TheBatterySaverSetsTheFrameRateADebugBuildShowsTheSeedAndAResetAsksThenStartsOver()
	{
		// Host.Start(true) starts the debug build. The battery saver caps the frame rate at 30,
		// and the cap stays when the Game scene loads.
		Host.Start(true);
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
		Host.Load(R.Scene.Settings);
		Engine.Frames(1);
		var check = UnityEngine.Object.FindObjectOfType<SettingsEvents>().batterySaverCheckmark;
		Assert.False(check.activeSelf);
		Host.Call("SettingsEvents.ToggleBatterySaver");
		Assert.True(check.activeSelf);
		Assert.Equal(30, Application.targetFrameRate);
		Host.Load(R.Scene.Game);
		Assert.Equal(30, Application.targetFrameRate);
		Engine.Frames(40);
		// The debug panel shows "seed " followed by the race seed.
		Assert.Equal("seed " + RaceManager.singleton.seed, UnityEngine.Object.FindObjectOfType<DebugUI>().text.Text);

		// After Restart the checkmark is still set. Turning it off gives 60 frames a second, and
		// no debug panel is found.
		Restart();
		Host.Load(R.Scene.Settings);
		Engine.Frames(1);
		Assert.True(UnityEngine.Object.FindObjectOfType<SettingsEvents>().batterySaverCheckmark.activeSelf);
		Host.Call("SettingsEvents.ToggleBatterySaver");
		Host.Load(R.Scene.Game);
		Assert.Equal(60, Application.targetFrameRate);
		Engine.Frames(40);
		Assert.Null(UnityEngine.Object.FindObjectOfType<DebugUI>());

		// The reset asks first: no keeps everything, yes wipes it and starts over as a new player.
		Host.Load(R.Scene.Settings);
		UserData.Coins = 100;
		Host.Call("SettingsEvents.AskResetUserData");
		Assert.Equal("Are you sure?", ModalUI.singleton.titleLabel.text);
		// Hide answers no: 30 frames later the modal is neither visible nor active, and the coins
		// are kept.
		Host.Call("ModalUI.Hide");
		Engine.Frames(30);
		Assert.False(ModalUI.singleton.IsVisible || ModalUI.singleton.gameObject.activeSelf);
		Assert.Equal(100, UserData.Coins);
		Host.Call("SettingsEvents.AskResetUserData");
		// Confirming sets coins to 0, puts the tutorial back at Intro with the chicken unlocked,
		// and switches the race to the tutorial generator.
		Host.Call("SettingsEvents.ResetUserData");
		Assert.Equal(0, UserData.Coins);
		Assert.Equal(UserData.MetaTutorialStep.Intro, UserData.MetaTutorialStepProgress);
		Assert.False(Unlocked.IsLocked(global::Parts.Character.chicken));
		Assert.Same(game.tutorialTrackGen, game.trackGen);
		Assert.Empty(Engine.errors);
	}
}
