using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The crosshair's touch area. Unlike a Button, it acts as the finger goes down, not on release.
/// </summary>
public class CrosshairButton : MonoBehaviour {
	public UnityEvent onDown = new UnityEvent();

	public void OnPointerDown()
	{
		onDown.Invoke();
	}
}
