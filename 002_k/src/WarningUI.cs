using UnityEngine;

/// <summary>
/// The obstacle-ahead warning. The track generator shows or hides it every frame, so only a
/// change does anything.
/// </summary>
public class WarningUI : MonoBehaviour {
	public AudioSource warningSound;
	bool visible;

	void Awake() {
		gameObject.SetActive(false);
	}

	public void ShowWarning() {
		if (visible) {
			return;
		}
		visible = true;
		gameObject.SetActive(true);
		warningSound.Play();
	}

	public void HideWarning() {
		if (!visible) {
			return;
		}
		visible = false;
		gameObject.SetActive(false);
	}
}
