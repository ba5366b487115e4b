// The hub's prefabs: the gift popup, and the pieces the hub's
// scenes place from prefabs (dialog, transition panel, coin bank, menu items, ad buttons).
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class HubPrefabs
{
	/// <summary>The popup PlayerShipEvents shows for a gift part.</summary>
	public static GameObject TrophyGift()
	{
		return Engine.Prefab("TrophyGift", go =>
		{
			go.AddComponent<Canvas>();
			var gift = go.AddComponent<TrophyGiftUI>();
			gift.partImage = Build.Add<Image>("Part", go.transform);
			gift.menuItems = new[] { ScaleItem("Frame", go.transform) };
		});
	}

	public static Dialog Dialog(Transform parent)
	{
		var dialog = Build.Add<Dialog>("Dialog", parent);
		var t = dialog.transform;
		dialog.audioSource = dialog.gameObject.AddComponent<AudioSource>();
		// It takes touches only while the dialog shows, which turns it on.
		dialog.touchBlocker = Build.Add<Image>("TouchBlocker", t);
		dialog.touchBlocker.raycastTarget = false;
		dialog.dialogFrame = Item("Frame", t);
		dialog.portrait = Item("Portrait", t);
		dialog.dialogText = Build.Add<TMPReadText>("Text", dialog.dialogFrame.transform);
		dialog.dialogText.label = dialog.dialogText.gameObject.AddComponent<TextMeshProUGUI>();
		dialog.touchIcon = TouchIcon(t);
		return dialog;
	}

	static TouchIcons TouchIcon(Transform parent)
	{
		var icon = Build.Add<TouchIcons>("TouchIcon", parent);
		icon.tapHand = Build.Object("TapHand", icon.transform, false);
		icon.holdHand = Build.Object("HoldHand", icon.transform, false);
		return icon;
	}

	public static TransitionPanel TransitionPanel(Transform parent)
	{
		return Build.Add<TransitionPanel>("TransitionPanel", parent);
	}

	public static PiggyBankUI PiggyBank(Transform parent)
	{
		var bank = Build.Add<PiggyBankUI>("PiggyBank", parent);
		bank.bankTween = bank.gameObject.AddComponent<MenuTween>();
		bank.coinLabel = Label("Coins", bank.transform);
		bank.shopButton = Build.Object("ShopButton", bank.transform, false);
		return bank;
	}

	public static DimmerPanel Dimmer(Transform parent)
	{
		var dimmer = Build.Add<DimmerPanel>("Dimmer", parent, false);
		dimmer.image = dimmer.gameObject.AddComponent<Image>();
		return dimmer;
	}

	public static MenuTween Item(string name, Transform parent)
	{
		return Build.Add<MenuTween>(name, parent);
	}

	/// <summary>A scale tween that grows to full size (its reverse shrinks it to nothing).</summary>
	public static MenuScaleTween ScaleItem(string name, Transform parent)
	{
		var item = Build.Add<MenuScaleTween>(name, parent);
		item.endScale = Vector3.one;
		return item;
	}

	public static TextMeshProUGUI Label(string name, Transform parent)
	{
		return Build.Add<TextMeshProUGUI>(name, parent);
	}

	/// <summary>Makes go a button whose tap calls onTap, as its onClick in the scene does.</summary>
	public static Button Tap(GameObject go, UnityEngine.Events.UnityAction onTap)
	{
		var button = go.AddComponent<Button>();
		button.onClick.AddListener(onTap);
		return button;
	}

	public static Button Button(string name, Transform parent, UnityEngine.Events.UnityAction onTap, bool active = true)
	{
		return Tap(Build.Object(name, parent, active), onTap);
	}

	/// <summary>An ad button of type T whose tap calls tap(T), with its countdown label and the
	/// dimmer laid over it while it cools down: every ad button script holds them under the same
	/// names, which the scene sets.</summary>
	public static T AdButton<T>(string name, Transform parent, Func<T, UnityEngine.Events.UnityAction> tap) where T : Component
	{
		var button = Build.Add<T>(name, parent);
		Tap(button.gameObject, tap(button));
		typeof(T).GetField("freeGiftLabel").SetValue(button, Label("Label", button.transform));
		typeof(T).GetField("dimmerPanel").SetValue(button, Dimmer(button.transform).gameObject);
		return button;
	}
}
