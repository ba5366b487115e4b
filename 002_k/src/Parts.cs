/*
 * Holds a fixed catalogue of garage car parts as static PartPathData entries, grouped into seven
 * nested classes, one per part category, and exposes them through three lookup dictionaries keyed
 * by PartType. Each nested class first declares its single parts, then two arrays: All lists every
 * part of that category, and AllUnlockables lists the same parts in the same order minus those
 * marked Rarity.Legendary. The outer dictionaries hold references to those arrays, not copies, so
 * all views share the same PartPathData objects. Nothing here computes or changes state at run
 * time; static field initializers build everything.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is a static field set once during type initialization. The outer dictionaries read
/// fields of the nested classes, and C# runs a nested class's static initializers on first access
/// to its fields, so each nested array is already filled when a dictionary entry reads it.
/// </summary>
public static class Parts
{
	/// <summary>
	/// Maps the seven listed categories to their AllUnlockables arrays, so no Legendary part
	/// appears in any value here; for example collection[PartType.Wheel] has 6 entries while
	/// Wheel.All has 9. The field is a plain static, not readonly, and the arrays are shared
	/// references, so writing an element through this dictionary also changes the nested class's
	/// array and every other view of it. A key outside the seven listed makes the indexer throw
	/// KeyNotFoundException; TryGetValue returns false instead.
	/// </summary>
	public static Dictionary<PartType, PartPathData[]> collection =
		new Dictionary<PartType, PartPathData[]>() {
			{ PartType.Back, Back.AllUnlockables },
			{ PartType.Character, Character.AllUnlockables },
			{ PartType.Decoration, Decoration.AllUnlockables },
			{ PartType.Front, Front.AllUnlockables },
			{ PartType.Middle, Middle.AllUnlockables },
			{ PartType.Paint, Paint.AllUnlockables },
			{ PartType.Wheel, Wheel.AllUnlockables }};
	/// <summary>
	/// Same seven keys as collection, but each value is the category's All array, Legendary parts
	/// included: collectionEverything[PartType.Back] has 14 entries against 10 in
	/// collection[PartType.Back]. For Character, Decoration and Paint both dictionaries yield
	/// arrays with identical contents, because those categories hold no Legendary part.
	/// </summary>
	public static Dictionary<PartType, PartPathData[]> collectionEverything =
		new Dictionary<PartType, PartPathData[]>() {
		{ PartType.Back, Back.All },
		{ PartType.Character, Character.All },
		{ PartType.Decoration, Decoration.All },
		{ PartType.Front, Front.All },
		{ PartType.Middle, Middle.All },
		{ PartType.Paint, Paint.All },
		{ PartType.Wheel, Wheel.All }};
	/// <summary>
	/// Holds only the Character key, pointing at the same Character.All array that
	/// collectionEverything uses, so iterating this dictionary visits one category; indexing it
	/// with any other PartType throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<PartType, PartPathData[]> collectionAllCharacter =
			new Dictionary<PartType, PartPathData[]>() {
				{ PartType.Character, Character.All }};


	/// <summary>
	/// Back parts, fourteen entries, four of them Legendary (Copter, Furnace, QuadBooster, Turret),
	/// which is exactly the set left out of AllUnlockables. Each constructor call passes a prefab
	/// path, a texture path under Textures/Garage/CarParts/back, an identifier of the form
	/// "Back.&lt;FieldName&gt;", the PartType, the Rarity and a CarStats of three integers.
	/// </summary>
	public static class Back
	{
		/// <summary>
		/// Static field initializers run top to bottom, so these single entries must stay above the
		/// arrays that list them; an array declared first would capture null for every part not yet
		/// initialized.
		/// </summary>
		public static readonly PartPathData BanditBike = new PartPathData("Prefabs/Garage/Parts/Back/BanditBike", "Textures/Garage/CarParts/back/banditbike", "Back.BanditBike", PartType.Back, Rarity.Common, new CarStats(-1, 1, 1));
		public static readonly PartPathData Classic = new PartPathData("Prefabs/Garage/Parts/Back/Classic", "Textures/Garage/CarParts/back/back", "Back.Classic", PartType.Back, Rarity.Common, new CarStats(0, 1, 1));
		/// <summary>
		/// CarStats slots may be negative, as Copter's leading -1 shows; nothing in this class
		/// combines or range-checks the three numbers.
		/// </summary>
		public static readonly PartPathData Copter = new PartPathData("Prefabs/Garage/Parts/Back/Copter", "Textures/Garage/CarParts/back/copter", "Back.Copter", PartType.Back, Rarity.Legendary, new CarStats(-1, 5, 1));
		public static readonly PartPathData Druppel = new PartPathData("Prefabs/Garage/Parts/Back/Druppel", "Textures/Garage/CarParts/back/druppel", "Back.Druppel", PartType.Back, Rarity.Common, new CarStats(-1, 1, 1));
		public static readonly PartPathData Furnace = new PartPathData("Prefabs/Garage/Parts/Back/Furnace", "Textures/Garage/CarParts/back/Furnace", "Back.Furnace", PartType.Back, Rarity.Legendary, new CarStats(2, -2, 7));
		public static readonly PartPathData FutureJet = new PartPathData("Prefabs/Garage/Parts/Back/FutureJet", "Textures/Garage/CarParts/back/futurejet", "Back.FutureJet", PartType.Back, Rarity.Common, new CarStats(0, 0, 3));
		public static readonly PartPathData Jet = new PartPathData("Prefabs/Garage/Parts/Back/Jet", "Textures/Garage/CarParts/back/jet", "Back.Jet", PartType.Back, Rarity.Common, new CarStats(0, 1, 1));
		public static readonly PartPathData PickupTruck = new PartPathData("Prefabs/Garage/Parts/Back/PickupTruck", "Textures/Garage/CarParts/back/pickuptruck", "Back.PickupTruck", PartType.Back, Rarity.Common, new CarStats(2, -1, 1));
		public static readonly PartPathData QuadBooster = new PartPathData("Prefabs/Garage/Parts/Back/QuadBooster", "Textures/Garage/CarParts/back/quadbooster", "Back.QuadBooster", PartType.Back, Rarity.Legendary, new CarStats(1, 1, 6));
		/// <summary>
		/// Race is the only Back part whose CarStats is all zeros; Front.Race, Middle.Race and
		/// Wheel.ClassicWheel carry the same (0, 0, 0).
		/// </summary>
		public static readonly PartPathData Race = new PartPathData("Prefabs/Garage/Parts/Back/Race", "Textures/Garage/CarParts/back/race", "Back.Race", PartType.Back, Rarity.Common, new CarStats(0, 0, 0));
		public static readonly PartPathData Shark = new PartPathData("Prefabs/Garage/Parts/Back/Shark", "Textures/Garage/CarParts/back/shark", "Back.Shark", PartType.Back, Rarity.Common, new CarStats(1, -1, 1));
		public static readonly PartPathData TowerEngine = new PartPathData("Prefabs/Garage/Parts/Back/TowerEngine", "Textures/Garage/CarParts/back/towerengine", "Back.TowerEngine", PartType.Back, Rarity.Common, new CarStats(0, 1, 1));
		public static readonly PartPathData Trike = new PartPathData("Prefabs/Garage/Parts/Back/Trike", "Textures/Garage/CarParts/back/trike", "Back.Trike", PartType.Back, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData Turret = new PartPathData("Prefabs/Garage/Parts/Back/Turret", "Textures/Garage/CarParts/back/turret", "Back.Turret", PartType.Back, Rarity.Legendary, new CarStats(8, 0, 4));

		/// <summary>
		/// The ten Common Back parts in the same alphabetical order as All. Neither array is
		/// derived from the other, so a new part must be added to both by hand, and to this one
		/// only if it should be unlockable.
		/// </summary>
		public static readonly PartPathData[] AllUnlockables =
			{
				BanditBike,
				Classic,
				Druppel,
				FutureJet,
				Jet,
				PickupTruck,
				Race,
				Shark,
				TowerEngine,
				Trike
			};
		/// <summary>
		/// Every Back part, fourteen in total, alphabetical by field name; AllUnlockables is this
		/// list with Copter, Furnace, QuadBooster and Turret removed, giving 14 - 4 = 10.
		/// </summary>
		public static readonly PartPathData[] All =
			{
				BanditBike,
				Classic,
				Copter,
				Druppel,
				Furnace,
				FutureJet,
				Jet,
				PickupTruck,
				QuadBooster,
				Race,
				Shark,
				TowerEngine,
				Trike,
				Turret
			};
	}
	/// <summary>
	/// Character parts: thirty-seven entries, all Rarity.Common and all with CarStats(1, 1, 0), so
	/// characters do not differ by those numbers. Unlike the vehicle categories, the second
	/// constructor argument repeats the prefab path under Prefabs/Garage/Parts/Character instead of
	/// pointing into Textures, and field names are lower case, matching both paths and the
	/// "Character.&lt;name&gt;" identifier.
	/// </summary>
	public static class Character
	{
		/// <summary>
		/// Adding a character means one new field here, with the same lower-case name in both paths
		/// and in the identifier, declared above the arrays and then listed in both of them.
		/// </summary>
		public static readonly PartPathData banana = new PartPathData("Prefabs/Garage/Parts/Character/banana", "Prefabs/Garage/Parts/Character/banana", "Character.banana", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData bluebandit = new PartPathData("Prefabs/Garage/Parts/Character/bluebandit", "Prefabs/Garage/Parts/Character/bluebandit", "Character.bluebandit", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData bluebear = new PartPathData("Prefabs/Garage/Parts/Character/bluebear", "Prefabs/Garage/Parts/Character/bluebear", "Character.bluebear", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData bluebeetle = new PartPathData("Prefabs/Garage/Parts/Character/bluebeetle", "Prefabs/Garage/Parts/Character/bluebeetle", "Character.bluebeetle", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData blurp = new PartPathData("Prefabs/Garage/Parts/Character/blurp", "Prefabs/Garage/Parts/Character/blurp", "Character.blurp", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData bulletbot = new PartPathData("Prefabs/Garage/Parts/Character/bulletbot", "Prefabs/Garage/Parts/Character/bulletbot", "Character.bulletbot", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData chicken = new PartPathData("Prefabs/Garage/Parts/Character/chicken", "Prefabs/Garage/Parts/Character/chicken", "Character.chicken", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData comboseal = new PartPathData("Prefabs/Garage/Parts/Character/comboseal", "Prefabs/Garage/Parts/Character/comboseal", "Character.comboseal", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData diggermole = new PartPathData("Prefabs/Garage/Parts/Character/diggermole", "Prefabs/Garage/Parts/Character/diggermole", "Character.diggermole", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData discocluck = new PartPathData("Prefabs/Garage/Parts/Character/discocluck", "Prefabs/Garage/Parts/Character/discocluck", "Character.discocluck", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData discoduck = new PartPathData("Prefabs/Garage/Parts/Character/discoduck", "Prefabs/Garage/Parts/Character/discoduck", "Character.discoduck", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData eyebot = new PartPathData("Prefabs/Garage/Parts/Character/eyebot", "Prefabs/Garage/Parts/Character/eyebot", "Character.eyebot", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData fennel = new PartPathData("Prefabs/Garage/Parts/Character/fennel", "Prefabs/Garage/Parts/Character/fennel", "Character.fennel", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData fishbot = new PartPathData("Prefabs/Garage/Parts/Character/fishbot", "Prefabs/Garage/Parts/Character/fishbot", "Character.fishbot", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData froggo = new PartPathData("Prefabs/Garage/Parts/Character/froggo", "Prefabs/Garage/Parts/Character/froggo", "Character.froggo", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData ghost = new PartPathData("Prefabs/Garage/Parts/Character/ghost", "Prefabs/Garage/Parts/Character/ghost", "Character.ghost", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData goldbot = new PartPathData("Prefabs/Garage/Parts/Character/goldbot", "Prefabs/Garage/Parts/Character/goldbot", "Character.goldbot", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData jedi = new PartPathData("Prefabs/Garage/Parts/Character/jedi", "Prefabs/Garage/Parts/Character/jedi", "Character.jedi", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData knight = new PartPathData("Prefabs/Garage/Parts/Character/knight", "Prefabs/Garage/Parts/Character/knight", "Character.knight", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData lin = new PartPathData("Prefabs/Garage/Parts/Character/lin", "Prefabs/Garage/Parts/Character/lin", "Character.lin", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData loki = new PartPathData("Prefabs/Garage/Parts/Character/loki", "Prefabs/Garage/Parts/Character/loki", "Character.loki", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData mugen = new PartPathData("Prefabs/Garage/Parts/Character/mugen", "Prefabs/Garage/Parts/Character/mugen", "Character.mugen", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData pard = new PartPathData("Prefabs/Garage/Parts/Character/pard", "Prefabs/Garage/Parts/Character/pard", "Character.pard", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData phoenix = new PartPathData("Prefabs/Garage/Parts/Character/phoenix", "Prefabs/Garage/Parts/Character/phoenix", "Character.phoenix", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData pinkbuggu = new PartPathData("Prefabs/Garage/Parts/Character/pinkbuggu", "Prefabs/Garage/Parts/Character/pinkbuggu", "Character.pinkbuggu", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData pinkgoop = new PartPathData("Prefabs/Garage/Parts/Character/pinkgoop", "Prefabs/Garage/Parts/Character/pinkgoop", "Character.pinkgoop", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData plantbud = new PartPathData("Prefabs/Garage/Parts/Character/plantbud", "Prefabs/Garage/Parts/Character/plantbud", "Character.plantbud", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData policedog = new PartPathData("Prefabs/Garage/Parts/Character/policedog", "Prefabs/Garage/Parts/Character/policedog", "Character.policedog", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData raco = new PartPathData("Prefabs/Garage/Parts/Character/raco", "Prefabs/Garage/Parts/Character/raco", "Character.raco", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData redbandit = new PartPathData("Prefabs/Garage/Parts/Character/redbandit", "Prefabs/Garage/Parts/Character/redbandit", "Character.redbandit", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData robot = new PartPathData("Prefabs/Garage/Parts/Character/robot", "Prefabs/Garage/Parts/Character/robot", "Character.robot", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData shibe = new PartPathData("Prefabs/Garage/Parts/Character/shibe", "Prefabs/Garage/Parts/Character/shibe", "Character.shibe", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData squidus = new PartPathData("Prefabs/Garage/Parts/Character/squidus", "Prefabs/Garage/Parts/Character/squidus", "Character.squidus", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData starman = new PartPathData("Prefabs/Garage/Parts/Character/starman", "Prefabs/Garage/Parts/Character/starman", "Character.starman", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData varken = new PartPathData("Prefabs/Garage/Parts/Character/varken", "Prefabs/Garage/Parts/Character/varken", "Character.varken", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData yosti = new PartPathData("Prefabs/Garage/Parts/Character/yosti", "Prefabs/Garage/Parts/Character/yosti", "Character.yosti", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));
		public static readonly PartPathData zombobug = new PartPathData("Prefabs/Garage/Parts/Character/zombobug", "Prefabs/Garage/Parts/Character/zombobug", "Character.zombobug", PartType.Character, Rarity.Common, new CarStats(1, 1, 0));

		/// <summary>
		/// Same thirty-seven characters as All, in the same order, since no Character entry is
		/// Legendary; the two arrays are still separate objects, so editing an element of one
		/// leaves the other unchanged.
		/// </summary>
		public static readonly PartPathData[] AllUnlockables =
			{
				banana,
				bluebandit,
				bluebear,
				bluebeetle,
				blurp,
				bulletbot,
				chicken,
				comboseal,
				diggermole,
				discocluck,
				discoduck,
				eyebot,
				fennel,
				fishbot,
				froggo,
				ghost,
				goldbot,
				jedi,
				knight,
				lin,
				loki,
				mugen,
				pard,
				phoenix,
				pinkbuggu,
				pinkgoop,
				plantbud,
				policedog,
				raco,
				redbandit,
				robot,
				shibe,
				squidus,
				starman,
				varken,
				yosti,
				zombobug
			};

		/// <summary>
		/// Referenced by both collectionEverything and collectionAllCharacter, so those two
		/// dictionaries share this one array instance for the Character key.
		/// </summary>
		public static readonly PartPathData[] All =
			{
				banana,
				bluebandit,
				bluebear,
				bluebeetle,
				blurp,
				bulletbot,
				chicken,
				comboseal,
				diggermole,
				discocluck,
				discoduck,
				eyebot,
				fennel,
				fishbot,
				froggo,
				ghost,
				goldbot,
				jedi,
				knight,
				lin,
				loki,
				mugen,
				pard,
				phoenix,
				pinkbuggu,
				pinkgoop,
				plantbud,
				policedog,
				raco,
				redbandit,
				robot,
				shibe,
				squidus,
				starman,
				varken,
				yosti,
				zombobug
			};
	}
	/// <summary>
	/// Decoration parts: seven Common entries built with the five-argument PartPathData
	/// constructor, without a CarStats; Paint is the only other category created that way. Texture
	/// paths point into Textures/Garage/CarParts/decoration and keep the field name's own case, as
	/// in doublePipe.
	/// </summary>
	public static class Decoration
	{
		/// <summary>
		/// Whatever stats a part made without a CarStats argument ends up with is decided inside
		/// PartPathData, not in this class.
		/// </summary>
		public static readonly PartPathData barrel = new PartPathData("Prefabs/Garage/Parts/Decoration/barrel", "Textures/Garage/CarParts/decoration/barrel", "Decoration.barrel", PartType.Decoration, Rarity.Common);
		public static readonly PartPathData curve = new PartPathData("Prefabs/Garage/Parts/Decoration/curve", "Textures/Garage/CarParts/decoration/curve", "Decoration.curve", PartType.Decoration, Rarity.Common);
		public static readonly PartPathData doublePipe = new PartPathData("Prefabs/Garage/Parts/Decoration/doublePipe", "Textures/Garage/CarParts/decoration/doublePipe", "Decoration.doublePipe", PartType.Decoration, Rarity.Common);
		public static readonly PartPathData exhaust = new PartPathData("Prefabs/Garage/Parts/Decoration/exhaust", "Textures/Garage/CarParts/decoration/exhaust", "Decoration.exhaust", PartType.Decoration, Rarity.Common);
		public static readonly PartPathData heavyduty = new PartPathData("Prefabs/Garage/Parts/Decoration/heavyduty", "Textures/Garage/CarParts/decoration/heavyduty", "Decoration.heavyduty", PartType.Decoration, Rarity.Common);
		public static readonly PartPathData intake = new PartPathData("Prefabs/Garage/Parts/Decoration/intake", "Textures/Garage/CarParts/decoration/intake", "Decoration.intake", PartType.Decoration, Rarity.Common);
		public static readonly PartPathData mini = new PartPathData("Prefabs/Garage/Parts/Decoration/mini", "Textures/Garage/CarParts/decoration/mini", "Decoration.mini", PartType.Decoration, Rarity.Common);

		/// <summary>
		/// Same seven parts as All, in the same order, because none is Legendary.
		/// </summary>
		public static readonly PartPathData[] AllUnlockables =
			{
				barrel,
				curve,
				doublePipe,
				exhaust,
				heavyduty,
				intake,
				mini
		};

		/// <summary>
		/// Every decoration; keep this and AllUnlockables in step when adding or removing an entry,
		/// because nothing derives one array from the other.
		/// </summary>
		public static readonly PartPathData[] All =
			{
				barrel,
				curve,
				doublePipe,
				exhaust,
				heavyduty,
				intake,
				mini
		};
	}
	/// <summary>
	/// Front parts: fifteen entries with identifiers "Front.&lt;FieldName&gt;"; Dragon, Drill and
	/// Unicorn are Legendary and are the three left out of AllUnlockables, so 15 - 3 = 12
	/// unlockable fronts. Several field names repeat Back names (BanditBike, Classic, Jet), but the
	/// Front prefix in the identifier and the Front folder in the prefab path keep the strings
	/// distinct.
	/// </summary>
	public static class Front
	{
		public static readonly PartPathData BanditBike = new PartPathData("Prefabs/Garage/Parts/Front/BanditBike", "Textures/Garage/CarParts/front/banditbike", "Front.BanditBike", PartType.Front, Rarity.Common, new CarStats(2, 0, 0));
		/// <summary>
		/// The texture file name does not follow the field name here (front/4barrel for
		/// BarrelRevolver), so the texture path cannot be rebuilt from the identifier and has to be
		/// kept exactly as written.
		/// </summary>
		public static readonly PartPathData BarrelRevolver = new PartPathData("Prefabs/Garage/Parts/Front/BarrelRevolver", "Textures/Garage/CarParts/front/4barrel", "Front.BarrelRevolver", PartType.Front, Rarity.Common, new CarStats(0, -1, 3));
		public static readonly PartPathData BoxEngine = new PartPathData("Prefabs/Garage/Parts/Front/BoxEngine", "Textures/Garage/CarParts/front/BoxEngine", "Front.BoxEngine", PartType.Front, Rarity.Common, new CarStats(0, 1, 2));
		public static readonly PartPathData Classic = new PartPathData("Prefabs/Garage/Parts/Front/Classic", "Textures/Garage/CarParts/front/classic", "Front.Classic", PartType.Front, Rarity.Common, new CarStats(0, 1, 2));
		public static readonly PartPathData DerbyCar = new PartPathData("Prefabs/Garage/Parts/Front/DerbyCar", "Textures/Garage/CarParts/front/derbycar", "Front.DerbyCar", PartType.Front, Rarity.Common, new CarStats(1, 0, 1));
		/// <summary>
		/// Dragon and Drill are two of the three Legendary fronts; like every Legendary part they
		/// appear only in All, which collectionEverything exposes.
		/// </summary>
		public static readonly PartPathData Dragon = new PartPathData("Prefabs/Garage/Parts/Front/Dragon", "Textures/Garage/CarParts/front/dragon", "Front.Dragon", PartType.Front, Rarity.Legendary, new CarStats(1, 2, 6));
		public static readonly PartPathData Drill = new PartPathData("Prefabs/Garage/Parts/Front/Drill", "Textures/Garage/CarParts/front/drill", "Front.Drill", PartType.Front, Rarity.Legendary, new CarStats(5, 3, 2));
		public static readonly PartPathData Druppel = new PartPathData("Prefabs/Garage/Parts/Front/Druppel", "Textures/Garage/CarParts/front/druppel", "Front.Druppel", PartType.Front, Rarity.Common, new CarStats(2, 0, 0));
		/// <summary>
		/// The texture name again differs from the field: HoverFront uses front/hoverEngine.
		/// </summary>
		public static readonly PartPathData HoverFront = new PartPathData("Prefabs/Garage/Parts/Front/HoverFront", "Textures/Garage/CarParts/front/hoverEngine", "Front.HoverFront", PartType.Front, Rarity.Common, new CarStats(0, 2, 1));
		public static readonly PartPathData Jet = new PartPathData("Prefabs/Garage/Parts/Front/Jet", "Textures/Garage/CarParts/front/jet", "Front.Jet", PartType.Front, Rarity.Common, new CarStats(0, 0, 2));
		public static readonly PartPathData PickupTruck = new PartPathData("Prefabs/Garage/Parts/Front/PickupTruck", "Textures/Garage/CarParts/front/pickuptruck", "Front.PickupTruck", PartType.Front, Rarity.Common, new CarStats(3, 0, 0));
		public static readonly PartPathData Race = new PartPathData("Prefabs/Garage/Parts/Front/Race", "Textures/Garage/CarParts/front/race", "Front.Race", PartType.Front, Rarity.Common, new CarStats(0, 0, 0));
		public static readonly PartPathData Shark = new PartPathData("Prefabs/Garage/Parts/Front/Shark", "Textures/Garage/CarParts/front/shark", "Front.Shark", PartType.Front, Rarity.Common, new CarStats(1, -1, 2));
		public static readonly PartPathData Trike = new PartPathData("Prefabs/Garage/Parts/Front/Trike", "Textures/Garage/CarParts/front/trike", "Front.Trike", PartType.Front, Rarity.Common, new CarStats(1, 1, 0));
		/// <summary>
		/// Unicorn's CarStats starts with -1, so a Legendary entry may still carry a negative value
		/// in a slot.
		/// </summary>
		public static readonly PartPathData Unicorn = new PartPathData("Prefabs/Garage/Parts/Front/Unicorn", "Textures/Garage/CarParts/front/Unicorn", "Front.Unicorn", PartType.Front, Rarity.Legendary, new CarStats(-1, 0, 5));

		/// <summary>
		/// Twelve Common fronts, the All list without Dragon, Drill and Unicorn, order unchanged.
		/// </summary>
		public static readonly PartPathData[] AllUnlockables =
			{
				BanditBike,
				BarrelRevolver,
				BoxEngine,
				Classic,
				DerbyCar,
				Druppel,
				HoverFront,
				Jet,
				PickupTruck,
				Race,
				Shark,
				Trike
			};

		/// <summary>
		/// All fifteen fronts in alphabetical order, which puts Dragon and Drill between DerbyCar
		/// and Druppel and Unicorn last.
		/// </summary>
		public static readonly PartPathData[] All =
			{
				BanditBike,
				BarrelRevolver,
				BoxEngine,
				Classic,
				DerbyCar,
				Dragon,
				Drill,
				Druppel,
				HoverFront,
				Jet,
				PickupTruck,
				Race,
				Shark,
				Trike,
				Unicorn
			};
	}
	/// <summary>
	/// Middle parts: fourteen entries whose textures live under Textures/Garage/CarParts/mid, a
	/// folder name that differs from the Middle prefab folder and identifier prefix. QuadJet, Tank,
	/// Throne and Ufo are Legendary and are excluded from AllUnlockables, leaving 14 - 4 = 10.
	/// </summary>
	public static class Middle
	{
		public static readonly PartPathData BanditBike = new PartPathData("Prefabs/Garage/Parts/Middle/BanditBike", "Textures/Garage/CarParts/mid/banditbike", "Middle.BanditBike", PartType.Middle, Rarity.Common, new CarStats(1, 0, 2));
		public static readonly PartPathData Classic = new PartPathData("Prefabs/Garage/Parts/Middle/Classic", "Textures/Garage/CarParts/mid/classic", "Middle.Classic", PartType.Middle, Rarity.Common, new CarStats(0, 0, 2));
		/// <summary>
		/// ClassicScratched is a part of its own with its own prefab, texture and stats, (2, 0, 0)
		/// against Classic's (0, 0, 2), not a setting on Classic.
		/// </summary>
		public static readonly PartPathData ClassicScratched = new PartPathData("Prefabs/Garage/Parts/Middle/ClassicScratched", "Textures/Garage/CarParts/mid/classicscratched", "Middle.ClassicScratched", PartType.Middle, Rarity.Common, new CarStats(2, 0, 0));
		public static readonly PartPathData DerbyCar = new PartPathData("Prefabs/Garage/Parts/Middle/DerbyCar", "Textures/Garage/CarParts/mid/derbycar", "Middle.DerbyCar", PartType.Middle, Rarity.Common, new CarStats(1, -1, 2));
		public static readonly PartPathData Druppel = new PartPathData("Prefabs/Garage/Parts/Middle/Druppel", "Textures/Garage/CarParts/mid/druppel", "Middle.Druppel", PartType.Middle, Rarity.Common, new CarStats(0, 1, 1));
		public static readonly PartPathData Frame = new PartPathData("Prefabs/Garage/Parts/Middle/Frame", "Textures/Garage/CarParts/mid/frame", "Middle.Frame", PartType.Middle, Rarity.Common, new CarStats(0, 2, 0));
		public static readonly PartPathData FutureJet = new PartPathData("Prefabs/Garage/Parts/Middle/FutureJet", "Textures/Garage/CarParts/mid/futurejet", "Middle.FutureJet", PartType.Middle, Rarity.Common, new CarStats(-1, -1, 3));
		public static readonly PartPathData PlatedBox = new PartPathData("Prefabs/Garage/Parts/Middle/PlatedBox", "Textures/Garage/CarParts/mid/platedbox", "Middle.PlatedBox", PartType.Middle, Rarity.Common, new CarStats(1, 0, 1));
		/// <summary>
		/// Texture file names keep mixed case where the field has it, as in mid/QuadJet, while most
		/// others here are lower case.
		/// </summary>
		public static readonly PartPathData QuadJet = new PartPathData("Prefabs/Garage/Parts/Middle/QuadJet", "Textures/Garage/CarParts/mid/QuadJet", "Middle.QuadJet", PartType.Middle, Rarity.Legendary, new CarStats(3, 4, 4));
		public static readonly PartPathData Race = new PartPathData("Prefabs/Garage/Parts/Middle/Race", "Textures/Garage/CarParts/mid/race", "Middle.Race", PartType.Middle, Rarity.Common, new CarStats(0, 0, 0));
		/// <summary>
		/// Tank has the largest single CarStats value in the catalogue, 10 in the first slot;
		/// nothing here bounds these integers, so any limits are left to CarStats and its users.
		/// </summary>
		public static readonly PartPathData Tank = new PartPathData("Prefabs/Garage/Parts/Middle/Tank", "Textures/Garage/CarParts/mid/tank", "Middle.Tank", PartType.Middle, Rarity.Legendary, new CarStats(10, 5, 0));
		public static readonly PartPathData Throne = new PartPathData("Prefabs/Garage/Parts/Middle/Throne", "Textures/Garage/CarParts/mid/throne", "Middle.Throne", PartType.Middle, Rarity.Legendary, new CarStats(0, 0, 3));
		public static readonly PartPathData Trike = new PartPathData("Prefabs/Garage/Parts/Middle/Trike", "Textures/Garage/CarParts/mid/trike", "Middle.Trike", PartType.Middle, Rarity.Common, new CarStats(2, 1, 0));
		public static readonly PartPathData Ufo = new PartPathData("Prefabs/Garage/Parts/Middle/Ufo", "Textures/Garage/CarParts/mid/ufo", "Middle.Ufo", PartType.Middle, Rarity.Legendary, new CarStats(3, 4, 1));

		/// <summary>
		/// Ten Common middles, All minus the four Legendary ones, order unchanged.
		/// </summary>
		public static readonly PartPathData[] AllUnlockables =
			{
				BanditBike,
				Classic,
				ClassicScratched,
				DerbyCar,
				Druppel,
				Frame,
				FutureJet,
				PlatedBox,
				Race,
				Trike
			};

		/// <summary>
		/// Every middle part, fourteen in total, alphabetical by field name.
		/// </summary>
		public static readonly PartPathData[] All =
			{
				BanditBike,
				Classic,
				ClassicScratched,
				DerbyCar,
				Druppel,
				Frame,
				FutureJet,
				PlatedBox,
				QuadJet,
				Race,
				Tank,
				Throne,
				Trike,
				Ufo
			};
	}
	/// <summary>
	/// Paint entries: twenty-two Common items created, like Decoration, without a CarStats. As with
	/// Character, the second argument repeats the prefab path under Prefabs/Garage/Parts/Paint
	/// instead of a Textures path, and the identifier is "Paint.&lt;FieldName&gt;".
	/// </summary>
	public static class Paint
	{
		/// <summary>
		/// Field, prefab path and identifier use the same spelling, so a new paint must repeat its
		/// name in all three strings and be listed in both arrays below.
		/// </summary>
		public static readonly PartPathData Aqua = new PartPathData("Prefabs/Garage/Parts/Paint/Aqua", "Prefabs/Garage/Parts/Paint/Aqua", "Paint.Aqua", PartType.Paint, Rarity.Common);
		public static readonly PartPathData BlackaStreet = new PartPathData("Prefabs/Garage/Parts/Paint/BlackaStreet", "Prefabs/Garage/Parts/Paint/BlackaStreet", "Paint.BlackaStreet", PartType.Paint, Rarity.Common);
		public static readonly PartPathData BlueMatrix = new PartPathData("Prefabs/Garage/Parts/Paint/BlueMatrix", "Prefabs/Garage/Parts/Paint/BlueMatrix", "Paint.BlueMatrix", PartType.Paint, Rarity.Common);
		public static readonly PartPathData BlueOcean = new PartPathData("Prefabs/Garage/Parts/Paint/BlueOcean", "Prefabs/Garage/Parts/Paint/BlueOcean", "Paint.BlueOcean", PartType.Paint, Rarity.Common);
		public static readonly PartPathData BlueSky = new PartPathData("Prefabs/Garage/Parts/Paint/BlueSky", "Prefabs/Garage/Parts/Paint/BlueSky", "Paint.BlueSky", PartType.Paint, Rarity.Common);
		public static readonly PartPathData CandyBar = new PartPathData("Prefabs/Garage/Parts/Paint/CandyBar", "Prefabs/Garage/Parts/Paint/CandyBar", "Paint.CandyBar", PartType.Paint, Rarity.Common);
		public static readonly PartPathData ChessBoard = new PartPathData("Prefabs/Garage/Parts/Paint/ChessBoard", "Prefabs/Garage/Parts/Paint/ChessBoard", "Paint.ChessBoard", PartType.Paint, Rarity.Common);
		public static readonly PartPathData FerrariRed = new PartPathData("Prefabs/Garage/Parts/Paint/FerrariRed", "Prefabs/Garage/Parts/Paint/FerrariRed", "Paint.FerrariRed", PartType.Paint, Rarity.Common);
		public static readonly PartPathData FireBird = new PartPathData("Prefabs/Garage/Parts/Paint/FireBird", "Prefabs/Garage/Parts/Paint/FireBird", "Paint.FireBird", PartType.Paint, Rarity.Common);
		public static readonly PartPathData FlameRider = new PartPathData("Prefabs/Garage/Parts/Paint/FlameRider", "Prefabs/Garage/Parts/Paint/FlameRider", "Paint.FlameRider", PartType.Paint, Rarity.Common);
		public static readonly PartPathData GoldenBoy = new PartPathData("Prefabs/Garage/Parts/Paint/GoldenBoy", "Prefabs/Garage/Parts/Paint/GoldenBoy", "Paint.GoldenBoy", PartType.Paint, Rarity.Common);
		public static readonly PartPathData GoopGreen = new PartPathData("Prefabs/Garage/Parts/Paint/GoopGreen", "Prefabs/Garage/Parts/Paint/GoopGreen", "Paint.GoopGreen", PartType.Paint, Rarity.Common);
		public static readonly PartPathData GreenJonko = new PartPathData("Prefabs/Garage/Parts/Paint/GreenJonko", "Prefabs/Garage/Parts/Paint/GreenJonko", "Paint.GreenJonko", PartType.Paint, Rarity.Common);
		public static readonly PartPathData GreyAlum = new PartPathData("Prefabs/Garage/Parts/Paint/GreyAlum", "Prefabs/Garage/Parts/Paint/GreyAlum", "Paint.GreyAlum", PartType.Paint, Rarity.Common);
		public static readonly PartPathData Matrix = new PartPathData("Prefabs/Garage/Parts/Paint/Matrix", "Prefabs/Garage/Parts/Paint/Matrix", "Paint.Matrix", PartType.Paint, Rarity.Common);
		public static readonly PartPathData OrangePride = new PartPathData("Prefabs/Garage/Parts/Paint/OrangePride", "Prefabs/Garage/Parts/Paint/OrangePride", "Paint.OrangePride", PartType.Paint, Rarity.Common);
		public static readonly PartPathData PurpleDream = new PartPathData("Prefabs/Garage/Parts/Paint/PurpleDream", "Prefabs/Garage/Parts/Paint/PurpleDream", "Paint.PurpleDream", PartType.Paint, Rarity.Common);
		public static readonly PartPathData UnicornPink = new PartPathData("Prefabs/Garage/Parts/Paint/UnicornPink", "Prefabs/Garage/Parts/Paint/UnicornPink", "Paint.UnicornPink", PartType.Paint, Rarity.Common);
		public static readonly PartPathData UnicornRainbow = new PartPathData("Prefabs/Garage/Parts/Paint/UnicornRainbow", "Prefabs/Garage/Parts/Paint/UnicornRainbow", "Paint.UnicornRainbow", PartType.Paint, Rarity.Common);
		public static readonly PartPathData WarCamo = new PartPathData("Prefabs/Garage/Parts/Paint/WarCamo", "Prefabs/Garage/Parts/Paint/WarCamo", "Paint.WarCamo", PartType.Paint, Rarity.Common);
		public static readonly PartPathData WhitePimpz = new PartPathData("Prefabs/Garage/Parts/Paint/WhitePimpz", "Prefabs/Garage/Parts/Paint/WhitePimpz", "Paint.WhitePimpz", PartType.Paint, Rarity.Common);
		public static readonly PartPathData WindStorm = new PartPathData("Prefabs/Garage/Parts/Paint/WindStorm", "Prefabs/Garage/Parts/Paint/WindStorm", "Paint.WindStorm", PartType.Paint, Rarity.Common);

		/// <summary>
		/// All twenty-two paints, identical in content and order to All since none is Legendary.
		/// </summary>
		public static readonly PartPathData[] AllUnlockables =
			{
				Aqua,
				BlackaStreet,
				BlueMatrix,
				BlueOcean,
				BlueSky,
				CandyBar,
				ChessBoard,
				FerrariRed,
				FireBird,
				FlameRider,
				GoldenBoy,
				GoopGreen,
				GreenJonko,
				GreyAlum,
				Matrix,
				OrangePride,
				PurpleDream,
				UnicornPink,
				UnicornRainbow,
				WarCamo,
				WhitePimpz,
				WindStorm
			};

		/// <summary>
		/// Every paint, kept as a separate array from AllUnlockables, so writing an element of one
		/// leaves the other unchanged.
		/// </summary>
		public static readonly PartPathData[] All =
			{
				Aqua,
				BlackaStreet,
				BlueMatrix,
				BlueOcean,
				BlueSky,
				CandyBar,
				ChessBoard,
				FerrariRed,
				FireBird,
				FlameRider,
				GoldenBoy,
				GoopGreen,
				GreenJonko,
				GreyAlum,
				Matrix,
				OrangePride,
				PurpleDream,
				UnicornPink,
				UnicornRainbow,
				WarCamo,
				WhitePimpz,
				WindStorm
			};
	}
	/// <summary>
	/// Wheel parts: nine entries with textures under Textures/Garage/CarParts/Wheel; FlamingWheels,
	/// HogWheels and HoverPad are Legendary and are the ones absent from AllUnlockables, so
	/// collection[PartType.Wheel] holds 9 - 3 = 6 wheels.
	/// </summary>
	public static class Wheel
	{
		/// <summary>
		/// Texture names here do not track field names: ClassicWheel uses Wheel/back1 and RaceWheel
		/// uses Wheel/back2, so these paths must be copied exactly instead of derived.
		/// </summary>
		public static readonly PartPathData ClassicWheel = new PartPathData("Prefabs/Garage/Parts/Wheel/ClassicWheel", "Textures/Garage/CarParts/Wheel/back1", "Wheel.ClassicWheel", PartType.Wheel, Rarity.Common, new CarStats(0, 0, 0));
		/// <summary>
		/// FlamingWheels has the lowest single value in the catalogue, -5 in the first slot,
		/// alongside a 7 in the third.
		/// </summary>
		public static readonly PartPathData FlamingWheels = new PartPathData("Prefabs/Garage/Parts/Wheel/FlamingWheels", "Textures/Garage/CarParts/Wheel/flameWheel", "Wheel.FlamingWheels", PartType.Wheel, Rarity.Legendary, new CarStats(-5, 2, 7));
		public static readonly PartPathData HogWheels = new PartPathData("Prefabs/Garage/Parts/Wheel/HogWheels", "Textures/Garage/CarParts/Wheel/Hog", "Wheel.HogWheels", PartType.Wheel, Rarity.Legendary, new CarStats(1, 1, 7));
		public static readonly PartPathData HoverPad = new PartPathData("Prefabs/Garage/Parts/Wheel/HoverPad", "Textures/Garage/CarParts/Wheel/Hoverpad", "Wheel.HoverPad", PartType.Wheel, Rarity.Legendary, new CarStats(1, 1, 3));
		public static readonly PartPathData MagnetPad = new PartPathData("Prefabs/Garage/Parts/Wheel/MagnetPad", "Textures/Garage/CarParts/Wheel/MagnetPad", "Wheel.MagnetPad", PartType.Wheel, Rarity.Common, new CarStats(1, 2, 0));
		public static readonly PartPathData MonsterWheel = new PartPathData("Prefabs/Garage/Parts/Wheel/MonsterWheel", "Textures/Garage/CarParts/Wheel/MonsterWheelBack", "Wheel.MonsterWheel", PartType.Wheel, Rarity.Common, new CarStats(2, 0, 1));
		public static readonly PartPathData PlatedWheel = new PartPathData("Prefabs/Garage/Parts/Wheel/PlatedWheel", "Textures/Garage/CarParts/Wheel/platedWheel", "Wheel.PlatedWheel", PartType.Wheel, Rarity.Common, new CarStats(2, 0, 3));
		public static readonly PartPathData RaceWheel = new PartPathData("Prefabs/Garage/Parts/Wheel/RaceWheel", "Textures/Garage/CarParts/Wheel/back2", "Wheel.RaceWheel", PartType.Wheel, Rarity.Common, new CarStats(0, 1, 1));
		public static readonly PartPathData TankWheel = new PartPathData("Prefabs/Garage/Parts/Wheel/TankWheel", "Textures/Garage/CarParts/Wheel/tank", "Wheel.TankWheel", PartType.Wheel, Rarity.Common, new CarStats(4, 2, 0));

		/// <summary>
		/// Six Common wheels, the All list without the three Legendary ones, order unchanged.
		/// </summary>
		public static readonly PartPathData[] AllUnlockables =
			{
				ClassicWheel,
				MagnetPad,
				MonsterWheel,
				PlatedWheel,
				RaceWheel,
				TankWheel
			};

		/// <summary>
		/// Every wheel, nine in total, alphabetical by field name.
		/// </summary>
		public static readonly PartPathData[] All =
			{
				ClassicWheel,
				FlamingWheels,
				HogWheels,
				HoverPad,
				MagnetPad,
				MonsterWheel,
				PlatedWheel,
				RaceWheel,
				TankWheel
			};
	}
}
