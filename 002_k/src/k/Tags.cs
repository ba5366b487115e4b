/*
 * Collects tag names as string constants. Each value matches its identifier's words, with
 * different casing, and must be kept exactly as written.
 */
namespace k
{
	public static class Tags
	{
		public const string UNTAGGED = "Untagged";
		public const string RESPAWN = "Respawn";
		public const string FINISH = "Finish";
		public const string EDITOR_ONLY = "EditorOnly";
		public const string MAIN_CAMERA = "MainCamera";
		public const string PLAYER = "Player";
		public const string GAME_CONTROLLER = "GameController";
		public const string DECORATION = "Decoration";
		public const string CAR = "Car";
		public const string PLAYER_CAR = "PlayerCar";
		public const string CAMERA_PARENT = "CameraParent";
		public const string DRIVER = "Driver";
		/// <summary>
		/// The value is lower case, unlike the other tags here.
		/// </summary>
		public const string SOLDIER = "soldier";
		public const string GUN = "Gun";
	}
}
