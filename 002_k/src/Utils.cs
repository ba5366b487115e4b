using System.Collections;
using UnityEngine;

/// <summary>
/// Delayed calls and formatting. The delayed blocks run on a runner object in the current scene,
/// so they end with it.
/// </summary>
public class Utils : MonoBehaviour {
	public delegate void DelayedFunction();

	static Utils _runner;

	static Utils runner {
		get {
			if (!_runner) {
				_runner = new GameObject("Utils").AddComponent<Utils>();
			}
			return _runner;
		}
	}

	/// <summary>
	/// Calls function after the given seconds of game time, which Time.timeScale slows.
	/// </summary>
	public static void DelayedBlock(DelayedFunction function, float seconds) {
		runner.StartCoroutine(Delayed(function, new WaitForSeconds(seconds)));
	}

	/// <summary>
	/// Calls function after the given seconds of real time.
	/// </summary>
	public static void DelayedBlockRealtime(DelayedFunction function, float seconds) {
		runner.StartCoroutine(Delayed(function, new WaitForSecondsRealtime(seconds)));
	}

	static IEnumerator Delayed(DelayedFunction function, object wait) {
		yield return wait;
		function();
	}

	/// <summary>
	/// 83.456 seconds gives "01:23.456".
	/// </summary>
	public static string FormatFloatToTime(float seconds) {
		int mins = (int)(seconds / 60);
		int secs = (int)(seconds % 60);
		int millis = (int)((seconds * 1000) % 1000);
		return string.Format("{0:00}:{1:00}.{2:000}", mins, secs, millis);
	}

	/// <summary>
	/// The distance from point to the nearest edge of rect, 0 inside it.
	/// </summary>
	public static float ClosestDistanceFromWithinRect(Rect rect, Vector2 point) {
		float dx = Mathf.Max(rect.xMin - point.x, 0, point.x - rect.xMax);
		float dy = Mathf.Max(rect.yMin - point.y, 0, point.y - rect.yMax);
		return Mathf.Sqrt(dx * dx + dy * dy);
	}
}
