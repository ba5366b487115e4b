// The Game scene's challenge panels: victory, defeat, the reward wheel and the reward popup. Each
// is active at load and hides itself in Awake.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class ChallengePanels
{
	public static void Build(IngameUI ingame, Transform hud)
	{
		var victory = Add<ChallengeVictoryUI>("ChallengeVictory", hud);
		victory.menuItems = new[] { Add<MenuScaleTween>("Banner", victory.transform) };
		victory.particleSound = victory.gameObject.AddComponent<AudioSource>();
		victory.victorySound = victory.gameObject.AddComponent<AudioSource>();
		victory.winFlash = Add<ParticleSystem>("WinFlash", victory.transform);
		ingame.challengeVictoryUI = victory;

		var defeat = Add<ChallengeDefeatUI>("ChallengeDefeat", hud);
		defeat.menuItems = new[] { Add<MenuScaleTween>("Banner", defeat.transform) };
		defeat.defeatSound = defeat.gameObject.AddComponent<AudioSource>();
		ingame.challengeDefeatUI = defeat;

		var spinner = Add<RewardSpinnerUI>("RewardSpinner", hud);
		spinner.menuItems = new[] { Add<MenuScaleTween>("Frame", spinner.transform) };
		spinner.wheel = Add<RectTransform>("Wheel", spinner.menuItems[0].transform);
		spinner.slots = Enumerable.Range(0, 4).Select(i => Slot(spinner.wheel, i)).ToArray();
		spinner.spinButton = Add<RectTransform>("Spin", spinner.menuItems[0].transform).gameObject;
		spinner.adSpinButton = Add<RectTransform>("SpinByAd", spinner.menuItems[0].transform).gameObject;
		spinner.spinSound = spinner.gameObject.AddComponent<AudioSource>();
		ingame.rewardSpinnerUI = spinner;

		var popup = Add<ChallengeRewardPopup>("RewardPopup", hud);
		popup.menuItems = new[] { Add<MenuScaleTween>("Frame", popup.transform) };
		popup.appearSound = popup.gameObject.AddComponent<AudioSource>();
		popup.winFlash = Add<ParticleSystem>("WinFlash", popup.transform);
		popup.rewardImage = Add<Image>("Reward", popup.menuItems[0].transform);
		popup.currencyLabel = Add<TextMeshProUGUI>("Amount", popup.menuItems[0].transform);
		popup.piggyBankUi = ingame.piggyBankUI;
		popup.rewardSpinnerUI = spinner;
		spinner.rewardPopup = popup;
	}

	static Reward Slot(Transform wheel, int i)
	{
		var slot = Add<Reward>("Slot" + i, wheel);
		slot.image = slot.gameObject.AddComponent<Image>();
		return slot;
	}

	static T Add<T>(string name, Transform parent) where T : Component
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
