// The tavern: no script of its own in the game; the transition panel, whose TransitionTo the back
// button calls (to the ship).
public static class TavernScene
{
	public static void Build()
	{
		var canvas = global::Build.Object("Canvas").transform;
		var transition = global::Build.Add<TransitionPanel>("TransitionPanel", canvas, false);
		ExtrasPrefabs.Button("BackButton", canvas, () => transition.TransitionTo(R.Scene.PlayerShip));
	}
}
