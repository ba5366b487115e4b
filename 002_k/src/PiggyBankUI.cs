using TMPro;
using UnityEngine;

/// <summary>
/// The coin bank on screen. It shows UserData.Coins and is the one place coins are added and
/// spent; a spend with too few coins spends nothing.
/// </summary>
public class PiggyBankUI : MonoBehaviour {
	public TextMeshProUGUI coinLabel;
	public MenuTween bankTween;
	public GameObject shopButton;
	int shownCoins;

	/// <summary>
	/// countUp counts the label up from the amount last shown, after the coins changed.
	/// </summary>
	public void ShowPiggyBank(bool countUp)
	{
		gameObject.SetActive(true);
		bankTween.startTween();
		if (countUp)
		{
			CountTo(UserData.Coins);
		}
		else
		{
			SetLabel(UserData.Coins);
		}
	}

	public void HidePiggyBank()
	{
		bankTween.reverseTween();
	}

	public void ShowShopButton()
	{
		shopButton.SetActive(true);
	}

	public void HideShopButton()
	{
		shopButton.SetActive(false);
	}

	/// <summary>
	/// Coins earned by playing.
	/// </summary>
	public void AddCoins(int coins)
	{
		UserData.Coins += coins;
		CustomAnalytics.singleton.GainedCoinsWithHardWork(coins);
		CountTo(UserData.Coins);
	}

	/// <summary>
	/// Coins given: rewards, gifts and ads.
	/// </summary>
	public void AddGiftCoins(int coins)
	{
		UserData.Coins += coins;
		CountTo(UserData.Coins);
	}

	public bool SpendCoins(int coins)
	{
		if (UserData.Coins < coins)
		{
			LeanTween.cancel(coinLabel.gameObject);
			LeanTween.scale(coinLabel.gameObject, Vector3.one * 1.3f, 0.15f).setUseEstimatedTime(true).setOnComplete(() => coinLabel.transform.localScale = Vector3.one);
			return false;
		}
		UserData.Coins -= coins;
		CustomAnalytics.singleton.SpentCoins(coins);
		CountTo(UserData.Coins);
		return true;
	}

	void CountTo(int coins)
	{
		LeanTween.value(gameObject, shownCoins, coins, 0.5f).setUseEstimatedTime(true).setOnUpdate((float value) => SetLabel(Mathf.RoundToInt(value)));
	}

	void SetLabel(int coins)
	{
		shownCoins = coins;
		coinLabel.text = coins.ToString();
	}
}
