// Settings: its menu music, the transition panel, whose TransitionTo the back and credits buttons
// call (to the ship, to the credits), the audio panel: the AudioSystem's music and sound mute
// buttons, and the other panel: SettingsEvents' battery saver and reset buttons, and the modal
// that asks first.
using UnityEngine;
using UnityEngine.UI;

public static class SettingsScene
{
	public static void Build()
	{
		var canvas = global::Build.Object("Canvas").transform;
		ExtrasPrefabs.MenuMusic();
		var transition = global::Build.Add<TransitionPanel>("TransitionPanel", canvas, false);
		ExtrasPrefabs.Label("Title", canvas, LocaleKey.SettingsTitle);
		ExtrasPrefabs.Button("BackButton", canvas, () => transition.TransitionTo(R.Scene.PlayerShip));
		ExtrasPrefabs.Label("Label", ExtrasPrefabs.Button("CreditsButton", canvas, () => transition.TransitionTo(R.Scene.Credits)).transform, LocaleKey.CreditsButtonLabel);

		var panel = global::Build.Object("AudioPanel", canvas).transform;
		ExtrasPrefabs.Label("Title", panel, LocaleKey.SettingsAudioTitle);
		var audio = ExtrasPrefabs.AudioSystem(panel);
		audio.muteMusicButton = ExtrasPrefabs.Button("MusicButton", panel, audio.ToggleMusic).gameObject.AddComponent<Image>();
		audio.muteSFXButton = ExtrasPrefabs.Button("SfxButton", panel, audio.ToggleSFX).gameObject.AddComponent<Image>();

		var settings = global::Build.Add<SettingsEvents>("OtherPanel", canvas);
		var other = settings.transform;
		ExtrasPrefabs.Label("Title", other, LocaleKey.SettingsOtherTitle);
		var batterySaver = ExtrasPrefabs.Button("BatterySaverButton", other, settings.ToggleBatterySaver).transform;
		ExtrasPrefabs.Label("Label", batterySaver, LocaleKey.SettingsBatterySaverLabel);
		settings.batterySaverCheckmark = global::Build.Object("Checkmark", batterySaver);
		ExtrasPrefabs.Label("Label", ExtrasPrefabs.Button("ResetButton", other, settings.AskResetUserData).transform, LocaleKey.SettingsResetUserDataLabel);

		// Held active: it hides itself on waking, over its dimmer.
		var dimmer = HubPrefabs.Dimmer(canvas);
		var modal = global::Build.Add<ModalUI>("Modal", canvas);
		modal.dimmerPanel = dimmer;
		modal.titleLabel = HubPrefabs.Label("Title", modal.transform);
		modal.messageLabel = HubPrefabs.Label("Message", modal.transform);
		ExtrasPrefabs.Label("Label", ExtrasPrefabs.Button("YesButton", modal.transform, settings.ResetUserData).transform, LocaleKey.ModalConfirmButtonTitle);
		ExtrasPrefabs.Button("NoButton", modal.transform, modal.Hide);
	}
}
