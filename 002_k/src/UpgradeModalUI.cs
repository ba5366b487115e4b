using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// The garage's upgrade popup: the centred part, its level and the price of the next level in coins
/// and junk (doubled for Legendary, as GarageEvents.UpgradePart charges). The upgrade button pays
/// through GarageEvents.UpgradePart; the free button plays a rewarded video and then upgrades through
/// GarageEvents.FreeUpgradePart, unless the garage's cooldown dimmer covers it.
/// </summary>
public class UpgradeModalUI : MonoBehaviour {
	public const string PLACEMENT = "rewardedVideo";

	public bool IsVisible { get; private set; }
	public GarageEvents garageEvents;
	public Image partImage;
	public TextMeshProUGUI levelLabel;
	public TextMeshProUGUI coinCostLabel;
	public TextMeshProUGUI junkCostLabel;
	public Button upgradeButton;
	public Button freeUpgradeButton;
	public Button closeButton;
	public DimmerPanel dimmerPanel;
	public MenuScaleTween[] menuItems;

	void Awake()
	{
		upgradeButton.onClick.AddListener(garageEvents.UpgradePart);
		freeUpgradeButton.onClick.AddListener(WatchAdForFreeUpgrade);
		closeButton.onClick.AddListener(HideUpgradeModal);
	}

	public void ShowUpgradeModal(Image partImage, UnlockedPartData part)
	{
		this.partImage.sprite = partImage.sprite;
		this.partImage.material = partImage.material;
		int newLevel = part.unlockedPart.upgradeLevel + 1;
		int rarityFactor = part.partData.rarity == Rarity.Legendary ? 2 : 1;
		levelLabel.text = string.Format("{0}/{1}", part.unlockedPart.upgradeLevel, GameValues.MAX_UPGRADE_LEVEL);
		coinCostLabel.text = (GameValues.COINS_PER_UPGRADE_LEVEL * newLevel * rarityFactor).ToString();
		junkCostLabel.text = (GameValues.JUNK_PER_UPGRADE_LEVEL * newLevel * rarityFactor).ToString();

		IsVisible = true;
		gameObject.SetActive(true);
		dimmerPanel.Dim(0.6f);
		foreach (MenuScaleTween item in menuItems)
		{
			item.startTween();
		}
	}

	public void HideUpgradeModal()
	{
		IsVisible = false;
		dimmerPanel.Dim(0);
		foreach (MenuScaleTween item in menuItems)
		{
			item.reverseTween();
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// While the free upgrade cools down, the garage's dimmer lies over this button and takes the tap.
	/// </summary>
	public void WatchAdForFreeUpgrade()
	{
		if (garageEvents.dimmerPanel.activeSelf)
			return;
		Advertisement.Show(PLACEMENT, new ShowOptions
		{
			resultCallback = result =>
			{
				if (result == ShowResult.Finished)
				{
					garageEvents.FreeUpgradePart();
				}
			}
		});
	}
}
