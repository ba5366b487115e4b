// The Game scene: the race. Game and its four track generators, the camera rig, the battle, audio,
// background and weather systems, the player's car and the in-race UI, with the references the
// scene file held.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class GameScene
{
	public static void Build()
	{
		LayerMatrix();

		// Game wakes first: the car's controls and the shop buttons read it in their Awake.
		var game = global::Build.Add<Game>("Game");
		game.repairRaycastLayerMask = R.Layer.GroundMask;
		game.finaleCheerSource = game.gameObject.AddComponent<AudioSource>();
		var battle = global::Build.Add<BattleSystem>("BattleSystem");
		game.audioSystem = ExtrasPrefabs.AudioSystem(null);
		Background();
		Weather();

		var rig = global::Build.Object("CameraRig");
		var follow = rig.AddComponent<ObjectFollow>();
		follow.distance = 12;
		follow.currentOffset = new Vector3(3, 1, 0);
		var carCamera = global::Build.Add<CarFollowCamera>("CarFollowCamera", rig.transform);
		carCamera.heightRaycastLayers = R.Layer.GroundMask;
		var camera = global::Build.Add<Camera>("Main Camera", carCamera.transform);
		camera.tag = R.Tag.MainCamera;
		camera.gameObject.AddComponent<Shakr>();

		var car = RacePrefabs.Car(global::Build.Object("PlayerCar"), true);
		game.playerCar = car;
		var playerCamera = rig.AddComponent<PlayerCamera>();
		playerCamera.cameraObjectFollow = follow;
		playerCamera.carFollowCamera = carCamera;
		playerCamera.carToFollow = car;
		playerCamera.cam = camera;
		playerCamera.mainCameraGameParent = carCamera.transform;
		game.playerCamera = playerCamera;

		// The car drops 340 onto the entry part, or starts just over it on a replayed track.
		var start = global::Build.Object("PlayerStart").transform;
		start.position = new Vector3(5, 341, 0);
		var track = global::Build.Object("Track");
		var canvas = Canvas();
		var lakitu = UI.Laki2(canvas);
		game.gameTrackGen = Generator<GameTrackGenerator>(car, start, track);
		game.gameTrackGen.lakitu = lakitu;
		game.gameTrackGen.checkpointCurve = AnimationCurve.Linear(0, 0, 1, 1);
		game.tutorialTrackGen = Generator<TutorialTrackGenerator>(car, start, track);
		// The tutorial's car stands on its first straight, where it waits through the intro.
		game.tutorialTrackGen.playerStartTransform = global::Build.Object("TutorialStart").transform;
		game.tutorialTrackGen.playerStartTransform.position = new Vector3(5, 1.2f, 0);
		game.challengeTrackGen = Generator<ChallengeTrackGenerator>(car, start, track);
		game.challengeTrackGen.lakitu = lakitu;
		game.challengeTrackGen.games = game;
		game.bossTrackGen = Generator<BossBattleTrackGenerator>(car, start, track);
		game.bossTrackGen.bossPrefab = Resources.Load<GameObject>(ChallengePrefabs.Boss);

		game.dropship = global::Build.Object("Dropship");
		game.dropship.AddComponent<AudioSource>();
		game.dropshipCameraTarget = global::Build.Object("DropshipCameraTarget");

		var ui = UI.Ingame(canvas, game, car);
		game.inGameUI = ui.ingame;
		game.endGameUI = ui.endButtons;
		ui.photoMode.screenshotCam = camera;

		battle.audioSource = battle.gameObject.AddComponent<AudioSource>();
		battle.audioSystem = game.audioSystem;
		battle.cameraTarget = global::Build.Object("BattleCameraTarget");
		battle.obstructionLayerMask = R.Layer.GroundMask;
		battle.uiCrosshairParent = ui.crosshairs;
	}

	static Transform Canvas()
	{
		var canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
		canvas.gameObject.AddComponent<Canvas>();
		return canvas;
	}

	/// <summary>The project's layer collision matrix: cars pass through each other, bullets through
	/// bullets, and a rival's aggro trigger meets only cars.</summary>
	static void LayerMatrix()
	{
		int car = LayerMask.NameToLayer(R.Layer.Car), bullets = LayerMask.NameToLayer(R.Layer.Bullets), aggro = LayerMask.NameToLayer(R.Layer.CombatTarget);
		Physics2D.IgnoreLayerCollision(car, car);
		Physics2D.IgnoreLayerCollision(bullets, bullets);
		for (int layer = 0; layer < 32; layer++)
			Physics2D.IgnoreLayerCollision(aggro, layer, layer != car);
	}

	static T Generator<T>(CarControl car, Transform start, GameObject track) where T : TrackGenerator
	{
		var generator = global::Build.Add<T>(typeof(T).Name);
		generator.activeGeneratedTracks = new List<GeneratedTrack>();
		generator.playerCar = car;
		generator.playerStartTransform = start;
		generator.trackParent = track;
		return generator;
	}

	static void Background()
	{
		var background = global::Build.Add<BackgroundSystem>("BackgroundSystem");
		background.colors = new Dictionary<TrackEnvironment, Color> {
			{ TrackEnvironment.Desert, new Color(0.98f, 0.8f, 0.55f) },
			{ TrackEnvironment.Snow, new Color(0.75f, 0.88f, 0.97f) },
			{ TrackEnvironment.Jungle, new Color(0.55f, 0.8f, 0.6f) },
			{ TrackEnvironment.Fire, new Color(0.45f, 0.15f, 0.1f) },
		};
	}

	static void Weather()
	{
		var weather = global::Build.Add<WeatherSystem>("WeatherSystem");
		weather.sandStorm = global::Build.Object("SandStorm", weather.transform);
		weather.rain = global::Build.Object("Rain", weather.transform);
		weather.godRays = global::Build.Object("GodRays", weather.transform);
	}

	/// <summary>The in-race canvas and its panels.</summary>
	static class UI
	{
		public struct Made { public IngameUI ingame; public EndGameButtonsUI endButtons; public PhotoModeUI photoMode; public RectTransform crosshairs; }

		static GameObject Node(string name, Transform parent, bool active = true)
		{
			var go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent, false);
			if (!active) go.SetActive(false);
			return go;
		}

		static T Add<T>(string name, Transform parent) where T : Component { return Node(name, parent).AddComponent<T>(); }

		static TextMeshProUGUI Label(string name, Transform parent) { return Add<TextMeshProUGUI>(name, parent); }

		/// <summary>Slides in from 300 below over 0.3 s, back in 0.2 s.</summary>
		static MenuTween Tween(string name, Transform parent)
		{
			var tween = Add<MenuTween>(name, parent);
			tween.startPosition = new Vector3(0, -300);
			tween.duration = 0.3f;
			tween.backDuration = 0.2f;
			tween.easingType = LeanTweenType.easeOutQuad;
			tween.easingTypeReverse = LeanTweenType.easeInQuad;
			return tween;
		}

		static MenuTween[] Tweens(Transform parent, params string[] names) { return names.Select(n => Tween(n, parent)).ToArray(); }

		/// <summary>Grows from nothing over 0.3 s, shrinks back in 0.2 s.</summary>
		static MenuScaleTween Scale(string name, Transform parent)
		{
			var tween = Add<MenuScaleTween>(name, parent);
			tween.startScale = Vector3.zero;
			tween.endScale = Vector3.one;
			tween.duration = 0.3f;
			tween.backDuration = 0.2f;
			tween.easingType = LeanTweenType.easeOutQuad;
			tween.easingTypeReverse = LeanTweenType.easeInQuad;
			return tween;
		}

		static MenuScaleTween[] Scales(Transform parent, params string[] names) { return names.Select(n => Scale(n, parent)).ToArray(); }

		public static Laki2UI Laki2(Transform canvas)
		{
			var lakitu = Add<Laki2UI>("Lakitu", canvas);
			lakitu.menuItems = Tweens(lakitu.transform, "Announcer");
			return lakitu;
		}

		public static Made Ingame(Transform canvas, Game game, CarControl car)
		{
			var made = new Made();
			// Everything but photo mode, which hides it.
			var hud = Node("HUD", canvas).transform;
			var ingame = hud.gameObject.AddComponent<IngameUI>();
			made.ingame = ingame;

			ingame.gameplayPanel = Gameplay(hud);
			ingame.piggyBankUI = PiggyBank(hud);
			ingame.lvlProgressPanel = Add<LevelProgressUI>("LevelProgress", hud);
			ingame.lvlProgressPanel.progress = Add<Slider>("Bar", ingame.lvlProgressPanel.transform);
			ingame.progressBarPanel = ProgressBar(hud);
			ingame.checkpointUI = CheckPoint(hud, ingame.piggyBankUI);
			ingame.warningUI = Add<WarningUI>("Warning", hud);
			ingame.warningUI.warningSound = ingame.warningUI.gameObject.AddComponent<AudioSource>();
			ingame.finishUI = Finish(hud);
			made.endButtons = Add<EndGameButtonsUI>("EndGameButtons", hud);
			made.endButtons.menuItems = Tweens(made.endButtons.transform, "Retry", "Ship", "Garage");
			made.endButtons.doubleReward = Node("DoubleReward", made.endButtons.transform, false);
			ingame.endBuyPanel = BuyButtons(hud, car);
			ingame.reviveUI = Add<ReviveUI>("Revive", hud);
			ingame.reviveUI.menuItems = Tweens(ingame.reviveUI.transform, "ReviveButton");
			var repair = Add<RepairUI>("Repair", hud);
			repair.menuItems = Tweens(repair.transform, "RetryButton");
			ingame.reviveUI.repairUI = repair;
			ingame.challengerUI = Challenger(hud);
			ingame.ghostLabelUI = GhostLabel(hud);
			ingame.touchIcon = Touch(hud);
			ingame.dialog = Dialog(hud, ingame.touchIcon);
			ingame.trackIntro = Tween("TrackIntro", hud);
			ingame.trackIntroLabel = Label("Title", ingame.trackIntro.transform);
			ingame.trophyCountLabel = Label("TrophyCount", ingame.finishUI.transform);
			ChallengePanels.Build(ingame, hud);

			var splash = Add<SplashLabel>("SplashLabel", hud);
			splash.label = splash.gameObject.AddComponent<TextMeshProUGUI>();
			var debug = Add<DebugUI>("DebugUI", hud);
			debug.text = debug.gameObject.AddComponent<SuperTextMesh>();
			var restore = Add<RestoreCar>("RestoreCar", hud);
			restore.schedule = Label("Schedule", restore.transform);
			restore.combatTarget = car.combatTarget;
			made.crosshairs = Node("Crosshairs", hud).GetComponent<RectTransform>();

			made.photoMode = PhotoMode(canvas, hud.gameObject);
			ingame.pausePanel = Add<PauseUI>("Pause", canvas);
			ingame.pausePanel.menuItems = Tweens(ingame.pausePanel.transform, "Resume", "PhotoMode", "Restart", "Quit");
			ExtrasPrefabs.Label("Title", ingame.pausePanel.transform, LocaleKey.PauseScreenTitle);
			ingame.pausePanel.photoModeUI = made.photoMode;
			return made;
		}

		static GameplayUI Gameplay(Transform hud)
		{
			var gameplay = Add<GameplayUI>("Gameplay", hud);
			var t = gameplay.transform;
			gameplay.coinCounterTween = Tween("CoinFrame", t);
			gameplay.coinCounter = Label("Coins", gameplay.coinCounterTween.transform);
			gameplay.coinSprite = Add<Image>("CoinIcon", gameplay.coinCounterTween.transform);
			gameplay.stopWatchTween = Tween("StopWatch", t);
			gameplay.times = Enumerable.Range(0, 7).Select(i => Add<Image>("Digit" + i, gameplay.stopWatchTween.transform)).ToArray();
			gameplay.numbers = Enumerable.Range(0, 10).Select(i => Resources.Load<Sprite>("Textures/UI/Numbers/" + i)).ToArray();
			gameplay.pauseTween = Tween("PauseButton", t);
			gameplay.flipCountLabelTween = Tween("FlipCount", t);
			gameplay.flipCountLabel = Label("Label", gameplay.flipCountLabelTween.transform);
			gameplay.positionLabel = Label("Position", t);
			gameplay.buffImage = Node("Buff", t, false);
			gameplay.buffPanel = Node("BuffPanel", t, false);
			return gameplay;
		}

		static PiggyBankUI PiggyBank(Transform hud)
		{
			var piggy = Add<PiggyBankUI>("PiggyBank", hud);
			piggy.bankTween = Tween("Bank", piggy.transform);
			piggy.coinLabel = Label("Coins", piggy.bankTween.transform);
			piggy.shopButton = Node("ShopButton", piggy.transform, false);
			return piggy;
		}

		static ProgressBarUI ProgressBar(Transform hud)
		{
			var bar = Add<ProgressBarUI>("ProgressBar", hud);
			var t = bar.transform;
			bar.menuItems = Scales(t, "Time", "Wallet", "Bank");
			bar.timePopup = Label("TimeLabel", bar.menuItems[0].transform);
			bar.tempCoins = Label("WalletLabel", bar.menuItems[1].transform);
			bar.bankCoins = Label("BankLabel", bar.menuItems[2].transform);
			bar.timeSplitTween = Scale("Split", t);
			bar.timeSplitPopup = Label("SplitLabel", bar.timeSplitTween.transform);
			bar.coinTransfer = Add<ParticleSystem>("CoinTransfer", t);
			bar.bankingSound = bar.gameObject.AddComponent<AudioSource>();
			return bar;
		}

		static CheckPointUI CheckPoint(Transform hud, PiggyBankUI piggy)
		{
			var check = Add<CheckPointUI>("CheckPoint", hud);
			var t = check.transform;
			check.pigPanel = piggy;
			check.menuItems = Tweens(t, "Unlock", "Title", "Pay");
			check.unlockItems = Tweens(t, "Continue", "Skipped", "Shop", "Garage");
			check.checkPointTitle = Label("TitleLabel", check.menuItems[1].transform);
			check.stopwatchText = Label("Stopwatch", check.menuItems[1].transform);
			check.checkpointCostLabel = Label("Cost", check.menuItems[2].transform);
			check.unlockedText = Scale("Unlocked", t);
			check.unlockFX = Add<ParticleSystem>("UnlockFX", t);
			check.unlockFX2 = Add<ParticleSystem>("UnlockFX2", t);
			check.checkPointUnlockSound = check.gameObject.AddComponent<AudioSource>();
			check.freeCheckpointsButton = Node("FreeUnlock", check.menuItems[2].transform, false);
			return check;
		}

		static FinishUI Finish(Transform hud)
		{
			var finish = Add<FinishUI>("Finish", hud);
			var t = finish.transform;
			finish.menuItems = Scales(t, "Trophy", "Time", "Position");
			finish.bonusItems = Scales(t, "Bonus");
			finish.trophyImage = Add<Image>("TrophyImage", finish.menuItems[0].transform);
			finish.timeText = Label("TimeLabel", finish.menuItems[1].transform);
			finish.positionText = Label("PositionLabel", finish.menuItems[2].transform);
			finish.victoryBonusReward = Label("BonusLabel", finish.bonusItems[0].transform);
			finish.trophyParticles = Add<ParticleSystem>("TrophyParticles", t);
			finish.shineRing = Add<ParticleSystem>("ShineRing", t);
			finish.inverseRing = Add<ParticleSystem>("InverseRing", t);
			finish.dimmer = HubPrefabs.Dimmer(hud);
			finish.finishSound = finish.gameObject.AddComponent<AudioSource>();
			finish.bonusSound = finish.gameObject.AddComponent<AudioSource>();
			return finish;
		}

		static BuyButtons BuyButtons(Transform hud, CarControl car)
		{
			var buy = Add<BuyButtons>("BuyButtons", hud);
			var t = buy.transform;
			buy.freeGiftButton = Scale("FreeGift", t);
			buy.lootBoxButton = Scale("LootBox", t);
			buy.lootcratePriceLabel = Label("Price", buy.lootBoxButton.transform);
			buy.garageButton = Scale("Garage", t);
			buy.restoreButton = Scale("Restore", t);
			buy.unlockCheckpointsButton = Scale("UnlockCheckpoints", t);
			buy.menuItems = new[] { buy.lootBoxButton, buy.garageButton, buy.restoreButton, buy.unlockCheckpointsButton };
			buy.combatTarget = car.combatTarget;
			return buy;
		}

		static ChallengerWarningUI Challenger(Transform hud)
		{
			var challenger = Add<ChallengerWarningUI>("ChallengerWarning", hud);
			challenger.dimmer = HubPrefabs.Dimmer(hud);
			challenger.menuItems = Scales(challenger.transform, "Popup");
			challenger.warningSound = challenger.gameObject.AddComponent<AudioSource>();
			return challenger;
		}

		static GhostLabelUI GhostLabel(Transform hud)
		{
			var ghost = Add<GhostLabelUI>("GhostLabel", hud);
			ghost.nameTag = Add<ObjectFollowUI>("NameTag", ghost.transform);
			ghost.nameLabel = Add<Text>("Name", ghost.nameTag.transform);
			ghost.ghostIcon = Add<Image>("Icon", ghost.nameTag.transform);
			ghost.pointerFollow = Add<ObjectFollowUI>("Pointer", ghost.transform);
			ghost.driverPortrait = Add<Image>("Portrait", ghost.pointerFollow.transform);
			return ghost;
		}

		static TouchIcons Touch(Transform hud)
		{
			var touch = Add<TouchIcons>("TouchIcons", hud);
			touch.tapHand = Node("TapHand", touch.transform, false);
			touch.holdHand = Node("HoldHand", touch.transform, false);
			return touch;
		}

		static Dialog Dialog(Transform hud, TouchIcons touch)
		{
			var dialog = Add<Dialog>("Dialog", hud);
			dialog.dialogFrame = Tween("Frame", dialog.transform);
			dialog.dialogText = Add<TMPReadText>("Text", dialog.dialogFrame.transform);
			dialog.dialogText.label = dialog.dialogText.gameObject.AddComponent<TextMeshProUGUI>();
			dialog.portrait = Tween("Portrait", dialog.transform);
			dialog.touchIcon = touch;
			dialog.audioSource = dialog.gameObject.AddComponent<AudioSource>();
			dialog.touchBlocker = Add<Image>("TouchBlocker", dialog.transform);
			return dialog;
		}

		static PhotoModeUI PhotoMode(Transform canvas, GameObject hud)
		{
			var photo = Add<PhotoModeUI>("PhotoMode", canvas);
			var t = photo.transform;
			photo.gameObject.AddComponent<AudioSource>();
			photo.menuItems = Tweens(t, "Back", "Frame");
			photo.flashCanvasGroup = Add<CanvasGroup>("Flash", t);
			photo.photoModeParent = global::Build.Object("PhotoModeParent");
			photo.polaroidTween = Scale("Polaroid", t);
			photo.polaroidImage = Add<RawImage>("Photo", photo.polaroidTween.transform);
			photo.shareUiTween = Tween("Share", t);
			photo.takePictureButtonTween = Tween("TakePicture", t);
			photo.watermarkCanvas = Node("Watermark", canvas);
			photo.watermarkRWSprite = Add<Image>("Logo", photo.watermarkCanvas.transform);
			photo.uiParentExceptPHotoMode = hud;
			return photo;
		}
	}
}
