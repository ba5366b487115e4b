using TMPro;
using UnityEngine;

/// <summary>
/// A short text that pops up over the race (boosts, kills, broken rocks). The scene holds one.
/// small shows it at half size, for the lesser boost.
/// </summary>
public class SplashLabel : MonoBehaviour {
	static SplashLabel singleton;
	public TextMeshProUGUI label;
	public float showTime = 1f;

	void Awake()
	{
		singleton = this;
		gameObject.SetActive(false);
	}

	public static void SplashText(string text, bool small)
	{
		if (singleton == null)
		{
			return;
		}
		singleton.Show(text, small ? 0.5f : 1f);
	}

	void Show(string text, float size)
	{
		gameObject.SetActive(true);
		label.text = text;
		LeanTween.cancel(gameObject);
		transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject, Vector3.one * size, 0.2f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.scale(gameObject, Vector3.zero, 0.2f).setDelay(showTime).setOnComplete(() => gameObject.SetActive(false));
	}
}
