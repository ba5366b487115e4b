// The ChallengeCinematic scene: the challenger's portrait and name fly in (ChallengerCinematic),
// then the transition leads to the Game scene.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class ChallengeCinematicScene
{
	public static void Build()
	{
		// The method is itself named Build, which hides the Build class, so the class is reached
		// through global::.
		var canvas = global::Build.Object("Canvas");
		var transition = global::Build.Add<TransitionPanel>("TransitionPanel", canvas.transform);
		var background = HubPrefabs.ScaleItem("Background", canvas.transform);
		var portrait = global::Build.Add<Image>("Challenger", canvas.transform);
		var title = global::Build.Add<MenuTween>("Title", canvas.transform);
		// The name label is a child of the title tween, so it moves with that menu item.
		var name = global::Build.Add<TextMeshProUGUI>("Name", title.transform);

		// The cinematic goes on a root object of its own, outside the canvas, and both its audio
		// sources sit on that object.
		var cinematic = global::Build.Add<ChallengerCinematic>("ChallengerCinematic");
		cinematic.transitionPanel = transition;
		cinematic.bgTween = background;
		cinematic.challengerImage = portrait;
		cinematic.challengerName = name;
		cinematic.menuItems = new[] { title };
		cinematic.flash = global::Build.Add<ParticleSystem>("Flash", canvas.transform);
		cinematic.stripes = global::Build.Add<ParticleSystem>("Stripes", canvas.transform);
		cinematic.characterAppear = cinematic.gameObject.AddComponent<AudioSource>();
		cinematic.twinkleAudio = cinematic.gameObject.AddComponent<AudioSource>();
	}
}
