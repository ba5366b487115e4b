using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles the settings screen's other panel: the battery saver and resetting the progress.
/// </summary>
public class SettingsEvents : MonoBehaviour
{
	/// <summary>
	/// Shown while the battery saver is on.
	/// </summary>
	public GameObject batterySaverCheckmark;

	void Start()
	{
		batterySaverCheckmark.SetActive(UserData.BatterySaverEnabled);
	}

	public void ToggleBatterySaver()
	{
		UserData.BatterySaverEnabled = !UserData.BatterySaverEnabled;
		batterySaverCheckmark.SetActive(UserData.BatterySaverEnabled);
		BatterySaver.SetFrameRate();
	}

	public void AskResetUserData()
	{
		ModalUI.singleton.Show(Localisation.StringForKey(LocaleKey.SettingsResetUserDataAreYouSureTitle),
			Localisation.StringForKey(LocaleKey.SettingsResetUserDataAreYouSureMessage));
	}

	/// <summary>
	/// The answer yes: everything saved is wiped and set up again as for a new player, whose first
	/// race is the tutorial.
	/// </summary>
	public void ResetUserData()
	{
		UserData.DeleteAll();
		UserData.Initialize();
		SceneManager.LoadScene(R.Scene.Game);
	}
}
