/*
 * Scales its object from startScale to endScale and back with LeanTween, with a separate ease,
 * duration and delay each way, on estimated time so it runs whatever the time scale.
 * startAtZeroScale snaps the object to startScale in Awake.
 */
using UnityEngine;

public class MenuScaleTween : MonoBehaviour {
	public LeanTweenType easingType;
	public LeanTweenType easingTypeReverse;
	public float duration;
	public float backDuration;
	public float delay;
	public float delayBack;
	public bool startAtZeroScale;
	public bool started;
	public Vector3 startScale;
	public Vector3 endScale;

	public bool dontPlayIfAlreadyThere;

	void Awake()
	{
		if(startAtZeroScale)
			ScaleInit();
	}

	public void ScaleInit()
	{
		gameObject.transform.localScale = startScale;
	}

	public LTDescr startTween()
	{
		// With dontPlayIfAlreadyThere set, a repeated start or reverse returns null, so callers
		// chaining on the result must check it.
		if(dontPlayIfAlreadyThere && started) return null;
		started = true;
		gameObject.transform.localScale = startScale;
		return LeanTween.scale(gameObject, endScale, duration).setDelay(delay).setEase(easingType).setUseEstimatedTime(true); 
	}

	public LTDescr reverseTween()
	{
		if(dontPlayIfAlreadyThere && !started) return null;
		started = false;
		// Cancelling first stops any running start tween on this object before it scales back.
		LeanTween.cancel(gameObject);
		return LeanTween.scale(gameObject, startScale, backDuration).setDelay(delayBack).setEase(easingTypeReverse).setUseEstimatedTime(true);
	}

	public void CancelTween()
	{
		LeanTween.cancel(gameObject);
	}
}
