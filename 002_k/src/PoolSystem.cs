using System.Collections.Generic;
using Pooling;
using UnityEngine;

/// <summary>
/// Hands out pooled copies of the Resource prefabs through Pooling.Pool. The scene's pools live
/// under this object, so a new scene starts with new pools. Some prefabs have a variant per track
/// environment, chosen by ResetBasePrefabs.
/// </summary>
public class PoolSystem : MonoBehaviour {
	static PoolSystem _singleton;
	static TrackEnvironment environment = TrackEnvironment.Desert;
	readonly Dictionary<string, GameObject> registered = new Dictionary<string, GameObject>();

	public static PoolSystem singleton {
		get {
			if (!_singleton) {
				// The pools of an earlier scene hold destroyed objects.
				Pool.Clear();
				_singleton = new GameObject("PoolSystem").AddComponent<PoolSystem>();
			}
			return _singleton;
		}
	}

	public static void ResetBasePrefabs(TrackEnvironment trackEnvironment) {
		environment = trackEnvironment;
	}

	public static GameObject resource(Resource resource) {
		return PoolSystem.resource(resource, null);
	}

	public static GameObject resource(Resource resource, PoolSpawnInfo info) {
		return Pool.Get(singleton.Prefab(PathFor(resource)), info);
	}

	public void Release(GameObject obj) {
		Pool.Release(obj);
	}

	public void Release(GameObject obj, float delay) {
		Pool.Release(obj, delay);
	}

	GameObject Prefab(string path) {
		GameObject prefab;
		if (!registered.TryGetValue(path, out prefab)) {
			prefab = Pool.Register(Resources.Load<GameObject>(path), 1, 1);
			registered[path] = prefab;
		}
		return prefab;
	}

	static string PathFor(Resource resource) {
		bool snow = environment == TrackEnvironment.Snow;
		switch (resource) {
			case Resource.Car: return k.Resources.CAR;
			case Resource.Coin: return k.Resources.COIN;
			case Resource.CoinExplosion: return k.Resources.COIN_EXPLOSION;
			case Resource.Bullet: return k.Resources.BULLET;
			case Resource.EnemyBullet: return k.Resources.ENEMY_BULLET;
			case Resource.Rocket: return k.Resources.ROCKET;
			case Resource.MuzzleFlash: return k.Resources.MUZZLE_FLASH;
			case Resource.Crosshair: return k.Resources.CROSSHAIR;
			case Resource.RockBreaking: return k.Resources.ROCK_BREAKING;
			case Resource.RockObstacle: return snow ? k.Resources.ICE_OBSTACLE : k.Resources.ROCK_OBSTACLE;
			case Resource.RockFormation: return snow ? k.Resources.ICE_ROCK_FORMATION : k.Resources.ROCK_FORMATION;
			default: return snow ? k.Resources.ICE_PLANTS : k.Resources.SAND_PLANT;
		}
	}
}
