// Settings: no script of its own in the game; its menu music, the transition panel, whose
// TransitionTo is the way back to the ship and on to the credits, and the audio panel: the
// AudioSystem's music and sound mute buttons.
using UnityEngine;
using UnityEngine.UI;

public static class SettingsScene
{
	public static void Build()
	{
		var canvas = global::Build.Object("Canvas").transform;
		ExtrasPrefabs.MenuMusic();
		global::Build.Add<TransitionPanel>("TransitionPanel", canvas, false);
		ExtrasPrefabs.Label("Title", canvas, LocaleKey.SettingsTitle);

		var panel = global::Build.Object("AudioPanel", canvas).transform;
		ExtrasPrefabs.Label("Title", panel, LocaleKey.SettingsAudioTitle);
		var audio = ExtrasPrefabs.AudioSystem(panel);
		audio.muteMusicButton = ExtrasPrefabs.Button("MusicButton", panel, audio.ToggleMusic).gameObject.AddComponent<Image>();
		audio.muteSFXButton = ExtrasPrefabs.Button("SfxButton", panel, audio.ToggleSFX).gameObject.AddComponent<Image>();
	}
}
