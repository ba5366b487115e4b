using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of every track part. Generate(seed, start, environment) seeds random, keeps a copy of
/// the start point and runs the part's own Generate, which lays its ground with BuildMainTrack.
/// The part then walks its ground and places what its interactivePool picks there: coins, rival
/// cars, jump obstacles and assassins. The pooled objects it placed go back to their pools on
/// Release. Every draw comes from random, so a seed always gives the same part.
/// </summary>
public class GeneratedTrack : MonoBehaviour {
	/// <summary>
	/// The interactive pool is asked once every this many units along the part.
	/// </summary>
	const float PICK_STEP = 15f;
	const int COIN_ROW = 5;

	public PathPoint startPathPoint;
	public PathPoint endPoint;
	/// <summary>
	/// From the start point's x to the end point's x.
	/// </summary>
	public float width;
	public float difficulty;
	public PriorityPool<Interactive> interactivePool;
	protected System.Random random;
	protected TrackEnvironment environment;

	readonly List<GameObject> pooledObjects = new List<GameObject>();

	public void Generate(int seed, PathPoint startPoint, TrackEnvironment environment) {
		random = new System.Random(seed);
		this.environment = environment;
		// A copy, so a part that moves its start leaves the previous part's end alone.
		startPathPoint = (PathPoint)startPoint.Clone();
		Generate();
		if (interactivePool != null && PlacesInteractives()) {
			PlaceInteractives();
		}
	}

	public virtual void Generate() {
	}

	/// <summary>
	/// Entry, checkpoint and finish parts keep their ground clear.
	/// </summary>
	protected virtual bool PlacesInteractives() {
		return true;
	}

	public virtual PathSpriteType PathType() {
		switch (environment) {
			case TrackEnvironment.Snow: return PathSpriteType.SnowTrack;
			case TrackEnvironment.Jungle: return PathSpriteType.JungleTrack;
			case TrackEnvironment.Fire: return PathSpriteType.LavaRockTrack;
			default: return PathSpriteType.DesertTrack;
		}
	}

	/// <summary>
	/// Lays ground from startPathPoint through points, depth units thick.
	/// </summary>
	protected void BuildMainTrack(List<Vector2> points, float depth) {
		var path = new List<Vector2> { startPathPoint.position };
		path.AddRange(points);
		BuildGround(path, depth);
	}

	/// <summary>
	/// A piece of ground along path (left to right), on the Ground layer so raycasts and wheels
	/// find it. The part ends where its last piece ends.
	/// </summary>
	protected void BuildGround(List<Vector2> path, float depth) {
		var outline = new List<Vector2>(path);
		for (int i = path.Count - 1; i >= 0; i--) {
			outline.Add(path[i] + Vector2.down * depth);
		}
		var ground = new GameObject("Ground");
		ground.layer = LayerMask.NameToLayer(R.Layer.Ground);
		ground.transform.SetParent(transform, false);
		ground.AddComponent<PolygonCollider2D>().points = outline.ToArray();

		endPoint = new PathPoint(path[path.Count - 1]);
		width = endPoint.position.x - startPathPoint.position.x;
	}

	/// <summary>
	/// Keeps a height inside the track's band, with room above for the raycasts from TRACK_MAX_Y.
	/// </summary>
	protected static float ClampHeight(float y) {
		return Mathf.Clamp(y, GameValues.TRACK_MIN_Y + 10, GameValues.TRACK_MAX_Y - 20);
	}

	/// <summary>
	/// The ground straight under x, from TRACK_MAX_Y down; no collider over a gap.
	/// </summary>
	protected static RaycastHit2D GroundAt(float x) {
		return Physics2D.Raycast(new Vector2(x, GameValues.TRACK_MAX_Y), Vector2.down, GameValues.TRACK_MAX_Y - GameValues.TRACK_MIN_Y + 50, R.Layer.GroundMask);
	}

	/// <summary>
	/// A pooled object that belongs to this part: it is parented here and released with the part.
	/// </summary>
	protected GameObject pooledResource(Resource resource) {
		GameObject go = PoolSystem.resource(resource);
		go.transform.SetParent(transform, true);
		pooledObjects.Add(go);
		return go;
	}

	/// <summary>
	/// A random spot along the part: on the ground, or when not grounded floating 5 to 15 above it.
	/// </summary>
	protected SpawnSpot RandomDecorativeSpawnSpot(bool grounded) {
		float x = random.NextFloat(startPathPoint.position.x, endPoint.position.x);
		RaycastHit2D hit = GroundAt(x);
		Vector2 position = hit.collider != null ? hit.point : new Vector2(x, endPoint.position.y);
		if (!grounded) {
			position.y += random.NextFloat(5f, 15f);
		}
		return new SpawnSpot { position = position };
	}

	/// <summary>
	/// Hands every pooled object still placed here back to its pool, before the part is destroyed.
	/// </summary>
	public void Release() {
		foreach (GameObject go in pooledObjects.ToArray()) {
			PoolSystem.singleton.Release(go);
		}
		pooledObjects.Clear();
	}

	/// <summary>
	/// For an object released by someone else (a broken rock, a collected coin), so Release leaves
	/// it alone.
	/// </summary>
	public void RemovePooledObject(GameObject go) {
		pooledObjects.Remove(go);
	}

	void PlaceInteractives() {
		for (float x = startPathPoint.position.x + PICK_STEP; x < endPoint.position.x - 5; x += PICK_STEP) {
			switch (interactivePool.PickEntry(Mathf.FloorToInt(x), null)) {
				case Interactive.CoinsAlongTrack:
					PlaceCoins(x, false);
					break;
				case Interactive.CoinsToJumpTo:
					PlaceCoins(x, true);
					break;
				case Interactive.EnemyToShoot:
					PlaceRival(x, false);
					break;
				case Interactive.JumpObstacle:
					PlaceObstacle(x);
					break;
				case Interactive.Assassin:
					PlaceRival(x, true);
					break;
			}
		}
	}

	/// <summary>
	/// A row of coins just over the ground, or an arc of them up to jump to. Each spot takes the
	/// next coin index from the generator whether or not it is still there, so a coin keeps its
	/// index from run to run, and one collected today stays gone.
	/// </summary>
	void PlaceCoins(float x, bool arc) {
		for (int i = 0; i < COIN_ROW; i++) {
			float coinX = x + i * 2f;
			RaycastHit2D hit = GroundAt(coinX);
			int index;
			if (hit.collider == null || !CoinAvailable(out index)) {
				continue;
			}
			float lift = arc ? 3f + 2f * Mathf.Sin(Mathf.PI * i / (COIN_ROW - 1)) : 1f;
			GameObject coin = pooledResource(Resource.Coin);
			coin.transform.position = hit.point + Vector2.up * lift;
			coin.GetComponent<Coin>().index = index;
		}
	}

	static bool CoinAvailable(out int index) {
		TrackGenerator generator = Game.singleton != null ? Game.singleton.trackGen : null;
		if (generator is GameTrackGenerator) {
			return ((GameTrackGenerator)generator).CoinAvailable(out index);
		}
		if (generator is ChallengeTrackGenerator) {
			return ((ChallengeTrackGenerator)generator).CoinAvailable(out index);
		}
		index = -1;
		return true;
	}

	/// <summary>
	/// A rival from the car pool, driven by its ComputerControl with a seed from this part. An
	/// assassin carries the assassin's gun; any other rival is one of the racers, counted in the
	/// race position until it is released. The rival releases itself, so it is not kept here.
	/// </summary>
	void PlaceRival(float x, bool assassin) {
		RaycastHit2D hit = GroundAt(x);
		if (hit.collider == null) {
			return;
		}
		CarControl car = PoolSystem.resource(Resource.Car).GetComponent<CarControl>();
		car.GetComponent<PlayerControl>().enabled = false;
		car.body.transform.position = hit.point + new Vector2(0f, 1.2f);
		car.body.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);

		var ai = car.GetComponent<ComputerControl>();
		ai.enabled = true;
		ai.Setup(random.Next(), assassin ? 1f : difficulty);
		if (assassin) {
			car.GetComponentInChildren<GunControl>().SetGunSettings(GunSettings.assassin);
		} else {
			Game.singleton.trackGen.RegisterRaceCar(ai);
		}

		car.GetComponent<PoolReference>().willReleaseHandler = () => {
			Game.battleSystem.SignoffTarget(car.combatTarget);
			Game.singleton.trackGen.RemoveRaceCar(ai);
		};
		Game.battleSystem.RegisterTarget(car.combatTarget);
	}

	void PlaceObstacle(float x) {
		RaycastHit2D hit = GroundAt(x);
		if (hit.collider == null) {
			return;
		}
		GameObject rock = pooledResource(Resource.RockObstacle);
		rock.transform.position = hit.point;
		rock.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
	}
}
