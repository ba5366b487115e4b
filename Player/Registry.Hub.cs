// The hub's part of the registry: the ship, Descent, Shop, Settings, Tavern and Credits scenes and
// the hub's prefabs.
using UnityEngine;

public static partial class Registry
{
	static partial void Hub()
	{
		HubPrefabs.Register();
		Engine.RegisterScene(R.Scene.PlayerShip, PlayerShipScene.Build);
		Engine.RegisterScene(R.Scene.Descent, DescentScene.Build);
		Engine.RegisterScene(R.Scene.Shop, ShopScene.Build);
		Engine.RegisterScene(R.Scene.Settings, SettingsScene.Build);
		Engine.RegisterScene(R.Scene.Tavern, TavernScene.Build);
		Engine.RegisterScene(R.Scene.Credits, CreditsScene.Build);
	}
}
