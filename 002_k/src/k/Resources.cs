/*
 * Holds string constants naming asset paths, grouped by top-level folder: fonts, localisation,
 * background and garage-part prefabs, track path sprites, pooled objects, hand-made track pieces,
 * weather, driver and car-part textures, text-effect assets, image filters, palettes, UI ramps and
 * several settings names. Values are forward-slash paths without file extensions, and some are
 * bare names with no folder. Every member is const, so C# copies its value into any code that
 * references it at compile time. Changing a value therefore needs a rebuild of every assembly that
 * uses it. Nothing here loads or checks an asset, so a wrong path only shows up wherever the
 * string is consumed.
 */
namespace k
{
	/// <summary>
	/// Static, so it is never instantiated. Identifiers mostly follow the last path segment in
	/// upper snake case, with word breaks, hyphens and spaces turned into underscores. A segment
	/// starting with a digit gets a lowercase k prefix, because a C# identifier cannot begin with a
	/// digit. Names alone do not say which folder an asset sits in, so similar names can point to
	/// unrelated assets. Check the value, not the identifier, before reusing one.
	/// </summary>
	public static class Resources
	{
		/// <summary>
		/// A bare name with no folder part, unlike the grouped paths that follow.
		/// </summary>
		public const string RESOURCE_SYSTEM = "ResourceSystem";
		/// <summary>
		/// These two differ only by the "-Blue" suffix in the value, so they are separate assets
		/// and not variants chosen at run time.
		/// </summary>
		public const string BORN2B_SPORTY_V2_BLUE = "Fonts/Born2bSportyV2-Blue";
		public const string BORN2B_SPORTY_V2 = "Fonts/Born2bSportyV2";
		/// <summary>
		/// The value contains a space before "SDF", and it must be kept exactly as written when the
		/// path is used.
		/// </summary>
		public const string KOZ_GO_PR6N_BOLD_SDF = "Fonts/KozGoPr6N-Bold SDF";
		/// <summary>
		/// Each localisation entry is a folder path ending in the language's English name. A new
		/// language would follow the same "Localisation/Name" pattern with a matching upper-case
		/// identifier.
		/// </summary>
		public const string CHINESE_SIMPLIFIED = "Localisation/ChineseSimplified";
		public const string CHINESE_TRADITIONAL = "Localisation/ChineseTraditional";
		public const string ENGLISH = "Localisation/English";
		public const string FRENCH = "Localisation/French";
		public const string GERMAN = "Localisation/German";
		public const string ITALIAN = "Localisation/Italian";
		public const string JAPANESE = "Localisation/Japanese";
		public const string KOREAN = "Localisation/Korean";
		public const string PORTUGUESE = "Localisation/Portuguese";
		public const string RUSSIAN = "Localisation/Russian";
		public const string SPANISH = "Localisation/Spanish";
		/// <summary>
		/// Background prefabs. SAND1 and SAND2 are two distinct assets whose names differ only by
		/// the trailing digit from their file names.
		/// </summary>
		public const string LAVA = "Prefabs/Backgrounds/Lava";
		public const string SAND1 = "Prefabs/Backgrounds/Sand1";
		public const string SAND2 = "Prefabs/Backgrounds/Sand2";
		public const string SNOW = "Prefabs/Backgrounds/Snow";
		public const string SPACE = "Prefabs/Backgrounds/Space";
		/// <summary>
		/// Garage part prefabs are split by slot folder: Back, Decoration, Front, Middle, Paint and
		/// Wheel. Identifiers carry no slot prefix. For example, CLASSIC is the back-slot prefab,
		/// while CLASSIC_WHEEL and CLASSIC_SCRATCHED are separate assets in the Wheel and Middle
		/// folders.
		/// </summary>
		public const string BANDIT_BIKE = "Prefabs/Garage/Parts/Back/BanditBike";
		public const string CLASSIC = "Prefabs/Garage/Parts/Back/Classic";
		public const string COPTER = "Prefabs/Garage/Parts/Back/Copter";
		public const string DRUPPEL = "Prefabs/Garage/Parts/Back/Druppel";
		public const string FURNACE = "Prefabs/Garage/Parts/Back/Furnace";
		public const string FUTURE_JET = "Prefabs/Garage/Parts/Back/FutureJet";
		public const string JET = "Prefabs/Garage/Parts/Back/Jet";
		public const string PICKUP_TRUCK = "Prefabs/Garage/Parts/Back/PickupTruck";
		public const string RACE = "Prefabs/Garage/Parts/Back/Race";
		public const string SHARK = "Prefabs/Garage/Parts/Back/Shark";
		public const string TOWER_ENGINE = "Prefabs/Garage/Parts/Back/TowerEngine";
		public const string TRIKE = "Prefabs/Garage/Parts/Back/Trike";
		public const string TURRET = "Prefabs/Garage/Parts/Back/Turret";
		/// <summary>
		/// Decoration file names are lower case or camel case, unlike the PascalCase names in the
		/// other slot folders. The values keep that exact case.
		/// </summary>
		public const string BARREL = "Prefabs/Garage/Parts/Decoration/barrel";
		public const string CURVE = "Prefabs/Garage/Parts/Decoration/curve";
		public const string DOUBLE_PIPE = "Prefabs/Garage/Parts/Decoration/doublePipe";
		public const string EXHAUST = "Prefabs/Garage/Parts/Decoration/exhaust";
		public const string HEAVYDUTY = "Prefabs/Garage/Parts/Decoration/heavyduty";
		public const string INTAKE = "Prefabs/Garage/Parts/Decoration/intake";
		public const string MINI = "Prefabs/Garage/Parts/Decoration/mini";
		/// <summary>
		/// Front-slot prefabs. UNICORN is this prefab only; UNICORN_PINK is a paint prefab and
		/// UNICORN_HORN is a texture under Textures.
		/// </summary>
		public const string BARREL_REVOLVER = "Prefabs/Garage/Parts/Front/BarrelRevolver";
		public const string BOX_ENGINE = "Prefabs/Garage/Parts/Front/BoxEngine";
		public const string DERBY_CAR = "Prefabs/Garage/Parts/Front/DerbyCar";
		public const string DRILL = "Prefabs/Garage/Parts/Front/Drill";
		public const string HOVER_FRONT = "Prefabs/Garage/Parts/Front/HoverFront";
		public const string UNICORN = "Prefabs/Garage/Parts/Front/Unicorn";
		/// <summary>
		/// Middle-slot prefabs. TANK names this middle part, while TANK_WHEEL is a separate wheel
		/// prefab. CLASSIC_SCRATCHED and PLATED_BOX have underscore-free twins further down that
		/// point at textures instead.
		/// </summary>
		public const string CLASSIC_SCRATCHED = "Prefabs/Garage/Parts/Middle/ClassicScratched";
		public const string FRAME = "Prefabs/Garage/Parts/Middle/Frame";
		public const string PLATED_BOX = "Prefabs/Garage/Parts/Middle/PlatedBox";
		public const string TANK = "Prefabs/Garage/Parts/Middle/Tank";
		public const string THRONE = "Prefabs/Garage/Parts/Middle/Throne";
		public const string UFO = "Prefabs/Garage/Parts/Middle/Ufo";
		/// <summary>
		/// Paint options are stored as prefabs under Parts/Paint, in the same way as the physical
		/// parts, rather than as colour values.
		/// </summary>
		public const string BLACKA_STREET = "Prefabs/Garage/Parts/Paint/BlackaStreet";
		public const string BLUE_OCEAN = "Prefabs/Garage/Parts/Paint/BlueOcean";
		public const string BLUE_SKY = "Prefabs/Garage/Parts/Paint/BlueSky";
		public const string FERRARI_RED = "Prefabs/Garage/Parts/Paint/FerrariRed";
		public const string GOLDEN_BOY = "Prefabs/Garage/Parts/Paint/GoldenBoy";
		public const string GOOP_GREEN = "Prefabs/Garage/Parts/Paint/GoopGreen";
		public const string GREEN_JONKO = "Prefabs/Garage/Parts/Paint/GreenJonko";
		public const string GREY_ALUM = "Prefabs/Garage/Parts/Paint/GreyAlum";
		public const string ORANGE_PRIDE = "Prefabs/Garage/Parts/Paint/OrangePride";
		public const string PURPLE_DREAM = "Prefabs/Garage/Parts/Paint/PurpleDream";
		public const string UNICORN_PINK = "Prefabs/Garage/Parts/Paint/UnicornPink";
		public const string WHITE_PIMPZ = "Prefabs/Garage/Parts/Paint/WhitePimpz";
		/// <summary>
		/// Wheel-slot prefabs. HOVER_PAD is this prefab, while HOVERPAD, differing only by the
		/// underscore, is a wheel texture under Textures/Garage/CarParts/Wheel.
		/// </summary>
		public const string CLASSIC_WHEEL = "Prefabs/Garage/Parts/Wheel/ClassicWheel";
		public const string FLAMING_WHEELS = "Prefabs/Garage/Parts/Wheel/FlamingWheels";
		public const string HOVER_PAD = "Prefabs/Garage/Parts/Wheel/HoverPad";
		public const string MAGNET_PAD = "Prefabs/Garage/Parts/Wheel/MagnetPad";
		public const string MONSTER_WHEEL = "Prefabs/Garage/Parts/Wheel/MonsterWheel";
		public const string PLATED_WHEEL = "Prefabs/Garage/Parts/Wheel/PlatedWheel";
		public const string RACE_WHEEL = "Prefabs/Garage/Parts/Wheel/RaceWheel";
		public const string TANK_WHEEL = "Prefabs/Garage/Parts/Wheel/TankWheel";
		/// <summary>
		/// Track path sprites. Lava and space entries sit directly in PathSprites, while desert and
		/// snow entries sit in the underscore-prefixed subfolders _Desert and _Snow. The
		/// identifiers drop those subfolders, so the biome shows only in the value.
		/// </summary>
		public const string LAVA_ROCK_TRACK = "Prefabs/PathSprites/LavaRockTrack";
		public const string LAVA_TRACK = "Prefabs/PathSprites/LavaTrack";
		public const string SPACE_METEOR_PATH = "Prefabs/PathSprites/SpaceMeteorPath";
		public const string SPACE_RING_PATH = "Prefabs/PathSprites/SpaceRingPath";
		public const string DESERT_TRACK = "Prefabs/PathSprites/_Desert/DesertTrack";
		public const string RAMP_PATH = "Prefabs/PathSprites/_Desert/RampPath";
		public const string RAMP_PATH_NO_FILL = "Prefabs/PathSprites/_Desert/RampPathNoFill";
		public const string SAND_TRACK = "Prefabs/PathSprites/_Desert/SandTrack";
		public const string STONE_WALL = "Prefabs/PathSprites/_Desert/StoneWall";
		public const string TEMPLE_PATH = "Prefabs/PathSprites/_Desert/TemplePath";
		public const string TEMPLE_PLATFORM = "Prefabs/PathSprites/_Desert/TemplePlatform";
		/// <summary>
		/// Snow path sprites from the _Snow subfolder. SNOW_TRACK and SNOW_SAND_TRACK are different
		/// assets, and neither is the desert SAND_TRACK above.
		/// </summary>
		public const string ICICLE_PATH = "Prefabs/PathSprites/_Snow/IciclePath";
		public const string SNOW_METAL_PATH = "Prefabs/PathSprites/_Snow/SnowMetalPath";
		public const string SNOW_SAND_TRACK = "Prefabs/PathSprites/_Snow/SnowSandTrack";
		public const string SNOW_TRACK = "Prefabs/PathSprites/_Snow/SnowTrack";
		/// <summary>
		/// Prefabs in the Pooled folder. Identifiers do not mark them as pooled. FINISH here is
		/// "Prefabs/Pooled/Finish", a different value from Tags.FINISH, which is "Finish". Qualify
		/// by class name when both are in scope. BULLET and ENEMY_BULLET are separate assets, as
		/// are EXPLOSION, COIN_EXPLOSION and GROUND_EXPLOSION.
		/// </summary>
		public const string ASSASSIN_SPEEDER = "Prefabs/Pooled/AssassinSpeeder";
		public const string BULLET = "Prefabs/Pooled/Bullet";
		public const string BUNE = "Prefabs/Pooled/Bune";
		public const string CAMERA_RAYCAST_BLOCK = "Prefabs/Pooled/CameraRaycastBlock";
		public const string CAR = "Prefabs/Pooled/Car";
		public const string CHECKPOINT_BASE = "Prefabs/Pooled/CheckpointBase";
		public const string COIN = "Prefabs/Pooled/Coin";
		public const string COIN_EXPLOSION = "Prefabs/Pooled/CoinExplosion";
		public const string COIN_TRAIL = "Prefabs/Pooled/CoinTrail";
		public const string CROSSHAIR = "Prefabs/Pooled/Crosshair";
		public const string DEBRIS = "Prefabs/Pooled/Debris";
		public const string ENEMY_BULLET = "Prefabs/Pooled/EnemyBullet";
		public const string EXPLOSION = "Prefabs/Pooled/Explosion";
		public const string FINISH = "Prefabs/Pooled/Finish";
		public const string FLIP_SIGN = "Prefabs/Pooled/FlipSign";
		public const string GROUND_EXPLOSION = "Prefabs/Pooled/GroundExplosion";
		public const string MUZZLE_FLASH = "Prefabs/Pooled/MuzzleFlash";
		public const string ROCK_BREAKING = "Prefabs/Pooled/RockBreaking";
		public const string ROCKET = "Prefabs/Pooled/Rocket";
		public const string START_LINE = "Prefabs/Pooled/StartLine";
		public const string TEMPLE_DECO = "Prefabs/Pooled/TempleDeco";
		/// <summary>
		/// Desert pooled prefabs in Pooled/_Desert. FLAG is this desert flag; the snow one is
		/// ICE_FLAG.
		/// </summary>
		public const string FLAG = "Prefabs/Pooled/_Desert/Flag";
		public const string JUNK_YARD = "Prefabs/Pooled/_Desert/JunkYard";
		public const string ROCK_FORMATION = "Prefabs/Pooled/_Desert/RockFormation";
		public const string ROCK_OBSTACLE = "Prefabs/Pooled/_Desert/RockObstacle";
		public const string SAND_ELEMENT = "Prefabs/Pooled/_Desert/SandElement";
		public const string SAND_HOUSE = "Prefabs/Pooled/_Desert/SandHouse";
		public const string SAND_MID_DECO = "Prefabs/Pooled/_Desert/SandMidDeco";
		public const string SAND_PLANT = "Prefabs/Pooled/_Desert/SandPlant";
		public const string SAND_TRANSITION_TILE = "Prefabs/Pooled/_Desert/SandTransitionTile";
		public const string WIND_MILL = "Prefabs/Pooled/_Desert/WindMill";
		/// <summary>
		/// Snow pooled prefabs in Pooled/_Snow. ICE_DECO2 and ICE_PLANTS2 take their digit from the
		/// file names and are distinct from ICE_DECO and ICE_PLANTS.
		/// </summary>
		public const string ICE_CHECKPOINT = "Prefabs/Pooled/_Snow/IceCheckpoint";
		public const string ICE_DECO = "Prefabs/Pooled/_Snow/IceDeco";
		public const string ICE_DECO2 = "Prefabs/Pooled/_Snow/IceDeco2";
		public const string ICE_FINISH = "Prefabs/Pooled/_Snow/IceFinish";
		public const string ICE_FLAG = "Prefabs/Pooled/_Snow/IceFlag";
		public const string ICE_OBSTACLE = "Prefabs/Pooled/_Snow/IceObstacle";
		public const string ICE_PLANTS = "Prefabs/Pooled/_Snow/IcePlants";
		public const string ICE_PLANTS2 = "Prefabs/Pooled/_Snow/IcePlants2";
		public const string ICE_ROCK_FORMATION = "Prefabs/Pooled/_Snow/IceRockFormation";
		public const string ICE_START = "Prefabs/Pooled/_Snow/IceStart";
		/// <summary>
		/// Hand-made track pieces. Their file names start with "HandMade" and their identifiers
		/// with HAND_MADE. The two ice pieces start with "Ice-", and the hyphen becomes an
		/// underscore in ICE_HAND_MADE_HOND and ICE_HAND_MADE_POPPOP. TRACK_PART_TEMPLATE lives in
		/// the same Track folder but lacks that prefix.
		/// </summary>
		public const string HAND_MADE_BUNE_RAMP = "Prefabs/Track/HandMadeBuneRamp";
		public const string HAND_MADE_CANUCK_CAVE = "Prefabs/Track/HandMadeCanuckCave";
		public const string HAND_MADE_CARNIVAL_CREATION = "Prefabs/Track/HandMadeCarnivalCreation";
		public const string HAND_MADE_CAT_HILLS = "Prefabs/Track/HandMadeCatHills";
		public const string HAND_MADE_CAVE_KING = "Prefabs/Track/HandMadeCaveKing";
		public const string HAND_MADE_CHEMICAL_SAND = "Prefabs/Track/HandMadeChemicalSand";
		public const string HAND_MADE_CHICKEN_TEMPLE = "Prefabs/Track/HandMadeChickenTemple";
		public const string HAND_MADE_DIMMU = "Prefabs/Track/HandMadeDimmu";
		public const string HAND_MADE_DOG_CAVE = "Prefabs/Track/HandMadeDogCave";
		public const string HAND_MADE_FOURTY_FIVE = "Prefabs/Track/HandMadeFourtyFive";
		public const string HAND_MADE_KILLING_ROAD = "Prefabs/Track/HandMadeKillingRoad";
		public const string HAND_MADE_KOEKOEK = "Prefabs/Track/HandMadeKoekoek";
		public const string HAND_MADE_KOP_KIP = "Prefabs/Track/HandMadeKopKip";
		public const string HAND_MADE_LOOP = "Prefabs/Track/HandMadeLoop";
		public const string HAND_MADE_LUMBER_MILL = "Prefabs/Track/HandMadeLumberMill";
		public const string HAND_MADE_MORE_METAL = "Prefabs/Track/HandMadeMoreMetal";
		public const string HAND_MADE_POFFERTJES_TEMPLE = "Prefabs/Track/HandMadePoffertjesTemple";
		public const string HAND_MADE_SAND_BITE = "Prefabs/Track/HandMadeSandBite";
		public const string HAND_MADE_SAND_BURGER = "Prefabs/Track/HandMadeSandBurger";
		public const string HAND_MADE_SNAKE_WAY = "Prefabs/Track/HandMadeSnakeWay";
		public const string HAND_MADE_THE_TOWER = "Prefabs/Track/HandMadeTheTower";
		public const string HAND_MADE_UNDER_MINE = "Prefabs/Track/HandMadeUnderMine";
		public const string HAND_MADE_WALL_RAMP = "Prefabs/Track/HandMadeWallRamp";
		public const string HAND_MADE_ZOOFER = "Prefabs/Track/HandMadeZoofer";
		public const string ICE_HAND_MADE_HOND = "Prefabs/Track/Ice-HandMadeHond";
		public const string ICE_HAND_MADE_POPPOP = "Prefabs/Track/Ice-HandMadePoppop";
		public const string TRACK_PART_TEMPLATE = "Prefabs/Track/TrackPartTemplate";
		/// <summary>
		/// Weather prefabs, each a separate asset under Prefabs/Weather.
		/// </summary>
		public const string GOD_RAYS = "Prefabs/Weather/GodRays";
		public const string RAIN = "Prefabs/Weather/Rain";
		public const string SAND_STORM = "Prefabs/Weather/SandStorm";
		/// <summary>
		/// A shader path under the top-level Shaders folder, the same folder prefix used by the TMP
		/// shader entries further down.
		/// </summary>
		public const string RWSPRITE = "Shaders/RWSprite";
		/// <summary>
		/// Driver textures. The file names are lower case, and the values must keep that case.
		/// </summary>
		public const string BLURP = "Textures/Drivers/blurp";
		public const string CHICKEN = "Textures/Drivers/chicken";
		public const string FENNEL = "Textures/Drivers/fennel";
		public const string JEDI = "Textures/Drivers/jedi";
		public const string KNIGHT = "Textures/Drivers/knight";
		public const string LIN = "Textures/Drivers/lin";
		public const string LOKI = "Textures/Drivers/loki";
		public const string MUGEN = "Textures/Drivers/mugen";
		public const string RACO = "Textures/Drivers/raco";
		public const string ROBOT = "Textures/Drivers/robot";
		public const string STARMAN = "Textures/Drivers/starman";
		/// <summary>
		/// Car-part textures. Folder names mix case: FX, Frame and Wheel sit beside back, front and
		/// mid. Copy these paths exactly rather than normalising them.
		/// </summary>
		public const string UNICORN_HORN = "Textures/Garage/CarParts/FX/UnicornHorn";
		public const string THRONE_BACK = "Textures/Garage/CarParts/FX/throneBack";
		public const string HYDRAULICS = "Textures/Garage/CarParts/Frame/hydraulics";
		public const string HOVERPAD = "Textures/Garage/CarParts/Wheel/Hoverpad";
		public const string MONSTER_WHEEL_BACK = "Textures/Garage/CarParts/Wheel/MonsterWheelBack";
		public const string MONSTER_WHEEL_FRONT = "Textures/Garage/CarParts/Wheel/MonsterWheelFront";
		/// <summary>
		/// BACK1, BACK2, FRONT1 and FRONT2 are wheel textures. They are unrelated to BACK in the
		/// back folder and FRONT in the icons folder.
		/// </summary>
		public const string BACK1 = "Textures/Garage/CarParts/Wheel/back1";
		public const string BACK2 = "Textures/Garage/CarParts/Wheel/back2";
		public const string FLAME_FRONT = "Textures/Garage/CarParts/Wheel/flameFront";
		public const string FLAME_WHEEL = "Textures/Garage/CarParts/Wheel/flameWheel";
		public const string FRONT1 = "Textures/Garage/CarParts/Wheel/front1";
		public const string FRONT2 = "Textures/Garage/CarParts/Wheel/front2";
		/// <summary>
		/// Back-folder textures. Several share a stem with a prefab constant and differ only by the
		/// missing underscore: BANDITBIKE and BANDIT_BIKE, FUTUREJET and FUTURE_JET, PICKUPTRUCK
		/// and PICKUP_TRUCK, TOWERENGINE and TOWER_ENGINE, and DERBYCAR and DERBY_CAR. FURNACE_GLOW
		/// is a texture, while FURNACE is the back prefab.
		/// </summary>
		public const string FURNACE_GLOW = "Textures/Garage/CarParts/back/Furnace_Glow";
		public const string BACK = "Textures/Garage/CarParts/back/back";
		public const string BANDITBIKE = "Textures/Garage/CarParts/back/banditbike";
		public const string DERBYCAR = "Textures/Garage/CarParts/back/derbycar";
		public const string FUTUREJET = "Textures/Garage/CarParts/back/futurejet";
		public const string PICKUPTRUCK = "Textures/Garage/CarParts/back/pickuptruck";
		public const string SPOILER = "Textures/Garage/CarParts/back/spoiler";
		public const string TOWERENGINE = "Textures/Garage/CarParts/back/towerengine";
		/// <summary>
		/// The file name starts with "4", so the identifier gets the k prefix to become valid C#.
		/// </summary>
		public const string k4BARREL = "Textures/Garage/CarParts/front/4barrel";
		public const string HOVER_ENGINE = "Textures/Garage/CarParts/front/hoverEngine";
		public const string CLASSICSCRATCHED = "Textures/Garage/CarParts/mid/classicscratched";
		public const string PLATEDBOX = "Textures/Garage/CarParts/mid/platedbox";
		/// <summary>
		/// Icon textures with generic identifiers. DECORATION and GUN share names with
		/// Tags.DECORATION and Tags.GUN but hold different values, so qualify them by class.
		/// </summary>
		public const string MIDDLE = "Textures/Garage/icons/Middle";
		public const string WHEEL = "Textures/Garage/icons/Wheel";
		public const string DECORATION = "Textures/Garage/icons/decoration";
		public const string FRONT = "Textures/Garage/icons/front";
		public const string GUN = "Textures/Garage/icons/gun";
		/// <summary>
		/// Bare names with no folder.
		/// </summary>
		public const string FACEBOOK_SETTINGS = "FacebookSettings";
		public const string TEXT_DATA = "TextData";
		/// <summary>
		/// This DEFAULT is a string path. SortingLayers.DEFAULT is an int, so a bare DEFAULT is
		/// ambiguous when both classes are imported by a using static directive.
		/// </summary>
		public const string DEFAULT = "DefaultSTMMaterials/Default";
		public const string UIDEFAULT = "DefaultSTMMaterials/UIDefault";
		/// <summary>
		/// These two are in STMAudioClips.
		/// </summary>
		public const string ROYALTY = "STMAudioClips/royalty";
		public const string TYPEWRITER = "STMAudioClips/typewriter";
		/// <summary>
		/// These point into STMAutoClips, a separate folder from STMAudioClips. Their values end
		/// with file names containing spaces.
		/// </summary>
		public const string LINE_BREAK = "STMAutoClips/line break";
		public const string TAB = "STMAutoClips/tab";
		/// <summary>
		/// Delay entries whose file names are punctuation words, some with spaces such as
		/// "exclamation point". They are kept verbatim.
		/// </summary>
		public const string COLON = "STMAutoDelays/colon";
		public const string COMMA = "STMAutoDelays/comma";
		public const string EXCLAMATION_POINT = "STMAutoDelays/exclamation point";
		public const string PERIOD = "STMAutoDelays/period";
		public const string QUESTION_MARK = "STMAutoDelays/question mark";
		public const string SEMICOLON = "STMAutoDelays/semicolon";
		/// <summary>
		/// Colour, delay and draw-animation entries, one asset each, named after their file names.
		/// </summary>
		public const string ORANGE = "STMColors/orange";
		public const string REV = "STMColors/rev";
		public const string TAK = "STMColors/tak";
		public const string SAMPLE = "STMDelays/sample";
		public const string APPEAR = "STMDrawAnims/Appear";
		public const string BLINK = "STMDrawAnims/Blink";
		public const string FADE = "STMDrawAnims/Fade";
		public const string FILL = "STMDrawAnims/Fill";
		public const string FLY = "STMDrawAnims/Fly";
		public const string GROW = "STMDrawAnims/Grow";
		public const string STAMP = "STMDrawAnims/Stamp";
		/// <summary>
		/// Font entries. ARIAL_LO comes from "arial-lo", with the hyphen turned into an underscore,
		/// and it is distinct from ARIAL.
		/// </summary>
		public const string ARIAL_LO = "STMFonts/arial-lo";
		public const string ARIAL = "STMFonts/arial";
		public const string ITIM = "STMFonts/itim";
		public const string WALIBI = "STMFonts/walibi";
		public const string RAINBOW = "STMGradients/rainbow";
		public const string WATERMELON = "STMGradients/watermelon";
		/// <summary>
		/// DEFAULT2X is a jitter asset and is unrelated to the DEFAULT material path above.
		/// </summary>
		public const string CRAZY = "STMJitters/crazy";
		public const string DEFAULT2X = "STMJitters/default2x";
		public const string UNDERGROUND = "STMJitters/underground";
		public const string DROPSHADOW = "STMMaterials/dropshadow";
		/// <summary>
		/// Both values contain spaces and point to two different prefabs, "New Super Text" and
		/// "Super Text".
		/// </summary>
		public const string NEW_SUPER_TEXT = "STMPrefabs/New Super Text";
		public const string SUPER_TEXT = "STMPrefabs/Super Text";
		public const string ANYBUTTON = "STMQuads/anybutton";
		public const string CIRCLE = "STMQuads/circle";
		public const string CROSS = "STMQuads/cross";
		public const string PRESS_A = "STMQuads/pressA";
		public const string SQUARE = "STMQuads/square";
		public const string TRIANGLE = "STMQuads/triangle";
		public const string FIRE = "STMTextures/fire";
		/// <summary>
		/// The file name starts with "3", hence the k prefix on the identifier.
		/// </summary>
		public const string k3DWAVE = "STMWaves/3Dwave";
		public const string SASSY = "STMWaves/sassy";
		public const string SEASICK = "STMWaves/seasick";
		public const string SLOW = "STMWaves/slow";
		/// <summary>
		/// Filter entries under the Instagram folder. F1977 keeps its leading letter from the file
		/// name, so it needs no k prefix. XPRO_II splits "XProII" at its case changes.
		/// </summary>
		public const string ADEN = "Instagram/Aden";
		public const string AMARO = "Instagram/Amaro";
		public const string BRANNAN = "Instagram/Brannan";
		public const string CREMA = "Instagram/Crema";
		public const string EARLYBIRD = "Instagram/Earlybird";
		public const string F1977 = "Instagram/F1977";
		public const string HEFE = "Instagram/Hefe";
		public const string HUDSON = "Instagram/Hudson";
		public const string INKWELL = "Instagram/Inkwell";
		public const string JUNO = "Instagram/Juno";
		public const string KELVIN = "Instagram/Kelvin";
		public const string LARK = "Instagram/Lark";
		public const string LO_FI = "Instagram/LoFi";
		public const string LUDWIG = "Instagram/Ludwig";
		public const string MAYFAIR = "Instagram/Mayfair";
		public const string NASHVILLE = "Instagram/Nashville";
		public const string PERPETUA = "Instagram/Perpetua";
		public const string REYES = "Instagram/Reyes";
		public const string RISE = "Instagram/Rise";
		public const string SIERRA = "Instagram/Sierra";
		public const string SLUMBER = "Instagram/Slumber";
		public const string SUTRO = "Instagram/Sutro";
		public const string TOASTER = "Instagram/Toaster";
		public const string VALENCIA = "Instagram/Valencia";
		public const string WALDEN = "Instagram/Walden";
		public const string WILLOW = "Instagram/Willow";
		public const string XPRO_II = "Instagram/XProII";
		/// <summary>
		/// Palette entries under LoFiPalettes. Identifiers split the file names at case changes and
		/// before digits, for example MAC_OS16 from "MacOS16" and DRAZILE_A from "DrazileA".
		/// </summary>
		public const string AMSTRAD_CPC = "LoFiPalettes/AmstradCPC";
		public const string ANDRAE = "LoFiPalettes/Andrae";
		public const string ANODOMANI = "LoFiPalettes/Anodomani";
		public const string CGA = "LoFiPalettes/CGA";
		public const string COMMODORE64 = "LoFiPalettes/Commodore64";
		public const string COMMODORE_PLUS = "LoFiPalettes/CommodorePlus";
		public const string CRAYOLO = "LoFiPalettes/Crayolo";
		public const string DB16 = "LoFiPalettes/DB16";
		public const string DB32 = "LoFiPalettes/DB32";
		public const string DJINN = "LoFiPalettes/DJinn";
		public const string DRAZILE_A = "LoFiPalettes/DrazileA";
		public const string DRAZILE_B = "LoFiPalettes/DrazileB";
		public const string DRAZILE_C = "LoFiPalettes/DrazileC";
		public const string EGA = "LoFiPalettes/EGA";
		public const string EGGY = "LoFiPalettes/Eggy";
		public const string FINLAL_A = "LoFiPalettes/FinlalA";
		public const string FINLAL_B = "LoFiPalettes/FinlalB";
		public const string GAME_BOY = "LoFiPalettes/GameBoy";
		public const string HAPIEL = "LoFiPalettes/Hapiel";
		public const string MAC_OS16 = "LoFiPalettes/MacOS16";
		public const string MAC_OS256 = "LoFiPalettes/MacOS256";
		public const string MASTER_SYSTEM = "LoFiPalettes/MasterSystem";
		public const string PAVANZ_A = "LoFiPalettes/PavanzA";
		public const string PAVANZ_B = "LoFiPalettes/PavanzB";
		public const string PEYTON = "LoFiPalettes/Peyton";
		public const string RISC_OS16 = "LoFiPalettes/RiscOS16";
		public const string SPEEDY_CUBE = "LoFiPalettes/SpeedyCube";
		public const string TELETEX = "LoFiPalettes/Teletex";
		public const string WINDOWS16 = "LoFiPalettes/Windows16";
		public const string WINDOWS256 = "LoFiPalettes/Windows256";
		public const string ZXSPECTRUM = "LoFiPalettes/ZXSpectrum";
		/// <summary>
		/// Miscellaneous and UI textures. GRAYSCALE_RAMP and GRAYSCALE_RAMP_LINEAR are separate
		/// files.
		/// </summary>
		public const string DITHER_PATTERN = "Misc/DitherPattern";
		public const string COLOR_CUBE_CURSOR_ACTIVE = "UI/ColorCubeCursorActive";
		public const string COLOR_CUBE_CURSOR_INACTIVE = "UI/ColorCubeCursorInactive";
		public const string GRAYSCALE_RAMP = "UI/GrayscaleRamp";
		public const string GRAYSCALE_RAMP_LINEAR = "UI/GrayscaleRampLinear";
		public const string HUE_RAMP = "UI/HueRamp";
		public const string WHEEL_THUMB = "UI/WheelThumb";
		/// <summary>
		/// Bare names with no folder part.
		/// </summary>
		public const string EASY_TOUCH_TRIGGER_ICON = "EasyTouchTrigger_Icon";
		public const string EASY_TOUCH_ICON = "EasyTouch_Icon";
		public const string SECOND_FINGER = "secondFinger";
		public const string EASY_TOUCH_WELCOME = "EasyTouchWelcome";
		public const string BTN_PLAY_MAKER = "btn_PlayMaker";
		public const string BTN_CS = "btn_cs";
		public const string BTN_JS = "btn_js";
		public const string BTN_SUPPORT = "btn_support";
		public const string ETCDEFAULT_SPRITE = "ETCDefaultSprite";
		public const string STICKER_PACK = "StickerPack";
		/// <summary>
		/// Bare names that contain spaces, kept exactly as written.
		/// </summary>
		public const string LINE_BREAKING_FOLLOWING_CHARACTERS = "LineBreaking Following Characters";
		public const string LINE_BREAKING_LEADING_CHARACTERS = "LineBreaking Leading Characters";
		public const string TMP_SETTINGS = "TMP Settings";
		/// <summary>
		/// The folder name "Fonts &amp; Materials" contains an ampersand and spaces, and the full
		/// value is needed verbatim.
		/// </summary>
		public const string LIBERATION_SANS_SDF = "Fonts & Materials/LiberationSans SDF";
		/// <summary>
		/// TMP shader paths. Hyphens and spaces in the file names become underscores. TMP_SDF,
		/// TMP_SDF_MOBILE and TMP_SDF_SURFACE are all different shaders despite the shared stem.
		/// </summary>
		public const string TMP_BITMAP_MOBILE_OUTLINE = "Shaders/TMP_Bitmap-Mobile-Outline";
		public const string TMP_BITMAP_MOBILE = "Shaders/TMP_Bitmap-Mobile";
		public const string TMP_BITMAP = "Shaders/TMP_Bitmap";
		public const string TMP_SDF_OVERLAY = "Shaders/TMP_SDF Overlay";
		public const string TMP_SDF_MOBILE_MASKING = "Shaders/TMP_SDF-Mobile Masking";
		public const string TMP_SDF_MOBILE_OVERLAY = "Shaders/TMP_SDF-Mobile Overlay";
		public const string TMP_SDF_MOBILE = "Shaders/TMP_SDF-Mobile";
		public const string TMP_SDF_SURFACE_MOBILE = "Shaders/TMP_SDF-Surface-Mobile";
		public const string TMP_SDF_SURFACE = "Shaders/TMP_SDF-Surface";
		public const string TMP_SDF = "Shaders/TMP_SDF";
		public const string TMP_SPRITE = "Shaders/TMP_Sprite";
		public const string TMPRO = "Shaders/TMPro";
		public const string TMPRO_PROPERTIES = "Shaders/TMPro_Properties";
		public const string TMPRO_SURFACE = "Shaders/TMPro_Surface";
		/// <summary>
		/// Sprite assets and a style sheet, each with spaces in the path.
		/// </summary>
		public const string DEFAULT_SPRITE_ASSET = "Sprite Assets/Default Sprite Asset";
		public const string EMOJI_ONE = "Sprite Assets/EmojiOne";
		public const string TMP_DEFAULT_STYLE_SHEET = "Style Sheets/TMP Default Style Sheet";
		/// <summary>
		/// The " - " separator in the file name yields three underscores in a row in the
		/// identifier.
		/// </summary>
		public const string ANTON_SDF___DROP_SHADOW = "Fonts & Materials/Anton SDF - Drop Shadow";
		public const string ANTON_SDF___OUTLINE = "Fonts & Materials/Anton SDF - Outline";
		public const string ANTON_SDF = "Fonts & Materials/Anton SDF";
		public const string BANGERS_SDF___DROP_SHADOW = "Fonts & Materials/Bangers SDF - Drop Shadow";
		public const string BANGERS_SDF___OUTLINE = "Fonts & Materials/Bangers SDF - Outline";
		/// <summary>
		/// Without a hyphen in the file name, these get a single underscore, for example
		/// BANGERS_SDF_GLOW.
		/// </summary>
		public const string BANGERS_SDF_GLOW = "Fonts & Materials/Bangers SDF Glow";
		public const string BANGERS_SDF_LOGO = "Fonts & Materials/Bangers SDF Logo";
		public const string BANGERS_SDF = "Fonts & Materials/Bangers SDF";
		public const string ELECTRONIC_HIGHWAY_SIGN_SDF = "Fonts & Materials/Electronic Highway Sign SDF";
		public const string LIBERATION_SANS_SDF___DROP_SHADOW = "Fonts & Materials/LiberationSans SDF - Drop Shadow";
		public const string LIBERATION_SANS_SDF___METALIC_GREEN = "Fonts & Materials/LiberationSans SDF - Metalic Green";
		public const string LIBERATION_SANS_SDF___OUTLINE = "Fonts & Materials/LiberationSans SDF - Outline";
		public const string LIBERATION_SANS_SDF___OVERLAY = "Fonts & Materials/LiberationSans SDF - Overlay";
		public const string LIBERATION_SANS_SDF___SOFT_MASK = "Fonts & Materials/LiberationSans SDF - Soft Mask";
		public const string OSWALD_BOLD_SDF = "Fonts & Materials/Oswald Bold SDF";
		public const string ROBOTO_BOLD_SDF___DROP_SHADOW = "Fonts & Materials/Roboto-Bold SDF - Drop Shadow";
		public const string ROBOTO_BOLD_SDF___SURFACE = "Fonts & Materials/Roboto-Bold SDF - Surface";
		public const string ROBOTO_BOLD_SDF = "Fonts & Materials/Roboto-Bold SDF";
		/// <summary>
		/// Sits in the Sprite Assets folder, like DEFAULT_SPRITE_ASSET and EMOJI_ONE above.
		/// </summary>
		public const string DROP_CAP_NUMBERS = "Sprite Assets/DropCap Numbers";
		/// <summary>
		/// Lower-case bare names with no folder part.
		/// </summary>
		public const string UM_AD = "um_ad";
		public const string UM_ANALYTICS = "um_analytics";
		public const string UM_BILLING = "um_billing";
		public const string UM_GAMES = "um_games";
		public const string UM_ICON = "um_icon";
		public const string UM_SETTINGS = "um_settings";
		/// <summary>
		/// Short bare names. ANDROID and AMAZON are separate from ANDROID_NATIVE_SETTINGS and
		/// AMAZON_NATIVE_SETTINGS below.
		/// </summary>
		public const string ADS = "ads";
		public const string AMAZON = "amazon";
		public const string BILLING = "billing";
		public const string EDITOR_TESTING = "editorTesting";
		public const string GAMECIRCLES = "gamecircles";
		public const string ANDROID = "android";
		public const string GALLERY = "gallery";
		public const string GOOGLEPLAY = "googleplay";
		public const string MARKET = "market";
		public const string NOTIFICATIONS = "notifications";
		public const string OTHER = "other";
		public const string SHARING = "sharing";
		/// <summary>
		/// Icon entries under the Icons folder.
		/// </summary>
		public const string BOOSTER = "Icons/booster";
		public const string GOLD = "Icons/gold";
		public const string MONEY = "Icons/money";
		/// <summary>
		/// Bare settings-asset names with no folder part.
		/// </summary>
		public const string AMAZON_NATIVE_SETTINGS = "AmazonNativeSettings";
		public const string ANDROID_NATIVE_SETTINGS = "AndroidNativeSettings";
		public const string GA_SETTINGS = "GA_Settings";
		public const string GOOGLE_MOBILE_AD_SETTINGS = "GoogleMobileAdSettings";
		public const string IOSNATIVE_SETTINGS = "IOSNativeSettings";
		public const string ISD_SETTINGS = "ISD_Settings";
		public const string SOCIAL_SETTINGS = "SocialSettings";
		public const string ULTIMATE_MOBILE_SETTINGS = "UltimateMobileSettings";
	}
}
