// The shop: its rewarded-ad buttons (a free character, a free checkpoint, energy, coins, a loot
// crate), the coin bank, and the way back (Shop.backToScene).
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

		HubPrefabs.AdButton<FreeCharacterButton>("FreeCharacterButton", canvas, b => b.TryWatchAdForCharacter);
		HubPrefabs.AdButton<FreeCheckButton>("FreeCheckButton", canvas, b => b.TryWatchAdForCheck);
		HubPrefabs.AdButton<FreeEnergyButton>("FreeEnergyButton", canvas, b => b.TryWatchAdForEnergy);
		HubPrefabs.AdButton<FreeGiftAdButton>("FreeGiftAdButton", canvas, b => b.TryWatchAdForCoins).piggyBankUI = shop.piggyBankUI;
		HubPrefabs.AdButton<FreeLootboxAdButton>("FreeLootboxAdButton", canvas, b => b.TryWatchAdForLootbox);
	}
}
