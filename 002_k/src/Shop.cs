using UnityEngine;

/// <summary>
/// The shop screen: its ad buttons and the coin bank. Back returns to the scene that opened the
/// shop: the ship, unless that scene set backToScene.
/// </summary>
public class Shop : MonoBehaviour
{
	public static string backToScene = R.Scene.PlayerShip;

	public TransitionPanel transitionPanel;
	public PiggyBankUI piggyBankUI;

	void Start()
	{
		transitionPanel.Hide(TransitionDirection.Up);
		piggyBankUI.ShowPiggyBank(false);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Back();
	}

	public void Back()
	{
		// The next visit returns to the ship unless its opener says otherwise.
		string scene = backToScene;
		backToScene = R.Scene.PlayerShip;
		transitionPanel.TransitionTo(scene);
	}
}
