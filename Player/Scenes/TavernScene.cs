// The tavern: no script of its own in the game; the transition panel, whose TransitionTo is the
// way back to the ship.
public static class TavernScene
{
	public static void Build()
	{
		var canvas = global::Build.Object("Canvas").transform;
		global::Build.Add<TransitionPanel>("TransitionPanel", canvas, false);
	}
}
