// The ship hub: PlayerShipEvents and what it reaches (menus, coin bank, clock, play split,
// daily gift panel, free-coins ad with its cooldown dimmer, energy meter and the energy clock, tutorial dialog, offer).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class PlayerShipScene
{
	/// <summary>
	/// Builds the hub's canvas and hangs everything off PlayerShipEvents. Order matters where a
	/// later piece reads an earlier one: the split comes before the play and daily buttons that
	/// call it, and the menu comes before the buttons and popups placed in it.
	/// </summary>
	public static void Build()
	{
		var canvas = global::Build.Object("Canvas").transform;
		ExtrasPrefabs.MenuMusic();
		// The dialog starts (and hides itself) before the hub's tutorial shows it.
		var dialog = HubPrefabs.Dialog(canvas);

		var shipObject = global::Build.Object("PlayerShipEvents");
		var ship = shipObject.AddComponent<PlayerShipEvents>();
		var t = shipObject.transform;

		// NetTime is a child of the ship object; its time source comes from TimeService.Start, and
		// a StrengthAddWithTime sits on the same object.
		var netTime = global::Build.Add<GetNetTime>("NetTime", t);
		netTime.timeURL = TimeService.Start();
		netTime.addWithTime = netTime.gameObject.AddComponent<StrengthAddWithTime>();
		ship.netTime = netTime;

		ship.dialog = dialog;
		ship.touchIcon = dialog.touchIcon;
		// Two entries, iOS then Android, both created with false like the hidden gift panel below.
		ship.platformGameCenterObjects = new[] { global::Build.Object("GameCenterIOS", canvas, false), global::Build.Object("GameCenterAndroid", canvas, false) };
		ship.menuTweens = new[] { HubPrefabs.Item("Ship", canvas) };
		ship.hatchDoors = new[] { HubPrefabs.Item("HatchLeft", canvas), HubPrefabs.Item("HatchRight", canvas) };
		ship.menuScaleTweens = new[] { HubPrefabs.ScaleItem("TodaysRace", canvas) };
		ExtrasPrefabs.WorldLabel("Title", ship.menuScaleTweens[0].transform, LocaleKey.ShipTodaysRace);
		ship.wooshSound = shipObject.AddComponent<AudioSource>();
		ship.buySound = shipObject.AddComponent<AudioSource>();

		// The split's dimmer lies behind its two choices.
		var split = global::Build.Add<UIPlaySplit>("PlaySplit", canvas);
		split.dimmer = HubPrefabs.Dimmer(split.transform);
		split.menuTweens = new[] { HubPrefabs.Item("Daily", split.transform), HubPrefabs.Item("GalaxyMap", split.transform) };
		split.galaxyMapLock = global::Build.Object("GalaxyMapLock", split.transform);
		split.galaxyMapImage = global::Build.Add<Image>("GalaxyMapImage", split.transform);
		split.galaxyButton = HubPrefabs.Button("GalaxyButton", split.transform, split.PlayGalaxyMap).gameObject;
		split.trophiesRemainingLabel = HubPrefabs.Label("TrophiesRemaining", split.transform);
		ship.playSplit = split;

		var menu = global::Build.Object("MainMenu", canvas).transform;
		// The play button only opens the split; the daily race button sits inside the split and
		// calls PlayDaily.
		ship.playButton = ExtrasPrefabs.Button("PlayButton", menu, split.ShowSplitChoice);
		ship.garageButton = ExtrasPrefabs.Button("GarageButton", menu, ship.startGarage);
		ship.dailyRaceButton = HubPrefabs.Button("DailyRaceButton", split.transform, split.PlayDaily);
		// MenuTween is added to the two buttons' own objects, play first and garage second.
		ship.mainMenuItems = new[] { ship.playButton, ship.garageButton }.Select(b => b.gameObject.AddComponent<MenuTween>()).ToArray();
		HubPrefabs.Button("SettingsButton", menu, ship.startSettings);
		HubPrefabs.Button("TavernButton", menu, ship.startTavern);
		ship.notificationBlipOnShopButton = global::Build.Add<Image>("ShopBlip", menu);
		ship.piggyPanel = HubPrefabs.PiggyBank(canvas);
		// The piggy bank panel's shop button opens the shop.
		HubPrefabs.Tap(ship.piggyPanel.shopButton, ship.startShop);

		var clock = global::Build.Add<ClockUI>("Clock", canvas);
		clock.menuItems = new[] { clock.gameObject.AddComponent<MenuTween>() };
		// Six clock digits, Digit0 to Digit5, and ten sprites indexed by digit value from
		// Numbers/0 to Numbers/9, a different folder from the race stopwatch's
		// Textures/UI/Numbers.
		clock.times = Enumerable.Range(0, 6).Select(i => global::Build.Add<Image>("Digit" + i, clock.transform)).ToArray();
		clock.numbers = Enumerable.Range(0, 10).Select(i => Resources.Load<Sprite>("Numbers/" + i)).ToArray();
		clock.timeDescriptionLabel = HubPrefabs.Label("Description", clock.transform);
		ship.clockPanel = clock;

		ship.todaysRaceImage = global::Build.Add<SpriteRenderer>("TodaysTrophy");
		ship.todaysRaceImage.gameObject.AddComponent<Rigidbody2D>();
		// One material per TrackEnvironment value, loaded from Planets/ followed by the value's
		// name, for example Planets/Snow; an asset that is not found is stored as null.
		ship.planetMaterials = Enum.GetValues(typeof(TrackEnvironment)).Cast<TrackEnvironment>()
			.ToDictionary(e => e, e => Resources.Load<Material>("Planets/" + e));
		ship.bigPlanetRenderer = global::Build.Add<MeshRenderer>("BigPlanet");

		// The daily gift panel is hidden until EverydayReward opens it once the tutorial is done; its
		// claim is an ad. Closing it leaves the reward button that opens it again.
		ship.everydayReward = global::Build.Object("EverydayReward", canvas, false);
		HubPrefabs.Button("ClaimButton", ship.everydayReward.transform, ship.TryEverydayReward);
		HubPrefabs.Button("CloseButton", ship.everydayReward.transform, ship.CloseReward);
		ship.rewardButton = HubPrefabs.Button("RewardButton", menu, ship.OpenRewardPanel, false).gameObject;

		// The label and the cooldown dimmer are children of the free-coins button.
		var freeCoins = HubPrefabs.Button("FreeCoinsButton", menu, ship.TryGetFreeCoinss).transform;
		ship.freeGiftLabel = HubPrefabs.Label("Label", freeCoins);
		ship.dimmerPanel = HubPrefabs.Dimmer(freeCoins).gameObject;

		ship.energySlider = global::Build.Add<Slider>("EnergySlider", canvas);
		ship.currentEnergy = HubPrefabs.Label("Energy", ship.energySlider.transform);

		// The dimmer is made on the canvas before the offer, so as the earlier sibling it is drawn
		// beneath it.
		var offerDimmer = HubPrefabs.Dimmer(canvas);
		// The offer is created with false, like the hidden panels above.
		var offer = global::Build.Add<SpecialOfferUI>("SpecialOffer", canvas, false);
		offer.menuItems = new[] { HubPrefabs.ScaleItem("Frame", offer.transform) };
		HubPrefabs.Button("CloseButton", offer.transform, offer.HideModal);
		offer.dimmerPanel = offerDimmer;
		offer.endsInLabel = HubPrefabs.Label("EndsIn", offer.transform);
		ship.specialOfferUI = offer;

		ExtrasPrefabs.Popups(canvas, menu);
		// Popups builds into the canvas and the menu; GetComponentInChildren with true also
		// searches inactive objects, so the rating popup is found even if it was built hidden.
		ship.doYouLikeUsUI = canvas.GetComponentInChildren<DoYouLikeUsUI>(true);

		ship.giftPrefab = HubPrefabs.TrophyGift();
		ship.uiCamera = global::Build.Add<Camera>("UICamera");
	}
}
