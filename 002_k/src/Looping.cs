using UnityEngine;

/// <summary>
/// A loop in a hand-made part. A car passing the loop's exit (or freed by its lever) no longer
/// touches the loop's colliders, so it drives on instead of looping again.
/// </summary>
public class Looping : MonoBehaviour {
	public Collider2D[] loopColliders;

	void OnTriggerEnter2D(Collider2D collider) {
		ExitTriggered(collider);
	}

	public void ExitTriggered(Collider2D collider) {
		CarControl car = collider.GetComponentInParent<CarControl>();
		if (car == null) {
			return;
		}
		foreach (Collider2D carCollider in car.colliders) {
			foreach (Collider2D loopCollider in loopColliders) {
				Physics2D.IgnoreCollision(carCollider, loopCollider, true);
			}
		}
	}
}
