/*
 * Runs slow-motion duels between the player car and a CombatTarget. Each registered target gets a
 * pooled UI crosshair; pressing it flings the player car at that target and marks the target as
 * pending. Update enters the battle once the pending target falls inside a camera-sized area
 * centred between the two cars. While in battle, Update zooms and moves the camera target. It
 * leaves the battle when either car crashes, the game finishes, the checkpoint menu opens, vision
 * is blocked or the target leaves the area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Represents the times when there is a special focused battle with another car
public class BattleSystem : MonoBehaviour
{
	public AudioSource audioSource;
	public AudioSystem audioSystem;

	public delegate void OnEnterBattle();
	public event OnEnterBattle OnEnterBattleEvent;

	public delegate void OnLeaveBattle();
	public event OnLeaveBattle OnLeaveBattleEvent;

	public delegate void OnKilledOpponent();
	public event OnKilledOpponent OnKilledOpponentEvent;

	/// <summary>
	/// Non-null exactly while a battle is running; inBattle reads it.
	/// </summary>
	CombatTarget battleTarget;

	public bool inBattle
	{
		get
		{
			return battleTarget != null;
		}
	}

	int _kills;
	public int kills
	{
		get
		{
			return _kills;
		}
	}

	Rect initialBattleAreaRect;
	Rect battleAreaRect
	;
	Transform originalCameraParent;
	public GameObject cameraTarget;

	public LayerMask obstructionLayerMask;

	List<CombatTarget> targets = new List<CombatTarget>();
	CarControl playerCar;
	Dictionary<CombatTarget, Crosshair> crosshairs = new Dictionary<CombatTarget, Crosshair>();
	TimedVariable exitCooldownTimedVariable = new TimedVariable(0.3f);

	public RectTransform uiCrosshairParent;
	float zoom;
	/// <summary>
	/// Target the player has flung at but not yet entered battle with; StopFling clears it.
	/// </summary>
	CombatTarget waitForEnterTarget;

	Camera mainCamera;

	void Start()
	{
		playerCar = Game.singleton.playerCar;

		mainCamera = Camera.main;
	}

	bool shouldShowCrossHairs = true;

	void Update()
	{
		shouldShowCrossHairs = true;

		if (inBattle)
		{
			exitCooldownTimedVariable.Step(Time.deltaTime);
			if (playerCar.combatTarget.crashed || 
			    Game.singleton.finished ||
				Game.singleton.menuState == MenuState.CheckPoint ||
				ObstructedVisionToTarget(battleTarget))
			{
				LeaveBattle();
			}
		}

		// Checked again because the block above may have just left the battle.
		if (inBattle)
		{
			shouldShowCrossHairs = false;
			initialBattleAreaRect.center = cameraTarget.transform.position;
			var distance = Utils.ClosestDistanceFromWithinRect(initialBattleAreaRect, battleTarget.transform.position);
			// The tween factor is twice the target's distance outside the initial area, clamped.
			// It is 0 while the target is inside that area and 1 from 0.5 units on; e.g. a
			// distance of 0.25 gives 0.5.
			zoom = TweenFunc.easeInOutSine(GameValues.BATTLE_MAX_CAMERA_DISTANCE, GameValues.BATTLE_INITIAL_CAMERA_DISTANCE, Mathf.Clamp(distance * 2f, 0, 1f));
			var destination = Vector3.Lerp(battleTarget.transform.position, playerCar.position, 0.5f);
			var originaldestination = cameraTarget.transform.position;
			// Depth moves 10% of the way to zoom each frame, which smooths the zoom.
			destination.z = Mathf.Lerp(originaldestination.z, zoom, 0.1f);
			cameraTarget.transform.position = destination;

			// Visible height at depth -zoom is 2·d·tan(fov/2): for a 60° field of view and d = 10
			// it is about 11.55. Width is that times the aspect, and the height used is cut to
			// 70%, about 8.08.
			var frustumHeight = 2.0f * -zoom * Mathf.Tan(mainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
			var frustumWidth = frustumHeight * mainCamera.aspect;
			frustumHeight = frustumHeight * 0.7f;
			battleAreaRect = new Rect(new Vector2(cameraTarget.transform.position.x - frustumWidth / 2, cameraTarget.transform.position.y - frustumHeight / 2), new Vector2(frustumWidth, frustumHeight));

			if (battleTarget.crashed) {
				// The kill event fires before LeaveBattle clears battleTarget.
				if (OnKilledOpponentEvent != null) {
					OnKilledOpponentEvent();
				}
				LeaveBattle();
			} else if (!battleAreaRect.Contains(battleTarget.transform.position)) {
				LeaveBattle();
			}
		}
		else if (Game.singleton.menuState != MenuState.Game)
		{
			shouldShowCrossHairs = false;
			// Any menu other than the game cancels a pending fling and hides the crosshairs.
			StopFling();
		}
		else
		{
			shouldShowCrossHairs = true;

			if (waitForEnterTarget != null)
			{
				var destination = Vector3.Lerp(waitForEnterTarget.transform.position, playerCar.body.transform.position, 0.5f);
				cameraTarget.SetPosition(destination.x, destination.y);
				
				// Same area as in battle but sized for the initial camera distance; it is also
				// saved as the initial area that zoom is measured from.
				var frustumHeight = 2.0f * -GameValues.BATTLE_INITIAL_CAMERA_DISTANCE * Mathf.Tan(mainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
				var frustumWidth = frustumHeight * mainCamera.aspect;
				frustumHeight = frustumHeight * 0.7f;
				battleAreaRect = new Rect(new Vector2(cameraTarget.transform.position.x - frustumWidth / 2, cameraTarget.transform.position.y - frustumHeight / 2), new Vector2(frustumWidth, frustumHeight));
				initialBattleAreaRect = battleAreaRect;
				if (battleAreaRect.Contains(waitForEnterTarget.transform.position))
				{
					EnterBattle(waitForEnterTarget);
				}
			}
		}

		foreach(var kvp in crosshairs)
		{
			// A crosshair shows only for an on-screen target ahead of the player on x with a clear
			// line of sight.
			if (kvp.Key.onScreen && shouldShowCrossHairs)
			{
				if (playerCar.position.x < kvp.Key.transform.position.x && !ObstructedVisionToTarget(kvp.Key))
				{
					kvp.Value.Show();
				}
				else
				{
					kvp.Value.Hide();
				}
			}
			else
			{
				kvp.Value.Hide();
			}
		}

		// Iterates a copy because SignoffTarget removes from targets.
		foreach(var target in targets.ToArray())
		{
			if (target.crashed)
			{
				SignoffTarget(target);
			}
		}
	}

	void StopFling()
	{
		playerCar.StopFling();
		
		if (waitForEnterTarget != null) 
		{
			if (crosshairs.ContainsKey(waitForEnterTarget)) {
				crosshairs[waitForEnterTarget].LockOff();
			}
			waitForEnterTarget = null;
		}
	}

	public void StartSlowmo()
	{
		Game.singleton.SetTimeScale(0.1f, 0.8f);
		audioSystem.LowPass();
		audioSource.PlayOneShot(ResourceSystem.singleton.enterSlomoClip);
	}

	public void StopSlowmo()
	{
		audioSystem.resetAudio();
		audioSource.PlayOneShot(ResourceSystem.singleton.exitSlomoClip);
		if (!Game.singleton.finished)
		{
			Game.singleton.RestorePreviousTimeScale(0.4f);
		}
	}
		
	bool ObstructedVisionToTarget(CombatTarget target)
	{
		var distance = Vector2.Distance(target.transform.position, playerCar.position);
		var direction = (Vector2)target.transform.position - playerCar.position;
		direction = direction.normalized;
		// Any collider on obstructionLayerMask between the player and the target, within their
		// exact distance, counts as blocking.
		var hit = Physics2D.Raycast(playerCar.position, direction, distance, obstructionLayerMask);

		Debug.DrawLine(playerCar.position, playerCar.position + direction * distance, Color.green);

		return hit.collider != null;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = new Color(0f, 0f, 1f, 0.25f);
		Gizmos.DrawCube(battleAreaRect.center, battleAreaRect.size);

		Gizmos.color = new Color(1f, 0f, 0f, 0.25f);
		Gizmos.DrawCube(initialBattleAreaRect.center, initialBattleAreaRect.size);
	}		
	
	void EnterBattle(CombatTarget target)
	{
		exitCooldownTimedVariable.Reset();
		battleTarget = target;
		StartSlowmo();

		battleTarget.inCombatWithPlayer = true;
		Game.singleton.inGameUI.setCinemaMode(true);
		// The camera's parent is saved so LeaveBattle can restore it; until then the camera
		// follows cameraTarget.
		originalCameraParent = Camera.main.transform.parent;
		Camera.main.transform.parent = cameraTarget.transform;
		var destination = Vector3.Lerp(target.transform.position, Game.singleton.playerCar.body.transform.position, 0.5f);
		destination.z = GameValues.BATTLE_INITIAL_CAMERA_DISTANCE;
		cameraTarget.transform.position = destination;
		// Starting zoom matches the starting depth so the first lerp in Update does not jump.
		zoom = destination.z;
		Game.singleton.inGameUI.touchIcon.ShowHand(HandType.Tap, target.transform);
		var computerControl = battleTarget.GetComponent<ComputerControl>();

		if(computerControl != null)
			computerControl.TriggerBattleEncounter(playerCar);
		
		if (OnEnterBattleEvent != null) {
			OnEnterBattleEvent();
		}
	}

	void LeaveBattle()
	{
		StopFling();
		StopSlowmo();
		// battleTarget is still needed for its own cleanup, so it is cleared only after these
		// calls.
		battleTarget.inCombatWithPlayer = false;
		battleTarget.LeftBattle();
		battleTarget = null;
		Game.singleton.inGameUI.touchIcon.HideHand();
		Game.singleton.inGameUI.setCinemaMode(false);
		Camera.main.transform.parent = originalCameraParent;

		if (OnLeaveBattleEvent != null) {
			OnLeaveBattleEvent();
		}
	}

	public void RegisterTarget(CombatTarget target)
	{
		// A target registers once, so it never gets a second crosshair.
		if (targets.Contains(target)) {
			return;
		}

		targets.Add(target);

		var crosshair = PoolSystem.resource(Resource.Crosshair, null).GetComponent<Crosshair>();

		crosshair.objectFollow.followTarget = target.transform;
		crosshair.transform.SetParent(uiCrosshairParent, false);

		crosshair.Reset();

		// The listener captures this target and crosshair, so a press flings at this exact target.
		crosshair.button.onDown.AddListener(() => {
			Fling(target, crosshair);
		});

		crosshairs[target] = crosshair;
	}

	public void SignoffTarget(CombatTarget target)
	{
		if (!targets.Contains(target)) {
			return;
		}

		targets.Remove(target);
		Crosshair crosshair = crosshairs[target];
		PoolSystem.singleton.Release(crosshair.gameObject);
		crosshairs.Remove(target);
	}

	public void Fling(CombatTarget target, Crosshair crosshair)
	{
		// A locked-on crosshair ignores further presses, so one tap flings once.
		if (crosshair.state == Crosshair.State.LockOn) {
			return;
		}

		crosshair.LockOn();
		playerCar.FlingTo(target.transform);
		target.Targetted(playerCar.gameObject);
		// Update enters the battle once this target falls inside the battle area.
		waitForEnterTarget = target;
	}

	public void Kill(CarControl car)
	{
		_kills++;
		SplashLabel.SplashText(Localisation.StringForKey(LocaleKey.SplashLabelKillsCar), false);
		Game.singleton.playerCar.Boost(1, false, true);
	}
}
