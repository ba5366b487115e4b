/*
 * Gives fixed integer values for named sorting layers. Declaration order does not match numeric
 * order, so the values cannot be compared to rank layers.
 */
namespace k
{
	public static class SortingLayers
	{
		public const int BACKGROUND = 878252405;
		public const int TRACK = 45671375;
		public const int CHESTS = 908497515;
		public const int CPU_CARS = 1388938775;
		public const int BULLETS = -2143169585;
		public const int SHIP_BEHIND_CAR = -1650551403;
		public const int SAKUGA_SEPERATOR = 503894609;
		public const int CARS = -1848046377;
		/// <summary>
		/// The only zero value; all other values here are large positive or negative numbers.
		/// </summary>
		public const int DEFAULT = 0;
		public const int FX = 686548127;
		public const int FOREGROUND = 218184769;
		public const int SWAG = -766667111;
		public const int UIPARTICLES = 118725045;
		public const int UI = -1561801101;
	}
}
