// The shop: its rewarded-ad buttons (a free character, a free checkpoint, energy, coins, a loot
// crate), the coin bank, and the way back (Shop.backToScene).
using TMPro;
using UnityEngine;

public static class ShopScene
{
	public static void Build()
	{
		var canvas = global::Build.Object("Canvas").transform;
		ExtrasPrefabs.GarageMusic();
		var shop = global::Build.Add<Shop>("Shop");
		shop.transitionPanel = HubPrefabs.TransitionPanel(canvas);
		shop.piggyBankUI = HubPrefabs.PiggyBank(canvas);
		HubPrefabs.Button("BackButton", canvas, shop.Back);

		TextMeshProUGUI label;
		GameObject dimmer;
		var character = HubPrefabs.AdButton<FreeCharacterButton>("FreeCharacterButton", canvas, b => b.TryWatchAdForCharacter, out label, out dimmer);
		character.freeGiftLabel = label;
		character.dimmerPanel = dimmer;

		var check = HubPrefabs.AdButton<FreeCheckButton>("FreeCheckButton", canvas, b => b.TryWatchAdForCheck, out label, out dimmer);
		check.freeGiftLabel = label;
		check.dimmerPanel = dimmer;

		var energy = HubPrefabs.AdButton<FreeEnergyButton>("FreeEnergyButton", canvas, b => b.TryWatchAdForEnergy, out label, out dimmer);
		energy.freeGiftLabel = label;
		energy.dimmerPanel = dimmer;

		var coins = HubPrefabs.AdButton<FreeGiftAdButton>("FreeGiftAdButton", canvas, b => b.TryWatchAdForCoins, out label, out dimmer);
		coins.freeGiftLabel = label;
		coins.dimmerPanel = dimmer;
		coins.piggyBankUI = shop.piggyBankUI;

		var lootbox = HubPrefabs.AdButton<FreeLootboxAdButton>("FreeLootboxAdButton", canvas, b => b.TryWatchAdForLootbox, out label, out dimmer);
		lootbox.freeGiftLabel = label;
		lootbox.dimmerPanel = dimmer;
	}
}
