using UnityEngine;

/// <summary>
/// Offered after a crash past halfway: revive here, or retry through the repair panel.
/// </summary>
public class ReviveUI : MonoBehaviour {
	public MenuTween[] menuItems;
	public RepairUI repairUI;
	bool visible;

	void Awake() {
		gameObject.SetActive(false);
	}

	public void ShowRevive() {
		if (visible) {
			return;
		}
		visible = true;
		gameObject.SetActive(true);
		foreach (MenuTween item in menuItems) {
			item.startTween();
		}
		repairUI.ShowRepairUI();
	}

	public void Revive() {
		if (!visible) {
			return;
		}
		visible = false;
		foreach (MenuTween item in menuItems) {
			item.reverseTween();
		}
		repairUI.HideRepairUI();
		Game.singleton.Revive();
	}
}
