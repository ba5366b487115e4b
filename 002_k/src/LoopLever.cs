/*
 * Keeps a lever's combat target registered with the battle system while the lever is enabled; when
 * the target crashes, it is signed off and the loop's exit fires for the player car.
 */
using UnityEngine;

public class LoopLever : MonoBehaviour {

	public CombatTarget combatTarget;
	public Looping looping;
	// Use this for initialization
	void Start ()
	{
		combatTarget.OnCrashEvent += delegate 
			(DamageSource source) 
		{
			Game.battleSystem.SignoffTarget(combatTarget);
			looping.ExitTriggered(Game.singleton.playerCar.colliders[0]);
		};
	}

	void OnEnable()
	{
		combatTarget.RestoreHealth();
		Game.battleSystem.RegisterTarget(combatTarget);
	}

	void OnDisable()
	{
		Game.battleSystem.SignoffTarget(combatTarget);
	}
}
