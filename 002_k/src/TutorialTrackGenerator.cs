using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The first race: teaching pieces (straights, a rock to jump, three flip ramps, one enemy), one
/// checkpoint, then straights until the track passes TUTORIAL_TRACK_SIZE and the finish. A dialog
/// plays as the car reaches each lesson, with the game frozen while it shows. Reaching the
/// checkpoint moves the meta tutorial to Checkpoint and saves the race time in
/// TutorialCheckpointTime, so a restart (after a crash) begins at the checkpoint with that time.
/// Finishing moves it to Finish and hands the track to the daily generator, which streams on past
/// the finish line.
/// </summary>
public class TutorialTrackGenerator : TrackGenerator
{
	enum Lesson { Straight, Obstacle, Flip, Combat, Checkpoint }

	/// <summary>
	/// A lesson is taught this far before its first piece, so the rock can still be jumped.
	/// </summary>
	const float LESSON_LEAD = 20f;

	/// <summary>
	/// Where the checkpoint's piece starts in an unbroken run, past the lessons before it: two
	/// straights (28 each), the rock (70), three flips (80 each), the enemy (28) and a straight (28).
	/// A resumed run is laid from here, so it finishes where an unbroken one does.
	/// </summary>
	const float CHECKPOINT_X = 422f;

	static readonly Lesson[] course = {
		Lesson.Straight, Lesson.Straight, Lesson.Obstacle, Lesson.Flip, Lesson.Flip, Lesson.Flip,
		Lesson.Combat, Lesson.Straight, Lesson.Checkpoint
	};

	/// <summary>
	/// Crashes since the game started; the crash line gets more helpful with each one.
	/// </summary>
	static int crashes;

	/// <summary>
	/// Lessons already built, with the x at which their first piece starts.
	/// </summary>
	readonly Queue<KeyValuePair<float, Lesson>> lessons = new Queue<KeyValuePair<float, Lesson>>();
	int nextPiece;
	int flips;
	bool finishPlaced;
	bool resumed;
	bool talking;
	TutorialCombatTrack combat;
	PlayerControl control;

	public override void WillStartGenerating()
	{
		control = playerCar.GetComponent<PlayerControl>();
		playerCar.combatTarget.OnCrashEvent += OnCrash;
		playerCar.OnGainFlipEvent += count => flips++;
	}

	public override void Reset()
	{
		base.Reset();

		trackEnvironment = TrackEnvironment.Desert;
		PoolSystem.ResetBasePrefabs(trackEnvironment);
		if (Application.isPlaying) {
			BackgroundSystem.singleton.Setup(0, trackEnvironment);
		}

		// Only the EnemyToShoot entry is read (for the race position): the tutorial places its own
		// enemy, so none are still to come.
		interactivePool = new PriorityPool<Interactive>(new List<PriorityPoolEntry<Interactive>> {
			new PriorityPoolEntry<Interactive>(Interactive.EnemyToShoot, 0, 0, 0)
		}, 0);

		lessons.Clear();
		flips = 0;
		finishPlaced = false;
		resumed = UserData.MetaTutorialStepProgress == UserData.MetaTutorialStep.Checkpoint;
		trackStartPosition = new Vector2(resumed ? CHECKPOINT_X : 0f, 0f);
		nextPiece = resumed ? System.Array.IndexOf(course, Lesson.Checkpoint) : 0;

		playerCar.motorEnabled = false;
		playerCar.timedCrashDisableOverride = true;

		if (resumed && Game.singleton != null) {
			Game.singleton.RestoreTime(UserData.TutorialCheckpointTime);
		}
	}

	public override void GenerateInitial(GameObject parent)
	{
		base.GenerateInitial(parent);

		if (resumed) {
			// The checkpoint is the first piece: the car waits at its stop, as after a daily resume.
			CheckpointTrack ct = activeGeneratedTracks.First().GetComponent<CheckpointTrack>();
			playerCar.body.transform.position = ct.checkpoint.targetStop.transform.position;
		}

		StartCoroutine(Begin());
	}

	IEnumerator Begin()
	{
		control.jumpEnabled = control.tiltEnabled = resumed;

		if (!resumed) {
			yield return new WaitForSeconds(1f);
			yield return StartCoroutine(Say(LocaleKey.TutorialDialogIntro, LocaleKey.TutorialDialogIntro2, LocaleKey.TutorialDialogJump));
			control.jumpEnabled = true;
		}

		playerCar.motorEnabled = true;
		Game.singleton.StartTracking();
	}

	public override GeneratedTrack NextTrackPart()
	{
		if (nextPiece < course.Length) {
			Lesson lesson = course[nextPiece];
			// Each lesson is taught where its first piece starts.
			if (nextPiece == 0 || course[nextPiece - 1] != lesson) {
				lessons.Enqueue(new KeyValuePair<float, Lesson>(currentMaxX, lesson));
			}
			nextPiece++;
			return Piece(lesson);
		}

		if (!finishPlaced && currentMaxX > GameValues.TUTORIAL_TRACK_SIZE) {
			finishPlaced = true;
			return TrackPart.Finish.ToComponentOnGameObject().GetComponent<GeneratedTrack>();
		}

		return Piece(Lesson.Straight);
	}

	GeneratedTrack Piece(Lesson lesson)
	{
		switch (lesson) {
			case Lesson.Obstacle:
				return New<TutorialObstacleTrack>();
			case Lesson.Flip:
				var flip = New<TutorialFlipTrack>();
				flip.flipCount = flips;
				return flip;
			case Lesson.Combat:
				return combat = New<TutorialCombatTrack>();
			case Lesson.Checkpoint:
				var checkpoint = TrackPart.CheckPoint.ToComponentOnGameObject().GetComponent<CheckpointTrack>();
				checkpoint.index = 1;
				return checkpoint;
			default:
				return New<TutorialStraightTrack>();
		}
	}

	static T New<T>() where T : GeneratedTrack
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	static LocaleKey[] Lines(Lesson lesson)
	{
		switch (lesson) {
			case Lesson.Obstacle:
				return new[] { LocaleKey.TutorialDialogJumpComplete, LocaleKey.TutorialDialogJumpObstacle };
			case Lesson.Flip:
				return new[] { LocaleKey.TutorialDialogJumpObstacleComplete, LocaleKey.TutorialDialogFlip1, LocaleKey.TutorialDialogFlip2 };
			case Lesson.Combat:
				return new[] { LocaleKey.TutorialDialogFlipComplete, LocaleKey.TutorialDialogCombat1, LocaleKey.TutorialDialogCombat2 };
			default:
				return null;
		}
	}

	public override void Update()
	{
		base.Update();

		if (talking || Game.singleton.menuState != MenuState.Game) {
			return;
		}

		if (combat && combat.enemyCar && combat.enemyCar.combatTarget.crashed) {
			combat = null;
			StartCoroutine(Say(LocaleKey.TutorialDialogCombatComplete));
		} else if (lessons.Count > 0 && playerCar.position.x > lessons.Peek().Key - LESSON_LEAD) {
			Lesson lesson = lessons.Dequeue().Value;
			if (lesson == Lesson.Flip) {
				control.tiltEnabled = true;
			}
			LocaleKey[] lines = Lines(lesson);
			if (lines != null) {
				StartCoroutine(Say(lines));
			}
		}
	}

	public override void EnteredCheckpointZone()
	{
		if (UserData.MetaTutorialStepProgress != UserData.MetaTutorialStep.Intro) {
			return;
		}

		// Game has banked the time on arrival, so this is the race time at the checkpoint.
		UserData.TutorialCheckpointTime = Game.singleton.time;
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Checkpoint;
		StartCoroutine(Say(LocaleKey.TutorialDialogCheckpoint, LocaleKey.TutorialDialogCheckpointUnlock1,
			LocaleKey.TutorialDialogCheckpointUnlock2, LocaleKey.TutorialDialogCheckpointUnlockComplete));
	}

	public override void Finished()
	{
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Finish;
		StartCoroutine(HandOver());
	}

	IEnumerator HandOver()
	{
		yield return StartCoroutine(Say(LocaleKey.TutorialDialogFinished));
		Game.singleton.TransferTrackGenToGame();
	}

	void OnCrash(DamageSource source)
	{
		if (!enabled || Game.singleton.finished) {
			return;
		}

		crashes++;
		StartCoroutine(Retry());
	}

	IEnumerator Retry()
	{
		yield return StartCoroutine(Say(crashes <= 4 ? LocaleKey.TutorialCrashCount1 + (crashes - 1) : LocaleKey.TutorialCrashCountAlways));
		Game.singleton.inGameUI.RestartScene();
	}

	/// <summary>
	/// Shows the lines in the race's dialog and waits until it is dismissed. The race is frozen
	/// meanwhile if the car is driving.
	/// </summary>
	IEnumerator Say(params LocaleKey[] keys)
	{
		talking = true;
		// One frame first, so a state the game is entering (such as the checkpoint) is the one the
		// dialog returns to.
		yield return null;

		bool freeze = Game.singleton.menuState == MenuState.Game && !playerCar.combatTarget.crashed;
		if (freeze) {
			Game.singleton.SetTimeScale(0, 0);
		}

		yield return StartCoroutine(Game.singleton.inGameUI.dialog.ShowDialog(keys.Select(Localisation.StringForKey).ToList()));

		if (freeze) {
			Game.singleton.RestorePreviousTimeScale(0);
		}
		talking = false;
	}
}
