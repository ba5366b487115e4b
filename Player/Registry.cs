// The registry that stands in for the scene and prefab files: each scene's builder (Scenes/) creates
// its objects with the game's own components and sets the references the scene would hold; the
// prefab builders register what the game loads with Resources.Load.
using UnityEngine;

public static class Registry
{
	public static void Register()
	{
		Engine.RegisterScene(R.Scene.GalaxyMap, GalaxyMapScene.Build);
		Engine.RegisterScene(R.Scene.ChallengeCinematic, ChallengeCinematicScene.Build);
		ChallengePrefabs.Register();
	}
}
