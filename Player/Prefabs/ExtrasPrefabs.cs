// The sound, text and popup pieces the scenes place: the audio mixer asset and the AudioSystem
// prefab over it, the menu and garage music, a button's click feedback, a localised label, and the
// ship's rate-us, cross-promotion and invite popups.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class ExtrasPrefabs
{
	const string Mixer = "Audio/Mixer";

	/// <summary>The mixer is one asset: every scene's AudioSystem sets the same volumes.</summary>
	public static void Register()
	{
		Engine.RegisterAsset(Mixer, () => new AudioMixer());
	}

	/// <summary>The AudioSystem: the mixer with its three snapshots, the music, sound and ambience
	/// players, the playlist (race, tutorial, action) and the mute buttons' four sprites.</summary>
	public static AudioSystem AudioSystem(Transform parent)
	{
		var audio = Build.Add<AudioSystem>("AudioSystem", parent);
		audio.audioMixer = Resources.Load<AudioMixer>(Mixer);
		audio.normalAudio = audio.audioMixer.FindSnapshot("Normal");
		audio.bulletTime = audio.audioMixer.FindSnapshot("BulletTime");
		audio.noMusic = audio.audioMixer.FindSnapshot("NoMusic");
		audio.musicPlayer = audio.gameObject.AddComponent<AudioSource>();
		audio.sfxPlayer = audio.gameObject.AddComponent<AudioSource>();
		audio.ambientSound = audio.gameObject.AddComponent<AudioSource>();
		audio.playlist = new[] { "Race", "Tutorial", "Action" }.Select(n => Resources.Load<AudioClip>("Audio/Music/" + n)).ToArray();
		audio.audioButtons = new[] { "SfxOn", "SfxOff", "MusicOn", "MusicOff" }.Select(n => Resources.Load<Sprite>("Textures/UI/" + n)).ToArray();
		return audio;
	}

	public static void MenuMusic() { Build.Add<MenuMusic>("MenuMusic"); }

	public static void GarageMusic() { Build.Add<GarageMusic>("GarageMusic"); }

	/// <summary>A button that sounds and bounces when tapped, then calls onTap.</summary>
	public static Button Button(string name, Transform parent, UnityEngine.Events.UnityAction onTap)
	{
		var button = Build.Add<Button>(name, parent);
		var feedback = button.gameObject.AddComponent<ButtonFeedback>();
		feedback.audioSource = button.GetComponent<AudioSource>();
		button.onClick.AddListener(feedback.ClickMe);
		button.onClick.AddListener(onTap);
		return button;
	}

	/// <summary>A label whose text is the English table's for key.</summary>
	public static TextMeshProUGUI Label(string name, Transform parent, LocaleKey key)
	{
		var label = Build.Add<TextMeshProUGUI>(name, parent);
		label.gameObject.AddComponent<LocalizeTMP>().translationKey = key;
		return label;
	}

	/// <summary>A world-space text whose text is the English table's for key.</summary>
	public static SuperTextMesh WorldLabel(string name, Transform parent, LocaleKey key)
	{
		var label = Build.Add<SuperTextMesh>(name, parent);
		label.gameObject.AddComponent<LocalizeSTM>().translationKey = key;
		return label;
	}

	static MenuScaleTween Item(string name, Transform parent, UnityEngine.Events.UnityAction onTap = null)
	{
		var item = HubPrefabs.ScaleItem(name, parent);
		if (onTap != null) HubPrefabs.Tap(item.gameObject, onTap);
		return item;
	}

	/// <summary>The rate-us prompt, the cross-promotion and the invite link: modal popups held
	/// active (each hides itself on waking), each over its dimmer; the hub's invite and more-games
	/// buttons open the last two.</summary>
	public static void Popups(Transform canvas, Transform menu)
	{
		var dimmer = HubPrefabs.Dimmer(canvas);
		var rate = Build.Add<DoYouLikeUsUI>("DoYouLikeUs", canvas);
		rate.dimmerPanel = dimmer;
		rate.menuItems = new[] { Item("Frame", rate.transform), Item("Like", rate.transform, rate.MeLike),
			Item("NoLike", rate.transform, rate.NoLike), Item("Later", rate.transform, rate.Dismiss) };

		dimmer = HubPrefabs.Dimmer(canvas);
		var promo = Build.Add<CrossPromoUI>("CrossPromo", canvas);
		promo.dimmerPanel = dimmer;
		promo.menuItems = new[] { Item("Frame", promo.transform, promo.OpenURL), Item("Close", promo.transform, promo.Close) };
		promo.promoImage = promo.menuItems[0].gameObject.AddComponent<Image>();

		dimmer = HubPrefabs.Dimmer(canvas);
		var invite = Build.Add<FriendCodeUI>("FriendCode", canvas);
		invite.dimmerPanel = dimmer;
		invite.menuItems = new[] { Item("Frame", invite.transform), Item("Share", invite.transform, invite.ShareCode),
			Item("Close", invite.transform, invite.HideFriendCode) };
		Label("Title", invite.menuItems[0].transform, LocaleKey.InviteFriendUrlTitle);
		invite.inviteURL = HubPrefabs.Label("URL", invite.menuItems[0].transform);
		invite.shareImage = invite.menuItems[1].gameObject.AddComponent<Image>();
		invite.androidShareIcon = Resources.Load<Sprite>("Textures/UI/ShareAndroid");
		invite.iOSShareIcon = Resources.Load<Sprite>("Textures/UI/ShareIOS");

		HubPrefabs.Button("InviteButton", menu, invite.ShowFriendCode);
		HubPrefabs.Button("MoreGamesButton", menu, promo.ShowModal);
	}
}
