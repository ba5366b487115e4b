using UnityEngine;

/// <summary>
/// A pooled coin. The player's car touching it gains a coin, marks it collected in the track
/// generator's coin cache (index -1 for coins outside the cache) and sends it back to the pool.
/// </summary>
public class Coin : MonoBehaviour {
	public int index = -1;
	bool collected;

	void OnEnable() {
		collected = false;
		index = -1;
	}

	void OnTriggerEnter2D(Collider2D collider) {
		CarControl car = collider.GetComponentInParent<CarControl>();
		if (collected || car == null || !car.isPlayer) {
			return;
		}
		collected = true;
		Game.singleton.GainCoin();

		if (index >= 0) {
			if (Game.singleton.trackGen is GameTrackGenerator) {
				((GameTrackGenerator)Game.singleton.trackGen).CollectCoin(index);
			} else if (Game.singleton.trackGen is ChallengeTrackGenerator) {
				((ChallengeTrackGenerator)Game.singleton.trackGen).CollectCoin(index);
			}
		}

		GeneratedTrack track = GetComponentInParent<GeneratedTrack>();
		if (track != null) {
			track.RemovePooledObject(gameObject);
		}
		PoolSystem.singleton.Release(gameObject);
	}
}
