using UnityEngine;

/// <summary>
/// Slides a menu element between its hidden and shown local positions: the position counterpart
/// of MenuScaleTween. Both directions run in real time, so they play while the game is paused.
/// </summary>
public class MenuTween : MonoBehaviour {
	public LeanTweenType easingType;
	public LeanTweenType easingTypeReverse;
	public float duration;
	public float backDuration;
	public float delay;
	public float delayBack;
	public bool started;
	public Vector3 startPosition;
	public Vector3 endPosition;

	public LTDescr startTween()
	{
		started = true;
		gameObject.transform.localPosition = startPosition;
		return LeanTween.moveLocal(gameObject, endPosition, duration).setDelay(delay).setEase(easingType).setUseEstimatedTime(true);
	}

	/// <summary>
	/// Always returns a tween, also when the element is already hidden, so callers can chain on it.
	/// </summary>
	public LTDescr reverseTween()
	{
		started = false;
		return LeanTween.moveLocal(gameObject, startPosition, backDuration).setDelay(delayBack).setEase(easingTypeReverse).setUseEstimatedTime(true);
	}
}
