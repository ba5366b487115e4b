using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ChallengeTests : EngineTest
{
	static GalaxyMapQuest Quest(string challenge)
	{
		return Engine.AllObjects().Select(g => g.GetComponent<GalaxyMapQuest>()).First(q => q != null && q.data.challengeName == challenge);
	}

	static void OpenMap()
	{
		Host.Load(R.Scene.GalaxyMap);
		Engine.Frames(90);
	}

	[Fact]
	public void TheMapUnlocksPacksFromProgressKeepsItsScrollAndStartsAChallengeForOneEnergy()
	{
		Host.Start(false);
		PlayerPrefs.SetInt("Strength", 3);
		OpenMap();
		Assert.False(Quest("Phoenix").gameObject.activeSelf);
		Assert.Equal(new Vector2(0.45f, 0.65f), GalaxyMapUI.singleton.scrollRect.normalizedPosition);

		GalaxyMapUI.singleton.scrollRect.normalizedPosition = new Vector2(0.2f, 0.8f);
		Host.Call("GalaxyMapQuest.StartChallenge");
		Assert.Equal(2, PlayerPrefs.GetInt("Strength"));
		Assert.Equal("Disco Duck", RaceManager.singleton.Challenge.challengeName);
		Engine.Frames(60);
		Assert.Equal(R.Scene.ChallengeCinematic, SceneManager.GetActiveScene().name);

		UserData.ChallengesSaveData.RewardedJunkForChallenge(RaceManager.singleton.Challenge);
		OpenMap();
		Assert.True(Quest("Phoenix").gameObject.activeSelf);
		Assert.Equal(new Vector2(0.2f, 0.8f), GalaxyMapUI.singleton.scrollRect.normalizedPosition);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheBuffedStartPlaysAnAdThenStartsTheTappedQuestWithDoubleRewardAndNoEnergyOpensTheEnergyPanel()
	{
		Host.Start(false);
		UserData.ChallengesSaveData.RewardedJunkForChallenge(GalaxyMapScene.Challenge("DiscoDuck"));
		OpenMap();
		PlayerPrefs.SetInt("Strength", 0);
		Quest("Phoenix").BuffStartChallenge();
		Quest("Phoenix").StartChallenge();
		Engine.Frames(2);
		Assert.True(GalaxyMapUI.singleton.energyBack.activeSelf);
		Assert.Null(RaceManager.singleton.Challenge);

		PlayerPrefs.SetInt("Strength", 1);
		Quest("Phoenix").BuffStartChallenge();
		Assert.Equal(1, PlayerPrefs.GetInt("Strength"));
		Engine.Frames(2);
		Assert.Equal(0, PlayerPrefs.GetInt("Strength"));
		Assert.Equal("Phoenix", RaceManager.singleton.Challenge.challengeName);
		Assert.True(RemoteConfig.singleton.doubleReward);
	}

	[Fact]
	public void AMarkerShowsOnlyTheRewardsNotYetClaimedAndItsStateIcon()
	{
		Host.Start(false);
		var duck = GalaxyMapScene.Challenge("DiscoDuck");
		UserData.ChallengesSaveData.RewardedCoinsForChallenge(duck);
		UserData.ChallengesSaveData.RewardedSpecialPaintForChallenge(duck);
		OpenMap();
		var quest = Quest("Disco Duck");
		Assert.Equal(new[] { false, true, true, false }, new[] { quest.coinFrame, quest.junkFrame, quest.characterFrame, quest.paintFrame }.Select(f => f.activeSelf));
		Assert.Equal(GalaxyMapUI.singleton.QuestIconPartial, quest.QuestIconImage.sprite);
		Assert.False(Quest("Phoenix").paintFrame.activeSelf);
		Assert.Equal(new Vector2(190, 105), quest.rewardsPanel.sizeDelta);
	}

	[Fact]
	public void TheBananaQuestShowsFromTheCountThatAnnouncesIt()
	{
		UserData.BananaCounter = GameValues.BANANA_COUNT_REQUIRED - 1;
		Host.Start(false);
		OpenMap();
		Assert.False(GalaxyMapUI.singleton.bananaQuest.activeSelf);
		UserData.BananaCounter = GameValues.BANANA_COUNT_REQUIRED;
		OpenMap();
		Assert.True(GalaxyMapUI.singleton.bananaQuest.activeSelf);
	}
}
