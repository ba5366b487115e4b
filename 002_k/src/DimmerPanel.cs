using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A panel that dims what lies under it and takes its taps: full-screen behind a modal, where it
/// fades to the given alpha and is off at 0, or over a button while the button cools down.
/// </summary>
public class DimmerPanel : MonoBehaviour {
	public Image image;
	public float duration = 0.3f;

	public void Dim(float alpha)
	{
		if (alpha > 0)
		{
			gameObject.SetActive(true);
		}
		Color from = image.color;
		LeanTween.cancel(gameObject);
		LeanTween.value(gameObject, from.a, alpha, duration).setUseEstimatedTime(true).setOnUpdate((float a) => {
			image.color = new Color(from.r, from.g, from.b, a);
		}).setOnComplete(() => {
			if (alpha <= 0)
			{
				gameObject.SetActive(false);
			}
		});
	}
}
