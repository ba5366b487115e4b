/*
 * A first start opens the tutorial race, saves a non-empty user id, selects the chicken and
 * unlocks 12 paints. A later start with the tutorial finished opens the hub and keeps both. On a
 * start, a stored trophy total is capped at 44, and unlocks follow the capped number.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

public class StartTests : EngineTest
{
	[Fact]
	public void FirstStartSavesAnIdAndTheStarterUnlocksWhichALaterStartKeeps_ItOpensTheTutorialRaceThenTheHub()
	{
		Host.Start(false);
		Assert.True(Game.singleton.tutorial);
		var id = ObscuredPrefs.GetString("userId");
		Assert.False(string.IsNullOrEmpty(id));
		Assert.Equal(Parts.Character.chicken.id, UserData.CarSetup.characterId);
		Assert.Equal(12, Unlocked.UnlockedPartsForType(PartType.Paint).Length);

		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Finish;
		Restart();
		Assert.Equal(R.Scene.PlayerShip, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(id, ObscuredPrefs.GetString("userId"));
		Assert.Equal(12, Unlocked.UnlockedPartsForType(PartType.Paint).Length);
	}

	[Fact]
	public void TrophiesAreCappedAt44OnceAndTheirUnlocksFollowTheCap()
	{
		UserData.TotalTrophies = 60;
		Host.Start(false);
		Assert.Equal(44, UserData.TotalTrophies);
		Assert.Contains(Unlocked.UnlockedPartsForType(PartType.Middle), p => p.partData.id == Parts.Middle.Tank.id);
		Assert.DoesNotContain(Unlocked.UnlockedPartsForType(PartType.Front), p => p.partData.id == Parts.Front.Dragon.id);

		// Once capped, a later start leaves a total of 60 as it is.
		UserData.TotalTrophies = 60;
		Restart();
		Assert.Equal(60, UserData.TotalTrophies);
	}
}
