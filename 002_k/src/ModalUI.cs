using TMPro;
using UnityEngine;

/// <summary>
/// The scene's general modal window: a title and a message over a dimmer, with the scene's answer
/// buttons. While it is visible, the back button is left to it.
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
	public TextMeshProUGUI titleLabel;
	public TextMeshProUGUI messageLabel;
	public DimmerPanel dimmerPanel;

	void Awake()
	{
		_singleton = this;
		gameObject.SetActive(false);
	}

	public void Show(string title, string message)
	{
		titleLabel.text = title;
		messageLabel.text = message;
		IsVisible = true;
		gameObject.SetActive(true);
		dimmerPanel.Dim(0.4f);
	}

	public void Hide()
	{
		IsVisible = false;
		gameObject.SetActive(false);
		dimmerPanel.Dim(0f);
	}
}
