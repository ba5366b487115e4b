using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reward wheel after a won challenge. Its slots hold the rewards still unclaimed; a spin
/// lands on one and hands it to the reward popup, which grants and records it. The first spin is
/// free. When the popup brings the wheel back (again), the next spin costs an ad and its reward is
/// the last one of the round.
/// </summary>
public class RewardSpinnerUI : MonoBehaviour
{
	public static RewardSpinnerUI singleton;

	public MenuScaleTween[] menuItems;
	public Transform wheel;
	public Reward[] slots;
	public GameObject spinButton;
	public GameObject adSpinButton;
	public ChallengeRewardPopup rewardPopup;
	public AudioSource spinSound;
	public float spinTime = 3f;

	List<RewardType> rewards = new List<RewardType>();
	bool visible;
	bool spinning;

	void Awake()
	{
		singleton = this;
		Disable();
	}

	void Disable()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the wheel with the rewards of RaceManager's challenge not yet claimed; with none left
	/// it stays hidden.
	/// </summary>
	public void ShowRewardSpinner(bool again)
	{
		if (visible)
		{
			return;
		}
		ChallengeData challenge = RaceManager.singleton.Challenge;
		ChallengesSaveData saves = UserData.ChallengesSaveData;
		ChallengeSaveData save = saves.ChallengeSaveDataForChallenge(challenge);
		rewards.Clear();
		if (saves.CoinRewardAvailable(challenge, save)) rewards.Add(RewardType.Coins);
		if (saves.JunkRewardAvailable(challenge, save)) rewards.Add(RewardType.Junk);
		if (saves.CharacterRewardAvailable(challenge, save)) rewards.Add(RewardType.Character);
		if (saves.SpecialPaintRewardAvailable(challenge, save)) rewards.Add(RewardType.Paint);
		if (rewards.Count == 0)
		{
			return;
		}

		visible = true;
		gameObject.SetActive(true);
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].gameObject.SetActive(i < rewards.Count);
			if (i < rewards.Count)
			{
				rewards[i].HandleVisual(slots[i].image);
			}
		}
		spinButton.SetActive(!again);
		adSpinButton.SetActive(again);
		foreach (MenuScaleTween item in menuItems)
		{
			item.startTween();
		}
	}

	/// <summary>
	/// The free spin.
	/// </summary>
	public void Spin()
	{
		if (visible && !spinning && spinButton.activeSelf)
		{
			StartSpin(false);
		}
	}

	public void TrySpinByAd()
	{
		if (visible && !spinning)
		{
			InteractiveManager.AdType = "SpinRewardWheel";
			InteractiveManager.Instance.ShowVideoAD();
		}
	}

	/// <summary>
	/// The ad was watched: the spin's reward counts as won through an ad.
	/// </summary>
	public void SpinByAd()
	{
		if (visible && !spinning)
		{
			StartSpin(true);
		}
	}

	void StartSpin(bool watchedAd)
	{
		spinning = true;
		spinButton.SetActive(false);
		adSpinButton.SetActive(false);
		spinSound.Play();

		// Three whole turns, then the picked slot comes to the top.
		int pick = Random.Range(0, rewards.Count);
		RewardType reward = rewards[pick];
		float angle = 3 * 360f + pick * 360f / rewards.Count;
		LeanTween.value(gameObject, 0, angle, spinTime).setEase(LeanTweenType.easeOutCubic).setUseEstimatedTime(true)
			.setOnUpdate((float value) => wheel.localEulerAngles = new Vector3(0, 0, -value))
			.setOnComplete(() =>
			{
				spinning = false;
				Hide();
				rewardPopup.ShowReward(reward, watchedAd);
			});
	}

	void Hide()
	{
		visible = false;
		foreach (MenuScaleTween item in menuItems)
		{
			item.reverseTween();
		}
		// A wheel shown again within the second stays up.
		Utils.DelayedBlock(() => { if (!visible) Disable(); }, 1f);
	}
}
