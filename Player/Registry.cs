// The registry that stands in for the scene and prefab files: each scene's builder (Scenes/) creates
// its objects with the game's own components and sets the references the scene would hold; the
// prefab builders register what the game loads with Resources.Load.
using UnityEngine;

public static partial class Registry
{
	public static void Register()
	{
		Race();
		Galaxy();
	}

	/// <summary>The Game scene and the race's prefabs: made in Scenes/GameScene.cs, and left out while
	/// that file is out of the build.</summary>
	static partial void Race();

	/// <summary>The GalaxyMap and ChallengeCinematic scenes and the boss's prefabs: made in
	/// Scenes/GalaxyMapScene.cs, and left out while that file is out of the build.</summary>
	static partial void Galaxy();
}
