// The Game scene: the race. Game and its four track generators, the camera rig, the battle, audio,
// background and weather systems, the player's car and the in-race UI, with the references the
// scene file held.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using B = Build;

public static class GameScene
{
	/// <summary>
	/// Builds the race scene top to bottom, storing each piece in a Game field as it goes. Later
	/// steps read what earlier ones made: the camera and the generators need the car, the
	/// generators need the start and Track objects, and the battle needs the crosshairs that
	/// UI.Ingame returns.
	/// </summary>
	public static void Build()
	{
		// The collision rules are global to Physics2D, so they hold for every object built after
		// them.
		LayerMatrix();

		// Game wakes first: the car's controls and the shop buttons read it in their Awake.
		var game = global::Build.Add<Game>("Game");
		game.repairRaycastLayerMask = R.Layer.GroundMask;
		game.finaleCheerSource = game.gameObject.AddComponent<AudioSource>();
		var battle = global::Build.Add<BattleSystem>("BattleSystem");
		game.audioSystem = ExtrasPrefabs.AudioSystem(null);
		Background();
		Weather();

		// CameraRig holds CarFollowCamera, which holds Main Camera, so any movement of the rig or
		// the follow camera carries the camera with it.
		var rig = global::Build.Object("CameraRig");
		var follow = rig.AddComponent<ObjectFollow>();
		follow.distance = 12;
		follow.currentOffset = new Vector3(3, 1, 0);
		var carCamera = global::Build.Add<CarFollowCamera>("CarFollowCamera", rig.transform);
		carCamera.heightRaycastLayers = R.Layer.GroundMask;
		var camera = global::Build.Add<Camera>("Main Camera", carCamera.transform);
		camera.tag = R.Tag.MainCamera;
		camera.gameObject.AddComponent<Shakr>();

		// The same car goes to the camera, every generator and the UI, so it has to exist before
		// all of them.
		var car = RacePrefabs.Car(global::Build.Object("PlayerCar"), true);
		game.playerCar = car;
		var playerCamera = rig.AddComponent<PlayerCamera>();
		playerCamera.cameraObjectFollow = follow;
		playerCamera.carFollowCamera = carCamera;
		playerCamera.carToFollow = car;
		playerCamera.cam = camera;
		// The camera's game parent is the follow camera's transform, the Main Camera's own parent.
		playerCamera.mainCameraGameParent = carCamera.transform;
		game.playerCamera = playerCamera;

		// The car drops 340 onto the entry part, or starts just over it on a replayed track.
		var start = global::Build.Object("PlayerStart").transform;
		// Its x of 5 matches TutorialStart's below.
		start.position = new Vector3(5, 341, 0);
		// Track, the start and the car are shared by all four generators through Generator.
		var track = global::Build.Object("Track");
		var canvas = Canvas();
		// One Laki2UI announcer is handed to both the main and the challenge generator.
		var lakitu = UI.Laki2(canvas);
		game.gameTrackGen = Generator<GameTrackGenerator>(car, start, track);
		game.gameTrackGen.lakitu = lakitu;
		// A linear curve from (0,0) to (1,1) returns its input, so 0.25 gives 0.25.
		game.gameTrackGen.checkpointCurve = AnimationCurve.Linear(0, 0, 1, 1);
		game.tutorialTrackGen = Generator<TutorialTrackGenerator>(car, start, track);
		// The tutorial's car stands on its first straight, where it waits through the intro.
		game.tutorialTrackGen.playerStartTransform = global::Build.Object("TutorialStart").transform;
		game.tutorialTrackGen.playerStartTransform.position = new Vector3(5, 1.2f, 0);
		// The challenge generator also gets Game itself through games.
		game.challengeTrackGen = Generator<ChallengeTrackGenerator>(car, start, track);
		game.challengeTrackGen.lakitu = lakitu;
		game.challengeTrackGen.games = game;
		game.bossTrackGen = Generator<BossBattleTrackGenerator>(car, start, track);
		// Loaded from Resources while the scene is built; a path with no asset leaves bossPrefab
		// null.
		game.bossTrackGen.bossPrefab = Resources.Load<GameObject>(ChallengePrefabs.Boss);

		game.dropship = global::Build.Object("Dropship");
		game.dropship.AddComponent<AudioSource>();
		game.dropshipCameraTarget = global::Build.Object("DropshipCameraTarget");

		// UI.Ingame returns a Made struct because Game, the photo mode and the battle each need a
		// different piece of what it builds.
		var ui = UI.Ingame(canvas, game, car);
		game.inGameUI = ui.ingame;
		game.endGameUI = ui.endButtons;
		// Photo mode takes its screenshots through the main camera.
		ui.photoMode.screenshotCam = camera;

		// The battle is wired last because its crosshair parent exists only once UI.Ingame has
		// run.
		battle.audioSource = battle.gameObject.AddComponent<AudioSource>();
		battle.audioSystem = game.audioSystem;
		battle.cameraTarget = global::Build.Object("BattleCameraTarget");
		battle.obstructionLayerMask = R.Layer.GroundMask;
		battle.uiCrosshairParent = ui.crosshairs;
	}

	/// <summary>
	/// Passing typeof(RectTransform) to the GameObject constructor gives the root a RectTransform
	/// instead of a plain Transform, before the Canvas is added.
	/// </summary>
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
		// NameToLayer gives -1 for a layer name the project does not define.
		int car = LayerMask.NameToLayer(R.Layer.Car), bullets = LayerMask.NameToLayer(R.Layer.Bullets), aggro = LayerMask.NameToLayer(R.Layer.CombatTarget);
		Physics2D.IgnoreLayerCollision(car, car);
		Physics2D.IgnoreLayerCollision(bullets, bullets);
		// The third argument is false only for the car layer, so the aggro layer ignores every
		// layer, itself included, except cars; with car at 8, only the pair (aggro, 8) keeps
		// colliding.
		for (int layer = 0; layer < 32; layer++)
			Physics2D.IgnoreLayerCollision(aggro, layer, layer != car);
	}

	/// <summary>
	/// Adds T on an object named after the type, for example GameTrackGenerator, and gives it an
	/// empty list of active tracks plus the shared car, start and parent; callers set their own
	/// extra fields afterwards.
	/// </summary>
	static T Generator<T>(CarControl car, Transform start, GameObject track) where T : TrackGenerator
	{
		var generator = global::Build.Add<T>(typeof(T).Name);
		generator.activeGeneratedTracks = new List<GeneratedTrack>();
		generator.playerCar = car;
		generator.playerStartTransform = start;
		generator.trackParent = track;
		return generator;
	}

	/// <summary>
	/// One background colour for each of the four environments, as RGB from 0 to 1 with alpha 1.
	/// </summary>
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

	/// <summary>
	/// The three effect objects are children of the weather system, which keeps them as references.
	/// </summary>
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
		/// <summary>
		/// Carries the pieces that Build wires into Game, the photo mode camera and the battle
		/// after Ingame returns.
		/// </summary>
		public struct Made { public IngameUI ingame; public EndGameButtonsUI endButtons; public PhotoModeUI photoMode; public RectTransform crosshairs; }

		static TextMeshProUGUI Label(string name, Transform parent) { return B.Node<TextMeshProUGUI>(name, parent); }

		/// <summary>Slides in from 300 below over 0.3 s, back in 0.2 s.</summary>
		static MenuTween Tween(string name, Transform parent)
		{
			var tween = B.Node<MenuTween>(name, parent);
			tween.startPosition = new Vector3(0, -300);
			tween.duration = 0.3f;
			tween.backDuration = 0.2f;
			tween.easingType = LeanTweenType.easeOutQuad;
			tween.easingTypeReverse = LeanTweenType.easeInQuad;
			return tween;
		}

		/// <summary>
		/// One slide-in tween per name, kept in argument order, so callers index the array by that
		/// order (Retry is 0, Ship 1, Garage 2).
		/// </summary>
		static MenuTween[] Tweens(Transform parent, params string[] names) { return names.Select(n => Tween(n, parent)).ToArray(); }

		/// <summary>Grows from nothing over 0.3 s, shrinks back in 0.2 s.</summary>
		static MenuScaleTween Scale(string name, Transform parent)
		{
			var tween = B.Node<MenuScaleTween>(name, parent);
			tween.startScale = Vector3.zero;
			tween.endScale = Vector3.one;
			tween.duration = 0.3f;
			tween.backDuration = 0.2f;
			tween.easingType = LeanTweenType.easeOutQuad;
			tween.easingTypeReverse = LeanTweenType.easeInQuad;
			return tween;
		}

		/// <summary>
		/// Grow-in tweens made the same way, one per name, in argument order.
		/// </summary>
		static MenuScaleTween[] Scales(Transform parent, params string[] names) { return names.Select(n => Scale(n, parent)).ToArray(); }

		/// <summary>
		/// The announcer child is the Laki2UI's only menu item.
		/// </summary>
		public static Laki2UI Laki2(Transform canvas)
		{
			var lakitu = B.Node<Laki2UI>("Lakitu", canvas);
			lakitu.menuItems = Tweens(lakitu.transform, "Announcer");
			return lakitu;
		}

		/// <summary>
		/// Order matters here where one panel reads another: piggyBankUI comes before the
		/// checkpoint and the challenge panels, the checkpoint and the buy buttons come before the
		/// garage tap that links them, and the photo mode comes before the pause panel that holds
		/// it.
		/// </summary>
		public static Made Ingame(Transform canvas, Game game, CarControl car)
		{
			var made = new Made();
			// Everything but photo mode, which hides it.
			var hud = B.Node("HUD", canvas).transform;
			var ingame = hud.gameObject.AddComponent<IngameUI>();
			made.ingame = ingame;

			ingame.gameplayPanel = Gameplay(hud);
			ingame.piggyBankUI = HubPrefabs.PiggyBank(hud);
			ingame.lvlProgressPanel = B.Node<LevelProgressUI>("LevelProgress", hud);
			ingame.lvlProgressPanel.progress = B.Node<Slider>("Bar", ingame.lvlProgressPanel.transform);
			ingame.progressBarPanel = ProgressBar(hud);
			ingame.checkpointUI = CheckPoint(hud, ingame);
			ingame.warningUI = B.Node<WarningUI>("Warning", hud);
			ingame.warningUI.warningSound = ingame.warningUI.gameObject.AddComponent<AudioSource>();
			ingame.finishUI = Finish(hud);
			made.endButtons = B.Node<EndGameButtonsUI>("EndGameButtons", hud);
			made.endButtons.menuItems = Tweens(made.endButtons.transform, "Retry", "Ship", "Garage");
			// Indexes follow the names above: 0 Retry, 1 Ship, 2 Garage.
			HubPrefabs.Tap(made.endButtons.menuItems[0].gameObject, ingame.RestartScene);
			HubPrefabs.Tap(made.endButtons.menuItems[1].gameObject, ingame.GoToShip);
			HubPrefabs.Tap(made.endButtons.menuItems[2].gameObject, ingame.GoToGarage);
			made.endButtons.doubleReward = HubPrefabs.Button("DoubleReward", made.endButtons.transform, game.TryGetCoinInEnd, false).gameObject;
			ingame.endBuyPanel = BuyButtons(hud, car);
			// The checkpoint's garage keeps the race, as the shop row's does.
			HubPrefabs.Tap(ingame.checkpointUI.unlockItems[3].gameObject, ingame.endBuyPanel.GoToGarage);
			ingame.reviveUI = B.Node<ReviveUI>("Revive", hud);
			ingame.reviveUI.menuItems = Tweens(ingame.reviveUI.transform, "ReviveButton");
			HubPrefabs.Tap(ingame.reviveUI.menuItems[0].gameObject, ingame.reviveUI.Revive);
			var repair = B.Node<RepairUI>("Repair", hud);
			repair.menuItems = Tweens(repair.transform, "RetryButton");
			HubPrefabs.Tap(repair.menuItems[0].gameObject, repair.Retry);
			// The revive panel is given the repair panel built just above it.
			ingame.reviveUI.repairUI = repair;
			ingame.challengerUI = Challenger(hud);
			ingame.ghostLabelUI = GhostLabel(hud);
			ingame.dialog = HubPrefabs.Dialog(hud);
			// The in-race touch icon is the dialog's own.
			ingame.touchIcon = ingame.dialog.touchIcon;
			ingame.trackIntro = Tween("TrackIntro", hud);
			ingame.trackIntroLabel = Label("Title", ingame.trackIntro.transform);
			// This label sits inside the finish panel, so finishUI has to be built first.
			ingame.trophyCountLabel = Label("TrophyCount", ingame.finishUI.transform);
			// Runs after piggyBankUI is set, because the reward popup copies it.
			ChallengePanels.Build(ingame, hud);

			var splash = B.Node<SplashLabel>("SplashLabel", hud);
			splash.label = splash.gameObject.AddComponent<TextMeshProUGUI>();
			var debug = B.Node<DebugUI>("DebugUI", hud);
			debug.text = debug.gameObject.AddComponent<SuperTextMesh>();
			var restore = B.Node<RestoreCar>("RestoreCar", hud);
			restore.schedule = Label("Schedule", restore.transform);
			// RestoreCar and BuyButtons both take the car's combatTarget, so the car must be built
			// before Ingame runs.
			restore.combatTarget = car.combatTarget;
			made.crosshairs = B.Node<RectTransform>("Crosshairs", hud);

			// Built on the canvas rather than under the HUD, since it is given the HUD object to
			// hide; a child of the HUD would be hidden along with it.
			made.photoMode = PhotoMode(canvas, hud.gameObject);
			// The pause panel also sits on the canvas, outside the HUD.
			ingame.pausePanel = B.Node<PauseUI>("Pause", canvas);
			ingame.pausePanel.menuItems = Tweens(ingame.pausePanel.transform, "Resume", "PhotoMode", "Restart", "Quit");
			// Each action matches the tween at the same index (Resume, PhotoMode, Restart, Quit);
			// the loop runs to taps.Length, so menuItems needs at least that many entries.
			var taps = new UnityEngine.Events.UnityAction[] { ingame.pausePanel.Resume, ingame.pausePanel.PhotoMode, ingame.pausePanel.Restart, ingame.pausePanel.Quit };
			for (int i = 0; i < taps.Length; i++) HubPrefabs.Tap(ingame.pausePanel.menuItems[i].gameObject, taps[i]);
			ExtrasPrefabs.Label("Title", ingame.pausePanel.transform, LocaleKey.PauseScreenTitle);
			ingame.pausePanel.photoModeUI = made.photoMode;
			return made;
		}

		/// <summary>
		/// Builds the coin counter, stopwatch, pause button, flip count, position label, buff icon
		/// and the buff offer panel.
		/// </summary>
		static GameplayUI Gameplay(Transform hud)
		{
			var gameplay = B.Node<GameplayUI>("Gameplay", hud);
			var t = gameplay.transform;
			gameplay.coinCounterTween = Tween("CoinFrame", t);
			gameplay.coinCounter = Label("Coins", gameplay.coinCounterTween.transform);
			gameplay.coinSprite = B.Node<Image>("CoinIcon", gameplay.coinCounterTween.transform);
			gameplay.stopWatchTween = Tween("StopWatch", t);
			// Seven stopwatch digits, Digit0 to Digit6. Ten number sprites are indexed by digit
			// value, so numbers[7] is the sprite from Textures/UI/Numbers/7, and any missing
			// sprite loads as null.
			gameplay.times = Enumerable.Range(0, 7).Select(i => B.Node<Image>("Digit" + i, gameplay.stopWatchTween.transform)).ToArray();
			gameplay.numbers = Enumerable.Range(0, 10).Select(i => Resources.Load<Sprite>("Textures/UI/Numbers/" + i)).ToArray();
			gameplay.pauseTween = Tween("PauseButton", t);
			HubPrefabs.Tap(gameplay.pauseTween.gameObject, gameplay.Pause);
			gameplay.flipCountLabelTween = Tween("FlipCount", t);
			gameplay.flipCountLabel = Label("Label", gameplay.flipCountLabelTween.transform);
			gameplay.positionLabel = Label("Position", t);
			gameplay.buffImage = B.Node("Buff", t, false);
			// The offer of a doubled reward before the race, by an ad, or skipped.
			gameplay.buffPanel = B.Node("BuffPanel", t, false);
			HubPrefabs.Button("BuffButton", gameplay.buffPanel.transform, gameplay.TryBuffStartGame);
			HubPrefabs.Button("SkipButton", gameplay.buffPanel.transform, gameplay.SkipBuffStartGame);
			return gameplay;
		}

		static ProgressBarUI ProgressBar(Transform hud)
		{
			var bar = B.Node<ProgressBarUI>("ProgressBar", hud);
			var t = bar.transform;
			// Three grow-in items, Time 0, Wallet 1 and Bank 2, each with its label as a child;
			// the split time has a tween of its own.
			bar.menuItems = Scales(t, "Time", "Wallet", "Bank");
			bar.timePopup = Label("TimeLabel", bar.menuItems[0].transform);
			bar.tempCoins = Label("WalletLabel", bar.menuItems[1].transform);
			bar.bankCoins = Label("BankLabel", bar.menuItems[2].transform);
			bar.timeSplitTween = Scale("Split", t);
			bar.timeSplitPopup = Label("SplitLabel", bar.timeSplitTween.transform);
			bar.coinTransfer = B.Node<ParticleSystem>("CoinTransfer", t);
			bar.bankingSound = bar.gameObject.AddComponent<AudioSource>();
			return bar;
		}

		/// <summary>Unlock by an ad or skip, the title, pay coins or use a free checkpoint; once
		/// unlocked or skipped: continue, the shop and the garage; and the loot crate ad.</summary>
		static CheckPointUI CheckPoint(Transform hud, IngameUI ingame)
		{
			var check = B.Node<CheckPointUI>("CheckPoint", hud);
			var t = check.transform;
			check.pigPanel = ingame.piggyBankUI;
			// menuItems is the row shown before unlocking (Unlock 0, Title 1, Pay 2), and
			// unlockItems is the row shown after (Continue 0, Skipped 1, Shop 2, Garage 3). Only
			// Continue gets its tap here; Garage gets its tap in Ingame.
			check.menuItems = Tweens(t, "Unlock", "Title", "Pay");
			HubPrefabs.Tap(check.menuItems[0].gameObject, check.TryUnlockByAd);
			// The skip button is a child of the Unlock item, so it appears and disappears with it.
			HubPrefabs.Button("SkipButton", check.menuItems[0].transform, check.SkipCheckpoint);
			HubPrefabs.Tap(check.menuItems[2].gameObject, check.UnlockByCoins);
			check.unlockItems = Tweens(t, "Continue", "Skipped", "Shop", "Garage");
			HubPrefabs.Tap(check.unlockItems[0].gameObject, check.EndCheckPoint);
			check.checkPointTitle = Label("TitleLabel", check.menuItems[1].transform);
			check.stopwatchText = Label("Stopwatch", check.menuItems[1].transform);
			check.checkpointCostLabel = Label("Cost", check.menuItems[2].transform);
			check.unlockedText = Scale("Unlocked", t);
			check.unlockFX = B.Node<ParticleSystem>("UnlockFX", t);
			check.unlockFX2 = B.Node<ParticleSystem>("UnlockFX2", t);
			check.checkPointUnlockSound = check.gameObject.AddComponent<AudioSource>();
			// The free unlock button sits inside the Pay item, beside the cost label.
			check.freeCheckpointsButton = HubPrefabs.Button("FreeUnlock", check.menuItems[2].transform, check.FreeUnlock, false).gameObject;
			HubPrefabs.AdButton<FreeLootboxAdCheck>("FreeLootboxAdCheck", t, b => b.TryWatchAdForLootbox);
			return check;
		}

		static FinishUI Finish(Transform hud)
		{
			var finish = B.Node<FinishUI>("Finish", hud);
			var t = finish.transform;
			// Trophy 0, Time 1 and Position 2 carry the matching labels; Bonus is kept in its own
			// bonusItems array.
			finish.menuItems = Scales(t, "Trophy", "Time", "Position");
			finish.bonusItems = Scales(t, "Bonus");
			finish.trophyImage = B.Node<Image>("TrophyImage", finish.menuItems[0].transform);
			finish.timeText = Label("TimeLabel", finish.menuItems[1].transform);
			finish.positionText = Label("PositionLabel", finish.menuItems[2].transform);
			finish.victoryBonusReward = Label("BonusLabel", finish.bonusItems[0].transform);
			finish.trophyParticles = B.Node<ParticleSystem>("TrophyParticles", t);
			finish.shineRing = B.Node<ParticleSystem>("ShineRing", t);
			finish.inverseRing = B.Node<ParticleSystem>("InverseRing", t);
			// The dimmer is created on the HUD, not inside the finish panel.
			finish.dimmer = HubPrefabs.Dimmer(hud);
			finish.finishSound = finish.gameObject.AddComponent<AudioSource>();
			finish.bonusSound = finish.gameObject.AddComponent<AudioSource>();
			return finish;
		}

		static BuyButtons BuyButtons(Transform hud, CarControl car)
		{
			var buy = B.Node<BuyButtons>("BuyButtons", hud);
			var t = buy.transform;
			buy.freeGiftButton = Scale("FreeGift", t);
			buy.lootBoxButton = Scale("LootBox", t);
			HubPrefabs.Tap(buy.lootBoxButton.gameObject, buy.BuyLootBox);
			buy.lootcratePriceLabel = Label("Price", buy.lootBoxButton.transform);
			buy.garageButton = Scale("Garage", t);
			HubPrefabs.Tap(buy.garageButton.gameObject, buy.GoToGarage);
			buy.restoreButton = Scale("Restore", t);
			HubPrefabs.Tap(buy.restoreButton.gameObject, buy.TryRestoreCar);
			buy.unlockCheckpointsButton = Scale("UnlockCheckpoints", t);
			// FreeGift is built but is not among the four menu items, which run LootBox, Garage,
			// Restore, UnlockCheckpoints.
			buy.menuItems = new[] { buy.lootBoxButton, buy.garageButton, buy.restoreButton, buy.unlockCheckpointsButton };
			buy.combatTarget = car.combatTarget;
			return buy;
		}

		static ChallengerWarningUI Challenger(Transform hud)
		{
			var challenger = B.Node<ChallengerWarningUI>("ChallengerWarning", hud);
			// This dimmer is also created on the HUD, next to the challenger panel.
			challenger.dimmer = HubPrefabs.Dimmer(hud);
			challenger.menuItems = Scales(challenger.transform, "Popup");
			challenger.warningSound = challenger.gameObject.AddComponent<AudioSource>();
			return challenger;
		}

		/// <summary>
		/// Two followers under the label: the name tag, which carries a legacy UI Text name and an
		/// icon, and a pointer that carries the driver portrait.
		/// </summary>
		static GhostLabelUI GhostLabel(Transform hud)
		{
			var ghost = B.Node<GhostLabelUI>("GhostLabel", hud);
			ghost.nameTag = B.Node<ObjectFollowUI>("NameTag", ghost.transform);
			ghost.nameLabel = B.Node<Text>("Name", ghost.nameTag.transform);
			ghost.ghostIcon = B.Node<Image>("Icon", ghost.nameTag.transform);
			ghost.pointerFollow = B.Node<ObjectFollowUI>("Pointer", ghost.transform);
			ghost.driverPortrait = B.Node<Image>("Portrait", ghost.pointerFollow.transform);
			return ghost;
		}

		static PhotoModeUI PhotoMode(Transform canvas, GameObject hud)
		{
			var photo = B.Node<PhotoModeUI>("PhotoMode", canvas);
			var t = photo.transform;
			photo.gameObject.AddComponent<AudioSource>();
			photo.menuItems = Tweens(t, "Back", "Frame");
			HubPrefabs.Tap(photo.menuItems[0].gameObject, photo.GoBackToPause);
			photo.flashCanvasGroup = B.Node<CanvasGroup>("Flash", t);
			// PhotoModeParent is a root object outside the canvas, and the watermark sits on the
			// canvas rather than inside the photo panel.
			photo.photoModeParent = global::Build.Object("PhotoModeParent");
			photo.polaroidTween = Scale("Polaroid", t);
			photo.polaroidImage = B.Node<RawImage>("Photo", photo.polaroidTween.transform);
			photo.shareUiTween = Tween("Share", t);
			photo.takePictureButtonTween = Tween("TakePicture", t);
			HubPrefabs.Tap(photo.takePictureButtonTween.gameObject, photo.TakePhoto);
			photo.watermarkCanvas = B.Node("Watermark", canvas);
			photo.watermarkRWSprite = B.Node<Image>("Logo", photo.watermarkCanvas.transform);
			photo.uiParentExceptPHotoMode = hud;
			return photo;
		}
	}
}
