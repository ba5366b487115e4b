using UnityEngine;

/// <summary>
/// Squashes the driver's head on a landing and lets it spring back.
/// </summary>
public class BobbleHeads : MonoBehaviour {

	public void Bobble() {
		LeanTween.cancel(gameObject);
		transform.localScale = new Vector3(1.2f, 0.7f, 1f);
		LeanTween.scale(gameObject, Vector3.one, 0.6f).setEase(LeanTweenType.easeOutElastic);
	}
}
