// Sound, localised texts, popups, social and analytics (jobs 20, 21, 25, 26, 27), played from the
// start of the game through the Player's registry.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;
using Object = UnityEngine.Object;

public class ExtrasTests : EngineTest
{
	/// <summary>
	/// Returns the first T on any object the engine holds, active or not. First throws if there is
	/// none.
	/// </summary>
	static T Any<T>() where T : Component { return Engine.AllObjects().Select(g => g.GetComponent<T>()).First(c => c != null); }

	static float Volume(AudioSystem audio, string name)
	{
		float volume;
		// GetFloat returns false when the mixer has no exposed parameter of that name, which fails
		// the test.
		Assert.True(audio.audioMixer.GetFloat(name, out volume));
		return volume;
	}

	[Fact]
	public void MusicFollowsTheRaceSlowMotionAndTheEndAndMenuGarageMusicAndMuteCarryOver()
	{
		StartOnTheHub();
		Engine.Frames(1);
		// The tutorial's line is read first: under it no button answers.
		Host.Call("Dialog.Tap");
		Host.Call("Dialog.Tap");
		Host.Call("ButtonFeedback.ClickMe");
		var feedback = Live<ButtonFeedback>();
		Assert.Same(ResourceSystem.singleton.buttonPressClip, feedback.audioSource.lastOneShot);
		// A pressed button squashes to (1.3, 0.8, 1) and eases back to unit scale within 70
		// frames.
		Assert.Equal(new Vector3(1.3f, 0.8f, 1), feedback.transform.localScale);
		Engine.Frames(70);
		Assert.Equal(Vector3.one, feedback.transform.localScale);

		var menuMusic = MenuMusic.singleton;
		Host.Load(R.Scene.Settings);
		// Menu music survives the load into settings as the same instance.
		Assert.Same(menuMusic, MenuMusic.singleton);
		Host.Call("AudioSystem.ToggleMusic");
		// The music toggle must survive a restart: the button shows the off sprite and the mixer
		// holds music at -100.
		Restart();
		Host.Load(R.Scene.Settings);
		Engine.Frames(1);
		Assert.Equal("MusicOff", Live<AudioSystem>().muteMusicButton.sprite.name);
		Assert.Equal(-100, Volume(Live<AudioSystem>(), "MusicVolume"));

		Host.Load(R.Scene.Garage);
		var garageMusic = GarageMusic.singleton;
		// Entering the garage ends the menu music. The garage music carries into the shop as the
		// same instance.
		Assert.False(MenuMusic.singleton);
		Host.Load(R.Scene.Shop);
		Assert.Same(garageMusic, GarageMusic.singleton);
		// During the intro tutorial the race plays the second playlist clip. Once the tutorial is
		// done, any playlist clip plays with an ambient sound named after the track's environment.
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Intro;
		Host.Load(R.Scene.Game);
		Engine.Frames(1);
		Assert.False(GarageMusic.singleton);
		Assert.Same(Game.singleton.audioSystem.playlist[1], Game.singleton.audioSystem.musicPlayer.clip);

		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
		Host.Load(R.Scene.Game);
		Engine.Frames(1);
		var audio = Game.singleton.audioSystem;
		Assert.Contains(audio.musicPlayer.clip, audio.playlist);
		Assert.True(audio.musicPlayer.isPlaying && audio.ambientSound.isPlaying);
		Assert.Equal(Game.singleton.trackGen.trackEnvironment.ToString(), audio.ambientSound.clip.name);
		// Slow motion switches to the BulletTime snapshot, which silences music. Stopping returns
		// to Normal, and finishing switches to NoMusic.
		Host.Call("BattleSystem.StartSlowmo");
		Assert.Equal("BulletTime", audio.audioMixer.currentSnapshot.name);
		Assert.Equal(-100, Volume(audio, "MusicVolume"));
		Host.Call("BattleSystem.StopSlowmo");
		Assert.Equal("Normal", audio.audioMixer.currentSnapshot.name);
		Host.Call("Game.Finish");
		Assert.Equal("NoMusic", audio.audioMixer.currentSnapshot.name);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LabelsTakeTheirTextsFromTheEnglishTable()
	{
		StartOnTheHub();
		Assert.Equal("Today's race", Live<PlayerShipEvents>().menuScaleTweens[0].GetComponentInChildren<SuperTextMesh>().Text);
		Host.Load(R.Scene.Settings);
		// The settings labels in the order FindObjectsOfType returns them.
		Assert.Equal(new[] { "Settings", "Credits", "Audio", "Other", "Battery saver", "Reset progress" }, Object.FindObjectsOfType<LocalizeTMP>().Select(l => l.GetComponent<TMPro.TextMeshProUGUI>().text));
	}

	[Fact]
	public void TheRateUsAsksThreeTimesADayApartTheCrossPromoTakesTurnsAndTheInviteShowsTheLink()
	{
		// Seeds the promo turn counter at twelve.
		PlayerPrefs.SetInt("cross_promo_rollover_index", 12);
		StartOnTheHub();
		// Before the tutorial is done no promo is picked.
		Assert.False(Any<CrossPromoUI>().CrossPromoAvailable());
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
		Restart();
		Assert.True(Any<CrossPromoUI>().CrossPromoAvailable());
		Engine.Frames(2);
		// The hub asks when due.
		var rate = Any<DoYouLikeUsUI>();
		Assert.True(rate.gameObject.activeSelf);
		Host.Call("DoYouLikeUsUI.NoLike");
		Engine.Frames(30);
		Assert.False(rate.gameObject.activeSelf);
		// Declining the review resets the wait. Moving the last request 25 hours back makes a
		// request due again.
		Assert.False(rate.TimeToAskForReview());
		UserData.LastReviewRequestDate = DateTime.UtcNow.AddHours(-25).ToBinary();
		Assert.True(rate.TimeToAskForReview());
		rate.ShowReview();
		Engine.Frames(2);
		Host.Call("DoYouLikeUsUI.MeLike");
		Engine.Frames(30);
		// Accepting counts as the third attempt and opens the store page.
		Assert.Equal(3, UserData.ReviewAttempt);
		Assert.Contains("play.google.com", Application.openedURLs.Last());
		// After the third attempt, even a last request nine days back is no longer due.
		UserData.LastReviewRequestDate = DateTime.UtcNow.AddDays(-9).ToBinary();
		Assert.False(rate.TimeToAskForReview());

		// The limited offer came up over the hub meanwhile; closed, the hub's buttons are in reach.
		Host.Call("SpecialOfferUI.HideModal");
		Engine.Frames(30);
		// After twelve shows, three for each of the four promos, the turn goes back to the first.
		Assert.Equal(1, PlayerPrefs.GetInt("cross_promo_rollover_index"));
		Host.Call("CrossPromoUI.ShowModal");
		var promo = Any<CrossPromoUI>();
		Assert.True(promo.IsVisible);
		Engine.Frames(2);
		Host.Call("CrossPromoUI.Close");
		Engine.Frames(30);
		Assert.False(promo.IsVisible || promo.gameObject.activeSelf);

		Host.Call("FriendCodeUI.ShowFriendCode");
		var invite = Any<FriendCodeUI>();
		// The invite label ends with this user's invite token, and the share icon is the Android
		// one.
		Assert.Equal("https://invite.example/?invite=" + UserData.InviteToken, invite.inviteURL.text);
		Assert.Same(invite.androidShareIcon, invite.shareImage.sprite);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SignedInTheLeaderboardShowsTheDaysRowsAndADayNotRacedShowsNone()
	{
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
		var today = DateTime.UtcNow;
		// A stored time of 61234 ms for today is 61.234 s, so the row reads "01:01.234".
		RaceData.SetTime(61234, new long[GameValues.CHECKPOINT_COUNT], today.Day, today.Month, today.Year);
		Host.Start(false);
		Host.Call("PlayerShipEvents.startRace");
		Engine.Frames(150);
		Assert.True(FBProxy.singleton.IsSignedInGlobal);
		var board = Live<MiniLeaderboardsUI>();
		Assert.Equal(new[] { "1. Player 01:01.234", "", "", "", "" }, board.rowLabels.Select(l => l.text));

		// On the first of the month, Day1 is today, so the empty-day check is skipped.
		if (today.Day == 1) return;
		Host.Command("tap Day1");
		Assert.All(board.rowLabels, l => Assert.Empty(l.text));
	}

	[Fact]
	public void EventsReachTheAnalyticsWithTheirValuesExceptInTheEditor()
	{
		Analytics.sent.Clear();
		Host.Start(false);
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
		Host.Load(R.Scene.Game);
		Engine.Frames(1);
		// Loading the race sends race_started_today with the seed, and completed_before false for
		// a first race.
		var start = Analytics.sent.Last();
		Assert.Equal("race_started_today", start.Key);
		Assert.Equal(RaceManager.singleton.seed.ToString(), start.Value["seed"]);
		Assert.Equal(false, start.Value["completed_before"]);
		Engine.Frames(60);
		Host.Call("Game.Finish");
		var finish = Analytics.sent.Last();
		Assert.Equal("finish_today", finish.Key);
		// Finishing sends position and time, plus the time formatted by Utils.FormatFloatToTime.
		Assert.Equal(Game.singleton.trackGen.position, finish.Value["position"]);
		Assert.Equal(Game.singleton.time, finish.Value["time"]);
		Assert.Equal(Utils.FormatFloatToTime(Game.singleton.time), finish.Value["time_formatted"]);

		Host.Quit();
		Engine.Reset();
		Analytics.sent.Clear();
		// Started as the editor, the first action sends only a "developer" event marking the user
		// as an editor tester.
		Host.Start(true);
		Host.Call("UIPlaySplit.PlayDaily");
		Assert.Equal("developer", Analytics.sent.Single().Key);
		Assert.Equal(true, Analytics.sent.Single().Value["editorTestUser"]);
		// Both flags are static and outlive this test, so they are cleared here.
		Application.isEditor = Debug.isDebugBuild = false;
	}
}
