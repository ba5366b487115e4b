// The registry that stands in for the scene and prefab files: each scene's builder (Scenes/) creates
// its objects with the game's own components and sets the references the scene would hold; the
// prefab builders register what the game loads with Resources.Load.
using UnityEngine;

public static partial class Registry
{
	public static void Register()
	{
		GaragePrefabs.Register();
		Hub();
	}

	/// <summary>The hub's scenes and prefabs (Registry.Hub.cs), left out of the build with the game
	/// files they need until those build.</summary>
	static partial void Hub();
}
