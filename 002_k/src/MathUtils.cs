using UnityEngine;

public static class MathUtils {
	/// <summary>
	/// The signed angle in degrees from one direction to the other, counter-clockwise positive,
	/// in -180 to 180.
	/// </summary>
	public static float Vector2RealAngle(Vector2 from, Vector2 to)
	{
		return Mathf.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y) * Mathf.Rad2Deg;
	}
}
