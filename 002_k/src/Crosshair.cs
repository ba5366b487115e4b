using UnityEngine;

/// <summary>
/// A pooled marker that BattleSystem keeps over an enemy on screen. Tapping it (its button's
/// onDown) flings the player's car at the enemy; it then stays locked on until the fling ends.
/// </summary>
public class Crosshair : MonoBehaviour {
	public enum State { Hidden, Shown, LockOn }

	public State state;
	public ObjectFollow objectFollow;
	public CrosshairButton button;

	/// <summary>
	/// Readies a crosshair from the pool: hidden, and with the previous target's listener gone.
	/// </summary>
	public void Reset()
	{
		button.onDown.RemoveAllListeners();
		state = State.Shown;
		Hide();
	}

	public void Show()
	{
		if (state == State.Hidden) {
			state = State.Shown;
		}
		gameObject.SetActive(true);
	}

	/// <summary>
	/// A locked crosshair hides and shows too, but stays locked until LockOff.
	/// </summary>
	public void Hide()
	{
		if (state == State.Shown) {
			state = State.Hidden;
		}
		gameObject.SetActive(false);
	}

	public void LockOn()
	{
		state = State.LockOn;
	}

	public void LockOff()
	{
		state = State.Hidden;
		gameObject.SetActive(false);
	}
}
