/*
 * Drives the galaxy map and challenge races end to end through the test engine's host. Helpers
 * open the map, tap a quest, run frames and read the ghost's replay. The facts check energy (kept
 * in PlayerPrefs under "Strength"), the reward flags in UserData.ChallengesSaveData, which track
 * generator is active, and which scene loads next. They rely on singletons such as RaceManager,
 * Game, GalaxyMapUI and RemoteConfig keeping their state across scene loads. Saved state is seeded
 * before the scene that reads it is loaded. Frame counts are waits long enough for tweens,
 * cinematics or a race to settle.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ChallengeTests : EngineTest
{
	/// <summary>
	/// Scans every object the engine holds for a GalaxyMapQuest whose data carries this display
	/// name, so the map must be loaded first. First throws if no marker matches. Display names keep
	/// their spaces ("Disco Duck"), unlike the keys passed to GalaxyMapScene.Challenge
	/// ("DiscoDuck").
	/// </summary>
	static GalaxyMapQuest Quest(string challenge)
	{
		return Engine.AllObjects().Select(g => g.GetComponent<GalaxyMapQuest>()).First(q => q != null && q.data.challengeName == challenge);
	}

	static void OpenMap()
	{
		// The 90 frames let the map's start-up, which hides or shows packs and restores the
		// scroll, run before callers assert.
		Host.Load(R.Scene.GalaxyMap);
		Engine.Frames(90);
	}

	/// <summary>From the map through the cinematic into the race, as a tap on the quest does.</summary>
	static Game StartFromMap(string challenge)
	{
		// Marking the meta tutorial done keeps its dialog from swallowing the tap. Setting energy
		// to exactly one lets the start be paid for.
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
		PlayerPrefs.SetInt("Strength", 1);
		OpenMap();
		// The tap target is "Start" plus the name without spaces, e.g. "Disco Duck" becomes
		// "StartDiscoDuck".
		Host.Command("tap Start" + challenge.Replace(" ", ""));
		// 700 frames cover the cinematic scene and the race scene's load. The returned Game is
		// whichever singleton exists after that.
		Engine.Frames(700);
		return Game.singleton;
	}

	static void RaceToTheFinish(Game game, bool boost)
	{
		// Starts the race without a buff. Unless asked to boost, the player is left to the ghost,
		// which the defeat fact relies on.
		Host.Call("GameplayUI.SkipBuffStartGame");
		Engine.Frames(500);
		for (int i = 0; i < 2 && boost; i++)
		{
			Host.Call("CarControl.Boost", "3", "True");
			Engine.Frames(240);
		}
		// Polls every 60 frames, at most 40 times (2400 frames), for the Finish state. The 90
		// frames after it let the result panel come up.
		for (int i = 0; i < 40 && game.menuState != MenuState.Finish; i++) Engine.Frames(60);
		Engine.Frames(90);
	}

	/// <summary>Where the challenge's ghost is at the race time, from its replay.</summary>
	static float GhostX(Game game)
	{
		ReplayData replay;
		// The challenge's replay asset is BSON, read with Newtonsoft into ReplayData.
		using (var reader = new BsonReader(new System.IO.MemoryStream(RaceManager.singleton.Challenge.replayData.bytes)))
			replay = new JsonSerializer().Deserialize<ReplayData>(reader);
		// The collection interpolates between samples with this method, so it must be set before
		// any lookup.
		replay.Positions.LerpMethod = Vector2.Lerp;
		Vector2 expected;
		// Race time is Time.time minus game.startTime. The assertion fails if the replay has no
		// value for that time.
		Assert.True(replay.Positions.FindValueForTime(Time.time - game.startTime, out expected));
		return expected.x;
	}

	[Fact]
	public void TheMapUnlocksPacksFromProgressKeepsItsScrollAndStartsAChallengeForOneEnergy()
	{
		Host.Start(false);
		// Three energy, so the start below can be seen to take exactly one.
		PlayerPrefs.SetInt("Strength", 3);
		OpenMap();
		// Phoenix stays hidden until a Disco Duck reward has been claimed; the claim below makes
		// it show.
		Assert.False(Quest("Phoenix").gameObject.activeSelf);
		// The scroll position the map opens at when nothing has been saved.
		Assert.Equal(new Vector2(0.45f, 0.65f), GalaxyMapUI.singleton.scrollRect.normalizedPosition);

		// A moved scroll, set before leaving, so the next open can be checked to restore it.
		GalaxyMapUI.singleton.scrollRect.normalizedPosition = new Vector2(0.2f, 0.8f);
		Host.Call("GalaxyMapQuest.StartChallenge");
		Assert.Equal(2, PlayerPrefs.GetInt("Strength"));
		Assert.Equal("Disco Duck", RaceManager.singleton.Challenge.challengeName);
		Engine.Frames(60);
		Assert.Equal(R.Scene.ChallengeCinematic, SceneManager.GetActiveScene().name);

		// Claiming any single reward, here the junk, is enough to unlock the next pack.
		UserData.ChallengesSaveData.RewardedJunkForChallenge(RaceManager.singleton.Challenge);
		OpenMap();
		Assert.True(Quest("Phoenix").gameObject.activeSelf);
		Assert.Equal(new Vector2(0.2f, 0.8f), GalaxyMapUI.singleton.scrollRect.normalizedPosition);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AChallengeRacesItsTrackAgainstTheGhostAndAWinSpinsTheWheelForAReward()
	{
		Host.Start(false);
		var game = StartFromMap("Disco Duck");
		// A challenge race runs on challengeTrackGen, which becomes the active trackGen.
		Assert.Same(game.challengeTrackGen, game.trackGen);
		Assert.True(game.inGameUI.gameplayPanel.buffPanel.activeSelf);
		// Time stands still while the buff panel waits for an answer.
		Assert.Equal(0, Time.timeScale);
		// Track pieces are named "<kind> <index>". Keying by index in a sorted dictionary yields
		// track order no matter when a piece was seen, e.g. "Ramp 2" stores parts[2] = "Ramp".
		var parts = new System.Collections.Generic.SortedDictionary<int, string>();
		// Samples the active pieces every 30 frames while advancing, so short-lived pieces are
		// still recorded.
		System.Action<int> run = frames => {
			for (int i = 0; i < frames; i += 30)
			{
				foreach (var t in game.trackGen.activeGeneratedTracks) parts[int.Parse(t.name.Split(' ')[1])] = t.name.Split(' ')[0];
				Engine.Frames(30);
			}
		};

		Host.Call("GameplayUI.SkipBuffStartGame");
		run(900);
		// With no input for 900 frames, the single race car must sit where the replay puts the
		// ghost, to two decimals.
		Assert.Equal(GhostX(game), game.trackGen.raceCars.Single().car.position.x, 2);

		Host.Call("CarControl.Boost", "3", "True");
		run(240);
		Host.Call("CarControl.Boost", "3", "True");
		for (int i = 0; i < 80 && game.menuState != MenuState.Finish; i++) run(30);
		// The challenge's fixed track: the first seven pieces in index order.
		Assert.Equal(new[] { "Entry", "BasicDesert", "Ramp", "BasicDesert", "Bumpy", "BasicDesert", "Finish" }, parts.Values.Take(7));
		Engine.Frames(90);
		Assert.True(game.inGameUI.challengeVictoryUI.gameObject.activeSelf);
		// A win leaves a non-empty saved coin cache for the challenge.
		Assert.NotEmpty(UserData.ChallengesSaveData.CoinCacheForChallenge(RaceManager.singleton.Challenge));

		Engine.Frames(300);
		int coins = UserData.Coins;
		Host.Call("RewardSpinnerUI.Spin");
		Engine.Frames(200);
		var saved = UserData.ChallengesSaveData.ChallengeSaveDataForChallenge(RaceManager.singleton.Challenge);
		Assert.Equal(ChallengeCompleteState.Partial, saved.State);
		// One spin claims exactly one of the four rewards. The others stay open, so the state is
		// Partial.
		Assert.Equal(1, new[] { saved.CoinsRewarded, saved.JunkRewarded, saved.CharacterRewarded, saved.SpecialPaintRewarded }.Count(f => f));
		// The prize is checked by its effect: coins add 300, junk reaches 50 from none, and
		// otherwise the disco duck character or the WindStorm paint must now be unlocked.
		var part = saved.CharacterRewarded ? Parts.Character.discoduck : Parts.Paint.WindStorm;
		Assert.True(saved.CoinsRewarded ? UserData.Coins == coins + 300 : saved.JunkRewarded ? UserData.Junk == 50
			: Unlocked.UnlockedPartsForType(part.type).Any(p => p.partData.id == part.id));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void BehindTheGhostIsADefeatWithNoWheelAndTheCollectedCoinsStayCollected()
	{
		Host.Start(false);
		var game = StartFromMap("Disco Duck");
		// Without boosting, the player finishes behind the ghost.
		RaceToTheFinish(game, false);
		Assert.True(game.inGameUI.challengeDefeatUI.gameObject.activeSelf);
		Engine.Frames(400);
		// Even 400 frames after a defeat the reward wheel stays hidden.
		Assert.False(game.inGameUI.rewardSpinnerUI.gameObject.activeSelf);

		// Dropping the cache makes the next read come from saved data, so this checks what was
		// persisted.
		UserData.ResetCache();
		var cache = UserData.ChallengesSaveData.CoinCacheForChallenge(RaceManager.singleton.Challenge);
		Assert.Contains(0, cache);
		Host.Load(R.Scene.Game);
		Engine.Frames(1);
		// On a fresh race scene the coin cache starts with the saved entries, so coins taken
		// before stay taken.
		Assert.Equal(cache, Game.singleton.challengeTrackGen.coinCache.Take(cache.Count));
	}

	[Fact]
	public void TheWheelOffersOnlyUnclaimedRewardsAndTheAdSpinPaysGiftCoinsOnce()
	{
		Host.Start(false);
		var duck = GalaxyMapScene.Challenge("DiscoDuck");
		RaceManager.singleton.SetChallenge(duck);
		// Junk, character and paint are claimed, leaving only the coin reward on the wheel.
		UserData.ChallengesSaveData.RewardedJunkForChallenge(duck);
		UserData.ChallengesSaveData.RewardedCharacterForChallenge(duck);
		UserData.ChallengesSaveData.RewardedSpecialPaintForChallenge(duck);
		RemoteConfig.singleton.doubleReward = true;
		Host.Load(R.Scene.Game);
		Engine.Frames(2);
		var wheel = Game.singleton.inGameUI.rewardSpinnerUI;

		wheel.ShowRewardSpinner(true);
		// Only the first slot, the coins, is shown. The free spin button is hidden, so the ad spin
		// is the only way to spin here.
		Assert.Equal(new[] { true, false, false, false }, wheel.slots.Select(s => s.gameObject.activeSelf));
		Assert.False(wheel.spinButton.activeSelf);
		int coins = UserData.Coins;
		Engine.Frames(2);
		Host.Call("RewardSpinnerUI.TrySpinByAd");
		Engine.Frames(400);
		// The ad spin pays the challenge's coinReward. With all four rewards claimed the state
		// becomes Done and the wheel closes.
		Assert.Equal(coins + duck.coinReward, UserData.Coins);
		Assert.Equal(ChallengeCompleteState.Done, UserData.ChallengesSaveData.ChallengeSaveDataForChallenge(duck).State);
		Assert.False(wheel.gameObject.activeSelf);

		// A second ad spin must close the wheel without paying again.
		wheel.ShowRewardSpinner(true);
		wheel.SpinByAd();
		Engine.Frames(400);
		Assert.False(wheel.gameObject.activeSelf);
		Assert.Equal(coins + duck.coinReward, UserData.Coins);
	}

	[Fact]
	public void TheBossFollowsThePlayerAndItsRocketsEndTheRun()
	{
		Host.Start(false);
		// A claimed Disco Duck reward unlocks Phoenix, the boss challenge.
		UserData.ChallengesSaveData.RewardedJunkForChallenge(GalaxyMapScene.Challenge("DiscoDuck"));
		var game = StartFromMap("Phoenix");
		Assert.Same(game.bossTrackGen, game.trackGen);
		// The boss run uses bossTrackGen and builds only straight boss pieces.
		Assert.All(game.trackGen.activeGeneratedTracks, t => Assert.IsType<BossStraightTrack>(t));
		Engine.Frames(60);
		Assert.Equal(MenuState.Game, game.menuState);
		// The clock starts as the player is let go, so the ghost drives along its replay.
		Assert.Equal(GhostX(game), game.trackGen.raceCars.Single(c => c.GetComponent<CarRecorder>()).car.position.x, 2);
		var boss = Object.FindObjectOfType<Boss>();
		// The boss keeps a fixed offset of (12, 5) from the player's body.
		Assert.Equal(game.playerCar.body.transform.position + new Vector3(12, 5), boss.transform.position);
		Assert.NotNull(Object.FindObjectOfType<BulletControl>());

		// Waits up to 20 × 60 frames for a rocket to crash the player.
		for (int i = 0; i < 20 && !game.playerCar.combatTarget.crashed; i++) Engine.Frames(60);
		Assert.True(game.playerCar.combatTarget.crashed);
		Engine.Frames(200);
		// After a crash the run restarts as a new Game, still on the boss track.
		Assert.NotSame(game, Game.singleton);
		Assert.Same(Game.singleton.bossTrackGen, Game.singleton.trackGen);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AReusedRocketSpeedsUpAsAFreshOneDoes()
	{
		Host.Start(false);
		// The challenge is set directly and the race scene loaded, skipping the map and cinematic.
		RaceManager.singleton.SetChallenge(GalaxyMapScene.Challenge("Phoenix"));
		Host.Load(R.Scene.Game);
		Engine.Frames(604);
		// Relies on exactly one active rocket not marked willBeRemoved after 604 frames.
		var rocket = Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BulletControl>()).Single(b => b != null && !b.willBeRemoved);
		float speed = rocket.speed;
		Engine.Frames(10);
		// Over ten frames its speed must rise by 1.6, to two decimals.
		Assert.Equal(speed + 1.6f, rocket.speed, 2);
	}

	[Fact]
	public void TheBuffedStartPlaysAnAdThenStartsTheTappedQuestWithDoubleRewardAndNoEnergyOpensTheEnergyPanel()
	{
		Host.Start(false);
		UserData.ChallengesSaveData.RewardedJunkForChallenge(GalaxyMapScene.Challenge("DiscoDuck"));
		OpenMap();
		// With no energy, both the buffed start and the plain start open the energy panel and set
		// no challenge.
		PlayerPrefs.SetInt("Strength", 0);
		Quest("Phoenix").BuffStartChallenge();
		Quest("Phoenix").StartChallenge();
		Engine.Frames(2);
		Assert.True(GalaxyMapUI.singleton.energyBack.activeSelf);
		Assert.Null(RaceManager.singleton.Challenge);

		PlayerPrefs.SetInt("Strength", 1);
		Quest("Phoenix").BuffStartChallenge();
		// With one energy, the buffed start plays an ad first. Energy is taken and the challenge
		// set only two frames later, with doubleReward on.
		Assert.Equal(1, PlayerPrefs.GetInt("Strength"));
		Engine.Frames(2);
		Assert.Equal(0, PlayerPrefs.GetInt("Strength"));
		Assert.Equal("Phoenix", RaceManager.singleton.Challenge.challengeName);
		Assert.True(RemoteConfig.singleton.doubleReward);
	}

	[Fact]
	public void AMarkerShowsOnlyTheRewardsNotYetClaimedAndItsStateIcon()
	{
		Host.Start(false);
		var duck = GalaxyMapScene.Challenge("DiscoDuck");
		UserData.ChallengesSaveData.RewardedCoinsForChallenge(duck);
		UserData.ChallengesSaveData.RewardedSpecialPaintForChallenge(duck);
		OpenMap();
		var quest = Quest("Disco Duck");
		// Coins and paint are claimed, so only the junk and character frames show, and the icon
		// shows the partial state.
		Assert.Equal(new[] { false, true, true, false }, new[] { quest.coinFrame, quest.junkFrame, quest.characterFrame, quest.paintFrame }.Select(f => f.activeSelf));
		Assert.Equal(GalaxyMapUI.singleton.QuestIconPartial, quest.QuestIconImage.sprite);
		// Phoenix offers no paint reward.
		Assert.False(Quest("Phoenix").paintFrame.activeSelf);
		// With two reward frames showing, the panel measures 190 by 105.
		Assert.Equal(new Vector2(190, 105), quest.rewardsPanel.sizeDelta);
	}

	[Fact]
	public void TheBananaQuestShowsFromTheCountThatAnnouncesIt()
	{
		// Set before the host starts so the map reads it. One below the required count keeps the
		// banana quest hidden; reaching the count shows it.
		UserData.BananaCounter = GameValues.BANANA_COUNT_REQUIRED - 1;
		Host.Start(false);
		OpenMap();
		Assert.False(GalaxyMapUI.singleton.bananaQuest.activeSelf);
		UserData.BananaCounter = GameValues.BANANA_COUNT_REQUIRED;
		OpenMap();
		Assert.True(GalaxyMapUI.singleton.bananaQuest.activeSelf);
	}

	[Fact]
	public void AGhostReplaysUpToItsLastSample()
	{
		var positions = new ReplayCollection<Vector2> { LerpMethod = Vector2.Lerp };
		// Samples at t=0 (x=0) and t=0.2 (x=10). At t=0.1 the lerp halfway gives x=5, checked to
		// three decimals.
		positions.AddValueForTime(Vector2.zero, 0);
		positions.AddValueForTime(new Vector2(10, 0), 0.2f);
		Vector2 at;
		Assert.True(positions.FindValueForTime(0.1f, out at));
		Assert.Equal(5, at.x, 3);
	}
}
