using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial hand: taps or holds over a target, and can make the player press one button.
/// </summary>
public class TouchIcons : MonoBehaviour {
	public GameObject tapHand;
	public GameObject holdHand;

	public void ShowHand(HandType type, Transform target = null)
	{
		tapHand.SetActive(type == HandType.Tap);
		holdHand.SetActive(type == HandType.Hold);
		if (target != null)
		{
			transform.position = target.position;
		}
	}

	public void HideHand()
	{
		tapHand.SetActive(false);
		holdHand.SetActive(false);
	}

	/// <summary>
	/// Points at the button and ends once it is pressed.
	/// </summary>
	public IEnumerator ForceButton(Button button)
	{
		bool pressed = false;
		UnityEngine.Events.UnityAction press = () => pressed = true;
		button.onClick.AddListener(press);
		ShowHand(HandType.Tap, button.transform);
		while (!pressed)
		{
			yield return null;
		}
		button.onClick.RemoveListener(press);
		HideHand();
	}
}
