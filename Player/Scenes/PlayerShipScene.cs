// The ship hub: PlayerShipEvents and what it reaches (menus, coin bank, clock, play split,
// daily gift panel, free-coins ad, energy meter and the energy clock, tutorial dialog, offer).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class PlayerShipScene
{
	public static void Build()
	{
		var canvas = global::Build.Object("Canvas").transform;
		new GameObject("MenuMusic").AddComponent<MenuMusic>();
		// The dialog starts (and hides itself) before the hub's tutorial shows it.
		var dialog = HubPrefabs.Dialog(canvas);

		var shipObject = global::Build.Object("PlayerShipEvents");
		var ship = shipObject.AddComponent<PlayerShipEvents>();
		var t = shipObject.transform;

		var netTime = global::Build.Add<GetNetTime>("NetTime", t);
		netTime.timeURL = TimeService.Start();
		netTime.addWithTime = netTime.gameObject.AddComponent<StrengthAddWithTime>();
		ship.netTime = netTime;

		ship.dialog = dialog;
		ship.touchIcon = HubPrefabs.TouchIcon(canvas);
		ship.platformGameCenterObjects = new[] { global::Build.Object("GameCenterIOS", canvas, false), global::Build.Object("GameCenterAndroid", canvas, false) };
		ship.menuTweens = new[] { HubPrefabs.Item("Ship", canvas) };
		ship.hatchDoors = new[] { HubPrefabs.Item("HatchLeft", canvas), HubPrefabs.Item("HatchRight", canvas) };
		ship.menuScaleTweens = new[] { HubPrefabs.ScaleItem("TodaysRace", canvas) };
		ExtrasPrefabs.WorldLabel("Title", ship.menuScaleTweens[0].transform, LocaleKey.ShipTodaysRace);
		ship.wooshSound = shipObject.AddComponent<AudioSource>();
		ship.buySound = shipObject.AddComponent<AudioSource>();

		var split = global::Build.Add<UIPlaySplit>("PlaySplit", canvas);
		split.menuTweens = new[] { HubPrefabs.Item("Daily", split.transform), HubPrefabs.Item("GalaxyMap", split.transform) };
		split.dimmer = HubPrefabs.Dimmer(split.transform);
		split.galaxyMapLock = global::Build.Object("GalaxyMapLock", split.transform);
		split.galaxyMapImage = global::Build.Add<Image>("GalaxyMapImage", split.transform);
		split.galaxyButton = global::Build.Object("GalaxyButton", split.transform);
		split.trophiesRemainingLabel = HubPrefabs.Label("TrophiesRemaining", split.transform);
		ship.playSplit = split;

		var menu = global::Build.Object("MainMenu", canvas).transform;
		ship.playButton = ExtrasPrefabs.Button("PlayButton", menu, split.ShowSplitChoice);
		ship.garageButton = ExtrasPrefabs.Button("GarageButton", menu, ship.startGarage);
		ship.dailyRaceButton = HubPrefabs.Button("DailyRaceButton", split.transform, split.PlayDaily);
		ship.mainMenuItems = new[] { ship.playButton, ship.garageButton }.Select(b => b.gameObject.AddComponent<MenuTween>()).ToArray();
		ship.notificationBlipOnShopButton = global::Build.Add<Image>("ShopBlip", menu);
		ship.piggyPanel = HubPrefabs.PiggyBank(canvas);

		var clock = global::Build.Add<ClockUI>("Clock", canvas);
		clock.menuItems = new[] { clock.gameObject.AddComponent<MenuTween>() };
		clock.times = Enumerable.Range(0, 6).Select(i => global::Build.Add<Image>("Digit" + i, clock.transform)).ToArray();
		clock.numbers = Enumerable.Range(0, 10).Select(i => Resources.Load<Sprite>("Numbers/" + i)).ToArray();
		clock.timeDescriptionLabel = HubPrefabs.Label("Description", clock.transform);
		ship.clockPanel = clock;

		ship.todaysRaceImage = global::Build.Add<SpriteRenderer>("TodaysTrophy");
		ship.todaysRaceImage.gameObject.AddComponent<Rigidbody2D>();
		ship.planetMaterials = Enum.GetValues(typeof(TrackEnvironment)).Cast<TrackEnvironment>()
			.ToDictionary(e => e, e => Resources.Load<Material>("Planets/" + e));
		ship.bigPlanetRenderer = global::Build.Add<MeshRenderer>("BigPlanet");

		// The daily gift panel is up when the hub opens; EverydayReward closes it once today's gift
		// is handled.
		ship.everydayReward = global::Build.Object("EverydayReward", canvas);
		ship.rewardButton = global::Build.Object("RewardButton", menu, false);

		var freeCoins = global::Build.Object("FreeCoinsButton", menu).transform;
		ship.freeGiftLabel = HubPrefabs.Label("Label", freeCoins);
		ship.dimmerPanel = global::Build.Object("Dimmer", freeCoins, false);

		ship.energySlider = global::Build.Add<Slider>("EnergySlider", canvas);
		ship.currentEnergy = HubPrefabs.Label("Energy", ship.energySlider.transform);

		var offer = global::Build.Add<SpecialOfferUI>("SpecialOffer", canvas, false);
		offer.menuItems = new[] { HubPrefabs.ScaleItem("Frame", offer.transform) };
		offer.dimmerPanel = HubPrefabs.Dimmer(canvas);
		offer.endsInLabel = HubPrefabs.Label("EndsIn", offer.transform);
		ship.specialOfferUI = offer;

		ExtrasPrefabs.Popups(canvas, menu);
		ship.doYouLikeUsUI = canvas.GetComponentInChildren<DoYouLikeUsUI>(true);

		ship.giftPrefab = HubPrefabs.TrophyGift();
		ship.uiCamera = global::Build.Add<Camera>("UICamera");
	}
}
