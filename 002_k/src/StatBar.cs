using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stat row of the garage (speed, flip or armor): a bar filled to the car's summed stat out of
/// MAX_UPGRADE, and a preview segment for the change the centred part would make, green past the
/// bar's end for a gain and red over its tail for a loss.
/// </summary>
public class StatBar : MonoBehaviour {
	public RectTransform bar;
	public Image modifierBar;
	public float width = 300f;
	int total;

	public void SetBar(int total)
	{
		this.total = Mathf.Clamp(total, 0, GameValues.MAX_UPGRADE);
		bar.sizeDelta = new Vector2(Width(this.total), bar.sizeDelta.y);
	}

	/// <summary>
	/// 0 hides the preview.
	/// </summary>
	public void SetModifier(int delta)
	{
		int from = Mathf.Clamp(total + Mathf.Min(delta, 0), 0, GameValues.MAX_UPGRADE);
		int to = Mathf.Clamp(total + Mathf.Max(delta, 0), 0, GameValues.MAX_UPGRADE);
		modifierBar.enabled = to > from;
		modifierBar.color = delta > 0 ? GameValues.STAT_POSITIVE_COLOR : GameValues.STAT_NEGATIVE_COLOR;
		RectTransform rect = modifierBar.rectTransform;
		rect.anchoredPosition = new Vector2(Width(from), rect.anchoredPosition.y);
		rect.sizeDelta = new Vector2(Width(to - from), rect.sizeDelta.y);
	}

	float Width(int stat)
	{
		return width * stat / GameValues.MAX_UPGRADE;
	}
}
