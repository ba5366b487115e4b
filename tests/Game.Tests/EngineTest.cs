// Each test starts a fresh engine over a fresh, empty data folder, as a first start of the game.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
	protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataFolder);
		Engine.Reset();
		PlayerPrefs.Reload();
		UserData.ResetCache();
	}

	/// <summary>Starts the game for a player whose tutorial race is behind: it opens on the hub.</summary>
	protected static void StartOnTheHub()
	{
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Finish;
		Host.Start(false);
	}

	/// <summary>Quits and starts the program again over the same saved data.</summary>
	protected void Restart()
	{
		Host.Quit();
		Engine.Reset();
		PlayerPrefs.Reload();
		UserData.ResetCache();
		Host.Start(false);
	}

	public void Dispose()
	{
		Engine.Reset();
		PlayerPrefs.Reload();
		if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
	}
}
