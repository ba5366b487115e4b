using UnityEngine;

/// <summary>
/// The scene's general modal window. While it is visible, the back button is left to it.
/// </summary>
public class ModalUI : MonoBehaviour {
	static ModalUI _singleton;

	public static ModalUI singleton {
		get {
			if (!_singleton) {
				_singleton = new GameObject("ModalUI").AddComponent<ModalUI>();
			}
			return _singleton;
		}
	}

	public bool IsVisible;

	void Awake()
	{
		_singleton = this;
	}
}
