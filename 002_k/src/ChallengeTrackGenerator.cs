/*
 * Plays a fixed challenge. Reset loads the challenge's list of track parts, and NextTrackPart
 * hands them out in order after an Entry part and before Finish parts, giving each part a
 * difficulty from how far the track has reached. A per-challenge coin cache marks each coin slot 1
 * (may spawn) or 0 (collected). CoinAvailable walks it one slot per call, CollectCoin clears a
 * slot and SetCoinCache saves it back. Jump obstacles picked by the pool are recorded so Update
 * can warn while the player approaches one, and Reset schedules timed intro steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChallengeTrackGenerator : TrackGenerator
{
	public Laki2UI lakitu;

	public Game games;
	
	private List<TrackPart> trackParts = new List<TrackPart>();
	private List<int> obstaclePositions = new List<int>();

	private bool _showWarning;
	
	public List<int> coinCache;
	private int coinIndex;
	
	public override void Reset()
	{
		base.Reset();
		
		UserData.ResetCache();
		obstaclePositions.Clear();
		
		ChallengeData challenge = RaceManager.singleton.Challenge;

		// A null result starts an empty cache that CoinAvailable grows as coins are requested.
		coinCache = UserData.ChallengesSaveData.CoinCacheForChallenge(challenge);

		if (coinCache == null)
		{
			coinCache = new List<int>();
		}
		// With the cursor back at 0, the n-th coin requested in a run maps to slot n again.
		coinIndex = 0;

		trackParts.Clear();
		// The parts are copied into this list, so removing them during generation leaves the
		// challenge data unchanged.
		trackParts.AddRange(challenge.track);
		// Loading prefabs now lets TrackPartExtensions.Prefab find them without taking its
		// uncached path.
		foreach(TrackPart tp in trackParts) tp.CachePrefab();
		
		
		trackEnvironment = challenge.planet;

		PoolSystem.ResetBasePrefabs (trackEnvironment);

		// Both seeds are drawn before the Application.isPlaying check, so the rng advances the
		// same way in and out of play mode.
		int weatherSeed = rng.RangeNoIndexKnowWhatYouAreDoing(0, Int32.MaxValue);
		int backgroundSeed = rng.RangeNoIndexKnowWhatYouAreDoing(0, Int32.MaxValue);

		if(Application.isPlaying)
		{
			WeatherSystem.singleton.Setup(weatherSeed, trackEnvironment);
			BackgroundSystem.singleton.Setup(backgroundSeed, trackEnvironment);
		}
		
		// JumpObstacle starts at priority -900 with distance 100, and Assassin uses the Reset
		// constructor with distance 1000. EnemyToShoot has all zero values and remaining 0.
		interactivePool = new PriorityPool<Interactive>(new List<PriorityPoolEntry<Interactive>>
		{
			new PriorityPoolEntry<Interactive>(Interactive.CoinsAlongTrack, 100, 50),
			new PriorityPoolEntry<Interactive>(Interactive.CoinsToJumpTo, 200),
			new PriorityPoolEntry<Interactive>(Interactive.EnemyToShoot, 0, 0, 0, false),
			new PriorityPoolEntry<Interactive>(Interactive.JumpObstacle, 100, -900),
			new PriorityPoolEntry<Interactive>(Interactive.Assassin, 1000)
		}, rng.Range(0, Int32.MaxValue));

		trackStartPosition = new Vector2(0.0f, 0.0f);
		
		// The motor stays off until the two-second delayed block below turns it on.
		playerCar.motorEnabled = false;
		PlayerControl control = playerCar.GetComponent<PlayerControl>();
		control.tiltEnabled = true;
		control.jumpEnabled = true;

		playerCar.timedCrashDisableOverride = true;
		interactivePool.OnPickEvent += OnPickInteractive;

		if(Game.singleton != null)
		{
			Game.singleton.inGameUI.startOfTrack = false;
            Game.singleton.inGameUI.showTrackIntro = false;

			// Timeline after Reset: lakitu shown at 1 s, motor on and Start menu state at 2 s,
			// buff at 2.8 s, lakitu hidden at 3 s.
			Utils.DelayedBlock(() => {
				lakitu.ShowLakitu();
			}, 1);

			Utils.DelayedBlock(() => {
				playerCar.motorEnabled = true;
				Game.singleton.SetMenuState(MenuState.Start, false);

			}, 2);

			Utils.DelayedBlock(() => {
				lakitu.HideLakitu();
			}, 3);

			Utils.DelayedBlock(() => {
				games.GameStartGetBuff();
			}, 2.8f);
		}
	}

	/// <summary>
	/// Records the x at which each jump obstacle was picked, for the warning check in Update.
	/// </summary>
	void OnPickInteractive(Interactive interactive, int currentX)
	{
		if(interactive == Interactive.JumpObstacle)
		{
			obstaclePositions.Add(currentX);
		}
	}

	public override void Update()
	{
		base.Update();

		_showWarning = false;

		// Walks backwards so RemoveAt skips no entries. Example: an obstacle at x 500 shows the
		// warning while the car is strictly between 500 minus OBSTACLE_WARNING_DISTANCE and 500,
		// and it is dropped once the car passes 500.
		for(int i = obstaclePositions.Count - 1; i >= 0; i--)
		{
			int pos = obstaclePositions[i];
			if(playerCar.position.x > pos - GameValues.OBSTACLE_WARNING_DISTANCE && playerCar.position.x < pos)
			{
				_showWarning = true;
			}

			if(playerCar.position.x > pos)
				obstaclePositions.RemoveAt(i);
		}

		// Show or hide is called every frame, depending on whether any tracked obstacle is in
		// range.
		if(_showWarning)
			Game.singleton.inGameUI.warningUI.ShowWarning();
		else
			Game.singleton.inGameUI.warningUI.HideWarning();
	}

	public override void GenerateInitial(GameObject parent)
	{
		base.GenerateInitial(parent);

		UserData.LastPlayedSeed = seed;
	}

	public override GeneratedTrack NextTrackPart()
	{
		TrackPart nextTrackPart = DecideNextTrackPart();
		GameObject trackPartObject = nextTrackPart.ToComponentOnGameObject();
		GeneratedTrack generatedTrack = trackPartObject.GetComponent<GeneratedTrack>();

		// Progress currentMaxX / TRACK_SIZE is eased, floored to two decimals and clamped to 0..1;
		// an eased 0.567 becomes 0.56.
		float difficulty = Mathf.Floor(TweenFunc.easeInOutSine(0, 1, currentMaxX / GameValues.TRACK_SIZE) * 100) / 100;
		generatedTrack.difficulty = Mathf.Clamp(difficulty, 0, 1);
		generatedTrack.interactivePool = interactivePool;

		return generatedTrack;
	}
	
	private TrackPart DecideNextTrackPart()
	{
		// Before any part is active the first part is always Entry; once the challenge list is
		// used up, every further call returns Finish.
		if(activeGeneratedTracks.Count == 0)
		{
			return TrackPart.Entry;
		}
		if(trackParts.Count == 0)
		{
			return TrackPart.Finish;
		}
		
		TrackPart next = trackParts.First();
		trackParts.RemoveAt(0);
		return next;
	}

	/// <summary>
	/// The index must be one that CoinAvailable returned.
	/// </summary>
	public void CollectCoin(int index)
	{
		coinCache[index] = 0;
	}

	/// <summary>
	/// Reports whether the cursor's slot is 1 and advances the cursor. Past the end a new slot of 1
	/// is appended, so cache [1,0] yields true, false, then true with a new third slot.
	/// </summary>
	public bool CoinAvailable(out int index)
	{
		int slotValue = 0;
		
		if(coinIndex > coinCache.Count - 1)
		{
			coinCache.Add(1);
			
			slotValue = 1;
		}
		else
		{
			slotValue = coinCache[coinIndex];
		}

		index = coinIndex;
		coinIndex++;
		return slotValue == 1;
	}

	/// <summary>
	/// Saves the whole cache, including slots appended during this run.
	/// </summary>
	public void SetCoinCache()
	{
		print ("Set coin cache shizzle");
		UserData.ChallengesSaveData.SetCoinCacheForChallenge (RaceManager.singleton.Challenge, coinCache);
	}
}
