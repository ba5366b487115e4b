using System.Collections;
using UnityEngine;

/// <summary>
/// A pooled burst of coins from a wrecked rival: the coins scatter along the wreck's velocity and
/// wait there to be collected. After lifeTime the coins left and the burst go back to their pools.
/// </summary>
public class CoinExplosion : MonoBehaviour {
	public float lifeTime = 10f;

	public void SpawnCoins(int count, Vector2 velocity) {
		for (int i = 0; i < count; i++) {
			GameObject coin = PoolSystem.resource(Resource.Coin);
			coin.transform.SetParent(transform, true);
			Vector2 spread = new Vector2(Random.Range(-2f, 2f), Random.Range(0.5f, 3f));
			coin.transform.position = (Vector2)transform.position + velocity * 0.5f + spread;
		}
		StartCoroutine(End());
	}

	IEnumerator End() {
		yield return new WaitForSeconds(lifeTime);
		// A collected coin has already left for its pool, and this object.
		foreach (Coin coin in GetComponentsInChildren<Coin>()) {
			PoolSystem.singleton.Release(coin.gameObject);
		}
		PoolSystem.singleton.Release(gameObject);
	}
}
