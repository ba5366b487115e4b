/*
 * Names the project's tags, scenes, layers and sorting layers as static string fields, so code can
 * refer to R.Scene.Garage rather than to a literal. Layer also pairs each name with a LayerMask
 * that holds that layer's bit. Nothing checks these values against the project settings. Each one
 * must therefore be edited by hand when a tag, scene or layer is renamed or moved.
 */
using UnityEngine;

namespace R {
	/// <summary>
	/// Tag names for comparing against GameObject.tag or for passing to FindGameObjectsWithTag. The
	/// first seven are Unity's built-in tags; the rest are project tags.
	/// </summary>
	public static class Tag {
		public static readonly string Untagged = "Untagged";
		public static readonly string Respawn = "Respawn";
		public static readonly string Finish = "Finish";
		public static readonly string EditorOnly = "EditorOnly";
		/// <summary>
		/// Camera.main looks for this tag, so a camera tagged any other way is not returned by it.
		/// </summary>
		public static readonly string MainCamera = "MainCamera";
		public static readonly string Player = "Player";
		public static readonly string GameController = "GameController";
		public static readonly string Decoration = "Decoration";
		/// <summary>
		/// Car and PlayerCar are separate tags, and Car is also a name in Layer; the tag and the
		/// layer are set independently on an object.
		/// </summary>
		public static readonly string Car = "Car";
		public static readonly string PlayerCar = "PlayerCar";
		public static readonly string CameraParent = "CameraParent";
		public static readonly string Driver = "Driver";
		/// <summary>
		/// The value is lowercase, and string comparisons are case-sensitive, so "Soldier" would
		/// not match it.
		/// </summary>
		public static readonly string soldier = "soldier";
		public static readonly string Gun = "Gun";
	}

	/// <summary>
	/// Scene names for SceneManager.LoadScene, as when FreeCharacterButton loads Garage. Most field
	/// names drop the spaces, hyphens and underscores of the scene name, so "UM_Preview" becomes
	/// UMPreview and "Peer-To-PeerGameExample" becomes PeerToPeerGameExample. The value, not the
	/// field name, is what must match the scene. Loading by name also needs the scene to be in the
	/// build settings.
	/// </summary>
	public static class Scene {
		public static readonly string TestRePlay = "Test_RePlay";
		public static readonly string TextMeshExample = "TextMeshExample";
		public static readonly string Demo = "Demo";
		public static readonly string ExampleScene = "Example Scene";
		public static readonly string iOSHapticFeedbackExampleScene = "iOSHapticFeedbackExampleScene";
		public static readonly string TestScene = "TestScene";
		public static readonly string UMPreview = "UM_Preview";
		public static readonly string UMAdExample = "UM_AdExample";
		public static readonly string UMBillingPreview = "UM_BillingPreview";
		public static readonly string UMGameServiceBasics = "UM_GameServiceBasics";
		public static readonly string UMCameraAndGalleryExample = "UM_CameraAndGalleryExample";
		public static readonly string UMGalleryMultipleImagesExample = "UM_GalleryMultipleImagesExample";
		public static readonly string UMNotificationsExample = "UM_NotificationsExample";
		public static readonly string PMBillingExample = "PM_BillingExample";
		public static readonly string UMSocailExample = "UM_SocailExample";
		public static readonly string RTMGameExample = "RTM_GameExample";
		public static readonly string TBMGameMenu = "TBM_GameMenu";
		public static readonly string AdvertisingAPI = "AdvertisingAPI";
		public static readonly string BillingAPI = "BillingAPI";
		public static readonly string GameCircleAPI = "GameCircleAPI";
		public static readonly string AMNPlayMakerBillingSample = "AMN_PlayMakerBilling_Sample";
		public static readonly string Preview3 = "Preview3";
		public static readonly string GoogleAdExample = "GoogleAdExample";
		public static readonly string GoogleAdPrefabSolutionExample = "GoogleAdPrefabSolutionExample";
		public static readonly string BillingExample12 = "BillingExample12";
		public static readonly string BillingImplementationExample = "BillingImplementationExample";
		public static readonly string AddressBookExample = "AddressBookExample";
		public static readonly string NativePopUpsEx = "NativePopUpsEx";
		public static readonly string Notifications = "Notifications";
		public static readonly string OtherFeatures = "OtherFeatures";
		public static readonly string PMActionTest = "PMActionTest";
		public static readonly string PermissionsAPIExample = "PermissionsAPIExample";
		public static readonly string UseAPIFromJSExample = "UseAPIFromJSExample";
		public static readonly string CustomLeaderborUIExample = "CustomLeaderborUIExample";
		public static readonly string FriendsLoadExample = "FriendsLoadExample";
		public static readonly string GoogleFitExample = "GoogleFitExample";
		public static readonly string PlayServiceExample = "PlayServiceExample";
		public static readonly string PlusButtonExample = "PlusButtonExample";
		public static readonly string QuestsAndEventsExample = "QuestsAndEventsExample";
		public static readonly string RTMExample = "RTM_Example";
		public static readonly string SavedGamesExample = "SavedGamesExample";
		public static readonly string TBMExample = "TBM_Example";
		public static readonly string BillingWithPlaymakerExample = "BillingWithPlaymakerExample";
		public static readonly string MobileExample = "MobileExample";
		public static readonly string SocialSharing = "SocialSharing";
		public static readonly string AnalyticsUseExample = "AnalyticsUseExample";
		public static readonly string Example = "Example";
		public static readonly string NoCodingExample = "NoCodingExample";
		public static readonly string GoogleAdPlaymakerUseExample = "GoogleAdPlaymakerUseExample";
		public static readonly string Preview1 = "Preview1";
		public static readonly string BillingExample44 = "BillingExample44";
		public static readonly string CustomLeaderBoardGUIExample = "CustomLeaderBoardGUIExample";
		public static readonly string FriendsLoadExample3 = "FriendsLoadExample3";
		public static readonly string GameCenterGeneral = "GameCenterGeneral";
		public static readonly string PeerToPeerGameExample = "Peer-To-PeerGameExample";
		public static readonly string RTMMultiplayerExample = "RTM_Multiplayer_Example";
		public static readonly string TMBMultiplayerExample = "TMB_Multiplayer_Example";
		public static readonly string CloudKitExampleScene = "CloudKitExampleScene";
		public static readonly string GameSavesExample = "GameSavesExample";
		public static readonly string JSExample = "JSExample";
		public static readonly string MediaExample = "MediaExample";
		public static readonly string NativeIOSActionsExample = "NativeIOSActionsExample";
		public static readonly string NotificationExample = "NotificationExample";
		public static readonly string PopUpsAndAppEventsHandler = "PopUpsAndAppEventsHandler";
		public static readonly string ReplayKitExampleScene = "ReplayKitExampleScene";
		public static readonly string SocialPostingExample = "SocialPostingExample";
		public static readonly string iCloudExampleScene = "iCloudExampleScene";
		public static readonly string TvCloud = "TvCloud";
		public static readonly string TvGameCenterExample = "TvGameCenterExample";
		public static readonly string TvInAppsExample = "TvInAppsExample";
		public static readonly string MobilePopUpsExample = "MobilePopUpsExample";
		public static readonly string InAppPurchases = "In_AppPurchases";
		public static readonly string Multimedia = "Multimedia";
		public static readonly string PopUpExample = "PopUpExample";
		public static readonly string Preview2 = "Preview2";
		public static readonly string UITestScene = "UITestScene";
		/// <summary>
		/// The entries from here down to SplashScreen include all eleven scenes listed in k.Scenes,
		/// with the same values, so a rename must change both classes.
		/// </summary>
		public static readonly string ChallengeCinematic = "ChallengeCinematic";
		public static readonly string Credits = "Credits";
		public static readonly string Descent = "Descent";
		public static readonly string GalaxyMap = "GalaxyMap";
		public static readonly string Game = "Game";
		public static readonly string Garage = "Garage";
		public static readonly string PlayerShip = "PlayerShip";
		public static readonly string Settings = "Settings";
		public static readonly string Shop = "Shop";
		public static readonly string Tavern = "Tavern";
		public static readonly string TitleScreen = "TitleScreen";
		public static readonly string BraveLorSplash = "BraveLorSplash";
		public static readonly string PreBraveLorSplash = "PreBraveLorSplash";
		public static readonly string SplashScreen = "SplashScreen";
		public static readonly string had = "24h ad";
		public static readonly string HandmadeOverview = "Handmade Overview";
		public static readonly string JungleHandmadeTests = "JungleHandmadeTests";
		public static readonly string LootChestScene = "LootChestScene";
		public static readonly string PathSpriteTestScene = "PathSpriteTestScene";
		public static readonly string DraranixTest = "DraranixTest";
		public static readonly string Sakuga = "Sakuga";
		/// <summary>
		/// Values that contain spaces, like this one, reach LoadScene with the spaces intact.
		/// </summary>
		public static readonly string Sandbackgroundobjects = "Sand background objects";
		public static readonly string carpainttest = "carpainttest";
		public static readonly string cointrail = "cointrail";
		public static readonly string derpscene = "derpscene";
		public static readonly string handmadefiretracks = "handmade fire tracks";
		public static readonly string handmadeiceparts = "handmade ice parts";
		public static readonly string ingameUItest = "ingameUItest";
		public static readonly string leaderboard = "leaderboard";
		public static readonly string ramptest = "ramp test";
		public static readonly string draranixparticleplayground = "draranixparticleplayground";
		public static readonly string screenshakerdemo = "screen shaker demo";
		public static readonly string trophyoverview = "trophy overview";
		public static readonly string JsonNetSample = "JsonNetSample";
		public static readonly string PickerTest = "PickerTest";
		public static readonly string VerticalCalendar = "VerticalCalendar";
		public static readonly string ReorderableList = "ReorderableList";
		public static readonly string SelectionBoxTest = "Selection Box Test";
		public static readonly string SerializeTest = "SerializeTest";
	}

	/// <summary>
	/// Each layer name comes with a mask that has only bit n set, where n is the layer index,
	/// because a LayerMask value is a bit field over the 32 layers. Pass the mask wherever Unity
	/// asks for a layerMask, as in raycasts. Pass the name to LayerMask.NameToLayer to get the
	/// index.
	/// </summary>
	public static class Layer {
		public static readonly string Default = "Default";
		/// <summary>
		/// Default, TransparentFX, Ignore Raycast, Water and UI are Unity's built-in layers 0, 1,
		/// 2, 4 and 5, so their masks are 1, 2, 4, 16 and 32.
		/// </summary>
		public static readonly LayerMask DefaultMask = (LayerMask) 1;
		public static readonly string TransparentFX = "TransparentFX";
		public static readonly LayerMask TransparentFXMask = (LayerMask) 2;
		public static readonly string IgnoreRaycast = "Ignore Raycast";
		public static readonly LayerMask IgnoreRaycastMask = (LayerMask) 4;
		public static readonly string Water = "Water";
		public static readonly LayerMask WaterMask = (LayerMask) 16;
		public static readonly string UI = "UI";
		public static readonly LayerMask UIMask = (LayerMask) 32;
		public static readonly string Ground = "Ground";
		/// <summary>
		/// 256 is 1 &lt;&lt; 8, so Ground must be layer 8 in the project. The layers below take one
		/// bit each, from Car at 1 &lt;&lt; 9 up to TempRedirectDisabler at 1 &lt;&lt; 23.
		/// </summary>
		public static readonly LayerMask GroundMask = (LayerMask) 256;
		public static readonly string Car = "Car";
		/// <summary>
		/// Masks combine with | because LayerMask converts to int: GroundMask | CarMask is 256 |
		/// 512 = 768, which matches both layers.
		/// </summary>
		public static readonly LayerMask CarMask = (LayerMask) 512;
		public static readonly string Driver = "Driver";
		public static readonly LayerMask DriverMask = (LayerMask) 1024;
		public static readonly string Bullets = "Bullets";
		public static readonly LayerMask BulletsMask = (LayerMask) 2048;
		public static readonly string ScreenToWorld = "ScreenToWorld";
		public static readonly LayerMask ScreenToWorldMask = (LayerMask) 4096;
		public static readonly string Debris = "Debris";
		/// <summary>
		/// DebrisMask is 8192, or 1 &lt;&lt; 13, so a raycast given only this mask hits colliders
		/// on Debris alone.
		/// </summary>
		public static readonly LayerMask DebrisMask = (LayerMask) 8192;
		public static readonly string LootChest = "LootChest";
		public static readonly LayerMask LootChestMask = (LayerMask) 16384;
		public static readonly string Obstacle = "Obstacle";
		public static readonly LayerMask ObstacleMask = (LayerMask) 32768;
		public static readonly string Collectable = "Collectable";
		public static readonly LayerMask CollectableMask = (LayerMask) 65536;
		public static readonly string CollectableTrigger = "CollectableTrigger";
		public static readonly LayerMask CollectableTriggerMask = (LayerMask) 131072;
		public static readonly string CameraRaycastBlock = "CameraRaycastBlock";
		/// <summary>
		/// A raycast whose mask leaves a layer out lets rays pass through that layer;
		/// ~CameraRaycastBlockMask gives every bit except 1 &lt;&lt; 18.
		/// </summary>
		public static readonly LayerMask CameraRaycastBlockMask = (LayerMask) 262144;
		public static readonly string Checkpoint = "Checkpoint";
		public static readonly LayerMask CheckpointMask = (LayerMask) 524288;
		public static readonly string CombatTarget = "CombatTarget";
		public static readonly LayerMask CombatTargetMask = (LayerMask) 1048576;
		public static readonly string CombatTargetCollider = "CombatTargetCollider";
		public static readonly LayerMask CombatTargetColliderMask = (LayerMask) 2097152;
		public static readonly string DialogSpecial = "DialogSpecial";
		public static readonly LayerMask DialogSpecialMask = (LayerMask) 4194304;
		public static readonly string TempRedirectDisabler = "TempRedirectDisabler";
		/// <summary>
		/// 8388608 is 1 &lt;&lt; 23, the highest bit used here; if this layer moves to another
		/// index, the mask must be changed with it.
		/// </summary>
		public static readonly LayerMask TempRedirectDisablerMask = (LayerMask) 8388608;
	}

	/// <summary>
	/// Sorting layer names for Renderer.sortingLayerName; there are no masks here, because sorting
	/// layers are selected by name rather than by bit.
	/// </summary>
	public static class SortingLayer {
		public static readonly string background = "background";
		public static readonly string track = "track";
		public static readonly string Chests = "Chests";
		/// <summary>
		/// The value is "cpu-cars" with a hyphen, which the field name drops.
		/// </summary>
		public static readonly string cpucars = "cpu-cars";
		public static readonly string bullets = "bullets";
		public static readonly string shipBehindCar = "shipBehindCar";
		public static readonly string SakugaSeperator = "SakugaSeperator";
		public static readonly string cars = "cars";
		public static readonly string Default = "Default";
		public static readonly string FX = "FX";
		public static readonly string foreground = "foreground";
		public static readonly string SWAG = "SWAG";
		public static readonly string UIParticles = "UIParticles";
		public static readonly string UI = "UI";
		/// <summary>
		/// Static readonly fields are set in declaration order, so All must stay below the names it
		/// lists or it would hold nulls. It lists all 14 names in the order they are declared
		/// above.
		/// </summary>
		public static readonly string[] All = new string[] { background, track, Chests, cpucars, bullets, shipBehindCar, SakugaSeperator, cars, Default, FX, foreground, SWAG, UIParticles, UI };
	}
}
