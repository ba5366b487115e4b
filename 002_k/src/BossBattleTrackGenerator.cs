/*
 * Sets up a boss fight on top of the shared track generator. When generation starts it enables
 * tilt and jump on the player and spawns the boss prefab, which follows the player's body. It
 * calls Game.singleton.StartTracking one second later and slides this object down over two
 * seconds. Reset fixes the environment to Fire and builds a pool of coins and guaranteed enemies,
 * and every part NextTrackPart hands out is a BossStraightTrack sharing that pool. The phase field
 * is static, so all instances share it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossBattleTrackGenerator : TrackGenerator {

	PlayerControl control;
	int numberOfTracks;
	public GameObject bossPrefab;
	Boss boss;
	Utils.DelayedFunction unlockPlayer;
	static BossPhase _currentPhase;

    public override void WillStartGenerating()
    {
        control = playerCar.GetComponent<PlayerControl>();
        control.tiltEnabled = true;
        control.jumpEnabled = true;
        control.updateDisabled = false;

		playerCar.timedCrashDisableOverride = true;

		boss = GameObject.Instantiate(bossPrefab).GetComponent<Boss>();
		boss.objectFollow.followTarget = playerCar.body.transform;
		// The delegate is built once and kept, so later starts reuse the same instance for the
		// one-second delayed call.
		if (unlockPlayer == null)
			unlockPlayer = delegate {
				Game.singleton.StartTracking();
			};

		Utils.DelayedBlock(unlockPlayer, 1f);

		StartCoroutine(BossSequence());
    }

	IEnumerator BossSequence()
	{
		// Moves this generator's own object to local Y -2 over two seconds; the wait uses real
		// time, so Time.timeScale does not stretch it.
		LeanTween.moveLocalY(gameObject, -2, 2f);
		yield return new WaitForSecondsRealtime(2);
	}

	public override void Reset()
	{
		base.Reset();
		trackEnvironment = TrackEnvironment.Fire; 
		PoolSystem.ResetBasePrefabs (trackEnvironment);
		BackgroundSystem.singleton.SetBackground("Fire1");
		
		// Coins along the track use distance 100 and start at priority 50. Coins to jump to use
		// the Reset constructor, so they start at -200. Enemies start at 0 with 2 remaining and
		// are guaranteed. The seed is drawn from the rng that base.Reset has just recreated.
		interactivePool = new PriorityPool<Interactive>(new List<PriorityPoolEntry<Interactive>>
		{
			new PriorityPoolEntry<Interactive>(Interactive.CoinsAlongTrack, 100, 50),
			new PriorityPoolEntry<Interactive>(Interactive.CoinsToJumpTo, 200),
			new PriorityPoolEntry<Interactive>(Interactive.EnemyToShoot, 100, 0, 2, true)
		}, rng.Range(0, Int32.MaxValue));
	}

	public override GeneratedTrack NextTrackPart()
	{
		GameObject trackPartObject = new GameObject("TrackGenPart");

		GeneratedTrack generatedTrack;
		if(numberOfTracks <= 1)
			generatedTrack = trackPartObject.AddComponent<BossStraightTrack>();
		else
			generatedTrack = trackPartObject.AddComponent<BossStraightTrack>();

		// This count is not cleared by Reset.
		numberOfTracks++;
		
		generatedTrack.interactivePool = interactivePool;

		return generatedTrack;
	}

	IEnumerator ShowTutorial()
	{
		List<String> dialogText = new List<string>();
		yield return new WaitForSeconds(1);

		Dialog dialog = Game.singleton.inGameUI.dialog;
		
		dialogText.Add(Localisation.StringForKey(LocaleKey.TutorialDialogIntro));
		dialogText.Add(Localisation.StringForKey(LocaleKey.TutorialDialogIntro2));
		dialogText.Add(Localisation.StringForKey(LocaleKey.TutorialDialogJump));

		yield return StartCoroutine(dialog.ShowDialog(dialogText));
	}

	public override void Update()
	{
		base.Update();
	}

	void SetPhase(BossPhase phase)
	{
		_currentPhase = phase;
	}
}
