/*
 * Tracks which parts the player has unlocked for each part type, with an upgrade level for each
 * one. UnlockedPartData combines a part's catalogue data with its unlocked record to give upgraded
 * stats. The static helpers read UserData.Unlocked, change the lists or notification flags, and
 * assign the object back. RandomLockedPart picks a reward part without unlocking it, and it uses
 * UserData.DoubleUnlockedCounter to favour parts the player does not have yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The id is fixed at creation, and upgradeLevel starts at 0.
/// </summary>
public class UnlockedPart {
	public readonly string id;
	public int upgradeLevel;
	
	public UnlockedPart(string id) {
		this.id = id;
		this.upgradeLevel = 0;
	}
}

public class UnlockedPartData {
	public readonly UnlockedPart unlockedPart;
	public readonly PartPathData partData;
	
	public UnlockedPartData(UnlockedPart unlockedPart, PartPathData partData) {
		this.unlockedPart = unlockedPart;
		this.partData = partData;
	}
	
	/// <summary>
	/// Every total adds the same upgrade level to a base stat. For example, speed 3 at level 2
	/// gives 5. A null record, such as for decorations or locked parts, adds 0.
	/// </summary>
	public int totalSpeed {
		get {
			return partData.stats.speed + (unlockedPart == null ? 0 : unlockedPart.upgradeLevel);
		}
	}
	
	public int totalArmor {
		get {
			return partData.stats.armor + (unlockedPart == null ? 0 : unlockedPart.upgradeLevel);
		}
	}
	
	public int totalFlip {
		get {
			return partData.stats.flip + (unlockedPart == null ? 0 : unlockedPart.upgradeLevel);
		}
	}
}

public class Unlocked {
	public Dictionary<PartType, List<UnlockedPart>> parts;
	public Dictionary<PartType, bool> newPartNotification;
	
	public Unlocked() {
		// Starts with one part each for Back, Middle, Front, Wheel and Character, plus twelve
		// paints. Decoration has no entry.
		parts = new Dictionary<PartType, List<UnlockedPart>> {
			{ PartType.Back, new List<UnlockedPart> { new UnlockedPart(Parts.Back.Race.id) } },
			{ PartType.Middle, new List<UnlockedPart> { new UnlockedPart(Parts.Middle.Race.id) } },
			{ PartType.Front, new List<UnlockedPart> { new UnlockedPart(Parts.Front.Race.id) } },
			{ PartType.Wheel, new List<UnlockedPart> { new UnlockedPart(Parts.Wheel.ClassicWheel.id) } },
			{ PartType.Character, new List<UnlockedPart> { new UnlockedPart(Parts.Character.chicken.id) } },
			{ PartType.Paint, new List<UnlockedPart> {
				new UnlockedPart(Parts.Paint.BlackaStreet.id)
				, new UnlockedPart(Parts.Paint.BlueOcean.id)
				, new UnlockedPart(Parts.Paint.BlueSky.id)
				, new UnlockedPart(Parts.Paint.FerrariRed.id)
				, new UnlockedPart(Parts.Paint.GoldenBoy.id)
				, new UnlockedPart(Parts.Paint.GoopGreen.id)
				, new UnlockedPart(Parts.Paint.GreenJonko.id)
				, new UnlockedPart(Parts.Paint.GreyAlum.id)
				, new UnlockedPart(Parts.Paint.OrangePride.id)
				, new UnlockedPart(Parts.Paint.PurpleDream.id)
				, new UnlockedPart(Parts.Paint.UnicornPink.id)
				, new UnlockedPart(Parts.Paint.WhitePimpz.id)
			} }
		};
		
		// Flags are set only when a new part is added, and they are cleared when read.
		newPartNotification = new Dictionary<PartType, bool>();
	}
	
	public static void UnlockPart(PartPathData part) {
		var data = UserData.Unlocked;
		var parts = data.parts;
		// Creates the list for a type that has none yet.
		if (!parts.ContainsKey(part.type))
			parts[part.type] = new List<UnlockedPart>();
		
		// Duplicates are ignored, so the notification flag is raised only for a real addition.
		if (parts[part.type].All(e => e.id != part.id)) {
			parts[part.type].Add(new UnlockedPart(part.id));
			data.newPartNotification[part.type] = true;
		}
		
		UserData.Unlocked = data;
	}
	
	public static void RemoveSingleUnlockPart(PartPathData part) {
		var data = UserData.Unlocked;
		var parts = data.parts;
		// Removes only the first matching entry. The dictionary indexer throws if the type has no
		// list.
		for (int i = 0; i < parts[part.type].Count(); i++) {
			if (parts[part.type][i].id == part.id) {
				parts[part.type].RemoveAt(i);
				break;
			}
		}
		// The flag is cleared even when no entry matched.
		data.newPartNotification[part.type] = false;
		UserData.Unlocked = data;
	}
	
	public static void UpgradePart(UnlockedPartData part) {
		var data = UserData.Unlocked;
		var parts = data.parts;
		// First throws if the part is not in the unlocked list, so only unlocked parts can be
		// upgraded.
		var unlockedPart = parts[part.partData.type].First(e => e.id == part.partData.id);
		unlockedPart.upgradeLevel += 1;
		UserData.Unlocked = data;
	}

	public static void ReadPartNotification(PartType type) {
		var data = UserData.Unlocked;
		data.newPartNotification[type] = false;
		UserData.Unlocked = data;
	}
	
	public static PartPathData RandomLockedPart(out bool alreadyUnlocked) {
		var unlockedParts = UserData.Unlocked.parts;
		List<PartType> availableTypes = Parts.collection.Keys.ToList();
		availableTypes.Remove(PartType.Decoration);
		availableTypes.Remove(PartType.Paint);
		availableTypes.Remove(PartType.Character);
		
		// allMissing limits the draw to parts not yet unlocked.
		bool allMissing = UserData.MetaTutorialStepProgress == UserData.MetaTutorialStep.Ship2;
		
		// Random.Range with ints excludes the maximum, so the roll succeeds with probability
		// counter/(counter+1); a counter of 3 gives 3/4. The counter resets only when the roll
		// succeeds.
		if (UserData.DoubleUnlockedCounter > 0 && UnityEngine.Random.Range(0, UserData.DoubleUnlockedCounter + 1) > 0) {
			allMissing = true;
			UserData.DoubleUnlockedCounter = 0;
		}
		
		PartPathData part = null;
		// In allMissing mode, a type with nothing left is dropped. When every type has been
		// dropped, the list is rebuilt and allMissing is turned off, so any part may then be
		// drawn.
		while (part == null) {
			if (availableTypes.Count == 0) {
				allMissing = false;
				availableTypes = Parts.collection.Keys.ToList();
				availableTypes.Remove(PartType.Decoration);
				availableTypes.Remove(PartType.Paint);
				availableTypes.Remove(PartType.Character);
			}

			var targetType = availableTypes[UnityEngine.Random.Range(0, availableTypes.Count)];

			// RemoveAll below works on this list, not on Parts.collection.
			List <PartPathData> allPartsOfType = _Utils_Array.ToList<PartPathData>(Parts.collection[targetType]);
			if (allMissing) {
				if (unlockedParts.ContainsKey(targetType)) {
					foreach (var alreadyUnlockedPart in unlockedParts[targetType])
						allPartsOfType.RemoveAll(e => e.id == alreadyUnlockedPart.id);
				}

				if (allPartsOfType.Any() == false)
					availableTypes.Remove(targetType);
				else 
					part = allPartsOfType[UnityEngine.Random.Range(0, allPartsOfType.Count)];
			} else {
				part = allPartsOfType[UnityEngine.Random.Range(0, allPartsOfType.Count)];
			}
		}

		// A duplicate draw adds 3 to the counter, which raises the chance of a guaranteed new part
		// on the next call. The part itself is not unlocked here.
		if (unlockedParts[part.type].Any(e => e.id == part.id))
		{
			UserData.DoubleUnlockedCounter += 3;
			alreadyUnlocked = true;
		} else
			alreadyUnlocked = false;

		return part;
	}
	
	/// <summary>
	/// Walks collectionEverything so the results follow catalogue order. A type with no entry gives
	/// an empty array.
	/// </summary>
	public static UnlockedPartData[] UnlockedPartsForType(PartType type) {
		var unlockedPartData = new List<UnlockedPartData>();
		var unlockedParts = UserData.Unlocked.parts;
		if (!unlockedParts.ContainsKey(type))
			return unlockedPartData.ToArray();
		
		var unlockedType = unlockedParts[type];
		foreach (var part in Parts.collectionEverything[type]) {
			var filtered = unlockedType.Where(a => a.id == part.id);
			var unlocked = filtered.FirstOrDefault();
			if (unlocked != null)
				unlockedPartData.Add(new UnlockedPartData(unlocked, part));
		}
		return unlockedPartData.ToArray();
	}
	
	public static UnlockedPartData UnlockedPartForId(PartType type, string id) {
		// Decorations are never tracked as unlocked, so their record is always null.
		if (type == PartType.Decoration) {
			var part = Parts.Decoration.All.First(e => e.id == id);
			return new UnlockedPartData(null, part);
		}
		
		// The unlocked record is null for a locked part, and the indexer throws if the type has no
		// list.
		var parts = UserData.Unlocked.parts[type];
		var unlocked = parts.FirstOrDefault(e => e.id == id);
		var data = Parts.collectionEverything[type].First(e => e.id == id);
		return new UnlockedPartData(unlocked, data);
	}
	
	/// <summary>
	/// Only Decoration is excluded, so paints and characters are unlocked too. Each UnlockPart call
	/// reads and writes UserData.Unlocked separately.
	/// </summary>
	public static void UnlockEverything() {
		List<PartType> availableTypes = Parts.collection.Keys.ToList();
		availableTypes.Remove(PartType.Decoration);
		foreach (var type in availableTypes)
			foreach (var part in Parts.collectionEverything[type])
				UnlockPart(part);
	}
	
	/// <summary>
	/// Only the Character list is checked, whatever type the given part has.
	/// </summary>
	public static bool IsLocked(PartPathData data) {
		var characters = UserData.Unlocked.parts[PartType.Character];
		return characters.FirstOrDefault(a => a.id == data.id) == null;
	}

	/// <summary>
	/// Adds every entry under Character in collectionAllCharacter. Parts already unlocked are
	/// skipped by UnlockPart.
	/// </summary>
	public static void UnlockCharacter()
	{
		foreach (var part in Parts.collectionAllCharacter[PartType.Character])
		{
			UnlockPart(part);
		}
	}
}
