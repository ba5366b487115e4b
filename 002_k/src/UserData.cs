/*
 * Stores the player's progress, currency, settings and ad timestamps in ObscuredPrefs and exposes
 * each one as a static property. Scalar properties read straight from the prefs store, and every
 * setter writes the value and calls ObscuredPrefs.Save right away, so nothing waits for a later
 * flush. Larger objects (checkpoint, race data, unlocks, car setup, challenges) are saved as JSON
 * strings and kept in static cache fields after the first read. ResetCache drops those caches so
 * the next get reloads from storage. Initialize creates the user id and runs one-time data
 * migrations, each guarded by a stored flag.
 */
using System;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using UnityEngine;
using BsonReader = Newtonsoft.Json.Bson.BsonReader;
using Newtonsoft.Json.Converters;
using UnityEngine.Analytics;
using Assets.Scripts;
using System.IO;

/// <summary>
/// Every member shown is static, so there is one shared set of user data per process and callers
/// never need an instance.
/// </summary>
public class UserData
{
    /// <summary>
    /// Stored as its int value under TUTORIAL_STEP, so Intro is 0 and Done is 6. Inserting or
    /// reordering members would change what numbers already saved on devices mean.
    /// </summary>
    public enum MetaTutorialStep
    {
        Intro, Checkpoint, Finish, Ship1, Garage, Ship2, Done
    }

    #region Keys

    /// <summary>
    /// Storage key names. Each getter looks up only the current string, so renaming a key leaves
    /// data saved under the old name unreachable. Some properties below use inline literal keys
    /// instead of these constants.
    /// </summary>
    static string USER_ID = "userId";

    static string TOTAL_TROPHIES = "TOTAL_TROPHIES";
    static string TROPHY_LEVEL = "TROPHY_LEVEL";
    static string COINS = "COINS";
    static string JUNK = "JUNK";
    static string RACE_DATA = "RACE_DATA";
    static string UNLOCKED_PARTS = "UNLOCKED_PARTS";
    static string SAVED_CHECKPOINT = "SAVED_CHECKPOINT";
    static string TUTORIAL_STEP = "TUTORIAL_STEP";
    static string TUTORIAL_CHECKPOINT_TIME = "TUTORIAL_CHECKPOINT_TIME";
    static string LAST_AD_FINISHED_DATE = "LAST_AD_FINISHED_DATE";
    static string LAST_AD_LOOTBOX_DATE = "LAST_AD_LOOTBOX_DATE";
    static string LAST_AD_LOOTBOX_CHECK = "LAST_AD_LOOTBOX_CHECK";
    static string LAST_AD_GARAGE_FINISHED_DATE = "LAST_AD_GARAGE_FINISHED_DATE";
    static string LAST_AD_GARAGE_FINISHED_DATE_IN_GARAGE = "LAST_AD_GARAGE_FINISHED_DATE_IN_GARAGE";
    static string LAST_AD_GARAGE_FINISHED_DATE_IN_LOOTBOX = "LAST_AD_GARAGE_FINISHED_DATE_IN_LOOTBOX";
    static string LAST_AD_ENERGY_DATE = "LAST_AD_ENERGY_DATE";
    static string LAST_AD_CHARACTER_DATE = "LAST_AD_CHARACTER_DATE";
    static string LAST_AD_CHECK_DATE = "LAST_AD_CHECK_DATE";
    static string LAST_AD_SHIP_FINISHED_DATE = "LAST_AD_SHIP_FINISHED_DATE";
    static string LAST_FORCED_TIMER = "LAST_FORCED_TIMER";
    static string LIMITED_OFFER_START_DATE = "LIMITED_OFFER_START_DATE";
    static string LIMITED_OFFER_SHOWN_IN_SHIP = "LIMITED_OFFER_SHOWN_IN_SHIP";
    static string OPTION_MUSIC_MUTED = "OPTION_MUSIC_MUTED";
    static string OPTION_SFX_MUTED = "OPTION_SFX_MUTED";
    static string LAST_PLAYED_DAY = "LAST_PLAYED_DAY";
    static string CAR_SETUP = "CAR_SETUP";
    static string DOUBLE_PART_UNLOCKED_COUNTER = "DOUBLE_PART_UNLOCKED_COUNTER";
    static string IS_DEVELOPER = "IS_DEVELOPER";
    static string BATTERY_SAVER_ENABLED = "BATTERY_SAVER_ENABLED";
    static string FB_LOGIN_BONUS_CLAIMED = "FB_LOGIN_BONUS_CLAIMED";
    static string FORCED_ADS_DISABLED = "FORCED_ADS_DISABLED";
    static string LK_FOLLOW_US_REWARDED = "LK_FOLLOW_US_REWARDED";
    static string LK_LIKE_US_REWARDED = "LK_LIKE_US_REWARDED";
    static string PAINTS_USED_PROGRESSION = "PAINTS_USED_PROGRESSION";
    static string LAST_FRIENDS_UPDATE_TIME = "LAST_FRIENDS_UPDATE_TIME";
    static string SECRET_BANANA_MODE = "SECRET_BANANA_MODE";
    #endregion

    #region Cache

    /// <summary>
    /// Picks the ReplayData format: true stores plain JSON text in prefs, false takes the
    /// Base64/BSON path.
    /// </summary>
    static bool readableJson = false;
    /// <summary>
    /// These hold the objects built on the first get. Getters hand out these same instances, so
    /// changing a returned object alters the cache at once. The change reaches storage only when
    /// the object is assigned back through its setter.
    /// </summary>
    static CheckpointData _cachedCheckpointData;
    static RaceData _cachedRaceData;
    static Unlocked _cachedUnlocked;
    static CarSetup _cachedCarSetup;
    static ChallengesSaveData _cachedChallengeSaveData;
    #endregion

    #region Global & Paths

    /// <summary>
    /// Sets up the id first, then runs each migration whose flag is unset. Each block sets its own
    /// flag and saves, so it runs once per install unless DeleteAll wipes the flags.
    /// </summary>
    public static void Initialize()
    {
        // A new id is generated only when none is stored. It is saved right away so later
        // launches reuse the same id.
        var userId = ObscuredPrefs.GetString(USER_ID);
        if (string.IsNullOrEmpty(userId))
        {
            userId = Guid.NewGuid().ToString();
            ObscuredPrefs.SetString(USER_ID, userId);


            ObscuredPrefs.Save();
        }



        // Grants the chicken character and equips it through CarSetup, then unlocks the twelve
        // listed paints. UnlockedPartForId looks a part up by type and id, and its partData is
        // what UnlockPart and SetPart receive.
        if (!ObscuredPrefs.GetBool("MIGRATION_4"))
        {
            var unlockedPartForCharacter = Unlocked.UnlockedPartForId(PartType.Character, Parts.Character.chicken.id);
            Unlocked.UnlockPart(unlockedPartForCharacter.partData);

            CarSetup.SetPart(PartType.Character, unlockedPartForCharacter.partData);

            string[] ids = new string[] {
				"Paint.BlackaStreet",
				"Paint.BlueOcean",
				"Paint.BlueSky",
				"Paint.FerrariRed",
				"Paint.GoldenBoy",
				"Paint.GoopGreen",
				"Paint.GreenJonko",
				"Paint.GreyAlum",
				"Paint.OrangePride",
				"Paint.PurpleDream",
				"Paint.UnicornPink",
				"Paint.WhitePimpz"
			};

            // Each paint id goes through the same lookup-then-unlock pair as the character above.
            foreach (var id in ids)
            {
                var unlockedPartForPaint = Unlocked.UnlockedPartForId(PartType.Paint, id);
                Unlocked.UnlockPart(unlockedPartForPaint.partData);
            }

            ObscuredPrefs.SetBool("MIGRATION_4", true);
            ObscuredPrefs.Save();
        }

        // Caps trophies at 44 before calling TrophyUnlocks.UnlockTrophies. A player with 60 is set
        // to 44, and a player with 30 keeps 30. The cap goes through the TotalTrophies setter,
        // which saves at once.
        if (!ObscuredPrefs.GetBool("MIGRATION_5"))
        {
            if (TotalTrophies > 44)
            {
                TotalTrophies = 44;
            }

            TrophyUnlocks.UnlockTrophies();
            ObscuredPrefs.SetBool("MIGRATION_5", true);
            ObscuredPrefs.Save();
        }

        // This block only records its flag and changes no other data.
        if (!ObscuredPrefs.GetBool("MIGRATION_PLUGIN_REVAMP"))
        {
            ObscuredPrefs.SetBool("MIGRATION_PLUGIN_REVAMP", true);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Wipes every stored key and saves. LogoutSocial then writes LastFriendsUpdateTime back as 0
    /// and saves again. ResetCache clears the cached objects so later gets cannot return data from
    /// before the wipe.
    /// </summary>
    public static void DeleteAll()
    {
        ObscuredPrefs.DeleteAll();
        ObscuredPrefs.Save();
        LogoutSocial();

        ResetCache();
    }

    /// <summary>
    /// Goes through the LastFriendsUpdateTime setter, so this both stores 0 and saves.
    /// </summary>
    public static void LogoutSocial()
    {
        LastFriendsUpdateTime = 0;
    }

    /// <summary>
    /// Needed after any change made directly to the prefs store; otherwise the object getters keep
    /// returning their old cached instances instead of re-reading.
    /// </summary>
    public static void ResetCache()
    {
        _cachedCheckpointData = null;
        _cachedUnlocked = null;
        _cachedCarSetup = null;
        _cachedRaceData = null;
		_cachedChallengeSaveData = null;
    }
    #endregion

    #region Setters & Getters

    /// <summary>
    /// Defaults to 0 when nothing is stored. The same read-with-default, write-and-save pattern
    /// repeats in every scalar property below.
    /// </summary>
    public static int TotalTrophies
    {
        get
        {
            return ObscuredPrefs.GetInt(TOTAL_TROPHIES, 0);
        }
        set
        {
            ObscuredPrefs.SetInt(TOTAL_TROPHIES, value);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Reads with no explicit default, so a missing key gives the library's default int.
    /// </summary>
    public static int PaintUsedProgression
    {
        get { return ObscuredPrefs.GetInt(PAINTS_USED_PROGRESSION); }
        set
        {
            ObscuredPrefs.SetInt(PAINTS_USED_PROGRESSION, value);
            ObscuredPrefs.Save();
        }
    }

    public static int TrophyLevel
    {
        get
        {
            return ObscuredPrefs.GetInt(TROPHY_LEVEL, 0);
        }
        set
        {
            ObscuredPrefs.SetInt(TROPHY_LEVEL, value);
            ObscuredPrefs.Save();
        }
    }

    public static int DoubleUnlockedCounter
    {
        get
        {
            return ObscuredPrefs.GetInt(DOUBLE_PART_UNLOCKED_COUNTER, 0);
        }
        set
        {
            ObscuredPrefs.SetInt(DOUBLE_PART_UNLOCKED_COUNTER, value);
            ObscuredPrefs.Save();
        }
    }

    public static bool IsDeveloper
    {
        get { return ObscuredPrefs.GetBool(IS_DEVELOPER, false); }
        set
        {
            ObscuredPrefs.SetBool(IS_DEVELOPER, value);
            ObscuredPrefs.Save();
        }
    }

	/// <summary>
	/// Uses its own name as an inline literal key instead of a constant from the Keys region.
	/// </summary>
	public static bool ReachFastSpeedAchievement
	{
		get { return ObscuredPrefs.GetBool("ReachFastSpeedAchievement", false); }
		set
		{
			ObscuredPrefs.SetBool("ReachFastSpeedAchievement", value);
			ObscuredPrefs.Save();
		}
	}

	/// <summary>
	/// Stored under the short literal key "FGU", not a constant from the Keys region.
	/// </summary>
	public static bool FullGameUnlocked
    {
        get
        {
            return ObscuredPrefs.GetBool("FGU");
        }
        set
        {
            ObscuredPrefs.SetBool("FGU", value);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Defaults to true when the key is absent, unlike most flags here, which default to false.
    /// </summary>
    public static bool ToggleStateIsSocial
    {
        get { return ObscuredPrefs.GetBool("ToggleStateIsSocial", true); }
        set
        {
            ObscuredPrefs.SetBool("ToggleStateIsSocial", value);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Returns null when no token is stored. The setter passes whatever it gets to SetString
    /// unchanged; MessageToken below follows the same rule.
    /// </summary>
    public static string InviteToken
    {
        get { return ObscuredPrefs.GetString("InviteToken", null); }
        set
        {
            ObscuredPrefs.SetString("InviteToken", value);
            ObscuredPrefs.Save();
        }
    }
    public static string MessageToken
    {
        get { return ObscuredPrefs.GetString("MessageToken", null); }
        set
        {
            ObscuredPrefs.SetString("MessageToken", value);
            ObscuredPrefs.Save();
        }
    }

    public static int ReviewAttempt
    {
        get { return ObscuredPrefs.GetInt("ReviewAttempt", 0); }
        set
        {
            ObscuredPrefs.SetInt("ReviewAttempt", value);
            ObscuredPrefs.Save();
        }
    }

	/// <summary>
	/// Stored as a long with a default of 0; nothing here fixes its unit.
	/// </summary>
	public static long LastReviewRequestDate
	{
		get { return ObscuredPrefs.GetLong("LastReviewRequest", 0); }
		set
		{
			ObscuredPrefs.SetLong("LastReviewRequest", value);
			ObscuredPrefs.Save();
		}
	}

	/// <summary>
	/// Counter with a default of 0. Increments are read-modify-write through this getter and
	/// setter, and each one saves.
	/// </summary>
	public static int NumberOfAdsWatched {
		get { return ObscuredPrefs.GetInt("NumberOfAdsWatched", 0); }
		set {
			ObscuredPrefs.SetInt("NumberOfAdsWatched", value);
			ObscuredPrefs.Save();
		}
	}

	public static int BananaCounter
	{
		get { return ObscuredPrefs.GetInt("BananaCounter", 0); }
		set
		{
			ObscuredPrefs.SetInt("BananaCounter", value);
			ObscuredPrefs.Save();
		}
	}

	public static int NumberOfLootboxesOpened
	{
		get { return ObscuredPrefs.GetInt("NumberOfLootboxesOpened", 0); }
		set
		{
			ObscuredPrefs.SetInt("NumberOfLootboxesOpened", value);
			ObscuredPrefs.Save();
		}
	}

	/// <summary>
	/// Keyed by the SECRET_BANANA_MODE constant. It defaults to false.
	/// </summary>
	public static bool SecretBananaMode {
		get { return ObscuredPrefs.GetBool(SECRET_BANANA_MODE, false); }
		set {
            ObscuredPrefs.SetBool(SECRET_BANANA_MODE, value);
			ObscuredPrefs.Save();
		}
	}

	public static bool FollowUsRewarded
	{
		get { return ObscuredPrefs.GetBool(LK_FOLLOW_US_REWARDED, false); }
		set {
			ObscuredPrefs.SetBool(LK_FOLLOW_US_REWARDED, value);
			ObscuredPrefs.Save();
		}
	}

	public static bool LikeUsRewarded
	{
		get { return ObscuredPrefs.GetBool(LK_LIKE_US_REWARDED, false); }
		set {
			ObscuredPrefs.SetBool(LK_LIKE_US_REWARDED, value);
			ObscuredPrefs.Save();
		}
	}

	public static bool BatterySaverEnabled
	{
		get { return ObscuredPrefs.GetBool(BATTERY_SAVER_ENABLED); }
		set
		{
			ObscuredPrefs.SetBool(BATTERY_SAVER_ENABLED, value);
			ObscuredPrefs.Save();
		}
	}

	/// <summary>
	/// Defaults to true, so haptics are on for a fresh install.
	/// </summary>
	public static bool HapticFeedbackEnabled
	{
		get { return ObscuredPrefs.GetBool("HapticFeedbackEnabled", true); }
		set
		{
			ObscuredPrefs.SetBool("HapticFeedbackEnabled", value);
			ObscuredPrefs.Save();
		}
	}

	public static bool FacebookLoginBonusClaimed
	{
		get { return ObscuredPrefs.GetBool(FB_LOGIN_BONUS_CLAIMED); }
		set
		{
			ObscuredPrefs.SetBool(FB_LOGIN_BONUS_CLAIMED, value);
			ObscuredPrefs.Save();
		}
	}

	public static bool OptionSFXMuted
	{
		get { return ObscuredPrefs.GetBool(OPTION_SFX_MUTED); }
		set
		{
			ObscuredPrefs.SetBool(OPTION_SFX_MUTED, value);
			ObscuredPrefs.Save();
		}
	}

    public static bool ForcedAdsDisabled
    {
        get { return ObscuredPrefs.GetBool(FORCED_ADS_DISABLED); }
        set
        {
            ObscuredPrefs.SetBool(FORCED_ADS_DISABLED, value);
            ObscuredPrefs.Save();
        }
    }

	public static bool OptionMusicMuted
	{
		get { return ObscuredPrefs.GetBool(OPTION_MUSIC_MUTED); }
		set
		{
			ObscuredPrefs.SetBool(OPTION_MUSIC_MUTED, value);
			ObscuredPrefs.Save();
		}
	}

    /// <summary>
    /// Coins and Junk are plain ints with a default of 0. This class applies no bounds or overflow
    /// checks to them.
    /// </summary>
    public static int Coins
    {
        get
        {
            return ObscuredPrefs.GetInt(COINS, 0);
        }
        set
        {
            ObscuredPrefs.SetInt(COINS, value);
            ObscuredPrefs.Save();
        }
    }

    public static int Junk
    {
        get
        {
            return ObscuredPrefs.GetInt(JUNK, 0);
        }
        set
        {
            ObscuredPrefs.SetInt(JUNK, value);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Both branches read the "ReplayData" pref. With readableJson true it is parsed as JSON text.
    /// Otherwise the string is Base64-decoded into bytes and read as BSON by a default
    /// JsonSerializer.
    /// </summary>
    public static ReplayData ReplayData
    {
        get
        {
            if (UserData.readableJson)
            {
                return JsonConvert.DeserializeObject<ReplayData>(ObscuredPrefs.GetString("ReplayData", string.Empty));
            }
            else
            {
                MemoryStream ms = new MemoryStream(Convert.FromBase64String(ObscuredPrefs.GetString("ReplayData", string.Empty)));
                using (BsonReader r = new BsonReader(ms))
                {
                    JsonSerializer serializer = new JsonSerializer();

                    return serializer.Deserialize<ReplayData>(r);
                }
            }
        }
        // Serializes with reference loops ignored and ShouldSerializeContractResolver.Instance
        // choosing which members are written.
        set
        {
            JsonSerializerSettings settings = new JsonSerializerSettings()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                ContractResolver = ShouldSerializeContractResolver.Instance
            };

            if (UserData.readableJson)
            {
                ObscuredPrefs.SetString("ReplayData", JsonConvert.SerializeObject(value, settings));
            }
            else
            {
                // On the BSON path the bytes go to a file at a relative path, which
                // FileMode.Create truncates or creates on each set. The "ReplayData" pref is not
                // written on this path.
                using (FileStream writer = File.Open("002_k/Resources/replaydata.bytes", FileMode.Create))
                {
                    using (BsonWriter bsonWriter = new BsonWriter(writer))
                    {
                        JsonSerializer serializer = JsonSerializer.Create(settings);
                        serializer.Serialize(bsonWriter, value);
                    }
                }

                Debug.Log("just wrote replay data");
            }
            // Runs on both branches, although only the JSON branch changed prefs.
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Float with a default of 0, stored under TUTORIAL_CHECKPOINT_TIME.
    /// </summary>
    public static float TutorialCheckpointTime
    {
        get
        {
            return ObscuredPrefs.GetFloat(TUTORIAL_CHECKPOINT_TIME, 0);
        }
        set
        {
            ObscuredPrefs.SetFloat(TUTORIAL_CHECKPOINT_TIME, value);
            ObscuredPrefs.Save();
        }
    }

    public static MetaTutorialStep MetaTutorialStepProgress
    {
        // Casts the stored int back to the enum without a range check, so an unset key gives the
        // value that maps to the library's default int.
        get { return (MetaTutorialStep)ObscuredPrefs.GetInt(TUTORIAL_STEP); }
        set
        {
            ObscuredPrefs.SetInt(TUTORIAL_STEP, (int)value);

            // The event name is built from the enum member name; for example, Garage logs
            // "meta_tutorial_Garage_reached". The isPlaying check lets the step be set outside
            // play mode without touching CustomAnalytics.singleton.
            if (Application.isPlaying)
            {
                CustomAnalytics.singleton.LogEvent("meta_tutorial_" + value + "_reached");
            }
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// The ad and offer timestamps below are longs read with no explicit default. Nothing here
    /// fixes their unit, so every reader and writer must agree on it.
    /// </summary>
    public static long LastAdFinishedDate
    {
        get
        {
            return ObscuredPrefs.GetLong(LAST_AD_FINISHED_DATE);
        }
        set
        {
            ObscuredPrefs.SetLong(LAST_AD_FINISHED_DATE, value);
            ObscuredPrefs.Save();
        }
    }

    public static long LastAdLootboxDate
    {
        get
        {
            return ObscuredPrefs.GetLong(LAST_AD_LOOTBOX_DATE);
        }
        set
        {
            ObscuredPrefs.SetLong(LAST_AD_LOOTBOX_DATE, value);
            ObscuredPrefs.Save();
        }
    }
    

    public static long LastAdLootboxCheck
    {
        get
        {
            return ObscuredPrefs.GetLong(LAST_AD_LOOTBOX_CHECK);
        }
        set
        {
            ObscuredPrefs.SetLong(LAST_AD_LOOTBOX_CHECK, value);
            ObscuredPrefs.Save();
        }
    }

    public static long LastAdGarageFinishedDate
    {
        get
        {
            return ObscuredPrefs.GetLong(LAST_AD_GARAGE_FINISHED_DATE);
        }
        set
        {
            ObscuredPrefs.SetLong(LAST_AD_GARAGE_FINISHED_DATE, value);
            ObscuredPrefs.Save();
        }
    }

    public static long LastAdEnergyDate
    {
        get
        {
            return ObscuredPrefs.GetLong(LAST_AD_ENERGY_DATE);
        }
        set
        {
            ObscuredPrefs.SetLong(LAST_AD_ENERGY_DATE, value);
            ObscuredPrefs.Save();
        }
    }

    public static long LastAdCharacterDate
    {
        get
        {
            return ObscuredPrefs.GetLong(LAST_AD_CHARACTER_DATE);
        }
        set
        {
            ObscuredPrefs.SetLong(LAST_AD_CHARACTER_DATE, value);
            ObscuredPrefs.Save();
        }
    }

    public static long LastAdCheckDate
    {
        get
        {
            return ObscuredPrefs.GetLong(LAST_AD_CHECK_DATE);
        }
        set
        {
            ObscuredPrefs.SetLong(LAST_AD_CHECK_DATE, value);
            ObscuredPrefs.Save();
        }
    }

    public static long LastAdGarageFinishedDateInGarage
    {
        get
        {
            return ObscuredPrefs.GetLong(LAST_AD_GARAGE_FINISHED_DATE_IN_GARAGE);
        }
        set
        {
            ObscuredPrefs.SetLong(LAST_AD_GARAGE_FINISHED_DATE_IN_GARAGE, value);
            ObscuredPrefs.Save();
        }
    }

    public static long LastAdGarageFinishedDateInLootbox
    {
        get
        {
            return ObscuredPrefs.GetLong(LAST_AD_GARAGE_FINISHED_DATE_IN_LOOTBOX);
        }
        set
        {
            ObscuredPrefs.SetLong(LAST_AD_GARAGE_FINISHED_DATE_IN_LOOTBOX, value);
            ObscuredPrefs.Save();
        }
    }

    public static long LastAdShipFinishedDate
    {
        get
        {
            return ObscuredPrefs.GetLong(LAST_AD_SHIP_FINISHED_DATE);
        }
        set
        {
            ObscuredPrefs.SetLong(LAST_AD_SHIP_FINISHED_DATE, value);
            ObscuredPrefs.Save();
        }
    }

    public static long LimitedOfferStartDate
    {
        get
        {
            return ObscuredPrefs.GetLong(LIMITED_OFFER_START_DATE);
        }
        set
        {
            ObscuredPrefs.SetLong(LIMITED_OFFER_START_DATE, value);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Unlike the timestamps around it, this is an int, again read with no explicit default.
    /// </summary>
    public static int LimitedOfferShownInShip
    {
        get
        {
            return ObscuredPrefs.GetInt(LIMITED_OFFER_SHOWN_IN_SHIP);
        }
        set
        {
            ObscuredPrefs.SetInt(LIMITED_OFFER_SHOWN_IN_SHIP, value);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// LogoutSocial resets this to 0, and DeleteAll does so through LogoutSocial.
    /// </summary>
    public static long LastFriendsUpdateTime
    {
        get
        {
            return ObscuredPrefs.GetLong(LAST_FRIENDS_UPDATE_TIME);
        }
        set
        {
            ObscuredPrefs.SetLong(LAST_FRIENDS_UPDATE_TIME, value);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Float read with no explicit default, stored under LAST_FORCED_TIMER.
    /// </summary>
    public static float LastForcedTimer
    {
        get
        {
            return ObscuredPrefs.GetFloat(LAST_FORCED_TIMER);
        }
        set
        {
            ObscuredPrefs.SetFloat(LAST_FORCED_TIMER, value);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Exposed as LastPlayedSeed but stored under the LAST_PLAYED_DAY key.
    /// </summary>
    public static string LastPlayedSeed
    {
        get
        {
            return ObscuredPrefs.GetString(LAST_PLAYED_DAY);
        }
        set
        {
            ObscuredPrefs.SetString(LAST_PLAYED_DAY, value);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Unlike the other object getters, a missing key returns null here, and nothing is created,
    /// cached or written.
    /// </summary>
    public static CheckpointData SavedCheckpoint
    {
        get
        {
            if (_cachedCheckpointData == null)
            {
                if (!ObscuredPrefs.HasKey(SAVED_CHECKPOINT))
                {
                    return null;
                }

                string str = ObscuredPrefs.GetString(SAVED_CHECKPOINT);

                _cachedCheckpointData = JsonConvert.DeserializeObject<CheckpointData>(str);
            }

            return _cachedCheckpointData;
        }
        set
        {
            _cachedCheckpointData = value;

            // Clearing stores an empty string instead of deleting the key. HasKey stays true
            // afterwards, so the getter goes on to deserialize that empty string.
            if (value == null)
            {
                ObscuredPrefs.SetString(SAVED_CHECKPOINT, string.Empty);
            }
            else
            {
                string str = JsonConvert.SerializeObject(value);
                ObscuredPrefs.SetString(SAVED_CHECKPOINT, str);
            }

            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// When the key is absent, the getter builds a new RaceData and assigns it through the setter,
    /// which caches and saves it, so the next get hits the cache. Otherwise the stored JSON is
    /// deserialized once and cached.
    /// </summary>
    public static RaceData RaceData
    {
        get
        {
            if (_cachedRaceData == null)
            {
                if (!ObscuredPrefs.HasKey(RACE_DATA))
                {
                    var value = new RaceData();
                    RaceData = value;

                    return value;
                }

                string str = ObscuredPrefs.GetString(RACE_DATA);

                _cachedRaceData = JsonConvert.DeserializeObject<RaceData>(str);
            }

            return _cachedRaceData;
        }
        // Caches the very instance passed in and saves its JSON straight away.
        set
        {
            _cachedRaceData = value;

            string str = JsonConvert.SerializeObject(value);
            ObscuredPrefs.SetString(RACE_DATA, str);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Same lazy-create pattern as RaceData: a missing key produces a new Unlocked that is saved
    /// immediately, and a stored one is deserialized once and kept.
    /// </summary>
    public static Unlocked Unlocked
    {
        get
        {
            if (_cachedUnlocked == null)
            {
                if (!ObscuredPrefs.HasKey(UNLOCKED_PARTS))
                {
                    Unlocked unlocked = new Unlocked();
                    Unlocked = unlocked;

                    return unlocked;
                }

                string str = ObscuredPrefs.GetString(UNLOCKED_PARTS);

                _cachedUnlocked = JsonConvert.DeserializeObject<Unlocked>(str);
            }

            return _cachedUnlocked;
        }
        // Assigning replaces the cached instance, so objects handed out earlier are no longer the
        // ones saved later.
        set
        {
            _cachedUnlocked = value;

            string str = JsonConvert.SerializeObject(value);
            ObscuredPrefs.SetString(UNLOCKED_PARTS, str);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Same lazy-create pattern: a new CarSetup is written to storage the first time it is read on
    /// a fresh install.
    /// </summary>
    public static CarSetup CarSetup
    {
        get
        {
            if (_cachedCarSetup == null)
            {
                if (!ObscuredPrefs.HasKey(CAR_SETUP))
                {
                    var value = new CarSetup();
                    CarSetup = value;

                    return value;
                }

                string str = ObscuredPrefs.GetString(CAR_SETUP);

                _cachedCarSetup = JsonConvert.DeserializeObject<CarSetup>(str);
            }

            return _cachedCarSetup;
        }
        set
        {
            _cachedCarSetup = value;

            string str = JsonConvert.SerializeObject(value);
            ObscuredPrefs.SetString(CAR_SETUP, str);
            ObscuredPrefs.Save();
        }
    }

	/// <summary>
	/// Uses the literal key "CHALLENGE_SAVE_DATA". The getter deserializes with default settings,
	/// while the setter uses the loop-ignoring settings and ShouldSerializeContractResolver, as
	/// ReplayData does.
	/// </summary>
	public static ChallengesSaveData ChallengesSaveData
	{
		get
		{
			if (_cachedChallengeSaveData == null)
			{
				if (!ObscuredPrefs.HasKey("CHALLENGE_SAVE_DATA"))
				{
					var value = new ChallengesSaveData();
					ChallengesSaveData = value;

					return value;
				}

				string str = ObscuredPrefs.GetString("CHALLENGE_SAVE_DATA");

				_cachedChallengeSaveData = JsonConvert.DeserializeObject<ChallengesSaveData>(str);
			}

			return _cachedChallengeSaveData;
		}
		set
		{
			// The cache is updated before serializing, so the new instance is returned by later
			// gets even though the save happens after.
			_cachedChallengeSaveData = value;

			JsonSerializerSettings settings = new JsonSerializerSettings()
			{
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
				ContractResolver = ShouldSerializeContractResolver.Instance
			};

			ObscuredPrefs.SetString("CHALLENGE_SAVE_DATA", JsonConvert.SerializeObject(value, settings));
			ObscuredPrefs.Save();
		}
	}
	#endregion
}
