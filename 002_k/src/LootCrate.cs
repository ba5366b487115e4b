using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loot crate popup, opened from the garage, the shop, a checkpoint and the daily gift. Opening
/// the crate rolls a random part: a new part is unlocked and can be equipped at once, a part already
/// owned is salvaged for junk. The popup is the scene's own, or made from its prefab when the scene
/// has none.
/// </summary>
public class LootCrate : MonoBehaviour
{
	public const string PREFAB = "Prefabs/UI/LootCrate";

	/// <summary>
	/// Reset by each showing: opened once the part is rolled, completed once the popup is closed.
	/// </summary>
	public static bool openedLootCrate { get; private set; }
	public static bool completedLootCrate { get; private set; }
	public static Button equipButtonStatic { get; private set; }

	public Button openButton;
	public Button equipButton;
	public Button closeButton;
	public Image partImage;
	public TextMeshProUGUI titleLabel;
	public TextMeshProUGUI messageLabel;
	public MenuScaleTween[] menuItems;

	static LootCrate current;
	Action<PartPathData, bool> onDone;
	PartPathData part;

	/// <summary>
	/// onDone gets the rolled part and whether the player chose to equip it now.
	/// </summary>
	public static void ShowLootCrate(Action<PartPathData, bool> onDone = null)
	{
		if (!current)
		{
			current = FindObjectOfType<LootCrate>();
		}
		if (!current)
		{
			current = Instantiate(Resources.Load<GameObject>(PREFAB)).GetComponent<LootCrate>();
		}
		current.Show(onDone);
	}

	void Awake()
	{
		openButton.onClick.AddListener(Open);
		equipButton.onClick.AddListener(EquipNow);
		closeButton.onClick.AddListener(Close);
	}

	void Show(Action<PartPathData, bool> onDone)
	{
		this.onDone = onDone;
		part = null;
		openedLootCrate = false;
		completedLootCrate = false;
		equipButtonStatic = equipButton;

		gameObject.SetActive(true);
		openButton.gameObject.SetActive(true);
		equipButton.gameObject.SetActive(false);
		closeButton.gameObject.SetActive(false);
		partImage.enabled = false;
		titleLabel.text = Localisation.StringForKey(LocaleKey.LootBoxTitle);
		messageLabel.text = string.Empty;
		foreach (MenuScaleTween item in menuItems)
		{
			item.startTween();
		}
		// In a race, leaving this state rebuilds the player's car from its saved setup.
		if (Game.singleton != null)
		{
			Game.singleton.SetMenuState(MenuState.LootBox);
		}
	}

	/// <summary>
	/// Tapping the crate opens it once.
	/// </summary>
	public void Open()
	{
		if (part != null)
			return;
		bool alreadyUnlocked;
		part = Unlocked.RandomLockedPart(out alreadyUnlocked);
		UserData.NumberOfLootboxesOpened++;

		partImage.sprite = Resources.Load<Sprite>(part.imagePath);
		partImage.enabled = true;
		openButton.gameObject.SetActive(false);
		closeButton.gameObject.SetActive(true);
		if (alreadyUnlocked)
		{
			// Both ends of the salvage range can be paid.
			int junk = UnityEngine.Random.Range(GameValues.SALVAGE_JUNK_MIN, GameValues.SALVAGE_JUNK_MAX + 1);
			UserData.Junk += junk;
			messageLabel.text = Localisation.StringForKey(LocaleKey.DoublePartPanelMessage) + " +" + junk;
		}
		else
		{
			Unlocked.UnlockPart(part);
			messageLabel.text = Localisation.StringForKey(LocaleKey.LootGetMessage);
			equipButton.gameObject.SetActive(true);
		}
		openedLootCrate = true;
	}

	/// <summary>
	/// Offered for a new part only.
	/// </summary>
	public void EquipNow()
	{
		if (part == null || !equipButton.gameObject.activeSelf)
			return;
		CarSetup.SetPart(part.type, part);
		Hide(true);
	}

	public void Close()
	{
		if (part == null)
			return;
		Hide(false);
	}

	void Hide(bool equipNow)
	{
		foreach (MenuScaleTween item in menuItems)
		{
			item.reverseTween();
		}
		gameObject.SetActive(false);
		completedLootCrate = true;
		if (Game.singleton != null)
		{
			Game.singleton.RestorePreviousMenuState();
		}
		if (onDone != null)
		{
			onDone(part, equipNow);
		}
	}
}
