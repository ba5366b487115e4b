// The GalaxyMap scene: the star map (GalaxyMapUI) with one marker (GalaxyMapQuest) per challenge,
// in packs; the "scroller" circle at the screen's centre opens the rewards of the quest under it.
// The challenges are the JSON assets under Resources/Challenges.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class GalaxyMapScene
{
	/// <summary>The quest packs: the first is the tutorial pack, always shown.</summary>
	static readonly string[][] Packs = { new[] { "DiscoDuck" }, new[] { "Phoenix" } };

	public static void Build()
	{
		var camera = global::Build.Add<Camera>("Main Camera");
		camera.gameObject.tag = "MainCamera";
		var backCamera = global::Build.Object("Background Camera");

		var canvas = global::Build.Object("Canvas");
		var scroll = global::Build.Add<ScrollRect>("Scroll View", canvas.transform);
		var galaxy = global::Build.Object("Galaxy");

		var map = global::Build.Add<GalaxyMapUI>("GalaxyMapUI");
		map.camera1 = camera.gameObject;
		map.camera2 = backCamera;
		map.source = map.gameObject.AddComponent<AudioSource>();
		map.transitionPanel = global::Build.Add<TransitionPanel>("TransitionPanel", canvas.transform);
		map.menuItems = new[] { global::Build.Add<MenuTween>("BackButton", canvas.transform), global::Build.Add<MenuTween>("Title", canvas.transform) };
		HubPrefabs.Tap(map.menuItems[0].gameObject, map.ToShip);
		map.touchIcon = HubPrefabs.ScaleItem("TouchIcon", canvas.transform);
		map.scrollRect = scroll;
		map.energyBack = global::Build.Object("EnergyBack", canvas.transform, false);
		map.bananaQuest = global::Build.Object("BananaQuest", scroll.transform, false);
		map.QuestIconPartial = Resources.Load<Sprite>("Textures/GalaxyMap/QuestPartial");
		map.QuestIconDone = Resources.Load<Sprite>("Textures/GalaxyMap/QuestDone");

		// The circle at the screen's centre that the markers scroll under.
		var scroller = global::Build.Object("scroller", canvas.transform);
		scroller.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f);
		scroller.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		map.questCollider = scroller.AddComponent<CircleCollider2D>();
		map.questCollider.isTrigger = true;
		map.questCollider.radius = 150;

		// The later packs' markers come first, as the scene lists them.
		map.QuestPacks = new List<GalaxyMapQuest[]>();
		var quests = new Dictionary<string, GalaxyMapQuest>();
		for (int k = Packs.Length - 1; k >= 0; k--)
			foreach (var name in Packs[k])
				quests[name] = Quest(name, Challenge(name), scroll.transform, galaxy.transform);
		foreach (var pack in Packs)
			map.QuestPacks.Add(Array.ConvertAll(pack, name => quests[name]));
	}

	static GalaxyMapQuest Quest(string name, ChallengeData data, Transform parent, Transform galaxy)
	{
		// The planet in the galaxy the marker follows on screen.
		var planet = global::Build.Object("Planet " + name, galaxy);
		var marker = global::Build.Object("Marker", planet.transform);
		marker.transform.position = new Vector3(data.galaxyPosition.x, data.galaxyPosition.y, 100);

		var go = new GameObject("Quest" + name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		go.GetComponent<BoxCollider2D>().size = new Vector2(100, 100);
		var quest = go.AddComponent<GalaxyMapQuest>();
		quest.data = data;
		quest.objectFollowUI = go.AddComponent<ObjectFollowUI>();
		quest.objectFollowUI.followTarget = marker.transform;
		quest.appearSound = go.AddComponent<AudioSource>();
		quest.challengerImage = global::Build.Add<Image>("Challenger", go.transform);
		quest.QuestIconImage = global::Build.Add<Image>("QuestIcon", go.transform);

		quest.rewardsPanel = global::Build.Add<RectTransform>("Rewards", go.transform);
		quest.rewardsPanel.gameObject.AddComponent<HorizontalLayoutGroup>();
		quest.menuItems = new[] { quest.rewardsPanel.gameObject.AddComponent<MenuScaleTween>() };
		quest.menuItems[0].endScale = Vector3.one;
		quest.rewardsTitle = global::Build.Add<TextMeshProUGUI>("Title", quest.rewardsPanel);
		// Its start buttons, named after the challenge, so a tap can choose the quest.
		HubPrefabs.Button("Start" + name, quest.rewardsPanel, quest.StartChallenge);
		HubPrefabs.Button("BuffStart" + name, quest.rewardsPanel, quest.BuffStartChallenge);
		quest.rewardsFrame = global::Build.Add<RectTransform>("Frame", quest.rewardsPanel);
		quest.coinFrame = global::Build.Object("Coins", quest.rewardsFrame);
		quest.coinNumber = global::Build.Add<TextMeshProUGUI>("Number", quest.coinFrame.transform);
		quest.junkFrame = global::Build.Object("Junk", quest.rewardsFrame);
		quest.junkNumber = global::Build.Add<TextMeshProUGUI>("Number", quest.junkFrame.transform);
		quest.characterFrame = global::Build.Object("Character", quest.rewardsFrame);
		quest.characterImage = global::Build.Add<Image>("Image", quest.characterFrame.transform);
		quest.paintFrame = global::Build.Object("Paint", quest.rewardsFrame, false);
		quest.paintImage = global::Build.Add<Image>("Image", quest.paintFrame.transform);
		return quest;
	}

	/// <summary>A challenge asset as Unity deserialises it: its fields from the JSON file, the
	/// references to other assets (sprites, paint, replay) given as their Resources paths.</summary>
	public static ChallengeData Challenge(string name)
	{
		var json = Resources.Load<TextAsset>("Challenges/" + name).text;
		var challenge = JsonConvert.DeserializeObject<ChallengeData>(json, new AssetReference());
		challenge.name = name;
		return challenge;
	}

	class AssetReference : JsonConverter
	{
		public override bool CanConvert(Type type) { return typeof(Object).IsAssignableFrom(type) && type != typeof(ChallengeData); }
		public override bool CanWrite { get { return false; } }
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }

		public override object ReadJson(JsonReader reader, Type type, object existing, JsonSerializer serializer)
		{
			var path = (string)reader.Value;
			if (path == null) return null;
			if (type == typeof(TextAsset)) return Resources.Load<TextAsset>(path);
			if (type == typeof(Material)) return Resources.Load<Material>(path);
			return Resources.Load<Sprite>(path);
		}
	}
}
