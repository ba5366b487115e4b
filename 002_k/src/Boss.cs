using System.Collections.Generic;
using UnityEngine;

public class Boss : MonoBehaviour
{
	public ObjectFollow objectFollow;
	public GunControl gunControl;
	
	List<BulletControl> activeBullets = new List<BulletControl>();
	// Start is called before the first frame update
	void Start()
	{
		gunControl.SetGunSettings(GunSettings.phoenixBossGunSettings);
		gunControl.OnFireProjectileEvent += OnFireProjectile;
		// Holds fire for 0.1, then calls itself again after 0.2, which makes a repeating missile
		// cycle.
		FireMissile();
	}

	void OnFireProjectile(BulletControl bulletControl)
	{
		activeBullets.Add(bulletControl);
		// Each missile starts with a speed equal to the player's x velocity with the sign flipped.
		bulletControl.speed = -Game.singleton.playerCar.body.velocity.x;
	}

	// Update is called once per frame
	void Update()
	{
		// Goes backwards so that RemoveAt does not skip entries. Removed rockets go back to the
		// pool, so they are dropped here before a later shot reuses them.
		for (var i= activeBullets.Count - 1; i >= 0; i--)
		{
			BulletControl bulletControl = activeBullets[i];
			if (bulletControl != null && !bulletControl.willBeRemoved)
			{
				// Each frame adds 0.16, so a speed of -8 reaches 0 after 50 frames.
				bulletControl.speed = bulletControl.speed + 0.16f;
			}
			else
			{
				activeBullets.RemoveAt(i);
			}
		}
	}

	public void FireMissile()
	{
		gunControl.fireInput = true ;
		Utils.DelayedBlock(()=> {
			gunControl.fireInput = false ;
		}, 0.1f);

		Utils.DelayedBlock(()=> {
			FireMissile();
		}, 0.2f);
	}
}
