/*
 * Keeps one menu-music object alive across scene loads. It destroys that object when any scene
 * outside the listed menu scenes loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuMusic : MonoBehaviour {

	public static MenuMusic singleton {
		get {
			return _singleton;
		}
	}
	private static MenuMusic _singleton;
	
	void Awake() {
		// A duplicate still subscribes below, but its OnDestroy removes that subscription again.
		if (_singleton != null) {
			Debug.LogWarning("Multiple MenuMusic instances detected, removing duplicate.");
			Destroy(this.gameObject);
		} else {
			_singleton = this; 
			DontDestroyOnLoad(this.gameObject);
		}
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}
	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode){
		if (scene.name != R.Scene.PlayerShip && scene.name != R.Scene.TitleScreen && scene.name != R.Scene.Settings && scene.name != R.Scene.Credits && scene.name != R.Scene.Descent) {
			Destroy(this.gameObject);
		}
	}

	void OnDestroy() {
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}
}
