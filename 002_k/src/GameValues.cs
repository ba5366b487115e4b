/*
 * Holds the game's tuning numbers as static members, most with a string key constant beside them,
 * grouped into shop slot order, car physics, level layout and progression. Apart from the random
 * ad reward, each property getter returns a fixed literal, and the constants are compiled into
 * their callers. The static constructor runs once, before the first use of any non-const static
 * member. It calls the remote config singleton and then builds a dictionary that pairs the keys
 * with default values. The readonly arrays and colors are initialised just before the constructor
 * body runs.
 */
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameValues {

	public const string appstoreURL = "http://itunes.apple.com/app/idYOUR_APP_ID?action=write-review";
	public const string googlePlayURL = "https://play.google.com/store/apps/details?id=com.bravelor.roadwarriors";
	public const string tenjinKey = "YOUR_TENJIN_API_KEY";

	/// <summary>
	/// Keys for the shop slot positions; the matching properties below return the slot index
	/// directly, without reading these keys.
	/// </summary>
	const string SHOP_FOLLOW_LIKE_INDEX_LOCATION_KEY = "SHOP_FOLLOW_LIKE_INDEX_LOCATION_KEY";
	const string SHOP_REMOVE_ADS_INDEX_LOCATION_KEY = "SHOP_REMOVE_ADS_INDEX_LOCATION_KEY";
	const string SHOP_AD_INDEX_LOCATION_KEY = "SHOP_AD_INDEX_LOCATION_KEY";
	const string SHOP_LOOTBOX_INDEX_LOCATION_KEY = "SHOP_LOOTBOX_INDEX_LOCATION_KEY";
	const string SHOP_COINPACK1_INDEX_LOCATION_KEY = "SHOP_COINPACK1_INDEX_LOCATION_KEY";
	const string SHOP_COINPACK2_INDEX_LOCATION_KEY = "SHOP_COINPACK2_INDEX_LOCATION_KEY";
	const string SHOP_COINPACK3_INDEX_LOCATION_KEY = "SHOP_COINPACK3_INDEX_LOCATION_KEY";
	const string SHOP_COINPACK4_INDEX_LOCATION_KEY = "SHOP_COINPACK4_INDEX_LOCATION_KEY";

	/// <summary>
	/// Read together, the slots run ad 0, lootbox 1, remove ads 2, coin pack 1 at 3, coin pack 4 at
	/// 4, coin pack 2 at 5 and coin pack 3 at 6, so the coin packs are not in name order.
	/// </summary>
	public static int SHOP_FOLLOW_LIKE_INDEX_LOCATION
	{
		get { return 3; }
	}
	public static int SHOP_REMOVE_ADS_INDEX_LOCATION
	{
		get { return 2; }
	}
	
	public static int SHOP_AD_INDEX_LOCATION
	{
		get { return 0; }
	}

	public static int SHOP_LOOTBOX_INDEX_LOCATION
	{
		get { return 1; }
	}

	public static int SHOP_COINPACK1_INDEX_LOCATION
	{
		get { return 3; }
	}

	public static int SHOP_COINPACK2_INDEX_LOCATION
	{
		get { return 5; }
	}

	public static int SHOP_COINPACK3_INDEX_LOCATION
	{
		get { return 6; }
	}

	public static int SHOP_COINPACK4_INDEX_LOCATION
	{
		get { return 4; }
	}
	             
	// CAR PROPERTIES ======================================
	const string CAR_MOTOR_START_SPEED_KEY = "CAR_MOTOR_START_SPEED";
	const string CAR_MOTOR_FINAL_SPEED_KEY = "CAR_MOTOR_FINAL_SPEED";
	
	const string CAR_CPU_MOTORSPEED_MULTIPLIER_KEY = "CAR_CPU_MOTORSPEED_MULTIPLIER";
	
	const string CAR_TILTSPEED_KEY = "CAR_TILTSPEED";
	const string CAR_TILTSPEED_FINAL_KEY = "CAR_TILTSPEED_FINAL";
	
	public static float CAR_MOTOR_START_SPEED
	{
		get { return 9000f; }
	}

	/// <summary>
	/// 12600 is the start speed 9000 times 1.4, the same product the static constructor stores
	/// under this key.
	/// </summary>
	public static float CAR_MOTOR_FINAL_SPEED
	{
		get { return 12600f; }
	}

	public static float CAR_CPU_MOTORSPEED_MULTIPLIER
	{
		get { return 1.1f; }
	}

	public static float CAR_TILTSPEED
	{
		get { return 280f; }
	}

	/// <summary>
	/// 315 is the base tilt speed 280 times 1.125, matching the constructor's default for this key.
	/// </summary>
	public static float CAR_TILTSPEED_FINAL
	{
		get { return 315f; }
	}

	public const string CAR_JUMP_FORCE_Y_KEY = "CAR_JUMP_FORCE_Y";
	/// <summary>
	/// A new Vector2 is built on each read, with no horizontal part and a vertical force of 17000.
	/// </summary>
	public static Vector2 CAR_JUMP_FORCE
	{
		get
		{
			return new Vector2(0, 17000f);
		}
	}

	/// <summary>
	/// Three boost tiers indexed 0 to 2, rising by 0.25 each; an index of 3 or more throws.
	/// ObscuredFloat, from the anti-cheat library, keeps the values masked in memory, and readonly
	/// fixes only the array reference, so its elements can still be assigned.
	/// </summary>
	public static readonly ObscuredFloat[] CAR_BOOST_INITIAL_FORCE_MULTIPLIER = new ObscuredFloat[]
	{
		1.25f,
		1.5f,
		1.75f
	};

	/// <summary>
	/// Motor speed multipliers for the same three tiers, rising by 0.17 per tier: 1.25, 1.42, 1.59.
	/// </summary>
	public static readonly ObscuredFloat[] CAR_BOOST_MOTORSPEED_MULTIPLIER = new ObscuredFloat[]
	{
		1.25f,
		1.42f,
		1.59f
	};

	public const string FLING_FORCE_Y_KEY = "FLING_FORCE_Y";
	/// <summary>
	/// Same pattern as the jump force, with a larger vertical part of 25000 against the jump's
	/// 17000.
	/// </summary>
	public static Vector2 FLING_FORCE
	{
		get
		{
			return new Vector2(0, 25000f);
		}
	}

	public const string PLAYER_HEALTH_KEY = "PLAYER_HEALTH";
	public static int PLAYER_HEALTH 
	{	
		get { return 100; }
	}
	public const string PLAYER_HEALTH_MAX_KEY = "PLAYER_HEALTH_MAX";
	/// <summary>
	/// The ceiling is 220 against a starting health of 100, leaving 120 of headroom.
	/// </summary>
	public static int PLAYER_HEALTH_MAX 
	{	
		get { return 220; }
	}

	// LEVEL PROPERTIES ======================================
	public const string NUMBER_OF_OPPONENTS_KEY = "NUMBER_OF_OPPONENTS";
	public static int NUMBER_OF_OPPONENTS 
	{	
		get { return 23; }
	}

	public const string NORMAL_GRAVITY_KEY = "NORMAL_GRAVITY";
	public static float NORMAL_GRAVITY
	{
		get { return 1.42f; }
	}

	public const string TRACK_SIZE_KEY = "TRACK_SIZE";
	public static int TRACK_SIZE
	{
		get { return 3800; }
	}
	public const string CHECKPOINT_COUNT_KEY = "CHECKPOINT_COUNT";
	public static int CHECKPOINT_COUNT
	{
		get { return 4; }
	}
	public const string SPECIAL_TRACK_PART_COUNT_KEY = "SPECIAL_TRACK_PART_COUNT";
	public static int SPECIAL_TRACK_PART_COUNT
	{
		get { return 8; }
	}
	public const string TRACK_MAX_Y_KEY = "TRACK_MAX_Y";
	/// <summary>
	/// With TRACK_MIN_Y at -80, the vertical band between the two limits spans 180 units.
	/// </summary>
	public static int TRACK_MAX_Y
	{
		get { return 100; }
	}
	public const string TRACK_MIN_Y_KEY = "TRACK_MIN_Y";
	public static int TRACK_MIN_Y
	{
		get { return -80; }
	}
	public const string TRACK_OVERLAP_KEY = "TRACK_OVERLAP";
	public static float TRACK_OVERLAP
	{
		get { return 0.01f; }
	}

	public const string TUTORIAL_TRACK_SIZE_KEY = "TUTORIAL_TRACK_SIZE";
	public static int TUTORIAL_TRACK_SIZE
	{
		get { return 500; }
	}

	public const string INTERACTIVE_STEP_PLACEMENT_KEY = "INTERACTIVE_STEP_PLACEMENT";
	public static int INTERACTIVE_STEP_PLACEMENT
	{
		get { return 1; }
	}

	public const string COIN_STEP_PLACEMENT_KEY = "COIN_STEP_PLACEMENT";
	public static float COIN_STEP_PLACEMENT
	{
		get { return 0.6f; }
	}

	public const string BATTLE_INITIAL_CAMERA_DISTANCE_KEY = "BATTLE_INITIAL_CAMERA_DISTANCE";
	/// <summary>
	/// Camera distances are negative; the max of -6 is twice as far from zero as the initial -3.
	/// The constructor stores both as floats, while these getters return ints.
	/// </summary>
	public static int BATTLE_INITIAL_CAMERA_DISTANCE
	{
		get { return -3; }
	}

	public const string BATTLE_MAX_CAMERA_DISTANCE_KEY = "BATTLE_MAX_CAMERA_DISTANCE";
	public static int BATTLE_MAX_CAMERA_DISTANCE
	{
		get { return -6; }
	}

	public const string OBSTACLE_WARNING_DISTANCE_KEY = "OBSTACLE_WARNING_DISTANCE";
	public static int OBSTACLE_WARNING_DISTANCE
	{
		get { return 30; }
	}

	// PROGRESSION PROPERTIES ======================================
	public const string MAX_UPGRADE_KEY = "MAX_UPGRADE";
	public static int MAX_UPGRADE
	{
		get { return 30; }
	}

	public const string MAX_UPGRADE_LEVEL_KEY = "MAX_UPGRADE_LEVEL";
	public static int MAX_UPGRADE_LEVEL
	{
		get { return 4; }
	}

	public const string BANANA_COUNT_REQUIRED_KEY = "BANANA_COUNT_REQUIRED";
	public static int BANANA_COUNT_REQUIRED
	{
		get { return 1000; }
	}

	public const string GALAXY_MAP_TROPHY_REQUIREMENT_KEY = "GALAXY_MAP_TROPHY_REQUIREMENT";
	public static int GALAXY_MAP_TROPHY_REQUIREMENT
	{
		get { return 0; }
	}

	public const string COINS_PER_UPGRADE_LEVEL_KEY = "COINS_PER_UPGRADE_LEVEL";
	public static int COINS_PER_UPGRADE_LEVEL
	{
		get { return 50; }
	}

	public const string LOOTCRATE_COST_KEY = "LOOTCRATE_COST";
	public static int LOOTCRATE_COST
	{
		get { return 200; }
	}
    
	public const string TEN_LOOTCRATE_COST_KEY = "TEN_LOOTCRATE_COST";
	/// <summary>
	/// Ten crates cost 1800, against 10 × 200 = 2000 bought one at a time, which is 200 less.
	/// </summary>
	public static int TEN_LOOTCRATE_COST
	{
		get { return 1800; }
	}
    

	public const string AD_FOR_COINS_REWARD_AMOUNT_MIN_KEY = "AD_FOR_COINS_REWARD_AMOUNT_MIN";
	public const string AD_FOR_COINS_REWARD_AMOUNT_MAX_KEY = "AD_FOR_COINS_REWARD_AMOUNT_MAX";
	/// <summary>
	/// UnityEngine.Random.Range with int arguments excludes the upper bound, so each call gives a
	/// new value from 75 to 124 inclusive. The range is written inline rather than read from the
	/// two keys above.
	/// </summary>
	public static int COINS_FOR_AD_REWARD()
	{
		return UnityEngine.Random.Range(75, 125);
	}
    
	public const string FIRST_VICTORY_BONUS_KEY = "FIRST_VICTORY_BONUS";
	public static int FIRST_VICTORY_BONUS
	{
		get { return 150; }
	}

	public const string SOCIAL_CONNECT_BONUS_KEY = "SOCIAL_CONNECT_BONUS";
	public static int SOCIAL_CONNECT_BONUS
	{
		get { return 200; }
	}

	public const string JUNK_PER_UPGRADE_LEVEL_KEY = "JUNK_PER_UPGRADE_LEVEL";
	public static int JUNK_PER_UPGRADE_LEVEL
	{
		get { return 100; }
	}

	public const string SALVAGE_JUNK_MIN_KEY = "SALVAGE_JUNK_MIN";
	public static int SALVAGE_JUNK_MIN
	{
		get { return 25; }
	}

	public const string SALVAGE_JUNK_MAX_KEY = "SALVAGE_JUNK_MAX";
	public static int SALVAGE_JUNK_MAX
	{
		get { return 75; }
	}

	public const string AD_INTERVAL_IN_MINUTES_KEY = "AD_INTERVAL_IN_MINUTES";
	public static int AD_INTERVAL_IN_MINUTES
	{
		get { return 3; }
	}

	public const string FORCED_AD_INTERVAL_IN_MINUTES_KEY = "FORCED_AD_INTERVAL_IN_MINUTES";
	public static int FORCED_AD_INTERVAL_IN_MINUTES
	{
		get { return 4; }
	}

	public const string FRIEND_RETRIEVE_INTERVAL_IN_MINUTES_KEY = "FRIEND_RETRIEVE_INTERVAL_IN_MINUTES";
	/// <summary>
	/// 720 minutes is 12 hours.
	/// </summary>
	public static int FRIEND_RETRIEVE_INTERVAL_IN_MINUTES
	{
		get { return 720; }
	}

	public const string
	AD_CHECKPOINTS_BONUS_LIMITED_OFFER_IN_HOURS_KEY = "AD_CHECKPOINTS_BONUS_LIMITED_OFFER_IN_HOURS";
	public static int AD_CHECKPOINTS_BONUS_LIMITED_OFFER_IN_HOURS
	{
		get { return 24; }
	}

	public const string NUMBER_OF_REVIVES_PER_DAY_KEY = "NUMBER_OF_REVIVES_PER_DAY";
	public static int NUMBER_OF_REVIVES_PER_DAY
	{
		get { return 2; }
	}

	/// <summary>
	/// Components are in the 0 to 1 range that Unity's Color uses; the trailing comments give 0-255
	/// figures.
	/// </summary>
	public static readonly Color STAT_POSITIVE_COLOR = new Color(0.320f, 1.0f, 0.0f); //83 255 0
	public static readonly Color STAT_NEGATIVE_COLOR = new Color(0.930f, 0.043f, 0.466f); //237 11 119

	/// <summary>
	/// Runs once, before the first access to a static field, property or method of this class.
	/// Reads of const keys are compiled into callers, so they do not trigger it.
	/// </summary>
	static GameValues()
	{
		RemoteConfig.singleton.Boo();
		// Values are boxed as object, so a reader must unbox to the exact type stored. For
		// example, the camera distances are floats here but ints in their getters, and the product
		// entries are computed once as floats.
		var dict = new Dictionary<string, object>()
		{
			{ CAR_MOTOR_START_SPEED_KEY, 9000f },
			{ CAR_MOTOR_FINAL_SPEED_KEY, 9000f * 1.4f },
			{ CAR_CPU_MOTORSPEED_MULTIPLIER_KEY, 1.1f },
			{ CAR_TILTSPEED_KEY, 280f},
			{ CAR_TILTSPEED_FINAL_KEY, 280f * 1.125f},
			{ CAR_JUMP_FORCE_Y_KEY, 17000f},
			{ FLING_FORCE_Y_KEY, 25000f},
			{ PLAYER_HEALTH_KEY, 100 },
			{ PLAYER_HEALTH_MAX_KEY, 220 },
			{ NUMBER_OF_OPPONENTS_KEY, 23 },
			{ NORMAL_GRAVITY_KEY, 1.42f },
			{ TRACK_SIZE_KEY, 3800},
			{ CHECKPOINT_COUNT_KEY, 4},
			{ SPECIAL_TRACK_PART_COUNT_KEY, 8 },
			{ TRACK_MAX_Y_KEY, 100 },
			{ TRACK_MIN_Y_KEY, -80 },
			{ TRACK_OVERLAP_KEY, 0.01f},
			{ TUTORIAL_TRACK_SIZE_KEY, 500},
			{ INTERACTIVE_STEP_PLACEMENT_KEY, 1},
			{ COIN_STEP_PLACEMENT_KEY, 0.6f},
			{ BATTLE_INITIAL_CAMERA_DISTANCE_KEY, -3f},
			{ BATTLE_MAX_CAMERA_DISTANCE_KEY, -6f},
			{ OBSTACLE_WARNING_DISTANCE_KEY, 30},
			{ MAX_UPGRADE_KEY, 30},
			{ MAX_UPGRADE_LEVEL_KEY, 4},
			{ BANANA_COUNT_REQUIRED_KEY, 1000},
			{ GALAXY_MAP_TROPHY_REQUIREMENT_KEY, 0},
			{ COINS_PER_UPGRADE_LEVEL_KEY, 50},
			{ LOOTCRATE_COST_KEY, 200},
			{ TEN_LOOTCRATE_COST_KEY, 1800},
			{ AD_FOR_COINS_REWARD_AMOUNT_MIN_KEY, 80},
			{ AD_FOR_COINS_REWARD_AMOUNT_MAX_KEY, 150},
			{ FIRST_VICTORY_BONUS_KEY, 150},
			{ SOCIAL_CONNECT_BONUS_KEY, 200},
			{ JUNK_PER_UPGRADE_LEVEL_KEY, 100},
			{ SALVAGE_JUNK_MIN_KEY, 25},
			{ SALVAGE_JUNK_MAX_KEY, 75},
			{ AD_INTERVAL_IN_MINUTES_KEY, 3},
			{ FORCED_AD_INTERVAL_IN_MINUTES_KEY, 4},
			{ FRIEND_RETRIEVE_INTERVAL_IN_MINUTES_KEY, 720},
			{ AD_CHECKPOINTS_BONUS_LIMITED_OFFER_IN_HOURS_KEY, 24},
			{ NUMBER_OF_REVIVES_PER_DAY_KEY, 2},
			{ SHOP_AD_INDEX_LOCATION_KEY, 0 },
			{ SHOP_LOOTBOX_INDEX_LOCATION_KEY, 1 },
			{ SHOP_REMOVE_ADS_INDEX_LOCATION_KEY, 2 },
			{ SHOP_COINPACK1_INDEX_LOCATION_KEY, 3 },
			{ SHOP_COINPACK4_INDEX_LOCATION_KEY, 4 },
			{ SHOP_COINPACK2_INDEX_LOCATION_KEY, 5 },
			{ SHOP_COINPACK3_INDEX_LOCATION_KEY, 6 },
			{ SHOP_FOLLOW_LIKE_INDEX_LOCATION_KEY, 3 }
		};
		
		Debug.Log("Just set default values");
	}
}
