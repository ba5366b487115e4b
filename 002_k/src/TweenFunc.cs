using UnityEngine;

/// <summary>
/// Easing curves from start to end over t in 0 to 1.
/// </summary>
public static class TweenFunc {
	public static float easeInQuad(float start, float end, float t)
	{
		return start + (end - start) * t * t;
	}

	public static float easeInSine(float start, float end, float t)
	{
		return start + (end - start) * (1 - Mathf.Cos(t * Mathf.PI / 2));
	}

	/// <summary>
	/// 0.25 gives 0.146 of the way.
	/// </summary>
	public static float easeInOutSine(float start, float end, float t)
	{
		return start + (end - start) * (1 - Mathf.Cos(Mathf.PI * t)) / 2;
	}
}
