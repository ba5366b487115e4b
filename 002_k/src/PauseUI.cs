using UnityEngine;

/// <summary>
/// The pause menu. Pausing freezes time and pushes the Menu state once; photo mode opens from here
/// and comes back here, and only Resume gives the race back its state and time.
/// </summary>
public class PauseUI : MonoBehaviour {
	public MenuTween[] menuItems;
	public PhotoModeUI photoModeUI;
	bool paused;

	void Awake() {
		gameObject.SetActive(false);
	}

	public void ShowPauzeUI() {
		if (!paused) {
			paused = true;
			Game.singleton.SetMenuState(MenuState.Menu);
			Game.singleton.SetTimeScale(0, 0);
			Game.singleton.playerCar.engineSource.Pause();
		}
		gameObject.SetActive(true);
		foreach (MenuTween item in menuItems) {
			// Drops a hide still under way, so it can't close the menu shown again.
			LeanTween.cancel(item.gameObject);
			item.startTween();
		}
	}

	void HideItems() {
		LTDescr last = null;
		foreach (MenuTween item in menuItems) {
			last = item.reverseTween();
		}
		last.setOnComplete(() => gameObject.SetActive(false));
	}

	public void Resume() {
		if (!paused) {
			return;
		}
		paused = false;
		HideItems();
		Game.singleton.RestorePreviousMenuState();
		Game.singleton.RestorePreviousTimeScale(0);
		Game.singleton.playerCar.engineSource.Play();
	}

	public void PhotoMode() {
		HideItems();
		photoModeUI.ShowPhotoModeUI();
	}

	public void Restart() {
		paused = false;
		Game.singleton.inGameUI.RestartScene();
	}

	public void Quit() {
		paused = false;
		Game.singleton.inGameUI.GoToShip();
	}
}
