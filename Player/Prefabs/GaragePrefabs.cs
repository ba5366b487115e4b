// The garage's prefabs: the carousel cells GarageEvents instantiates (a part, the buy-a-crate cell,
// the shop and free cells) and the loot crate popup, which any scene loads from Resources.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class GaragePrefabs
{
	/// <summary>
	/// These paths are the keys Register binds each factory to.
	/// </summary>
	public const string PartCell = "Prefabs/Garage/GaragePartButton";
	public const string BuyCell = "Prefabs/Garage/GaragePartBuyButton";
	public const string ShopCell = "Prefabs/Garage/GarageShopButton";
	public const string FreeCell = "Prefabs/Garage/GarageFreeButton";

	/// <summary>
	/// Each registration pairs a path with a lambda that calls Engine.Prefab with the prefab's name
	/// and a callback that adds its parts; the buy cell runs the full part cell setup, then adds
	/// the buy component and its Buy and Shop children.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterAsset(PartCell, () => Engine.Prefab("GaragePartButton", go => Cell(go)));
		Engine.RegisterAsset(BuyCell, () => Engine.Prefab("GaragePartBuyButton", go =>
		{
			Cell(go);
			var buy = go.AddComponent<GaragePartBuyButton>();
			buy.buyButton = Build.Object("Buy", go.transform);
			buy.shopButton = Build.Object("Shop", go.transform);
		}));
		Engine.RegisterAsset(ShopCell, () => Engine.Prefab("GarageShopButton", go => Cell(go)));
		Engine.RegisterAsset(FreeCell, () => Engine.Prefab("GarageFreeButton", go => Cell(go)));
		// The popup is keyed by LootCrate.PREFAB, so the component and this registration share one
		// path.
		Engine.RegisterAsset(LootCrate.PREFAB, () => Engine.Prefab("LootCrate", LootCratePopup));
	}

	/// <summary>
	/// Puts GaragePartButton, its panel image, button and click sound on the root object, then adds
	/// Glow, Part, Equipped and Name children and a row of star images.
	/// </summary>
	static void Cell(GameObject go)
	{
		var cell = go.AddComponent<GaragePartButton>();
		cell.panelImage = go.AddComponent<Image>();
		cell.button = go.AddComponent<Button>();
		cell.buttonSound = go.AddComponent<AudioSource>();
		cell.glow = Build.Add<Image>("Glow", go.transform);
		cell.glowRect = cell.glow.rectTransform;
		cell.partImage = Build.Add<Image>("Part", go.transform);
		cell.equipButton = Build.Add<Image>("Equipped", go.transform);
		cell.menuItems = new[] { Build.Add<MenuTween>("Name", go.transform) };
		// One star per upgrade level; with a MAX_UPGRADE_LEVEL of 5 the loop makes Star0 to Star4.
		cell.stars = new Image[GameValues.MAX_UPGRADE_LEVEL];
		for (int i = 0; i < cell.stars.Length; i++) cell.stars[i] = Build.Add<Image>("Star" + i, go.transform);
	}

	static void LootCratePopup(GameObject go)
	{
		var crate = go.AddComponent<LootCrate>();
		crate.openButton = Build.Add<Button>("OpenButton", go.transform);
		crate.equipButton = Build.Add<Button>("EquipButton", go.transform);
		crate.closeButton = Build.Add<Button>("CloseButton", go.transform);
		crate.partImage = Build.Add<Image>("Part", go.transform);
		crate.titleLabel = Build.Add<TextMeshProUGUI>("Title", go.transform);
		crate.messageLabel = Build.Add<TextMeshProUGUI>("Message", go.transform);
		// The frame from HubPrefabs.ScaleItem is the popup's only menu item.
		crate.menuItems = new[] { HubPrefabs.ScaleItem("Frame", go.transform) };
	}
}
