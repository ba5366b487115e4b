using UnityEngine;

/// <summary>
/// The race-start announcer that drops in just before the motor starts, and leaves after.
/// </summary>
public class Laki2UI : MonoBehaviour {
	public MenuTween[] menuItems;
	bool visible;

	void Awake() {
		gameObject.SetActive(false);
	}

	public void ShowLakitu() {
		if (visible) {
			return;
		}
		visible = true;
		gameObject.SetActive(true);
		foreach (MenuTween item in menuItems) {
			item.startTween();
		}
	}

	public void HideLakitu() {
		if (!visible) {
			return;
		}
		visible = false;
		LTDescr last = null;
		foreach (MenuTween item in menuItems) {
			last = item.reverseTween();
		}
		last.setOnComplete(() => gameObject.SetActive(false));
	}
}
