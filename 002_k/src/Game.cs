/*
 * Runs one race scene: Awake picks which of the four track generators is active, and Start seeds
 * it, starts the music and hooks crash handling. In a challenge, Start also spawns a ghost car
 * that plays back a recorded run. During the race it keeps a checkpoint-aware timer, a stack of
 * menu states that drives the in-game UI, and a stack of time scales that are tweened in real
 * time. Round coins are counted and then banked. Finishing hands out trophies, while a crash leads
 * either to a dropship revive or to a scene restart.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using UnityEngine;
using UnityEngine.Audio;

public class Game : MonoBehaviour {
	/// <summary>
	/// Stack of menu states that were replaced. SetMenuState pushes onto it and
	/// RestorePreviousMenuState pops from it.
	/// </summary>
	List<MenuState> _previousMenuStates = new List<MenuState>();
	/// <summary>
	/// Stack of earlier target time scales. SetTimeScale pushes and RestorePreviousTimeScale pops,
	/// so each Set should be matched by one Restore.
	/// </summary>
	List<float> _previousTimeScales = new List<float>();
	MenuState _menuState;
	/// <summary>
	/// Time.fixedDeltaTime as it was at Awake. Physics steps are scaled from this value so they
	/// stay in proportion to the time scale.
	/// </summary>
	float originalFixedDeltaTime;
	float targetTimeScale;
	/// <summary>
	/// LeanTween ids, kept so that a new time-scale tween can cancel one still running.
	/// </summary>
	int restoreTimeScaleTween;
	int setTimeScaleTween;

	public static Game singleton;
	public static BattleSystem battleSystem;
	public AudioSystem audioSystem;
	
	public ObscuredInt revivesUsed;
	public PlayerCamera playerCamera;
	public CarControl playerCar;
	public GameObject dropship;
	public GameObject dropshipCameraTarget;
	public AudioSource finaleCheerSource;

	public GameTrackGenerator gameTrackGen;
	public TutorialTrackGenerator tutorialTrackGen;
	public ChallengeTrackGenerator challengeTrackGen;
	public BossBattleTrackGenerator bossTrackGen;
	public AudioMixerGroup sfxMixer;
	
	[HideInInspector]
	public TrackGenerator trackGen;
	[HideInInspector]
	public bool tutorial;
	
	public bool todaysSeed = true;

	public bool testAI;

	public MenuState menuState { get => _menuState; }
	public IngameUI inGameUI;
	public EndGameButtonsUI endGameUI;
	bool timeFrozen;
	float _startTime;
	float _time;
	/// <summary>
	/// Moves the start back by the time already banked, so Time.time - startTime gives total race
	/// time without frozen checkpoint stays. For example, starting at 10, freezing at 40 and
	/// resuming at 50 gives 50 - 30 = 20, and at 60 it reads 40.
	/// </summary>
	public float startTime { get => _startTime - _time; }
	/// <summary>
	/// Only holds the time banked at the last SnapTime, not a live count.
	/// </summary>
	public float time { get => _time; }
	
	public long[] splitTimes;

	public delegate void OnCheckpointEnter(int checkpoint);
	public event OnCheckpointEnter OnCheckpointEnterEvent;

	int _coinsThisRound;
	/// <summary>
	/// Coins kept back in a challenge round without double reward, so GetCoinInEnd can add them a
	/// second time.
	/// </summary>
	int _coinsThisRoundSave;
	public int coinsThisRound { get => _coinsThisRound; }
	public LayerMask repairRaycastLayerMask;

	GameObject replayThing;
	
	void Awake () {
		singleton = this;
		
		BatterySaver.SetFrameRate();

		// Read before this round can change it, so PlayedThisSeedLastRound compares against the
		// previous round.
		lastSeed = UserData.LastPlayedSeed;

		// Checkpoint splits are written into this array by UnlockedCheckpoint, then passed on with
		// the trophy award.
		splitTimes = RaceManager.singleton.RaceDayDataToday().splitTimes;
		inGameUI.gameplayPanel.SetCoinCount(_coinsThisRound);
		originalFixedDeltaTime = Time.fixedDeltaTime;
		targetTimeScale = Time.timeScale;

		battleSystem = FindObjectOfType<BattleSystem>();
		
		tutorial = UserData.MetaTutorialStepProgress < UserData.MetaTutorialStep.Finish;

		// Exactly one generator becomes trackGen and the others are deactivated: boss or plain
		// challenge in challenge mode, otherwise tutorial or game depending on tutorial progress.
		if (RaceManager.singleton.IsChallenge) {
			if (RaceManager.singleton.Challenge.boss) {
				trackGen = bossTrackGen;
				challengeTrackGen.gameObject.SetActive(false);
			} else {
				trackGen = challengeTrackGen;
				bossTrackGen.gameObject.SetActive(false);
				inGameUI.gameplayPanel.buffImage.SetActive(RemoteConfig.singleton.doubleReward);
			}
			
			tutorialTrackGen.gameObject.SetActive(false);
			gameTrackGen.gameObject.SetActive(false);
		} else {
			
			if (tutorial) {
				trackGen = tutorialTrackGen;
			} else {
				trackGen = gameTrackGen;
			}

			tutorialTrackGen.gameObject.SetActive(tutorial);
			gameTrackGen.gameObject.SetActive(!tutorial);
			
			challengeTrackGen.gameObject.SetActive(false);
			bossTrackGen.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		
		// The seed must be set before StartGenerating so the track is built from it.
		trackGen.seed = RaceManager.singleton.seed;
		
		CustomAnalytics.singleton.seed = trackGen.seed;
		CustomAnalytics.singleton.tutorial = tutorial;
		
		trackGen.StartGenerating();
		
		if (tutorial == false) {
			audioSystem.PlayRandomMusic(trackGen.trackEnvironment);
			
			//auto continue if dit not finish (closed game by accident), otherwise, prepare for next round
			if (UserData.SavedCheckpoint != null && RaceManager.singleton.IsChallenge == false) {
				SetMenuState(MenuState.Game);
			} else {
				SetMenuState(MenuState.PreGame);
			}

			// GameOver is wired only outside the tutorial. The analytics handler below is attached
			// in every mode.
			playerCar.combatTarget.OnCrashEvent += GameOver;

			if (testAI) {
				ComputerControl ai = playerCar.GetComponent<ComputerControl>();
				ai.enabled = true;
				ai.Setup(0, 1f);
			}
		} else {
			audioSystem.PlayTutorialTrack();
		}
		
		playerCar.combatTarget.OnCrashEvent += source => {

			// -1 stands for "no checkpoint saved yet".
			int checkpoint = UserData.SavedCheckpoint == null ? -1 : UserData.SavedCheckpoint.index;
			CustomAnalytics.singleton.Died(playerCar.position, playerCar.body.rotation, checkpoint, source);
			
		};

		CustomAnalytics.singleton.RaceStarted(RaceManager.singleton.RaceDayDataToday().trophy > 0, !RaceManager.singleton.playingRealToday);

		if (RaceManager.singleton.IsChallenge) {
			// The ghost comes from the pool with player input turned off and a random look, and it
			// is driven by the recorded replay.
			CarControl challengeCar = PoolSystem.resource(Resource.Car).GetComponent<CarControl>();
			challengeCar.GetComponent<PlayerControl>().enabled = false;
			challengeCar.assembler.Randomize(new System.Random(), true);
			
			// setup car recorder
			CarRecorder recorder = challengeCar.gameObject.AddComponent<CarRecorder>();
			byte[] data = RaceManager.singleton.Challenge.replayData.bytes;
			// Replay bytes are BSON, so they are read through BsonReader and Json.NET into
			// ReplayData.
			var memoryStream = new System.IO.MemoryStream(data);
			using (var reader = new BsonReader(memoryStream)) {
				JsonSerializer serializer = new JsonSerializer();
				ReplayData replayData = serializer.Deserialize<ReplayData>(reader);
				recorder.Play(replayData);
			}
			
			inGameUI.ghostLabelUI.FollowTarget(challengeCar.body.transform, RaceManager.singleton.Challenge.challengeName, RaceManager.singleton.Challenge.challenger);
			
			// Registered through its ComputerControl so the generator treats it as a competing
			// car.
			trackGen.RegisterRaceCar(challengeCar.GetComponent<ComputerControl>());
		}
	}

	string lastSeed;
	
	public bool PlayedThisSeedLastRound () {
		// No stored seed means there was no earlier round, so the answer is false.
		if (lastSeed == null) return false;
		return lastSeed == trackGen.seed;
	}

	bool restoredTime;
	public void RestoreTime (float time) {
		// Makes the next SnapTime skip adding elapsed time, because _time was just set outright.
		restoredTime = true;
		_startTime = Time.time;
		_time = time;
	}
	
	public void Finish () {
		
		// Guard so the finish runs once; GameOver also checks this flag.
		if (finished) {
			return;
		}

		finished = true;

		if (trackGen == gameTrackGen) {
			gameTrackGen.SetCoinCache();
		}

		if (trackGen == challengeTrackGen) {
			challengeTrackGen.SetCoinCache();
		}
		
		if (Application.isEditor) {
			playerCar.GetComponent<CarRecorder>().StopRecording();
		}
		
		finaleCheerSource.Play();
		// Banks the final stretch into time before it is reported and shown.
		SnapTime();
		
		if (RaceManager.singleton.IsChallenge) {
			CustomAnalytics.singleton.LogEvent("level_finish_challenge_" + RaceManager.singleton.Challenge.challenger.name);
		} else {
			CustomAnalytics.singleton.Finish(time, gameTrackGen.position, RaceManager.singleton.RaceDayDataToday().trophy > 0, !RaceManager.singleton.playingRealToday);
		}
		
		SetTimeScale(1, 1f);

		trackGen.Finished();

		playerCar.motorEnabled = false;
		SetMenuState(MenuState.Finish);
		
		UserData.SavedCheckpoint = null;
		// Uses the generator's finishing position and the snapped race time.
		PresentEndGameDialog(trackGen.position, time);
	}

	public void TransferTrackGenToGame () {
		// The seed is copied before the transfer so the game generator continues the same track.
		gameTrackGen.seed = trackGen.seed;
		gameTrackGen.TransferTrackGen(tutorialTrackGen);
		gameTrackGen.gameObject.SetActive(true);
		trackGen = gameTrackGen;
	}

	public void PresentEndGameDialog (int finishPosition, float time) {
		// Decided before any award below changes today's trophy.
		bool showVictoryBonus = RaceManager.singleton.TrophyToday() == Trophy.None;
		
		if (RaceManager.singleton.IsChallenge) {
			inGameUI.EndGame(Trophy.None, finishPosition, false, 0, 0, 0);
		} else {
		
			Trophy trophy = RaceManager.singleton.TrophyForPosition(finishPosition);

			long oldTime = RaceManager.singleton.RaceDayDataToday().time;
			// Seconds become whole milliseconds, for example 83.4567 s gives 83456.
			long newTime = (long) (time * 1000);

			bool leaderboardMissing = false;

			if (!tutorial) {
				trophy = RaceManager.singleton.AwardTrophyToCurrentRace(trophy, newTime, splitTimes, out leaderboardMissing);
			}
			
			int fromTrophy = UserData.TotalTrophies;
			// The total goes up only for a result better than Participation that was recorded with
			// a leaderboard, or always in the tutorial. fromTrophy keeps the old total for the
			// dialog.
			if ((trophy > Trophy.Participation && !leaderboardMissing) || tutorial) {
				UserData.TotalTrophies += 1;
			}

			Utils.DelayedBlock(() => {
				inGameUI.EndGame(trophy, finishPosition, showVictoryBonus, fromTrophy, oldTime, newTime);
			}, 1);
		}
		
		audioSystem.KillMusic(12);
	}

	public void RestorePreviousMenuState () {
		// Passes restore so the popped state is not pushed again. Last() throws on an empty stack.
		// If the popped state equals the current one, SetMenuState does nothing but the entry is
		// still removed.
		SetMenuState(_previousMenuStates.Last(), true);
		_previousMenuStates.RemoveAt(_previousMenuStates.Count - 1);
	}

	public void SetMenuState (MenuState menuState, bool restore = false) {
		if (menuState == _menuState) {
			return;
		}

		// Leaving the checkpoint state in the tutorial brings back the coin and time frame that
		// the CheckPoint case hides.
		if (tutorial && _menuState == MenuState.CheckPoint)
		{
			inGameUI.gameplayPanel.ShowCoinAndTimeFrame(true);
		}
		// Unity's SleepTimeout: -1 keeps the screen on during play and -2 returns to the system
		// setting.
		Screen.sleepTimeout = menuState == MenuState.Game ? -1 : -2;

		// This switch undoes effects of the state being left, and the next switch applies the
		// state being entered.
		switch (_menuState) {
		
		case MenuState.LootBox:
			playerCar.GetComponent<PlayerControl>().SetupCar();
			break;

		case MenuState.PhotoMode:
			inGameUI.gameplayPanel.gameObject.SetActive(true);
			break;
		
		}
		
		switch (menuState) {

		case MenuState.CheckPoint:
			inGameUI.gameplayPanel.ShowPauseButton(true);
			inGameUI.gameplayPanel.ShowCoinAndTimeFrame(false);
			inGameUI.lvlProgressPanel.HideLVLProgress();
			break;
		
		case MenuState.Dialog:
			inGameUI.gameplayPanel.ShowPauseButton(false);
			inGameUI.gameplayPanel.ShowCoinAndTimeFrame(false);
			inGameUI.lvlProgressPanel.HideLVLProgress();
			break;

		case MenuState.Game:
			inGameUI.gameplayPanel.ShowPauseButton(true);
			inGameUI.piggyBankUI.HidePiggyBank();

			if (!tutorial) {
				inGameUI.gameplayPanel.ShowCoinAndTimeFrame(true);
				inGameUI.lvlProgressPanel.ShowLVLProgress();
			}
			
			break;

		case MenuState.PhotoMode:
			inGameUI.gameplayPanel.gameObject.SetActive(false);
			break;
		
		case MenuState.PreGame:
			inGameUI.gameplayPanel.ShowPauseButton(true);
			break;
		
		case MenuState.Menu:
			inGameUI.gameplayPanel.ShowPauseButton(false);
			break;
		
		case MenuState.Repair:
			inGameUI.gameplayPanel.ShowPauseButton(false);
			inGameUI.gameplayPanel.ShowCoinAndTimeFrame(false);
			inGameUI.lvlProgressPanel.HideLVLProgress();
			break;

		case MenuState.Finish:
			inGameUI.gameplayPanel.ShowPauseButton(false);
			inGameUI.gameplayPanel.ShowCoinAndTimeFrame(false);
			inGameUI.lvlProgressPanel.HideLVLProgress();
			break;
		}

		// The outgoing state is remembered unless this call is itself a restore.
		if (restore == false) {
			_previousMenuStates.Add(_menuState);
		}
		_menuState = menuState;
	}

	public void ResetTimeScale () {
		_previousTimeScales.Clear();
		
		Time.timeScale = 1;
		Time.fixedDeltaTime = originalFixedDeltaTime;
	}
	
	public void RestorePreviousTimeScale (float animationSpeed = 1) {
		targetTimeScale = _previousTimeScales.Last();
		LeanTween.cancel(restoreTimeScaleTween);
		LeanTween.cancel(setTimeScaleTween);
		// Tweens from the current scale back to the popped target. Estimated (real) time is used
		// so the tween still advances while Time.timeScale is 0.
		restoreTimeScaleTween = LeanTween.value(gameObject, TweenTimeScaleProgress, Time.timeScale, targetTimeScale, animationSpeed).setEase(LeanTweenType.easeOutCubic).setUseEstimatedTime(true).id;
		_previousTimeScales.RemoveAt(_previousTimeScales.Count - 1);
	}
	
	public void SetTimeScale (float timeScale, float animationSpeed = 1) {
		// Pushes the previous target, not the current Time.timeScale, so a restore returns to
		// where an interrupted tween was heading.
		_previousTimeScales.Add(targetTimeScale);
		targetTimeScale = timeScale;
		LeanTween.cancel(restoreTimeScaleTween);
		LeanTween.cancel(setTimeScaleTween);
		setTimeScaleTween = LeanTween.value(gameObject, TweenTimeScaleProgress, Time.timeScale, targetTimeScale, animationSpeed).setEase(LeanTweenType.easeOutCubic).setUseEstimatedTime(true).id;
	}

	void TweenTimeScaleProgress (float value) {
		Time.timeScale = value;
		// Keeps the number of physics steps per scaled second constant, for example scale 0.5
		// halves fixedDeltaTime.
		Time.fixedDeltaTime = originalFixedDeltaTime * value;
	}

	public void GainCoin (int coin = 1) {
		_coinsThisRound += coin;
		RefreshCoinUI();
	}
	
	public void BankRoundCoins () {
		// With the remote double reward the round total is doubled. Otherwise a challenge keeps a
		// copy and shows the ad button for a second payout.
		if (RemoteConfig.singleton.doubleReward) {
			_coinsThisRound *= 2;
			RefreshCoinUI();
		}
		else if (RaceManager.singleton.IsChallenge) {
			//challenge请求广告双倍获取
			_coinsThisRoundSave = _coinsThisRound;
			endGameUI.doubleReward.SetActive(true);
		}
		
		inGameUI.piggyBankUI.AddCoins(_coinsThisRound);

		if (UserData.SecretBananaMode) {
			int prev = UserData.BananaCounter;
			UserData.BananaCounter += _coinsThisRound;
			// Triggers only on the round that moves the counter across the required count, not on
			// later rounds.
			if (prev < GameValues.BANANA_COUNT_REQUIRED && UserData.BananaCounter >= GameValues.BANANA_COUNT_REQUIRED) {
				inGameUI.challengerUI.ShowChallenge();
			}
		}

		_coinsThisRound = 0;

		// Double reward applies to one banked round only.
		RemoteConfig.singleton.doubleReward = false;
		inGameUI.gameplayPanel.buffImage.SetActive(false);
		
		RefreshCoinUI();
	}
	
	void RefreshCoinUI () {
		inGameUI.gameplayPanel.SetCoinCount(_coinsThisRound);
		inGameUI.progressBarPanel.SetCoinCount(_coinsThisRound);
	}

	public void StartTracking () {
		// Starts the live segment of the race timer.
		_startTime = Time.time;
		
		if (!tutorial) {
			// Outside the tutorial the car can crash again once tracking starts.
			playerCar.timedCrashDisableOverride = false;
		}
		
		SetMenuState(MenuState.Game);
		
		if (Application.isEditor) {
			playerCar.GetComponent<CarRecorder>().StartRecording();
		}
	}

	public void EnteredCheckpoint (CheckpointTrack checkpointTrack) {
		// timeFrozen blocks a second entry until ExitedCheckpoint runs, so the timer and menu
		// stack are not changed twice.
		if (timeFrozen) {
			return;
		}
		timeFrozen = true;
		
		CustomAnalytics.singleton.ArrivedAtCheckpoint(checkpointTrack.index);

		if (OnCheckpointEnterEvent != null) {
			OnCheckpointEnterEvent(checkpointTrack.index);
		}

		// Banks the time up to the checkpoint. The clock stays frozen until ExitedCheckpoint
		// resets _startTime.
		SnapTime();
		
		inGameUI.checkpointUI.SetCheckPoint(checkpointTrack);

		trackGen.EnteredCheckpointZone();
		// Pushes the current state, which ExitedCheckpoint later pops.
		singleton.SetMenuState(MenuState.CheckPoint);

		StartCoroutine(inGameUI.CheckPointSequence(checkpointTrack.index));
	}

	public void UnlockedCheckpoint (CheckpointTrack checkpointTrack) {
		// Checkpoint indices start at 1 here, so index 1 writes slot 0.
		int checkpointIndex = checkpointTrack.index - 1;
		long newTime = (long) (time * 1000);
		splitTimes[checkpointIndex] = newTime;
		
		trackGen.SaveCheckpoint(checkpointTrack);
		
	}
	
	public void SnapTime () {
		if (!restoredTime) {
			_time += Time.time - _startTime;
		}
		restoredTime = false;
	}
	
	public void ExitCheckpoint () {
		// Releases the car from the checkpoint and sends it off with a boost. Timer and menu state
		// are restored later by ExitedCheckpoint.
		playerCar.targetTransform = null;
		playerCar.Boost(1, false, true);
		playerCamera.Follow(0.5f);
		trackGen.LeaveCheckpointZone();
	}
	
	public void ExitedCheckpoint () {
		if (timeFrozen == false) {
			return;
		}
		
		timeFrozen = false;
		_startTime = Time.time;
		singleton.RestorePreviousMenuState();
	}

	public bool finished;

	public void GameOver (DamageSource source) {
		if (finished) {
			return;
		}
		
		// Slows to a stop over 1.9 seconds. The decision below waits 2 seconds of real time
		// because game time is frozen.
		SetTimeScale(0, 1.9f);
		
		if (Application.isEditor) {
			playerCar.GetComponent<CarRecorder>().StopRecording();
		}
		
		SetMenuState(MenuState.Repair);
		
		Utils.DelayedBlockRealtime(() => {
			// A finish that happened during the wait cancels the outcome.
			if (finished) {
				return;
			}

			if (RaceManager.singleton.IsChallenge) {
				inGameUI.RestartScene();
			} else {

				bool pastHalfway = false;
				//Did the player even make it past halfway?
				if (UserData.SavedCheckpoint != null) {
					// Checkpoints split the curve's input into CHECKPOINT_COUNT + 1 parts. For
					// example, with saved index 1 and 4 parts, the curve is sampled at 0.25 and
					// 0.5, and the car must be past the midpoint of those two track fractions.
					float checkpointCount = GameValues.CHECKPOINT_COUNT + 1;
					float previous = (UserData.SavedCheckpoint.index) / checkpointCount;
					float savedCheckpointPosition = gameTrackGen.checkpointCurve.Evaluate(previous);
					float next = (UserData.SavedCheckpoint.index + 1) / checkpointCount;
					float nextCheckpointPosition = gameTrackGen.checkpointCurve.Evaluate(next);
					float position = playerCar.followTarget.position.x / GameValues.TRACK_SIZE;
					if (position > (nextCheckpointPosition + savedCheckpointPosition) / 2) {
						pastHalfway = true;
					}
				}
				
				// A revive is offered only past that midpoint and while today's revive allowance
				// remains.
				if (pastHalfway && revivesUsed < GameValues.NUMBER_OF_REVIVES_PER_DAY) {
					inGameUI.reviveUI.ShowRevive();
				} else {
					inGameUI.RestartScene();
				}
			}
		}, 2f);
	}

	public void Revive () {
		revivesUsed += 1;

		float sign = 1;
		float increment = 0;

		Vector2 revivalPosition = playerCar.position;
		Quaternion revivalRotation = playerCar.rotation;

		bool angleGood = false;
		// Casts down from the top of the track, stepping one unit forward each pass until it finds
		// ground at -10 to 60 degrees from vertical. Hits on the camera-block layer are ignored.
		// If a forward cast hits nothing, it restarts at the car going backward. If a backward
		// cast also misses, the car's own position is kept.
		while (!angleGood) {
			Vector2 origin = playerCar.followTarget.position;
			origin.y = GameValues.TRACK_MAX_Y;
			RaycastHit2D hit = Physics2D.Raycast(origin + new Vector2(increment, 0), Vector2.down, 1000, repairRaycastLayerMask);
			if (hit.collider != null) {
				if (LayerMaskExtensions.IsInLayerMask(R.Layer.CameraRaycastBlockMask, hit.collider.gameObject) == false) {
					// Atan2(x, y) measures how far the surface normal leans from straight up,
					// positive when it leans toward +x.
					float groundAngle = Mathf.Atan2(hit.normal.x, hit.normal.y) * Mathf.Rad2Deg;
					if (groundAngle >= -10 && groundAngle <= 60) {
						angleGood = true;
						revivalRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
						revivalPosition = hit.point;

					}
				}
			} else {
				if (sign < 0) {
					angleGood = true;
					break;
				} else {
					increment = 0;
					sign = -sign;
				}
			}

			increment += sign;
		}

		// The dropship starts 40 left and 10 above the spot, then flies to 5 above it over 2
		// real-time seconds, with the camera on its own tween.
		dropship.transform.position = revivalPosition + new Vector2(-40, 10);
		AudioSource deployAudio = dropship.GetComponent<AudioSource>();

		dropshipCameraTarget.transform.position = Camera.main.transform.position;
		playerCamera.ReparentMainCamera(dropshipCameraTarget.transform);
		
		Vector2 targetShipPosition = revivalPosition + new Vector2(0, 5);

		LeanTween.move(dropship, targetShipPosition, 2f).setEaseOutQuint().setUseEstimatedTime(true);
		deployAudio.Play();
		LeanTween.move(dropshipCameraTarget, targetShipPosition + new Vector2(5, -1), 2f).setEaseOutQuint().setUseEstimatedTime(true);

		Utils.DelayedBlockRealtime(() => {
			playerCamera.RestoreCameraParent();

			// Duration 0 snaps straight back to normal speed.
			singleton.SetTimeScale(1, 0);
			
			SetMenuState(MenuState.Game);
			// Drops the car 1 left and 1.8 below the ship, which is 3.2 above the chosen ground
			// point.
			playerCar.Respawn(targetShipPosition - new Vector2(1, 1.8f), Quaternion.identity);
			playerCar.GetComponent<PlayerControl>().TouchUp();
			playerCar.Boost(1, false, true);
			playerCar.RedirectVelocityAlongTrackWithSpeed(20);
			
		}, 2f);
	}

	public void GameStartGetBuff()
	{
		// Only when no double reward is active yet: shows the buff panel, freezes time at once and
		// pauses the engine sound.
		if (RemoteConfig.singleton.doubleReward == false)
		{
			inGameUI.gameplayPanel.buffPanel.SetActive(true);
			SetTimeScale(0, 0);
			playerCar.engineSource.Pause();
		}
	}

	public void TryGetCoinInEnd()
	{
		// Tags the ad request so its result can be matched to this end-of-round reward.
		InteractiveManager.AdType = "GetCoinInEnd";
		InteractiveManager.Instance.ShowVideoAD();
	}

	public void GetCoinInEnd()
	{
		// Adds the coins held back in BankRoundCoins again, then clears them so they cannot be
		// paid a third time.
		inGameUI.piggyBankUI.AddCoins(_coinsThisRoundSave);
		_coinsThisRoundSave = 0;
		endGameUI.doubleReward.SetActive(false);
	}
}
