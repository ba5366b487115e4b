// The shop: its rewarded-ad buttons (a free character, a free checkpoint, energy, coins, a loot
// crate), the coin bank, and the way back (Shop.backToScene).
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class ShopScene
{
	public static void Build()
	{
		var canvas = global::Build.Object("Canvas").transform;
		var shop = global::Build.Add<Shop>("Shop");
		shop.transitionPanel = HubPrefabs.TransitionPanel(canvas);
		shop.piggyBankUI = HubPrefabs.PiggyBank(canvas, null);
		HubPrefabs.Button("Back", canvas, shop.Back);

		TextMeshProUGUI label;
		GameObject dimmer;
		var character = HubPrefabs.AdButton<FreeCharacterButton>("FreeCharacterButton", canvas, out label, out dimmer);
		character.freeGiftLabel = label;
		character.dimmerPanel = dimmer;
		character.gameObject.AddComponent<Button>().onClick.AddListener(character.TryWatchAdForCharacter);

		var check = HubPrefabs.AdButton<FreeCheckButton>("FreeCheckButton", canvas, out label, out dimmer);
		check.freeGiftLabel = label;
		check.dimmerPanel = dimmer;
		check.gameObject.AddComponent<Button>().onClick.AddListener(check.TryWatchAdForCheck);

		var energy = HubPrefabs.AdButton<FreeEnergyButton>("FreeEnergyButton", canvas, out label, out dimmer);
		energy.freeGiftLabel = label;
		energy.dimmerPanel = dimmer;
		energy.gameObject.AddComponent<Button>().onClick.AddListener(energy.TryWatchAdForEnergy);

		var coins = HubPrefabs.AdButton<FreeGiftAdButton>("FreeGiftAdButton", canvas, out label, out dimmer);
		coins.freeGiftLabel = label;
		coins.dimmerPanel = dimmer;
		coins.piggyBankUI = shop.piggyBankUI;
		coins.gameObject.AddComponent<Button>().onClick.AddListener(coins.TryWatchAdForCoins);

		var lootbox = HubPrefabs.AdButton<FreeLootboxAdButton>("FreeLootboxAdButton", canvas, out label, out dimmer);
		lootbox.freeGiftLabel = label;
		lootbox.dimmerPanel = dimmer;
		lootbox.gameObject.AddComponent<Button>().onClick.AddListener(lootbox.TryWatchAdForLootbox);
	}
}
