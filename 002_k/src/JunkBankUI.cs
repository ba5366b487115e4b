using TMPro;
using UnityEngine;

/// <summary>
/// The junk bank on screen, as PiggyBankUI is for coins: it shows UserData.Junk, and a spend with
/// too little junk spends nothing.
/// </summary>
public class JunkBankUI : MonoBehaviour {
	public TextMeshProUGUI junkLabel;
	public MenuTween bankTween;
	int shownJunk;

	/// <summary>
	/// countUp counts the label up from the amount last shown, after the junk changed.
	/// </summary>
	public void ShowJunkBank(bool countUp)
	{
		gameObject.SetActive(true);
		bankTween.startTween();
		if (countUp)
		{
			LeanTween.value(gameObject, shownJunk, UserData.Junk, 0.5f).setUseEstimatedTime(true).setOnUpdate((float value) => SetLabel(Mathf.RoundToInt(value)));
		}
		else
		{
			SetLabel(UserData.Junk);
		}
	}

	public bool SpendJunk(int junk)
	{
		if (UserData.Junk < junk)
		{
			return false;
		}
		UserData.Junk -= junk;
		CustomAnalytics.singleton.SpentJunk(junk);
		SetLabel(UserData.Junk);
		return true;
	}

	void SetLabel(int junk)
	{
		shownJunk = junk;
		junkLabel.text = junk.ToString();
	}
}
