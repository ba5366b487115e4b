// The Garage scene: GarageEvents with its tabs, carousel, stat bars, banks, upgrade modal and
// tutorial dialog; the display car (the race's player car, its controls off) that drives in onto
// the garage floor and holds there; the garage's ad buttons.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using B = Build;

public static class GarageScene
{
	public static void Build()
	{
		// The dialog starts (and hides itself) before GarageEvents starts the tutorial on it.
		var dialog = HubPrefabs.Dialog(null);

		ExtrasPrefabs.GarageMusic();
		var ge = B.Add<GarageEvents>("GarageEvents");
		var t = ge.transform;
		ge.touchIcon = dialog.touchIcon;
		ge.dialog = dialog;
		ge.transitionPanel = B.Add<TransitionPanel>("Transition", t);
		ge.equipSound = B.Add<AudioSource>("EquipSound", t);
		ge.tabSound = B.Add<AudioSource>("TabSound", t);
		ge.buySound = B.Add<AudioSource>("BuySound", t);
		ge.upgradeSound = B.Add<AudioSource>("UpgradeSound", t);
		ge.errorSound = B.Add<AudioSource>("ErrorSound", t);
		ge.equipParticlesCar = B.Add<ParticleSystem>("EquipParticlesCar", t);
		ge.equipParticlesUI = B.Add<ParticleSystem>("EquipParticlesUI", t);

		// Tabs in PartType order, each with its new-part badge; a tab loads its parts, then pops out.
		var loads = new UnityEngine.Events.UnityAction[] { ge.LoadBackParts, ge.LoadMiddleParts, ge.LoadFrontParts,
			ge.LoadWheelParts, ge.LoadPaintParts, ge.LoadCharacterParts };
		ge.tabs = new MenuTween[loads.Length];
		ge.notificationIconsPartTypeOrder = new Image[loads.Length];
		for (int i = 0; i < loads.Length; i++)
		{
			var tab = ge.tabs[i] = B.Add<MenuTween>("Tab" + i, t);
			ge.notificationIconsPartTypeOrder[i] = B.Add<Image>("Badge", tab.transform);
			var button = tab.gameObject.AddComponent<Button>();
			button.onClick.AddListener(loads[i]);
			button.onClick.AddListener(() => ge.popOutTab(tab.gameObject));
		}

		ge.statsPanel = B.Add<CarPartStatsUI>("Stats", t);
		ge.statsPanel.menuItems = new[] { B.Add<MenuTween>("Frame", ge.statsPanel.transform) };
		ge.speedStatBar = Bar("Speed", ge.statsPanel.transform);
		ge.flipStatBar = Bar("Flip", ge.statsPanel.transform);
		ge.armorStatBar = Bar("Armor", ge.statsPanel.transform);

		var back = B.Add<MenuTween>("BackButton", t);
		back.gameObject.AddComponent<Button>().onClick.AddListener(ge.backToShip);
		ge.menuItems = new[] { back };

		ge.piggyBankUI = HubPrefabs.PiggyBank(t);
		ge.junkBankUI = B.Add<JunkBankUI>("JunkBank", t);
		ge.junkBankUI.junkLabel = B.Add<TextMeshProUGUI>("Junk", ge.junkBankUI.transform);
		ge.junkBankUI.bankTween = ge.junkBankUI.gameObject.AddComponent<MenuTween>();

		// The carousel: its pages are the scroll snap's own children, and its page event is PageChanged.
		ge.horizontalScrollSnap = B.Add<HorizontalScrollSnap>("Carousel", t);
		ge.horizontalScrollSnap.OnSelectionPageChangedEvent += ge.PageChanged;
		ge.carouselContentPanel = ge.horizontalScrollSnap.transform;
		ge.garagePartPrefab = Resources.Load<GameObject>(GaragePrefabs.PartCell);
		ge.morePartsPrefab = Resources.Load<GameObject>(GaragePrefabs.BuyCell);
		ge.moreFreePartsPrefab = Resources.Load<GameObject>(GaragePrefabs.ShopCell);
		ge.moreFreeGaragePrefab = Resources.Load<GameObject>(GaragePrefabs.FreeCell);
		ge.loadingPanel = B.Add<MenuTween>("Loading", t, false);
		ge.equipButton = B.Add<GarageEquipButton>("EquipButton", t);
		ge.equipButton.myTween = ge.equipButton.gameObject.AddComponent<MenuTween>();
		ge.equipButton.gameObject.AddComponent<Button>().onClick.AddListener(ge.EquipPart);
		ge.upgradeButton = HubPrefabs.ScaleItem("UpgradeButton", t);
		ge.upgradeButton.gameObject.AddComponent<Button>().onClick.AddListener(ge.ShowUpgradeModal);
		ge.menuScaleItems = new MenuScaleTween[0];

		// The upgrade modal over its dimmer; the free upgrade's cooldown dimmer and countdown lie on its
		// free button.
		var modalDimmer = HubPrefabs.Dimmer(t);
		var modal = ge.upgradeModalUI = B.Add<UpgradeModalUI>("UpgradeModal", t, false);
		modal.garageEvents = ge;
		modal.partImage = B.Add<Image>("Part", modal.transform);
		modal.levelLabel = B.Add<TextMeshProUGUI>("Level", modal.transform);
		modal.coinCostLabel = B.Add<TextMeshProUGUI>("CoinCost", modal.transform);
		modal.junkCostLabel = B.Add<TextMeshProUGUI>("JunkCost", modal.transform);
		modal.upgradeButton = B.Add<Button>("UpgradeButton", modal.transform);
		modal.freeUpgradeButton = B.Add<Button>("FreeUpgradeButton", modal.transform);
		modal.closeButton = B.Add<Button>("CloseButton", modal.transform);
		modal.dimmerPanel = modalDimmer;
		modal.menuItems = new[] { HubPrefabs.ScaleItem("Frame", modal.transform) };
		ge.dimmerPanel = HubPrefabs.Dimmer(modal.freeUpgradeButton.transform).gameObject;
		ge.freeGiftLabel = B.Add<TextMeshProUGUI>("Countdown", ge.dimmerPanel.transform);

		// The garage's ad buttons: free coins, and free junk through the ad manager.
		var coinsAd = HubPrefabs.AdButton<FreeGarageAdButton>("FreeCoinsButton", t, b => b.WatchAdForCoins);
		coinsAd.piggyBankUI = ge.piggyBankUI;
		var junkAd = HubPrefabs.AdButton<FreeGarageAdInGarage>("FreeJunkButton", t, b => b.TryWatchAdForGarage);
		junkAd.showPanel = B.Object("RewardPopup", junkAd.transform, false);
		junkAd.rewardShow = B.Add<TextMeshProUGUI>("Amount", junkAd.showPanel.transform);

		var garage = B.Add<Garage>("Garage");
		garage.car = ge.car = Car();
	}

	static StatBar Bar(string name, Transform parent)
	{
		var bar = B.Add<StatBar>(name, parent);
		bar.bar = B.Add<RectTransform>("Bar", bar.transform);
		bar.modifierBar = B.Add<Image>("Modifier", bar.transform);
		return bar;
	}

	/// <summary>The display car: the race's player car, built from the saved setup by its PlayerControl,
	/// which takes no input here. It drives in to its stop and holds there until backToShip lets it go.</summary>
	static CarControl Car()
	{
		B.Add<Camera>("Main Camera").tag = R.Tag.MainCamera;
		var floor = B.Object("Floor");
		floor.layer = LayerMask.NameToLayer(R.Layer.Ground);
		floor.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-100, 0), new Vector2(100, 0) };
		var car = RacePrefabs.Car(B.Object("Car"), true);
		car.transform.position = new Vector3(-12, 1.5f, 0);
		car.GetComponent<PlayerControl>().updateDisabled = true;
		car.targetTransform = B.Object("CarStop").transform;
		return car;
	}
}
