using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The limited-time offer the hub shows once after the tutorial. It counts down to the offer's
/// end, AD_CHECKPOINTS_BONUS_LIMITED_OFFER_IN_HOURS after UserData.LimitedOfferStartDate.
/// </summary>
public class SpecialOfferUI : MonoBehaviour
{
	public MenuScaleTween[] menuItems;
	public DimmerPanel dimmerPanel;
	public TextMeshProUGUI endsInLabel;
	public bool IsVisible;

	public void ShowModal()
	{
		if (IsVisible)
			return;
		IsVisible = true;
		gameObject.SetActive(true);
		foreach (MenuScaleTween item in menuItems)
			item.startTween();
		dimmerPanel.Dim(0.4f);
		InvokeRepeating("Countdown", 0, 1);
	}

	public void HideModal()
	{
		if (!IsVisible)
			return;
		IsVisible = false;
		CancelInvoke("Countdown");
		foreach (MenuScaleTween item in menuItems)
			item.reverseTween().setOnComplete(Disable);
		dimmerPanel.Dim(0);
	}

	void Update()
	{
		// Back closes the offer before it can reach the hub.
		if (IsVisible && Input.GetKeyDown(KeyCode.Escape))
			HideModal();
	}

	void Countdown()
	{
		TimeSpan left = DateTime.FromBinary(UserData.LimitedOfferStartDate).AddHours(GameValues.AD_CHECKPOINTS_BONUS_LIMITED_OFFER_IN_HOURS) - DateTime.UtcNow;
		if (left.TotalSeconds < 0)
			left = TimeSpan.Zero;
		endsInLabel.text = Localisation.StringForKey(LocaleKey.LimitedOfferEndsInLabel) + " " + string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}

	void Disable()
	{
		gameObject.SetActive(false);
	}
}
