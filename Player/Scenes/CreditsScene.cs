// Credits: CreditsEvents, its menu items, and the back button's transition back to Settings.
using UnityEngine;

public static class CreditsScene
{
	public static void Build()
	{
		var canvas = global::Build.Object("Canvas").transform;
		ExtrasPrefabs.MenuMusic();
		var credits = global::Build.Add<CreditsEvents>("CreditsEvents");
		credits.transitionPanel = HubPrefabs.TransitionPanel(canvas);
		credits.menuItems = new[] { HubPrefabs.Item("Title", canvas), HubPrefabs.Item("Names", canvas) };
		ExtrasPrefabs.Label("Label", credits.menuItems[0].transform, LocaleKey.CreditsTitle);
		ExtrasPrefabs.Button("BackButton", canvas, credits.StartPlayership);
	}
}
