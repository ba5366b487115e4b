// Each test starts a fresh engine over a fresh, empty data folder, as a first start of the game;
// the ways of playing that the tests share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Object = UnityEngine.Object;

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

	protected static Game game { get { return Game.singleton; } }
	protected static CarControl car { get { return Game.singleton.playerCar; } }
	protected static T Live<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	/// <summary>A player past the tutorial opens today's race.</summary>
	protected static void OpenRace(bool editor = false)
	{
		Host.Start(editor);
		UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
		Host.Load(R.Scene.Game);
	}

	bool holding;
	/// <summary>The dialog lines read out while playing.</summary>
	protected readonly List<string> said = new List<string>();

	protected static Crosshair ShownCrosshair()
	{
		return Object.FindObjectsOfType<Crosshair>().FirstOrDefault(c => c.state == Crosshair.State.Shown);
	}

	/// <summary>Runs frames until done as a player plays: reads each dialog line and taps on, jumps
	/// the warned obstacle or a rock just ahead, taps a crosshair that shows (when fighting) and, in
	/// a battle, taps on the enemy to shoot.</summary>
	protected bool Play(Func<bool> done, int maxSeconds, bool fight = false)
	{
		for (int frame = 0; frame < maxSeconds * 60; frame++)
		{
			if (done()) return true;
			var dialog = game.inGameUI.dialog;
			if (game.menuState == MenuState.Dialog && frame % 10 == 0)
			{
				if (!dialog.dialogText.reading) said.Add(dialog.dialogText.label.text);
				Host.Call("Dialog.Tap");
			}
			if (game.menuState == MenuState.Game && !Game.battleSystem.inBattle)
			{
				bool obstacle = game.inGameUI.warningUI.gameObject.activeSelf
					|| Object.FindObjectsOfType<Obstacle>().Any(o => o.transform.position.x - car.position.x > 0 && o.transform.position.x - car.position.x < 9);
				if (!holding && obstacle && car.isGrounded) Touch(EasyTouch.EvtType.On_TouchStart);
				else if (holding && !car.jumpInput) Touch(EasyTouch.EvtType.On_TouchUp);
				if (fight && frame % 30 == 0 && ShownCrosshair() != null) Host.Call("CrosshairButton.OnPointerDown");
			}
			else if (Game.battleSystem.inBattle && frame % 20 == 0)
			{
				var enemy = Object.FindObjectsOfType<ComputerControl>().Where(c => c.enabled && !c.car.combatTarget.crashed)
					.OrderBy(c => Mathf.Abs(c.car.position.x - car.position.x)).FirstOrDefault();
				if (enemy != null) EasyTouch.Fire(new Gesture { type = EasyTouch.EvtType.On_TouchStart, startPosition = Camera.main.WorldToScreenPoint(enemy.car.body.transform.position) });
			}
			else if (Game.battleSystem.inBattle && frame % 20 == 1) EasyTouch.Fire(new Gesture { type = EasyTouch.EvtType.On_TouchUp });
			Engine.Frame();
		}
		return done();
	}

	protected void Touch(EasyTouch.EvtType type)
	{
		holding = type == EasyTouch.EvtType.On_TouchStart;
		EasyTouch.Fire(new Gesture { type = type });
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
