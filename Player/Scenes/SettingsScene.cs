// Settings: no script of its own in the game; its menu music and the transition panel, whose
// TransitionTo is the way back to the ship and on to the credits.
using UnityEngine;

public static class SettingsScene
{
	public static void Build()
	{
		var canvas = global::Build.Object("Canvas").transform;
		new GameObject("MenuMusic").AddComponent<MenuMusic>();
		global::Build.Add<TransitionPanel>("TransitionPanel", canvas, false);
	}
}
