/*
 * Builds a race track from a seed, one part at a time, and can resume a run from a saved
 * checkpoint. Reset must run first. It either restores the pools, random position, coin index and
 * timing from UserData.SavedCheckpoint when that checkpoint's seed matches, or it builds a fresh
 * interactive pool and a track part pool. The fresh part pool is a handmade starter plus randomly
 * chosen special parts. DecideNextTrackPart turns the furthest generated x into an entry,
 * checkpoint, finish or pooled part. NextTrackPart records a pending CheckpointData snapshot,
 * which EnteredCheckpointZone and SaveCheckpoint later complete and store. Jump obstacle positions
 * reported by the interactive pool drive the warning shown in Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GamestarterReworked.Common;
using GamestarterReworked.Common.Extensions;
using UnityEngine;

public class GameTrackGenerator : TrackGenerator {
    /// <summary>
    /// Number of checkpoints already generated; it also selects the next checkpoint threshold in
    /// DecideNextTrackPart.
    /// </summary>
    private int checkpointIndex;

    private PriorityPool<TrackPart> _trackPartPool;

    public PriorityPool<TrackPart> trackPartPool => _trackPartPool;

    private CheckpointData nextCheckpointData;
    public Laki2UI lakitu;

    public AnimationCurve checkpointCurve;

    private List<int> obstaclePositions = new List<int>();

    private static Utils.DelayedFunction abu;

    public override void Reset() {
        base.Reset();
        UserData.ResetCache();

        obstaclePositions.Clear();

        Array values = Enum.GetValues(typeof(TrackEnvironment));
        trackEnvironment = (TrackEnvironment)values.GetValue(rng.RangeNoIndexKnowWhatYouAreDoing(0, values.Length));//randomise track environment
        PoolSystem.ResetBasePrefabs(trackEnvironment); //sets prefab references for track partsw

        // Both seeds are drawn whether or not the application is playing, so the generator
        // advances by the same amount in every case.
        int randomWeatherSeed = rng.RangeNoIndexKnowWhatYouAreDoing(0, int.MaxValue);
        int randomBackgroundSeed = rng.RangeNoIndexKnowWhatYouAreDoing(0, int.MaxValue); //feed to weather and background systems to get same variations

        if (Application.isPlaying) {
            coinCache = RaceManager.singleton.CoinCacheToday(); //coin cache for this track
            WeatherSystem.singleton.Setup(randomWeatherSeed, trackEnvironment);
            BackgroundSystem.singleton.Setup(randomBackgroundSeed, trackEnvironment);
        }

        // A saved checkpoint is only reused when it was made for this same seed; otherwise the
        // else branch starts fresh and clears it.
        if (UserData.SavedCheckpoint != null && UserData.SavedCheckpoint.seed == seed) {
            //game exited mid run.

            interactivePool = UserData.SavedCheckpoint.interactivePool;
            _trackPartPool = UserData.SavedCheckpoint.trackPartPool;
            foreach(var e in _trackPartPool.entries) {
                e.enumValue.CachePrefab();
            }

            // randomIndex was captured from rng.randomIndex when the checkpoint part was
            // generated, so this puts the generator back at that point.
            rng.Cycle(UserData.SavedCheckpoint.randomIndex);

            trackStartPosition = UserData.SavedCheckpoint.checkpointStartPosition; //we get the identical start position as the checkpoint
            // DecideNextTrackPart increments before returning a checkpoint, so checkpoint k was
            // made as the index went from k-1 to k. Restoring k-1 together with the saved max x
            // makes the first generated part the same checkpoint, with index k again.
            checkpointIndex = UserData.SavedCheckpoint.index - 1;

            currentMaxX = UserData.SavedCheckpoint.savedMaxX;

            coinIndex = UserData.SavedCheckpoint.coinIndex;

            if(Game.singleton != null) {
                Game.singleton.RestoreTime(UserData.SavedCheckpoint.checkPointTime);
                Game.singleton.splitTimes = UserData.SavedCheckpoint.splitTimes;
                Game.singleton.revivesUsed = UserData.SavedCheckpoint.revivesUsed;
            }
        }
        else {
            interactivePool = new PriorityPool<Interactive>(new List<PriorityPoolEntry<Interactive>>{
                new PriorityPoolEntry<Interactive>(Interactive.CoinsAlongTrack, 100, 50),
                new PriorityPoolEntry<Interactive>(Interactive.CoinsToJumpTo, 200),
                new PriorityPoolEntry<Interactive>(Interactive.EnemyToShoot, GameValues.TRACK_SIZE / (GameValues.NUMBER_OF_OPPONENTS + 3), 500, GameValues.NUMBER_OF_OPPONENTS, true),
                new PriorityPoolEntry<Interactive>(Interactive.JumpObstacle, 100, -900),
                new PriorityPoolEntry<Interactive>(Interactive.Assassin, 1000),
            }, rng.Range(0, int.MaxValue));

            //create doable fixed track starter pool, the first track is one that is doable and a ramp to jump over metalgap
            List<PriorityPoolEntry<TrackPart>> handmadeTrackStarter = new List<PriorityPoolEntry<TrackPart>>{
                new PriorityPoolEntry<TrackPart>(TrackPart.BasicDesert, 32),
                new PriorityPoolEntry<TrackPart>(TrackPart.Ramp, 600),
                new PriorityPoolEntry<TrackPart>(TrackPart.MetalRail, 150, -(GameValues.TRACK_SIZE / 2)),
                new PriorityPoolEntry<TrackPart>(TrackPart.Bumpy, 300),
                new PriorityPoolEntry<TrackPart>(TrackPart.MetalMindGap, 800),
            };
            // Every part except the handmade starter entries and Entry, Finish and CheckPoint,
            // which DecideNextTrackPart places itself.
            List<TrackPart> remainingSafeParts = Enum.GetValues(typeof(TrackPart)).Cast<TrackPart>().ToList();

            remainingSafeParts.Remove(TrackPart.BasicDesert);
            remainingSafeParts.Remove(TrackPart.Ramp);
            remainingSafeParts.Remove(TrackPart.MetalRail);
            remainingSafeParts.Remove(TrackPart.Bumpy);
            remainingSafeParts.Remove(TrackPart.MetalMindGap);
            remainingSafeParts.Remove(TrackPart.Entry);
            remainingSafeParts.Remove(TrackPart.Finish);

            remainingSafeParts.Remove(TrackPart.CheckPoint);

            // remove environment pieces from tracks that none of the main track parts are not in there
            remainingSafeParts = remainingSafeParts.Where(e => e.SupportedTrackEnvironments().IsFlagSet(trackEnvironment)).ToList();

            // Each pass takes a different special part, since the chosen one is removed. If the
            // list runs out, passes are skipped and fewer than SPECIAL_TRACK_PART_COUNT parts are
            // added.
            for (int i = 1, j = GameValues.SPECIAL_TRACK_PART_COUNT; i <= j; i++) {
                if (remainingSafeParts.Count == 0) {
                    print("handmade pool empty!");
                    continue;
                }
                
                int randomIndex = rng.Range(0, remainingSafeParts.Count);
                TrackPart randomTrackPart = remainingSafeParts[randomIndex];
                
                randomTrackPart.CachePrefab();
                remainingSafeParts.Remove(randomTrackPart);

                // Spreads the special parts evenly along the track. For a track size of 1000 and a
                // count of 3, 1000/4 = 250 gives priorities 250, 500 and 750. The division is
                // integer and happens before the multiplication.
                int priority = (GameValues.TRACK_SIZE / (j + 1)) * i;
                handmadeTrackStarter.Add(new PriorityPoolEntry<TrackPart>(
                    randomTrackPart, priority, -priority, 1, false));
            }
            _trackPartPool = new PriorityPool<TrackPart>(handmadeTrackStarter, rng.Range(0, int.MaxValue));
            _trackPartPool.usePriorityAsRandomWeights = true;

            UserData.SavedCheckpoint = null;

            trackStartPosition = new Vector2(0, 0);
            checkpointIndex = 0;
            coinIndex = 0;
            playerCar.motorEnabled = false;
            playerCar.timedCrashDisableOverride = true; // don't allow collisions at start of race.

            if(Game.singleton != null) {

                Game.singleton.inGameUI.startOfTrack = true;

                Game.singleton.inGameUI.showTrackIntro = !Game.singleton.PlayedThisSeedLastRound();

                // On a repeated seed the intro is skipped and control is given back within a few
                // seconds. A new seed plays the intro, with the motor and Start state enabled at 8
                // seconds between showing and hiding the lakitu.
                if (Game.singleton.PlayedThisSeedLastRound()) {
                    Utils.DelayedBlock(() => {
                        playerCar.motorEnabled = true;
                    }, 0.5f);

                    Utils.DelayedBlock(() => {
                        Game.singleton.SetMenuState(MenuState.Start, false);
                    }, 2.2f);
                }
                else {
                    //we havent played this seed yet.
                    Utils.DelayedBlock(() => {
                        lakitu.ShowLakitu();
                    }, 7f);

                    Utils.DelayedBlock(() => {
                        playerCar.motorEnabled = true;
                        Game.singleton.SetMenuState(MenuState.Start, false);
                    }, 8);

                    Utils.DelayedBlock(() => {
                        lakitu.HideLakitu();
                    }, 9f);
                }
            }

        }

        var pc = playerCar.GetComponent<PlayerControl>();
        pc.tiltEnabled = true;
        pc.jumpEnabled = true;
        interactivePool.OnPickEvent += OnPickInteractive;
    }

    /// <summary>
    /// Records the x of each jump obstacle the pool picks, so Update can warn before it.
    /// </summary>
    void OnPickInteractive(Interactive interactive, int currentX) {
        if(interactive == Interactive.JumpObstacle) {
            obstaclePositions.Add(currentX);
        }
    }

    /// <summary>
    /// One flag per coin position in generation order; false means the coin was collected. It is
    /// loaded from RaceManager for today and written back in SetCoinCache.
    /// </summary>
    private List<bool> coinCache;

    private int coinIndex;

    public void CollectCoin(int index) {
        coinCache[index] = false;
    }

    /// <summary>
    /// Coins are identified by the order in which they are asked for. Past the end of the cache a
    /// new available entry is appended, so an empty cache reports coin 0 as available. Otherwise
    /// the stored flag decides.
    /// </summary>
    public bool CoinAvailable(out int index) {
        bool available = false;
        if (coinIndex > coinCache.Count - 1) {
            coinCache.Add(true); //expand thingo gave it new coin yay
            available = true;
        } else {
            available = coinCache[coinIndex];
        }

        index = coinIndex;
        coinIndex++;
        return available;
    }

    private bool _showWarning;

    public override void Update() {
        base.Update();

        _showWarning = false;

        

        // The loop runs backwards so RemoveAt does not skip the next entry. With an obstacle at
        // 500 and a warning distance of 100, a car at 450 shows the warning, and at 501 the
        // obstacle is dropped.
        for (int i = obstaclePositions.Count - 1; i >= 0; i--) {
            int x = obstaclePositions[i];
            if (playerCar.position.x > x - GameValues.OBSTACLE_WARNING_DISTANCE) {
                if(playerCar.position.x < x) {
                    _showWarning = true;
                }
            }

            if (playerCar.position.x > x) {
                obstaclePositions.RemoveAt(i);
            }
        }

        if (_showWarning) {
            Game.singleton.inGameUI.warningUI.ShowWarning();
        } else {
            Game.singleton.inGameUI.warningUI.HideWarning();
        }
    }

    public override void GenerateInitial(GameObject parent) {
        base.GenerateInitial(parent);

        // A resumed run places the car at the stop point of the first generated track. That track
        // is the regenerated checkpoint, as set up by Reset.
        if(UserData.SavedCheckpoint != null) {
            CheckpointTrack ct = activeGeneratedTracks.First().GetComponent<CheckpointTrack>();
            playerCar.body.transform.position = ct.checkpoint.targetStop.transform.position;
        } else if(Game.singleton != null && Game.singleton.PlayedThisSeedLastRound()) {
            // On a repeated seed the car body is moved down by 340 on the y axis.
            var pos = playerCar.body.transform.position;
            pos -= new Vector3(0, 340);
            playerCar.body.transform.position = pos;
        }

        UserData.LastPlayedSeed = seed;
    }

    public override GeneratedTrack NextTrackPart() {
        var nextTrackPart = DecideNextTrackPart();

        var go = nextTrackPart.ToComponentOnGameObject();

        // The snapshot is taken when the checkpoint part is generated, with the random position,
        // pools, coin index and floored max x at that moment. It stays pending until
        // SaveCheckpoint stores it.
        if (nextTrackPart == TrackPart.CheckPoint) {
            var ct = go.GetComponent<CheckpointTrack>();
            ct.index = checkpointIndex;
            nextCheckpointData = new CheckpointData();
            nextCheckpointData.index = checkpointIndex;
            nextCheckpointData.randomIndex = rng.randomIndex;
            nextCheckpointData.savedMaxX = Mathf.FloorToInt(currentMaxX);
            nextCheckpointData.coinIndex = coinIndex;
            nextCheckpointData.SetInteractivePool(interactivePool);
            nextCheckpointData.SetTrackPartPool(_trackPartPool);
        }

        var trackScript = go.GetComponent<GeneratedTrack>();
        // Difficulty follows an eased curve of progress along the track and is floored to two
        // decimals, so 0.876 becomes 0.87. The clamp bounds it once currentMaxX passes TRACK_SIZE.
        float smooth = Mathf.Floor(TweenFunc.easeInOutSine(0f, 1f, currentMaxX / GameValues.TRACK_SIZE) * 100) / 100;
        trackScript.difficulty = Mathf.Clamp(smooth, 0.0f, 1.0f);

        trackScript.interactivePool = interactivePool;

        return trackScript;
    }

    private TrackPart DecideNextTrackPart() {

        // The entry part is only used for a fresh track with nothing generated yet; a resumed run
        // starts with the checkpoint.
        if (activeGeneratedTracks.Count == 0 && UserData.SavedCheckpoint == null) {
            return TrackPart.Entry;
        }

        // Checkpoint k sits at curve input (k+1)/(CHECKPOINT_COUNT+1). With 3 checkpoints the
        // inputs are 0.25, 0.5 and 0.75, each scaled by TRACK_SIZE after the curve. Only one
        // checkpoint is returned per call, and checkpoints are checked before the finish.
        if (checkpointIndex < GameValues.CHECKPOINT_COUNT) {
            var checkpointSpacing = 1f / (GameValues.CHECKPOINT_COUNT + 1);
            var point = checkpointSpacing * (checkpointIndex + 1);
            var value = Mathf.Floor(checkpointCurve.Evaluate(point) * GameValues.TRACK_SIZE);
            if (Mathf.FloorToInt(currentMaxX) > value) {
                checkpointIndex++;
                return TrackPart.CheckPoint;
            }
        }

        if (Mathf.FloorToInt(currentMaxX) > GameValues.TRACK_SIZE) {
            return TrackPart.Finish;
        }

        // The pool chooses by the current floored x once no checkpoint or finish applies.
        return _trackPartPool.PickEntry(Mathf.FloorToInt(currentMaxX), null);
    }

    public override GeneratedTrack NextGeneratedTrack(PathPoint startPoint, GameObject parent = null) {
        var trackscript = base.NextGeneratedTrack(startPoint, parent);

        // The pool is told where the placed part actually starts after the base class has
        // positioned it.
        _trackPartPool.HandledEntry(Mathf.FloorToInt(trackscript.startPathPoint.position.x));

        return trackscript;
    }

    /// <summary>
    /// This relies on a checkpoint part having been generated first, since nextCheckpointData is
    /// only created in NextTrackPart.
    /// </summary>
    public override void EnteredCheckpointZone() {
        SetCoinCache();
        nextCheckpointData.checkPointTime = Game.singleton.time;
    }

    public void SetCoinCache() {
        RaceManager.singleton.SetCoinCacheToday(coinCache);
    }

    /// <summary>
    /// A checkpoint only replaces the stored one when none exists or its index is strictly higher,
    /// so passing an earlier checkpoint again keeps the later save.
    /// </summary>
    public override void SaveCheckpoint(CheckpointTrack checkpointTrack) {
        bool safeCheckpoint = false;

        if (UserData.SavedCheckpoint == null) {
            safeCheckpoint = true;
        } else if(checkpointTrack.index > UserData.SavedCheckpoint.index) {
            safeCheckpoint = true;
        }

        if (safeCheckpoint){
            nextCheckpointData.index = checkpointTrack.index;
            nextCheckpointData.checkpointStartPosition = checkpointTrack.startPathPoint.position;
            nextCheckpointData.seed = seed;
            nextCheckpointData.splitTimes = Game.singleton.splitTimes;
            nextCheckpointData.revivesUsed = Game.singleton.revivesUsed;
            UserData.SavedCheckpoint = nextCheckpointData;
        }
    }
}
