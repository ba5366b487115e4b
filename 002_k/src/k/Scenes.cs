/*
 * Holds the game's scene names as constants and steps to the next build index, wrapping to the
 * first after the last.
 */
namespace k {
	public static class Scenes {
		public const string BRAVELOR_SPLASH = "BraveLorSplash";
		public const string SPLASH_SCREEN = "SplashScreen";
		public const string TITLE_SCREEN = "TitleScreen";
		public const string PLAYER_SHIP = "PlayerShip";
		public const string GAME = "Game";
		public const string GARAGE = "Garage";
		public const string SHOP = "Shop";
		public const string TAVERN = "Tavern";
		public const string SETTINGS = "Settings";
		public const string DESCENT = "Descent";
		public const string CREDITS = "Credits";

		public const int TOTAL_SCENES = 11;

		public static int nextSceneIndex() {
			int cur = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
			// TOTAL_SCENES is fixed at 11 rather than read from the build settings, so index 10
			// wraps to 0 and index 3 gives 4.
			if ( (cur + 1) == TOTAL_SCENES ) {
				return 0;
			} else {
				return cur + 1;
			}
		}
	}
}
