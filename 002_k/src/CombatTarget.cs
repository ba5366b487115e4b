/*
 * Holds a combatant's health and crash state and reports targeting, aggro, damage, crashes and
 * health resets to subscribers through events. Damage subtracts health, raises OnDamageEvent,
 * crashes the target at zero or below and can start a brief immunity that FixedUpdate counts down
 * through immuneTimer. Each frame Update works out whether the object is on screen and can drop
 * aggro when it leaves the view or the game is at a checkpoint or finish. The player's car
 * entering the trigger sets aggro. OnEnable clears crash and aggro and restores health, so a
 * re-enabled object starts fresh.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CombatTarget : MonoBehaviour
{
	public delegate  void	OnTargetTrigger(GameObject trigger);
	public event OnTargetTrigger OnTargetTriggerEvent;

	public delegate  void	OnAggroTrigger(GameObject trigger);
	public event OnAggroTrigger OnAggroTriggerEvent;

	public delegate  void	OnCrash(DamageSource source);
	public event OnCrash OnCrashEvent;
    
	public delegate  void	OnDamage(int damage, int remainingHealth, DamageSource source);
	public event OnDamage OnDamageEvent;

	public delegate  void	OnRestoreHealth(int healthRestored);
	public event OnRestoreHealth OnRestoreHealthEvent;

	public delegate  void	OnLeaveBattle();
	public event OnLeaveBattle OnLeaveBattleEvent;

	public ParticleSystem warningSystem;
	public bool aggroOnTrigger;
	public bool   aggro;
	public bool 	deaggroOffScreen;
	public bool 	aggroOnScreen;
	public bool inCombatWithPlayer;
	public Transform aggroTarget;
	
	bool          _crashed;
	public bool crashed
	{
		get
		{
			return _crashed;
		}
	}
	
	bool immune;
	public CarControl carControl;
	public ObscuredInt	initialHealth		= 100;
	public ObscuredInt	health			= 100;
	[EnumFlags]
	public DamageSource temporaryImmunitySources;
	/// <summary>
	/// Stepped only while immune; when it triggers, the action set in Awake clears immune and
	/// resets the timer for the next immune period.
	/// </summary>
	TimedVariable immuneTimer = new TimedVariable(0.5f);

	bool		_onScreen;

	void Awake()
	{
		immuneTimer.triggerAction = () =>
		{
			immune = false;
			immuneTimer.Reset();
		};
	}

	void OnEnable()
	{
		_crashed				= false;
		aggro = false;
		inCombatWithPlayer = false;

		RestoreHealth();
	}

	void FixedUpdate()
	{
		if (immune)
			immuneTimer.Step(Time.fixedDeltaTime);
	}

	public void Targetted(GameObject go)
	{
		if(OnTargetTriggerEvent != null)
			OnTargetTriggerEvent(go);
	}

	public void LeftBattle()
	{
		if(OnLeaveBattleEvent != null)
			OnLeaveBattleEvent();
	}

	public bool onScreen		{ get { return _onScreen; } }

	void Update()
	{
		Vector3 p 				= Camera.main.WorldToViewportPoint(transform.position);
		// Viewport x and y run from 0 to 1 across the camera view, and z is positive in front of
		// it. So (0.5, 0.5, 10) counts as on screen and (1.2, 0.5, 10) does not.
		_onScreen 				= p.z > 0 && p.x > 0 && p.x < 1 && p.y > 0 && p.y < 1;

		if (aggroOnTrigger && !_onScreen && aggro && deaggroOffScreen)
		{
			aggro = false;
		}
		if (aggro)
		{
			if (Game.singleton.menuState == MenuState.CheckPoint || Game.singleton.menuState == MenuState.Finish)
				aggro = false;
		}
	}

	public void Damage(int damage, DamageSource source)
	{
		// A crashed or immune target ignores the hit entirely, and no damage event is raised.
		if (crashed ||
		    immune)
		{
			return;
		}
		health = health - damage;
		
		if(OnDamageEvent != null)
			OnDamageEvent(damage, health, source);
		
		// Crash returns early if the target is already crashed, so repeated lethal hits raise
		// OnCrashEvent once.
		if(health <= 0)
			Crash(source);
		
		// Immunity starts only after this hit has been applied, so the hit that triggers it always
		// counts. With 100 health and 60 damage from a flagged source, health drops to 40 and
		// later hits are ignored until immuneTimer fires.
		if (temporaryImmunitySources.IsFlagSet(source))
			immune = true;
	}

	public void Crash(DamageSource source)
	{
		if(crashed)
			return;
		
		_crashed		 = true;
		aggro = false;

		if(OnCrashEvent != null)
			OnCrashEvent(source);
	}
    
	public void RestoreHealth()
	{
		health = initialHealth;
		_crashed				 = false;

		if (carControl != null)
		{
			// Resets the first three blood indicators to green, which requires bloodArray to hold
			// at least three entries.
			for (int i = 0; i < 3; i++)
			{
				carControl.bloodArray[i].color = Color.green;
			}
		}
		
		if(OnRestoreHealthEvent != null)
			OnRestoreHealthEvent(initialHealth);
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (crashed) return;

		CarControl carControl = collider.gameObject.GetComponentInParent<CarControl>();
		//only the player car aggroes this target
		if (carControl != null &&
			carControl.isPlayer &&
			aggroOnTrigger &&
		    !aggro &&
		    Game.singleton.menuState != MenuState.CheckPoint)
		{
			// With aggroOnScreen set, an entry while the target is off screen is ignored, and a
			// later entry can still set aggro.
			if (aggroOnScreen && !_onScreen)
				return;

			aggroTarget = carControl.body.transform;
			warningSystem.Emit(1);

			aggro = true;
			if (OnAggroTriggerEvent != null)
				OnAggroTriggerEvent(collider.gameObject);
			return;
		}
	}
}
