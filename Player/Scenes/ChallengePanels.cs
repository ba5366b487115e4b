// The Game scene's challenge panels: victory, defeat, the reward wheel and the reward popup. Each
// is active at load and hides itself in Awake.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using B = Build;

public static class ChallengePanels
{
	/// <summary>
	/// Builds the four panels under hud and stores each in its IngameUI field. The popup copies
	/// ingame.piggyBankUI, so that field must already be set when this runs.
	/// </summary>
	public static void Build(IngameUI ingame, Transform hud)
	{
		// B is the Build class through the alias, since this method's own name hides it.
		var victory = B.Node<ChallengeVictoryUI>("ChallengeVictory", hud);
		victory.menuItems = new[] { HubPrefabs.ScaleItem("Banner", victory.transform) };
		victory.particleSound = victory.gameObject.AddComponent<AudioSource>();
		victory.victorySound = victory.gameObject.AddComponent<AudioSource>();
		victory.winFlash = B.Node<ParticleSystem>("WinFlash", victory.transform);
		ingame.challengeVictoryUI = victory;

		var defeat = B.Node<ChallengeDefeatUI>("ChallengeDefeat", hud);
		defeat.menuItems = new[] { HubPrefabs.ScaleItem("Banner", defeat.transform) };
		defeat.defeatSound = defeat.gameObject.AddComponent<AudioSource>();
		ingame.challengeDefeatUI = defeat;

		var spinner = B.Node<RewardSpinnerUI>("RewardSpinner", hud);
		spinner.menuItems = new[] { HubPrefabs.ScaleItem("Frame", spinner.transform) };
		// The wheel and both spin buttons are children of the frame, so they scale with it.
		spinner.wheel = B.Node<RectTransform>("Wheel", spinner.menuItems[0].transform);
		// Four slots, Slot0 to Slot3, each a Reward with an Image on the wheel.
		spinner.slots = Enumerable.Range(0, 4).Select(i => Slot(spinner.wheel, i)).ToArray();
		spinner.spinButton = HubPrefabs.Tap(B.Node<RectTransform>("Spin", spinner.menuItems[0].transform).gameObject, spinner.Spin).gameObject;
		spinner.adSpinButton = HubPrefabs.Tap(B.Node<RectTransform>("SpinByAd", spinner.menuItems[0].transform).gameObject, spinner.TrySpinByAd).gameObject;
		spinner.spinSound = spinner.gameObject.AddComponent<AudioSource>();
		ingame.rewardSpinnerUI = spinner;

		var popup = B.Node<ChallengeRewardPopup>("RewardPopup", hud);
		popup.menuItems = new[] { HubPrefabs.ScaleItem("Frame", popup.transform) };
		popup.appearSound = popup.gameObject.AddComponent<AudioSource>();
		popup.winFlash = B.Node<ParticleSystem>("WinFlash", popup.transform);
		popup.rewardImage = B.Node<Image>("Reward", popup.menuItems[0].transform);
		popup.currencyLabel = B.Node<TextMeshProUGUI>("Amount", popup.menuItems[0].transform);
		popup.piggyBankUi = ingame.piggyBankUI;
		popup.rewardSpinnerUI = spinner;
		// Set once the popup exists, so the spinner and the popup each point at the other.
		spinner.rewardPopup = popup;
	}

	/// <summary>
	/// Makes a named child of the wheel holding a Reward, gives it an Image and returns it; i is
	/// used only in the name.
	/// </summary>
	static Reward Slot(Transform wheel, int i)
	{
		var slot = B.Node<Reward>("Slot" + i, wheel);
		slot.image = slot.gameObject.AddComponent<Image>();
		return slot;
	}
}
