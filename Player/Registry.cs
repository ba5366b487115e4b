// The registry that stands in for the scene and prefab files: each scene's builder (Scenes/) creates
// its objects with the game's own components and sets the references the scene would hold; the
// prefab builders (Prefabs/) register what the game loads with Resources.Load.
using UnityEngine;

public static class Registry
{
	public static void Register()
	{
		RacePrefabs.Register();
		GaragePrefabs.Register();
		ChallengePrefabs.Register();
		ExtrasPrefabs.Register();
		Engine.RegisterScene(R.Scene.PlayerShip, PlayerShipScene.Build);
		Engine.RegisterScene(R.Scene.Descent, DescentScene.Build);
		Engine.RegisterScene(R.Scene.Game, GameScene.Build);
		Engine.RegisterScene(R.Scene.Garage, GarageScene.Build);
		Engine.RegisterScene(R.Scene.Shop, ShopScene.Build);
		Engine.RegisterScene(R.Scene.Settings, SettingsScene.Build);
		Engine.RegisterScene(R.Scene.Tavern, TavernScene.Build);
		Engine.RegisterScene(R.Scene.Credits, CreditsScene.Build);
		Engine.RegisterScene(R.Scene.GalaxyMap, GalaxyMapScene.Build);
		Engine.RegisterScene(R.Scene.ChallengeCinematic, ChallengeCinematicScene.Build);
	}
}
