using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gift popup: a part given to the player pops in over the hub, stays a moment and goes.
/// </summary>
public class TrophyGiftUI : MonoBehaviour
{
	public Image partImage;
	public MenuScaleTween[] menuItems;
	public float showTime = 2.5f;

	public void SetGift(PartPathData part)
	{
		partImage.sprite = Resources.Load<Sprite>(part.imagePath);
	}

	public IEnumerator GiftSequence()
	{
		foreach (MenuScaleTween item in menuItems)
			item.startTween();
		yield return new WaitForSeconds(showTime);
		foreach (MenuScaleTween item in menuItems)
			item.reverseTween();
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
}
