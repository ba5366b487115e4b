/*
 * Builds track ahead of the player as a sliding window of GeneratedTrack pieces. StartGenerating
 * runs WillStartGenerating, then Reset, which recreates the rng from the seed and clears state. It
 * then takes the EnemyToShoot entry of interactivePool as racersPool and builds two initial
 * pieces, so a subclass's Reset must create a pool with that entry. Each Update swaps the oldest
 * piece for a new one once the player has passed it, and recomputes the race position.
 * TrackPartExtensions maps each TrackPart to its environments and to a GameObject, using a static
 * cache of Resources prefabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Random = UnityEngine.Random;

public static class TrackPartExtensions
{
	/// <summary>
	/// Shared by all generators; CachePrefab fills it and only ClearCache empties it.
	/// </summary>
	static readonly Dictionary<TrackPart, GameObject> trackPartPrefabCache = new Dictionary<TrackPart, GameObject>();
	
	/// <summary>
	/// Returns a flag set. The six procedural parts allow all four environments, hand-made parts
	/// only their own, and unlisted parts such as Entry or Finish get Desert.
	/// </summary>
	public static TrackEnvironment SupportedTrackEnvironments(this TrackPart tp)
	{
		switch (tp)
		{
			case TrackPart.BasicDesert:
				return TrackEnvironment.Desert | TrackEnvironment.Snow | TrackEnvironment.Jungle | TrackEnvironment.Fire;

			case TrackPart.Ramp:
				return TrackEnvironment.Desert | TrackEnvironment.Snow | TrackEnvironment.Jungle | TrackEnvironment.Fire;

			case TrackPart.MetalRail:
				return TrackEnvironment.Desert | TrackEnvironment.Snow | TrackEnvironment.Jungle | TrackEnvironment.Fire;

			case TrackPart.MetalMindGap:
				return TrackEnvironment.Desert | TrackEnvironment.Snow | TrackEnvironment.Jungle | TrackEnvironment.Fire;

			case TrackPart.Bumpy:
				return TrackEnvironment.Desert | TrackEnvironment.Snow | TrackEnvironment.Jungle | TrackEnvironment.Fire;

            case TrackPart.Dive:
                return TrackEnvironment.Desert | TrackEnvironment.Snow | TrackEnvironment.Jungle | TrackEnvironment.Fire;

			case TrackPart.HandMadeChickenTemple:
			case TrackPart.HandMadeBuneRamp:
			case TrackPart.HandMadeWallRamp:
			case TrackPart.HandMadeDogCave:
			case TrackPart.HandMadeCanuckCave:
			case TrackPart.HandMadeChemicalSand:
			case TrackPart.HandMadePoffertjesTemple:
			case TrackPart.HandMadeFourtyFive:
			case TrackPart.HandMadeSandBite:
			case TrackPart.HandMadeKopKip:
			case TrackPart.HandMadeTheTower:
			case TrackPart.HandMadeUnderMine:
			case TrackPart.HandMadeDimmu:
			case TrackPart.HandMadeZoofer:
			case TrackPart.HandMadeLumberMill:
			case TrackPart.HandMadeKillingRoad:
			case TrackPart.HandMadeSnakeWay:
			case TrackPart.HandMadeMoreMetal:
			case TrackPart.HandMadeCarnivalCreation:
			case TrackPart.HandMadeSandBurger:
			case TrackPart.HandMadeKoekoek:
			case TrackPart.HandMadeCaveKing:
			case TrackPart.HandMadeCatHills:
			case TrackPart.HandMadeLoop:
			case TrackPart.HandMadeLoopz:
				return TrackEnvironment.Desert;

			case TrackPart.IceHandMadeHond:
			case TrackPart.IceHandMadePoppop:
			case TrackPart.IceHandMadeSDoekoes:
			case TrackPart.IceHandMadeSkotoe:
			case TrackPart.IceHandMadeSLolly:
			case TrackPart.IceHandMadeSOdyssey:
			case TrackPart.IceHandMadeTempuru:
			case TrackPart.IceHandMadeDownz:
			case TrackPart.IceHandMadeDerpz:
			case TrackPart.IceHandMadeSCaves:
			case TrackPart.IceHandMadeCorner:
			case TrackPart.IceHandMadeCoaster:
			case TrackPart.IceHandMadeKoekoek:
			case TrackPart.IceHandMadeKrakaka:
			case TrackPart.IceHandMadePaprika:
				return TrackEnvironment.Snow;

			case TrackPart.JungleHandMadeZulu:
			case TrackPart.JungleHandMadeZaka:
			case TrackPart.JungleHandMadeBoko:
			case TrackPart.JungleHandMadeHaram:
			case TrackPart.JungleHandMadePool:
			case TrackPart.JungleHandMadeCaves:
			case TrackPart.JungleHandMadeRuins:
			case TrackPart.JungleHandMadeZaku:
			case TrackPart.JungleHandMadeTemple:
			case TrackPart.JungleHandMadeTower:
			case TrackPart.JungleHandMadeCastle:
			case TrackPart.JungleHandMadeRampu:
			case TrackPart.JungleHandMadeBerg:
			case TrackPart.JungleHandMadeVine:
				return TrackEnvironment.Jungle;

			case TrackPart.FireHandMadeBasic:
			case TrackPart.FireHandMadeLavaFields:
			case TrackPart.FireHandMadeLavaPool:
			case TrackPart.FireHandMadeLavaRamps:
			case TrackPart.FireHandMadeLavaLoopz:
			case TrackPart.FireHandMadeLavaBreak:
			case TrackPart.FireHandMadeLavaSplit:
			case TrackPart.FireHandMadeLavaWall:
			case TrackPart.FireHandMadeLavaHeet:
			case TrackPart.FireHandMadeLavaDown:
			case TrackPart.FireHandMadeLavaBoko:
			case TrackPart.FireHandMadeLavaRampJump:
			case TrackPart.FireHandMadeLavaJourney:
				return TrackEnvironment.Fire;
		}

		return TrackEnvironment.Desert;
	}
	
	public static void CachePrefab(this TrackPart tp)
	{
		// Loads from Resources at Prefabs/Track/ plus the part's name; a missing prefab is logged
		// and nothing is cached.
		GameObject prefab = Resources.Load<GameObject>("Prefabs/Track/" + tp);
		if (prefab == null)
		{
			Debug.LogWarning("Not Found or no need to cache" + tp);
			return;
		}

		trackPartPrefabCache[tp] = prefab;
	}
	
	public static GameObject Prefab(this TrackPart tp)
	{
		// Loads on demand; if that load finds nothing, the key is still absent and the indexer
		// throws KeyNotFoundException.
		if(!trackPartPrefabCache.ContainsKey(tp))
		{
			Debug.LogWarning("TP Not pre-cached for some reason.");
			CachePrefab(tp);
		}
		return trackPartPrefabCache[tp];
	}

	public static void ClearCache()
	{
		trackPartPrefabCache.Clear();
	}

	public static GameObject ToComponentOnGameObject(this TrackPart tp)
	{
		GameObject wrapper;
		// Nine parts are built in code as an empty object, named after the part, with a
		// generated-track component. Every other part is instantiated from its cached prefab and
		// renamed.
		switch(tp)
		{
			case TrackPart.BasicDesert:
				wrapper = new GameObject(tp + string.Empty);
				wrapper.AddComponent<BasicGeneratedTrack>();
				break;
			case TrackPart.Ramp:
				wrapper = new GameObject(tp + string.Empty);
				wrapper.AddComponent<RampGeneratedTrack>();
				break;
			case TrackPart.MetalRail:
				wrapper = new GameObject(tp + string.Empty);
				wrapper.AddComponent<MetalPath>();
				break;
			case TrackPart.Bumpy:
				wrapper = new GameObject(tp + string.Empty);
				wrapper.AddComponent<BumpyDesert>();
				break;
			case TrackPart.MetalMindGap:
				wrapper = new GameObject(tp + string.Empty);
				wrapper.AddComponent<MetalMindTheGap>();
				break;
			case TrackPart.Entry:
				wrapper = new GameObject(tp + string.Empty);
				wrapper.AddComponent<EntryTrack>();
				break;
			case TrackPart.Dive:
				wrapper = new GameObject(tp + string.Empty);
				wrapper.AddComponent<DiveTrack>();
				break;
			case TrackPart.CheckPoint:
				wrapper = new GameObject(tp + string.Empty);
				wrapper.AddComponent<CheckpointTrack>();
				break;
			case TrackPart.Finish:
				wrapper = new GameObject(tp + string.Empty);
				wrapper.AddComponent<FinishTrack>();
				break;
			default:
				wrapper = GameObject.Instantiate(Prefab(tp));
				wrapper.name = tp + string.Empty;
				break;
		}

		return wrapper;
	}
}

public class TrackGenerator : MonoBehaviour
{
	/// <summary>
	/// The live window, oldest piece first.
	/// </summary>
	public List<GeneratedTrack> activeGeneratedTracks;
	public CarControl playerCar;
	public Dictionary<TrackPart, GameObject> trackPart;
	public Vector2 trackStartPosition;
	public Transform playerStartTransform;

	public PriorityPool<Interactive> interactivePool;
	public PriorityPoolEntry<Interactive> racersPool;

// ReSharper disable once InconsistentNaming
	ObscuredInt tracksGenerated = 0;
	public ObscuredString seed = "42";

	/// <summary>
	/// Recreated by each Reset from the seed's hash code.
	/// </summary>
	Rondom _rng;
	public Rondom rng { get { return _rng; } }
	public int position;

	public List<ComputerControl> raceCars = new List<ComputerControl>();

	[HideInInspector]
	public ObscuredFloat currentMinX = 0f, currentMaxX = 0f;

	public TrackEnvironment trackEnvironment = TrackEnvironment.Desert;

	public GameObject trackParent;

	GeneratedTrack _oldestActiveTrack;
	GeneratedTrack _lastGeneratedTrack;
	int _highestPosition;

	public virtual void WillStartGenerating()
	{
	
	}

	public void StartGenerating()
	{
		WillStartGenerating();
		Reset();
		// First throws if the pool has no EnemyToShoot entry.
		racersPool = interactivePool.entries.First(e => e.enumValue == Interactive.EnemyToShoot);
		GenerateInitial(trackParent);
	}

	public virtual void Reset()
	{
		tracksGenerated = 0;
		currentMinX = currentMaxX = 0;
		_rng = new Rondom(new System.Random(seed.GetHashCode()));
		activeGeneratedTracks.Clear();
	}

	public void RegisterRaceCar(ComputerControl car)
	{
		raceCars.Add(car);
	}

	public void RemoveRaceCar(ComputerControl car)
	{
		raceCars.Remove(car);
	}

	public void TransferTrackGen(TrackGenerator previousTrackGenerator)
	{
		Reset();
		racersPool = interactivePool.entries.First(e => e.enumValue == Interactive.EnemyToShoot);
		// Takes over the previous generator's live pieces after Reset has cleared this list, then
		// disables the old generator so it no longer updates them.
		activeGeneratedTracks = previousTrackGenerator.activeGeneratedTracks;
		previousTrackGenerator.enabled = false;
	}
	
	public virtual void GenerateInitial(GameObject parent)
	{
		// Two pieces are built up front: the first from trackStartPosition and the second from the
		// first's end point.
		playerCar.body.transform.position = playerStartTransform.position;
		currentMinX = trackStartPosition.x;
		GeneratedTrack nextTrack = NextGeneratedTrack(new PathPoint(trackStartPosition), parent);
		activeGeneratedTracks.Add(nextTrack);
		
		GeneratedTrack nextNextTrack = NextGeneratedTrack(nextTrack.endPoint, parent);
		activeGeneratedTracks.Add(nextNextTrack);
	}
	
	public virtual void Update()
	{
		_oldestActiveTrack = activeGeneratedTracks.FirstOrDefault();

		if(_oldestActiveTrack == null)
			return;
		
		_lastGeneratedTrack = activeGeneratedTracks.Last();
		
		float playerX = playerCar.followTarget.position.x;
		// A piece is swapped once the player is past the oldest piece's end by half the newest
		// piece's width. An oldest piece ending at 100 with a newest piece 40 wide swaps when x
		// exceeds 120. At most one piece is swapped per frame, and the window keeps its size.
		if(playerX > _oldestActiveTrack.endPoint.position.x + _lastGeneratedTrack.width / 2.0f)
		{
			currentMinX = _oldestActiveTrack.endPoint.position.x;
			
			activeGeneratedTracks.Add(NextGeneratedTrack(_lastGeneratedTrack.endPoint, trackParent));
			
			_oldestActiveTrack.Release();
			Destroy(_oldestActiveTrack.gameObject);
			activeGeneratedTracks.RemoveAt(0);
		}

		// Counts down from last place: remaining enemies plus registered cars plus one, less one
		// for each car the player is ahead of or that has crashed. With remaining 2 and 3 cars,
		// one of them passed, the position is 6 - 1 = 5.
		_highestPosition = racersPool.remaining + 1 + raceCars.Count();
		
		foreach(ComputerControl raceCar in raceCars)
		{
			if(playerCar.position.x > raceCar.car.position.x || raceCar.car.combatTarget.crashed)
			{
				_highestPosition--;
			}
		}

		position = _highestPosition;
		Game.singleton.inGameUI.gameplayPanel.SetPosition(_highestPosition);
	}

	public virtual GeneratedTrack NextGeneratedTrack(PathPoint startPoint, GameObject parent = null)
	{
		// The base NextTrackPart returns null, so a generator that gets started must override it.
		GeneratedTrack next = NextTrackPart();

		next.gameObject.name += " " + tracksGenerated;
		
		tracksGenerated++;
		
		// Each piece gets its own seed from rng, drawn in generation order.
		next.Generate(rng.Range(0, int.MaxValue), startPoint, trackEnvironment);
		if (parent != null) next.transform.parent = parent.transform;
		
		// ChallengeTrackGenerator reads currentMaxX to set piece difficulty.
		currentMaxX = next.endPoint.position.x;
		
		return next;
	}

	public virtual GeneratedTrack NextTrackPart()
	{
		return null;
	}

	/// <summary>
	/// Empty hooks for checkpoint and finish events, for subclasses to override.
	/// </summary>
	public virtual void EnteredCheckpointZone()
	{
	}

	public virtual void SaveCheckpoint(CheckpointTrack cpt)
	{

	}

	public virtual void LeaveCheckpointZone()
	{
		
	}

	public virtual void Finished()
	{
	
	}
}
