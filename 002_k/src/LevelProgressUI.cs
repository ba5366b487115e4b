using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bar of how far along the track the player's car is, shown while racing.
/// </summary>
public class LevelProgressUI : MonoBehaviour {
	public Slider progress;

	public void ShowLVLProgress() {
		gameObject.SetActive(true);
	}

	public void HideLVLProgress() {
		gameObject.SetActive(false);
	}

	void Update() {
		progress.value = Mathf.Clamp01(Game.singleton.playerCar.position.x / GameValues.TRACK_SIZE);
	}
}
