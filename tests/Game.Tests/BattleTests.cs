// The tutorial race, rival cars and battle, and replays (jobs 11, 12, 28) in the Game scene, as the
// Player runs them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BattleTests : EngineTest
{
	static UserData.MetaTutorialStep step { get { return UserData.MetaTutorialStepProgress; } }

	[Fact]
	public void AFirstRunIsTheTutorialWhoseStepsAdvanceAndTheDailyGeneratorTakesOverAtTheFinish()
	{
		// A fresh first start should run the tutorial: the step is Intro and the tutorial
		// generator is the active one.
		Host.Start(false);
		Assert.Equal(UserData.MetaTutorialStep.Intro, step);
		Assert.Same(game.tutorialTrackGen, game.trackGen);

		// Waits for the checkpoint screen itself to be shown, not only for the menu state, before
		// the step is checked.
		Assert.True(Play(() => game.menuState == MenuState.CheckPoint && game.inGameUI.checkpointUI.gameObject.activeSelf, 60, true));
		Assert.Equal(UserData.MetaTutorialStep.Checkpoint, step);
		// Reaching the tutorial checkpoint saves the run's time, which a later restart at the
		// checkpoint starts from.
		Assert.Equal(game.time, UserData.TutorialCheckpointTime);
		Assert.True(Play(() => said.Contains("Checkpoint unlocked! Let's go.") && !game.inGameUI.dialog.gameObject.activeSelf, 10, true));
		Assert.Equal(MenuState.CheckPoint, game.menuState);
		// The tutorial's free checkpoint is not stored as a SavedCheckpoint.
		Assert.Null(UserData.SavedCheckpoint);
		// Leaves the checkpoint screen so the race goes on toward the finish.
		Host.Call("CheckPointUI.EndCheckPoint");

		Assert.True(Play(() => game.finished, 30, true));
		Assert.Equal(UserData.MetaTutorialStep.Finish, step);
		Assert.True(car.position.x > GameValues.TUTORIAL_TRACK_SIZE);
		// Each laid part is kept as the first word of its name plus its start position, so the
		// resumed run below can be compared part by part.
		var laid = game.trackGen.activeGeneratedTracks.Select(t => t.name.Split(' ')[0] + " " + t.startPathPoint.position).ToList();
		// The daily generator takes over shortly after the finish, and the test below checks that
		// it uses the race manager's seed.
		Assert.True(Play(() => game.trackGen == game.gameTrackGen, 5, true));
		Assert.False(game.tutorialTrackGen.enabled);
		// Both seeds are cast to string, so the values are compared rather than the objects.
		Assert.Equal((string)RaceManager.singleton.seed, (string)game.gameTrackGen.seed);
		// Every tutorial line is checked, in order, so a step that is skipped or repeated fails
		// here.
		Assert.Equal(new[] {
			"Welcome! Let's learn the basics.", "Your car drives forward on its own.", "Tap the screen to jump.",
			"Nice jump!", "Jump over the obstacle ahead.",
			"Well done!", "In the air, hold the screen to flip.", "Let go to land. Flips give you a boost.",
			"Great flips!", "An enemy car is ahead!", "Tap to shoot at it.", "Enemy down!",
			"This is a checkpoint.", "Unlock a checkpoint to continue from it next time.", "This one is free.", "Checkpoint unlocked! Let's go.",
			"You finished the tutorial!" }, said);

		// The daily generator streams its own parts on past the finish.
		Assert.True(Play(() => game.gameTrackGen.activeGeneratedTracks.Any(t => !t.name.StartsWith("Tutorial") && !t.name.StartsWith("Finish") && !t.name.StartsWith("CheckPoint")), 30, true));
		// Shows the daily generator has moved on past its starting point.
		Assert.True(game.gameTrackGen.position > 0);

		// Closed at its checkpoint instead, the tutorial resumes there and ends where this run did.
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Checkpoint;
		// The step is forced back to Checkpoint before the restart, as if the game had been closed
		// there.
		Restart();
		Host.Load(R.Scene.Game);
		Assert.True(Play(() => game.menuState == MenuState.CheckPoint && game.inGameUI.checkpointUI.unlockItems[0].started, 10, true));
		Host.Call("CheckPointUI.EndCheckPoint");
		Assert.True(Play(() => game.finished, 30, true));
		// The resumed tutorial must lay the same parts at the same positions as the full run
		// above.
		Assert.Equal(laid, game.trackGen.activeGeneratedTracks.Select(t => t.name.Split(' ')[0] + " " + t.startPathPoint.position));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ARestartAfterTheTutorialCheckpointBeginsThereWithItsSavedTimeAndTheCheckpointFree()
	{
		Host.Start(false);
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Checkpoint;
		UserData.TutorialCheckpointTime = 42.5f;
		UserData.Coins = 0;
		Host.Load(R.Scene.Game);
		// Two frames give the track time to be laid before the car's start is checked.
		Engine.Frames(2);
		var checkpoint = game.trackGen.activeGeneratedTracks[0].GetComponent<CheckpointTrack>();
		// The car begins at the checkpoint's target stop; the last argument compares to one
		// decimal place.
		Assert.Equal(checkpoint.checkpoint.targetStop.position.x, car.position.x, 1);

		Assert.True(Play(() => game.menuState == MenuState.CheckPoint && game.inGameUI.checkpointUI.unlockItems[0].started, 10, true));
		// The clock resumes from the saved 42.5 seconds, checked to three decimal places.
		Assert.Equal(42.5f, game.time, 3);
		// A restart at the checkpoint says none of the tutorial lines again.
		Assert.Empty(said);
		Host.Call("CheckPointUI.EndCheckPoint");
		Assert.True(Play(() => game.finished, 60, true));
		Assert.Equal(UserData.MetaTutorialStep.Finish, step);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ACrashInTheTutorialSaysWhatToDoAndRestartsIt_EachCrashWithTheNextHint()
	{
		Host.Start(false);
		Host.Load(R.Scene.Game);
		var hints = new List<string>();
		// Two crashes in a row; each one must replace the running game with a new one, which is
		// how the restart is detected.
		for (int i = 0; i < 2; i++)
		{
			var run = game;
			Assert.True(Play(() => game.menuState == MenuState.Game, 20, true));
			car.combatTarget.Crash(DamageSource.Obstacle);
			Assert.True(Play(() => game != run, 10, true));
			// The hint is the last line said before the next run starts.
			hints.Add(said.Last());
		}
		// Maps each hint back to its LocaleKey by searching every key for the same localised text;
		// First throws if no key matches.
		var keys = hints.Select(h => Enum.GetValues(typeof(LocaleKey)).Cast<LocaleKey>().First(k => Localisation.StringForKey(k) == h)).ToArray();
		Assert.InRange(keys[0], LocaleKey.TutorialCrashCount1, LocaleKey.TutorialCrashCountAlways);
		// The second hint is the key after the first (for example TutorialCrashCount1 then
		// TutorialCrashCount2), unless the first was already TutorialCrashCountAlways, which
		// repeats.
		Assert.Equal(keys[0] == LocaleKey.TutorialCrashCountAlways ? keys[0] : keys[0] + 1, keys[1]);
		Assert.Same(game.tutorialTrackGen, game.trackGen);
		Assert.Equal(UserData.MetaTutorialStep.Intro, step);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ARivalFlungAtAndShotIsKilled_ItDropsCoinsAndGoesBackToThePool_TheKillBoosts_SlowMotionInAndOut()
	{
		OpenRace();
		Assert.True(Play(() => ShownCrosshair() != null, 60));
		var crosshair = ShownCrosshair();
		var rival = crosshair.objectFollow.followTarget.GetComponentInParent<ComputerControl>();
		Assert.True(rival.car.body.velocity.x > 5);
		Assert.False(rival.car.combatTarget.aggroOnTrigger);
		// Tracks the lowest time scale seen during the attack, starting from normal speed, to
		// prove slow motion happened.
		float lowest = 1;
		var boosts = new List<bool>();
		// Records each boost's free flag; the kill should give at least one free boost.
		car.OnBoostEvent += (level, front, free) => boosts.Add(free);

		Host.Call("CrosshairButton.OnPointerDown");
		Assert.Equal(Crosshair.State.LockOn, crosshair.state);
		Assert.True(Play(() => { lowest = Mathf.Min(lowest, Time.timeScale); return rival.car.combatTarget.crashed; }, 10, true));
		Assert.True(lowest < 0.9f);
		Assert.Equal(1, Game.battleSystem.kills);
		Assert.Contains(true, boosts);
		Engine.Frames(2);
		// The coin burst nearest the rival's wreck is taken as the rival's drop, and its coins are
		// counted.
		var coins = Object.FindObjectsOfType<CoinExplosion>().OrderBy(c => Vector2.Distance(c.transform.position, rival.car.position)).First().GetComponentsInChildren<Coin>().Length;
		Assert.InRange(coins, 6, 12);
		// A killed rival is switched off, meaning it went back to the pool, and its crosshair goes
		// with it.
		Assert.False(rival.gameObject.activeSelf);
		Assert.False(crosshair.gameObject.activeSelf);
		// The battle ends and time returns to full speed within five seconds.
		Assert.True(Play(() => !Game.battleSystem.inBattle && Time.timeScale == 1, 5));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ARivalAboveHalfDifficultyAggroesOnTheNearbyPlayerAndFiresAfterHalfASecond_TheSameSeedTheSamePersonality()
	{
		OpenRace();
		Assert.True(Play(() => ShownCrosshair() != null, 60));
		var rival = ShownCrosshair().objectFollow.followTarget.GetComponentInParent<ComputerControl>();
		// As the track sets up a rival past its middle.
		rival.Setup(7, 0.6f);
		var personality = new object[] { rival.aggressiveness, rival.skill, rival.cleverness, rival.car.driver.sprite };
		var twin = PoolSystem.resource(Resource.Car).GetComponent<ComputerControl>();
		twin.Setup(7, 0.6f);
		// A second car set up with the same seed and difficulty must get the same aggressiveness,
		// skill, cleverness and driver sprite.
		Assert.Equal(personality, new object[] { twin.aggressiveness, twin.skill, twin.cleverness, twin.car.driver.sprite });
		// The twin goes back to the pool so that it takes no part in the race.
		PoolSystem.singleton.Release(twin.gameObject);

		float aggroAt = 0, firedAt = 0;
		// Starts at -1 so that, if no shot is recorded, the range check below fails.
		float aimOff = -1;
		var gun = rival.GetComponentInChildren<GunControl>();
		rival.car.combatTarget.OnAggroTriggerEvent += go => aggroAt = Time.time;
		gun.OnFireProjectileEvent += bullet =>
		{
			// Only the first shot is timed and measured.
			if (firedAt > 0) return;
			firedAt = Time.time;
			// How far the gun's fire point is from the player's car when it fires.
			aimOff = Vector2.Distance(gun.fireLocation, car.position);
		};
		Assert.True(Play(() => firedAt > 0, 20));
		Assert.Same(car.body.transform, rival.car.combatTarget.aggroTarget);
		// At least half a second between aggro and firing, with 0.01 of slack for frame timing.
		Assert.True(firedAt - aggroAt >= 0.49f);
		Assert.InRange(aimOff, 0, 1);
		var hits = new List<DamageSource>();
		car.combatTarget.OnDamageEvent += (damage, left, source) => hits.Add(source);
		// The rival's bullets must actually damage the player.
		Assert.True(Play(() => hits.Contains(DamageSource.Bullet), 12));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ARivalJumpsARockInItsWay()
	{
		OpenRace();
		Assert.True(Play(() => ShownCrosshair() != null, 60));
		var rival = ShownCrosshair().objectFollow.followTarget.GetComponentInParent<ComputerControl>();
		// The rival must be on the ground and fast before the rock is placed, so a jump can only
		// be a reaction to the rock.
		Assert.True(Play(() => rival.car.isGrounded && rival.car.body.velocity.x > 10, 5));
		// In its path: 12 ahead along its motion, the rock's middle at the height of its body.
		var rock = rival.car.position + rival.car.body.velocity.normalized * 12 - new Vector2(0, 0.75f);
		PoolSystem.resource(Resource.RockObstacle).transform.position = rock;
		bool jumped = false;
		rival.car.OnJumpEvent += () => jumped = true;
		Assert.True(Play(() => jumped, 2));
		// The jump has to come before the rival reaches the rock.
		Assert.True(rival.car.position.x < rock.x);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ACrosshairBackFromThePoolFlingsOnlyAtItsNewTarget()
	{
		OpenRace();
		Assert.True(Play(() => ShownCrosshair() != null, 60));
		var crosshair = ShownCrosshair();
		var first = crosshair.objectFollow.followTarget.GetComponent<CombatTarget>();
		// Swapping targets moves the same crosshair onto the new car.
		Game.battleSystem.SignoffTarget(first);
		var second = PoolSystem.resource(Resource.Car).GetComponent<CarControl>().combatTarget;
		Game.battleSystem.RegisterTarget(second);
		Assert.Same(second.transform, crosshair.objectFollow.followTarget);

		var targetted = new List<CombatTarget>();
		first.OnTargetTriggerEvent += go => targetted.Add(first);
		second.OnTargetTriggerEvent += go => targetted.Add(second);
		crosshair.button.OnPointerDown();
		// Pressing the crosshair triggers only the new target, not the one it followed before.
		Assert.Equal(new[] { second }, targetted);
	}

	[Fact]
	public void TheEditorRecordsARunIntoTheGameResourcesAndAGhostCarPlaysItBack()
	{
		// The recording is written under 002_k/Resources relative to the current directory, so the
		// test points that at a scratch project and restores the directory in finally.
		var cwd = Directory.GetCurrentDirectory();
		var project = Path.Combine(dataFolder, "project");
		Directory.CreateDirectory(Path.Combine(project, "002_k/Resources"));
		Directory.SetCurrentDirectory(project);
		try
		{
			OpenRace(true);
			var run = new SortedList<float, Vector2>();
			// Samples the car's position against the seconds since the start while in play, until
			// more than 8 seconds are recorded.
			Assert.True(Play(() => { if (game.menuState == MenuState.Game) run[Time.time - game.startTime] = car.position; return run.Count > 0 && run.Keys.Last() > 8; }, 30));
			// The crash ends the run, and the replay file must exist afterwards.
			car.combatTarget.Crash(DamageSource.Obstacle);
			var file = Path.Combine(project, "002_k/Resources/replaydata.bytes");
			ReplayData saved;
			// The replay is stored as BSON-serialised ReplayData.
			using (var reader = new BsonReader(new MemoryStream(File.ReadAllBytes(file))))
				saved = new JsonSerializer().Deserialize<ReplayData>(reader);
			Assert.Equal(UserData.CarSetup.wheelId, saved.CarSetup.wheelId);
			float last = saved.Positions.Values.Last().time;
			// The last recorded time should sit near the roughly 8 seconds that were driven.
			Assert.InRange(last, 7.8f, 8.4f);

			// The recording as a challenger's ghost.
			var challenge = ScriptableObject.CreateInstance<ChallengeData>();
			challenge.challengeName = "Ghost";
			challenge.planet = TrackEnvironment.Desert;
			challenge.seed = "ghost";
			challenge.track = Enumerable.Repeat(TrackPart.BasicDesert, 6).ToList();
			challenge.replayData = new TextAsset(File.ReadAllBytes(file));
			challenge.challenger = Resources.Load<Sprite>("Textures/Challengers/Ghost");
			RaceManager.singleton.SetChallenge(challenge);
			Host.Call("RepairUI.Retry");
			Engine.Frame();
			Assert.Empty(Engine.errors);
			// The challenge race has a single rival, the ghost.
			var ghost = game.trackGen.raceCars.Single().car;
			int followed = 0;
			Assert.True(Play(() =>
			{
				// If the buff panel has paused time, it is skipped so that the race starts.
				if (game.inGameUI.gameplayPanel.buffPanel.activeSelf && Time.timeScale == 0) Host.Call("GameplayUI.SkipBuffStartGame");
				float t = Time.time - game.startTime;
				if (game.menuState != MenuState.Game) return false;
				// Once the replay's length has passed, watching goes on for another half second
				// and then ends.
				if (t > last) return t > last + 0.5f;
				Assert.True(ghost.physicsDisabled);
				Assert.False(ghost.colliders[0].enabled);
				// Compares the ghost with the recorded sample nearest in time, allowing half a
				// unit on x.
				var at = run.Keys.OrderBy(k => Mathf.Abs(k - t)).First();
				Assert.InRange(ghost.position.x, run[at].x - 0.5f, run[at].x + 0.5f);
				followed++;
				return false;
			}, 30));
			// More than 400 frames must have matched, so the ghost followed the whole run.
			Assert.True(followed > 400, followed + " " + last);
			// Physics comes back on once the replay has ended.
			Assert.False(ghost.physicsDisabled);
			Assert.Empty(Engine.errors);
		}
		finally
		{
			Directory.SetCurrentDirectory(cwd);
		}
	}
}
