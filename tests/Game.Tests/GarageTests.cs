/*
 * Exercises the garage scene: tabs, previewing, equipping and upgrading parts, loot crates, the
 * first-visit tutorial, back navigation and the ad buttons. OpenGarage seeds the tutorial step
 * before Host.Start so the scene reads it, then loads the garage and waits 60 frames. The facts
 * then act through GarageEvents or by invoking button clicks with a 90-frame wait for modals and
 * tweens. Results are read from UserData (coins, junk, car setup) and from Unlocked (part levels).
 * Several facts reload a scene to check that state and cooldowns persist.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using Object = UnityEngine.Object;

public class GarageTests : EngineTest
{
	/// <summary>
	/// The default step Done keeps the tutorial out of the way.
	/// </summary>
	GarageEvents OpenGarage(UserData.MetaTutorialStep step = UserData.MetaTutorialStep.Done)
	{
		UserData.MetaTutorialStepProgress = step;
		Host.Start(false);
		Host.Load(R.Scene.Garage);
		Engine.Frames(60);
		return Object.FindObjectOfType<GarageEvents>();
	}

	/// <summary>
	/// The part carousel; each child is one page.
	/// </summary>
	static Transform Carousel { get { return Object.FindObjectOfType<HorizontalScrollSnap>().transform; } }

	/// <summary>
	/// Invokes the button's onClick directly, without a pointer, then waits 90 frames for the UI to
	/// settle.
	/// </summary>
	static void Tap(Component c)
	{
		c.GetComponent<Button>().onClick.Invoke();
		Engine.Frames(90);
	}

	static int Level(PartPathData part)
	{
		return Unlocked.UnlockedPartForId(part.type, part.id).unlockedPart.upgradeLevel;
	}

	// Job 15: a tab, a page, equip, upgrade.
	[Fact]
	public void APartPickedFromItsTabIsPreviewedEquippedOnTheCarAndUpgraded()
	{
		UserData.Coins = 1000;
		UserData.Junk = 1000;
		Unlocked.UnlockPart(Parts.Middle.Classic);
		var garage = OpenGarage();

		// Tabs are indexed by part type minus one.
		Tap(garage.tabs[(int)PartType.Middle - 1]);
		Assert.Equal(2 + 3, Carousel.childCount);
		Object.FindObjectOfType<HorizontalScrollSnap>().GoToScreen(0);
		// Previewing a part that isn't equipped shows the speed modifier bar in the positive
		// colour. Equipping it hides the bar.
		Assert.True(garage.speedStatBar.modifierBar.enabled);
		Assert.Equal(GameValues.STAT_POSITIVE_COLOR, garage.speedStatBar.modifierBar.color);

		garage.EquipPart();
		Engine.Frames(30);
		Assert.Equal(Parts.Middle.Classic.id, UserData.CarSetup.midId);
		// The assembled part is named after the prefab plus " Middle".
		var middle = Resources.Load<GameObject>(Parts.Middle.Classic.prefabPath).name + " Middle";
		Assert.Equal(middle, garage.car.assembler.middlePart.name);
		Assert.False(garage.speedStatBar.modifierBar.enabled);

		Tap(garage.upgradeButton);
		Tap(garage.upgradeModalUI.upgradeButton);
		// A single upgrade costs COINS_PER_UPGRADE_LEVEL coins and JUNK_PER_UPGRADE_LEVEL junk,
		// e.g. 1000 - cost of each, and closes the modal.
		Assert.Equal(1, Level(Parts.Middle.Classic));
		Assert.Equal(1000 - GameValues.COINS_PER_UPGRADE_LEVEL, UserData.Coins);
		Assert.Equal(1000 - GameValues.JUNK_PER_UPGRADE_LEVEL, UserData.Junk);
		Assert.False(garage.upgradeModalUI.IsVisible);
		Assert.Empty(Engine.errors);

		// The equipped part carries into the race car.
		Host.Load(R.Scene.Game);
		Engine.Frames(2);
		Assert.Equal(middle, Game.singleton.playerCar.assembler.middlePart.name);
	}

	[Fact]
	public void AnUpgradeIsRefusedWhenCoinsOrJunkFallShortAndStopsAtTheTopLevel()
	{
		UserData.Coins = GameValues.COINS_PER_UPGRADE_LEVEL - 1;
		UserData.Junk = 10000;
		var garage = OpenGarage();
		garage.ShowUpgradeModal();
		// One coin short: the level stays at zero and no junk is taken. Below, one junk short
		// leaves the coins untouched.
		garage.UpgradePart();
		Assert.Equal(0, Level(Parts.Back.Race));
		Assert.Equal(10000, UserData.Junk);

		UserData.Coins = 10000;
		UserData.Junk = GameValues.JUNK_PER_UPGRADE_LEVEL - 1;
		garage.UpgradePart();
		Assert.Equal(0, Level(Parts.Back.Race));
		Assert.Equal(10000, UserData.Coins);

		UserData.Junk = 10000;
		// Calls one more time than there are levels, so the last call must be refused at the top
		// level. The coin total assumes ten paid upgrades.
		for (int i = 0; i <= GameValues.MAX_UPGRADE_LEVEL; i++) garage.UpgradePart();
		Assert.Equal(GameValues.MAX_UPGRADE_LEVEL, Level(Parts.Back.Race));
		Assert.Equal(10000 - GameValues.COINS_PER_UPGRADE_LEVEL * 10, UserData.Coins);
		// At the top level the upgrade button shrinks to nothing: a tap can't reach it.
		Host.Load(R.Scene.Garage);
		Engine.Frames(60);
		Host.Call("GarageEvents.ShowUpgradeModal");
		Assert.False(Object.FindObjectOfType<GarageEvents>().upgradeModalUI.IsVisible);
	}

	[Fact]
	public void TheFreeUpgradeFollowsTheAdAndThenCoolsDownAcrossVisits()
	{
		var garage = OpenGarage();
		garage.ShowUpgradeModal();
		// The ad-paid upgrade raises the level and costs no coins.
		Tap(garage.upgradeModalUI.freeUpgradeButton);
		Assert.Equal(1, Level(Parts.Back.Race));
		Assert.Equal(0, UserData.Coins);

		Host.Load(R.Scene.Garage);
		Engine.Frames(60);
		garage = Object.FindObjectOfType<GarageEvents>();
		Assert.True(garage.dimmerPanel.activeSelf);
		// On the next visit the button is dimmed with a countdown starting one minute below the
		// interval, e.g. an interval of 5 reads "00:04:".
		Assert.StartsWith("00:0" + (GameValues.FORCED_AD_INTERVAL_IN_MINUTES - 1) + ":", garage.freeGiftLabel.text);
		int shown = Advertisement.shown.Count;
		garage.ShowUpgradeModal();
		Tap(garage.upgradeModalUI.freeUpgradeButton);
		// While cooling down, the tap shows no ad and leaves the level unchanged.
		Assert.Equal(shown, Advertisement.shown.Count);
		Assert.Equal(1, Level(Parts.Back.Race));
	}

	// Job 16: the crate bought from the garage's carousel, a new part equipped at once.
	[Fact]
	public void ACrateBoughtInTheGarageUnlocksANewPartThatCanBeEquippedAtOnce()
	{
		// Exactly the crate price, so buying leaves zero. The Ship2 step lets the crate button
		// act.
		UserData.Coins = GameValues.LOOTCRATE_COST;
		var garage = OpenGarage(UserData.MetaTutorialStep.Ship2);
		Host.Command("tap GaragePartBuyButton(Clone)");
		Engine.Frames(90);
		Assert.Equal(0, UserData.Coins);

		var crate = Object.FindObjectOfType<LootCrate>();
		Tap(crate.openButton);
		Assert.True(LootCrate.openedLootCrate);
		Assert.Equal(1, UserData.NumberOfLootboxesOpened);
		// The won part is found by matching the crate's sprite against each part's image.
		var part = Parts.collection.Values.SelectMany(p => p).Single(p => Resources.Load<Sprite>(p.imagePath) == crate.partImage.sprite);
		Assert.Contains(Unlocked.UnlockedPartsForType(part.type), p => p.partData.id == part.id);

		Tap(crate.equipButton);
		Assert.True(LootCrate.completedLootCrate);
		// The part is equipped at once: its type's saved id is the new part and one car slot uses
		// its prefab.
		Assert.Equal(part.id, part.type.SavedId());
		var slot = new[] { garage.car.assembler.rearPart, garage.car.assembler.middlePart, garage.car.assembler.frontPart, garage.car.assembler.rearWheel };
		Assert.Contains(slot, s => s.name.StartsWith(Resources.Load<GameObject>(part.prefabPath).name));
	}

	[Fact]
	public void ACratePartEquippedFromAnotherTabGetsItsDecorationOnTheCarAndItsStatsOnTheBars()
	{
		// A fixed draw: the crate's roll gives the one missing part (a roll misses it 1 time in 1001).
		UnityEngine.Random.InitState(0);
		// Everything is unlocked except Back.Classic, so a new part can only be that one.
		Unlocked.UnlockEverything();
		Unlocked.RemoveSingleUnlockPart(Parts.Back.Classic);
		UserData.DoubleUnlockedCounter = 1000;
		UserData.Coins = GameValues.LOOTCRATE_COST;
		var garage = OpenGarage();
		Tap(garage.tabs[(int)PartType.Wheel - 1]);
		// The crate page follows the unlocked wheels, so its index equals their count.
		Tap(Carousel.GetChild(Unlocked.UnlockedPartsForType(PartType.Wheel).Length));
		var crate = Object.FindObjectOfType<LootCrate>();
		crate.Open();
		Tap(crate.equipButton);

		Assert.Equal(Parts.Back.Classic.id, UserData.CarSetup.backId);
		var rear = garage.car.assembler.rearPart;
		// The rear part carries a Connectable child besides itself: its decoration.
		Assert.Contains(rear.GetComponentsInChildren<Connectable>(), c => c.gameObject != rear);
		var speed = new[] { PartType.Back, PartType.Middle, PartType.Front, PartType.Wheel }.Sum(t => t.UnlockedPart().totalSpeed);
		// The bar's width is its full width scaled by the summed speed of the four equipped parts
		// over MAX_UPGRADE.
		Assert.Equal(garage.speedStatBar.width * speed / GameValues.MAX_UPGRADE, garage.speedStatBar.bar.sizeDelta.x);
	}

	[Fact]
	public void ADuplicateIsSalvagedForJunkInAnySceneWithNothingToEquip()
	{
		Host.Start(false);
		// With everything unlocked, the crate's part is a duplicate, salvaged for junk within the
		// salvage range, and no equip button shows.
		Unlocked.UnlockEverything();
		PartPathData got = null;
		bool? equipNow = null;
		LootCrate.ShowLootCrate((p, e) => { got = p; equipNow = e; });
		var crate = Object.FindObjectOfType<LootCrate>();
		crate.Open();
		Assert.InRange(UserData.Junk, GameValues.SALVAGE_JUNK_MIN, GameValues.SALVAGE_JUNK_MAX);
		Assert.False(crate.equipButton.gameObject.activeSelf);
		// EquipNow does nothing here. Only Close calls back, with the part and equipNow false, and
		// the car setup keeps its default back part.
		crate.EquipNow();
		Assert.Null(got);
		crate.Close();
		Assert.False(equipNow);
		Assert.NotNull(got);
		Assert.Equal(new CarSetup().backId, UserData.CarSetup.backId);
	}

	[Fact]
	public void NewPartBadgesLightForEachTabAndClearWhenItIsOpened()
	{
		Unlocked.UnlockPart(Parts.Paint.Aqua);
		Unlocked.UnlockPart(Parts.Character.banana);
		var garage = OpenGarage();
		var badges = garage.notificationIconsPartTypeOrder;
		// Only the paint and character badges light for the newly unlocked parts. Opening the
		// paint tab clears its badge.
		Assert.Equal(new[] { false, false, false, false, true, true }, badges.Select(b => b.enabled));

		Tap(garage.tabs[(int)PartType.Paint - 3]);
		Assert.Equal(new[] { false, false, false, false, false, true }, badges.Select(b => b.enabled));
	}

	[Fact]
	public void TheFirstVisitTutorialOpensACrateAndEquipsItsPartOnlyOnce()
	{
		var garage = OpenGarage(UserData.MetaTutorialStep.Ship1);
		var dialog = garage.dialog;
		Engine.Frames(120);
		dialog.Tap();
		dialog.Tap();
		Engine.Frames(30);
		// Two dialog taps move the tutorial from Ship1 to Ship2.
		Assert.Equal(UserData.MetaTutorialStep.Ship2, UserData.MetaTutorialStepProgress);

		var crate = Object.FindObjectOfType<LootCrate>();
		Tap(crate.openButton);
		Engine.Frames(60);
		dialog.Tap();
		dialog.Tap();
		Engine.Frames(30);
		// After the crate opens and its dialog is read, a hand points at equip. Equipping hides
		// the hand and brings the closing dialog.
		Assert.True(garage.touchIcon.tapHand.activeSelf);
		crate.equipButton.onClick.Invoke();
		Engine.Frames(2);
		Assert.False(garage.touchIcon.tapHand.activeSelf);
		Engine.Frames(120);
		Assert.True(dialog.gameObject.activeSelf);
		dialog.Tap();
		dialog.Tap();
		Engine.Frames(60);
		Assert.False(dialog.gameObject.activeSelf);
		Assert.Equal(1, UserData.NumberOfLootboxesOpened);

		Host.Load(R.Scene.Garage);
		Engine.Frames(200);
		// On a later visit the tutorial dialog no longer shows.
		Assert.False(Object.FindObjectOfType<GarageEvents>().dialog.gameObject.activeSelf);
	}

	[Fact]
	public void BackLeadsToTheShipOrToTheRaceTheGarageWasOpenedFrom()
	{
		var garage = OpenGarage();
		string loaded = null;
		// The registered loaders record which scene back leads to.
		Engine.RegisterScene(R.Scene.PlayerShip, () => loaded = R.Scene.PlayerShip);
		Engine.RegisterScene(R.Scene.Game, () => loaded = R.Scene.Game);
		garage.backToShip();
		Engine.Frames(60);
		Assert.Equal(R.Scene.PlayerShip, loaded);

		// Opened from a race, back returns to the race and clears the flag.
		GarageEvents.backToGame = true;
		Host.Load(R.Scene.Garage);
		Engine.Frames(60);
		Object.FindObjectOfType<GarageEvents>().backToShip();
		Engine.Frames(60);
		Assert.Equal(R.Scene.Game, loaded);
		Assert.False(GarageEvents.backToGame);
	}

	// Job 18, the garage's ad buttons: free junk through the ad manager, free coins; each cools down.
	[Fact]
	public void TheGaragesAdButtonsPayAndStayCooledDownAfterTheGarageReopens()
	{
		OpenGarage();
		var junkAd = Object.FindObjectOfType<FreeGarageAdInGarage>();
		Tap(junkAd);
		// The junk ad pays within the salvage range and dims its button. The coin ad pays between
		// 75 and 124.
		Assert.InRange(UserData.Junk, GameValues.SALVAGE_JUNK_MIN, GameValues.SALVAGE_JUNK_MAX - 1);
		Assert.True(junkAd.dimmerPanel.activeSelf);
		Object.FindObjectOfType<FreeGarageAdButton>().WatchAdForCoins();
		Assert.InRange(UserData.Coins, 75, 124);

		Host.Load(R.Scene.Garage);
		Engine.Frames(10);
		// Both ad buttons stay dimmed after the garage reopens.
		Assert.True(Object.FindObjectOfType<FreeGarageAdInGarage>().dimmerPanel.activeSelf);
		Assert.True(Object.FindObjectOfType<FreeGarageAdButton>().dimmerPanel.activeSelf);
	}
}
