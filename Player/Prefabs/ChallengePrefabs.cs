// The boss battle's prefabs: the phoenix boss (Boss, with the ObjectFollow that keeps it ahead of
// the player and the GunControl that fires) and the rocket its gun fires.
using UnityEngine;

public static class ChallengePrefabs
{
	public const string Boss = "Prefabs/Boss/PhoenixBoss";

	public static void Register()
	{
		Engine.RegisterAsset(Boss, () => Engine.Prefab("PhoenixBoss", go =>
		{
			var boss = go.AddComponent<Boss>();
			boss.objectFollow = go.AddComponent<ObjectFollow>();
			boss.objectFollow.currentOffset = new Vector3(12, 5, 0);
			var gun = Build.Add<GunControl>("Gun", go.transform);
			// Tilted so a rocket flying back (negative speed) heads down towards the player.
			gun.transform.localRotation = Quaternion.AngleAxis(48, Vector3.forward);
			gun.gunAnchor = gun.gameObject;
			gun.bulletSpawnPoint = Build.Object("SpawnPoint", gun.transform);
			gun.audioSource = gun.gameObject.AddComponent<AudioSource>();
			gun.colliders = new Collider2D[0];
			boss.gunControl = gun;
		}));
		Engine.RegisterAsset(k.Resources.ROCKET, () => Engine.Prefab("Rocket", go =>
		{
			go.layer = LayerMask.NameToLayer(R.Layer.Bullets);
			go.AddComponent<PoolReference>();
			var rocket = go.AddComponent<BulletControl>();
			rocket.projectile = Resource.Rocket;
			rocket.body = go.AddComponent<Rigidbody2D>();
			rocket.body.gravityScale = 0;
			go.AddComponent<CircleCollider2D>().radius = 0.3f;
			rocket.spriteRenderer = go.AddComponent<SpriteRenderer>();
		}));
	}
}
