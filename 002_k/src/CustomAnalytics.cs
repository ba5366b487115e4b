/*
 * Sends Unity Analytics custom events for gameplay, economy and monetisation actions through a
 * lazily created, scene-persistent singleton. Creating the singleton runs Setup once, which tags
 * editor sessions and developer users. Most reporting methods return at once in the editor. They
 * add "_tutorial" to the event name while the tutorial flag is set and attach the public seed,
 * which stays empty until assigned. Context suffixes such as "_today"/"_previous", a location or a
 * checkpoint index make each variant a separate event name rather than a parameter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class CustomAnalytics: MonoBehaviour
{
    private static CustomAnalytics _singleton;

    public string seed = string.Empty;
    public bool tutorial;

    public static CustomAnalytics singleton
    {
        get
        {
            // A destroyed instance tests as false here, so a new object is created, and Setup runs
            // again for it.
            if (!_singleton)
            {
                var AnalyticsObject = new GameObject("Analytics");
                DontDestroyOnLoad (AnalyticsObject);
                _singleton = AnalyticsObject.AddComponent <CustomAnalytics>();

                _singleton.Setup();
            }
                
            return _singleton;
        }
    }

    void Setup()
    {
        // Unlike the reporting methods, Setup sends its events in the editor too. Both events
        // share the name "developer" and differ only by key.
        if (Application.isEditor)
        {
            Analytics.CustomEvent("developer", new Dictionary<string, object>
            {
                {"editorTestUser", true}
            });
        }
        
        if (UserData.IsDeveloper)
        {
            Analytics.CustomEvent("developer", new Dictionary<string, object>
            {
                {"developer", true}
            });
        }
    }
    
    /// <summary>
    /// These strings become parameter keys in the reported data, so renaming one splits the data
    /// across old and new keys.
    /// </summary>
    const string ANALYTIC_COMPLETED_BEFORE = "completed_before";
    const string ANALYTIC_PLAYING_PREVIOUS_RACE = "playing_previous_race";
    const string ANALYTIC_COINS = "coins";
    const string ANALYTIC_JUNK = "junk";
    const string ANALYTIC_SEED = "seed";
    const string ANALYTIC_POSITION = "position";
    const string ANALYTIC_ANGLE = "angle";
    const string ANALYTIC_TYPE = "type";
    const string ANALYTIC_CHECKPOINT = "checkpoint";
    const string ANALYTIC_DAMAGE_SOURCE = "source";
    const string ANALYTIC_LOCATION = "location";
    const string ANALYTIC_TIME = "time";
    const string ANALYTIC_TIME_FORMATTED = "time_formatted";

    /// <summary>
    /// Members are placed into event names through ToString, so Location.Shop becomes "_Shop";
    /// renaming a member changes the event name.
    /// </summary>
    public enum Location
    {
        Shop,
        Checkpoint,
        Finish,
        Garage,
        Ship
    }

    /// <summary>
    /// The suffix always follows the base event name directly, before any other suffix.
    /// </summary>
    string tutorialString()
    {
        return !tutorial ? string.Empty : "_tutorial";
    }
    
    /// <summary>
    /// Persists the developer flag and reports it immediately; unlike the reporting methods, this
    /// is not skipped in the editor.
    /// </summary>
    public void MakeDeveloper()
    {
        UserData.IsDeveloper = true;
        
        Analytics.CustomEvent("developer", new Dictionary<string, object>
        {
            {"developer", true}
        });
    }
    
    public void RaceStarted(bool completedBefore, bool playingPreviousRace)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        // Example: with tutorial set and playingPreviousRace false, the name is
        // "race_started_tutorial_today".
        var eventName = $"race_started{tutorialString()}";

        if (playingPreviousRace)
        {
            eventName += "_previous";
        }
        else
        {
            eventName += "_today";
        }
        
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_COMPLETED_BEFORE, completedBefore},
            {ANALYTIC_PLAYING_PREVIOUS_RACE, playingPreviousRace},
        });
    }

    public void GainedCoinsWithHardWork(int coins)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        Analytics.CustomEvent($"coin_source{tutorialString()}", new Dictionary<string, object>
        {
            {ANALYTIC_COINS, coins},
            {ANALYTIC_SEED, seed}
        });
    }
    
    public void GainedJunkWithHardWork(int junk)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        Analytics.CustomEvent($"junk_source{tutorialString()}", new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_JUNK, junk}
        });
    }

    public void VisitedShopFrom(Location fromLocation)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        // Example: Location.Checkpoint without tutorial gives "shop_visit_Checkpoint". No
        // parameters are sent, not even the seed.
        Analytics.CustomEvent($"shop_visit{tutorialString()}_{fromLocation}");
    }

    public void SpentCoins(int coins)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        Analytics.CustomEvent($"coin_sink{tutorialString()}", new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_COINS, coins}
        });
    }

    public void SpentJunk(int junkAmount)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        // Only the amount is sent here; the seed is not attached.
        Analytics.CustomEvent($"junk_sink{tutorialString()}", new Dictionary<string, object>
        {
            {ANALYTIC_JUNK, junkAmount}
        });
    }

    public void Died(Vector2 position, float angle, int lastSavedCheckpoint, DamageSource source)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        // The damage source is sent as its enum name string; the position is passed as a Vector2
        // object.
        Analytics.CustomEvent($"crash{tutorialString()}", new Dictionary<string, object>
        {
            {ANALYTIC_POSITION, position},
            {ANALYTIC_ANGLE, angle},
            {ANALYTIC_SEED, seed},
            {ANALYTIC_CHECKPOINT, lastSavedCheckpoint},
            {ANALYTIC_DAMAGE_SOURCE, source.ToString()}
        });
    }

    public void UnlockedCheckpointForAd(int checkpointIndex)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        // Ad and coin unlocks share one event name and are told apart by the type parameter "ad"
        // or "coin".
        Analytics.CustomEvent($"checkpoint_unlock{tutorialString()}", new Dictionary<string, object>
        {
            {ANALYTIC_TYPE, "ad"},
            {ANALYTIC_CHECKPOINT, checkpointIndex},
            {ANALYTIC_SEED, seed}
        });
    }

    public void UnlockedCheckpointForCoins(int checkpointIndex)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        Analytics.CustomEvent($"checkpoint_unlock{tutorialString()}", new Dictionary<string, object>
        {
            {ANALYTIC_TYPE, "coin"},
            {ANALYTIC_CHECKPOINT, checkpointIndex},
            {ANALYTIC_SEED, seed}
        });
    }
    
    public void BoughtLootCrateFromEndGame()
    {
        if (Application.isEditor)
        {
            return;
        }
        
        string location = "endgame";
        // Example: the event name is "lootcrate_bought_endgame", and the location is also sent as
        // a parameter.
        string eventName = $"lootcrate_bought{tutorialString()}_{location}";
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_LOCATION, location}
        });
    }
    
    public void GarageTimeSpent(float timeSpent, string fromLocation)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        string eventName = $"garage_time_spent{tutorialString()}";
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_LOCATION, fromLocation},
            {ANALYTIC_TIME, timeSpent}
        });
    }
    
    public void BoughtLootCrateFromCheckpoint(int checkpointIndex)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        // Example: index 2 gives location "checkpoint2" and event "lootcrate_bought_checkpoint2".
        var location = $"{ANALYTIC_CHECKPOINT}{checkpointIndex}";
        string eventName = $"lootcrate_bought{tutorialString()}_{location}";
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_LOCATION, location}
        });
    }

    public void BoughtLootCrateFromShop()
    {
        if (Application.isEditor)
        {
            return;
        }
        
        string location = "shop";
        string eventName = $"lootcrate_bought{tutorialString()}_{location}";
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_LOCATION, location}
        });
    }

    public void BoughtLootCrateFromGarage()
    {
        if (Application.isEditor)
        {
            return;
        }
        
        string location = "garage";
        string eventName = $"lootcrate_bought{tutorialString()}_{location}";
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_LOCATION, location}
        });
    }

    public void WatchedAdForCoins(Location fromLocation)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        Analytics.CustomEvent($"watched_ad_for_coins{tutorialString()}_{fromLocation}", new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed}
        });
    }

    public void ArrivedAtCheckpoint(int checkpointIndex)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        // The index appears in both the name and a parameter, so each checkpoint produces its own
        // event name.
        Analytics.CustomEvent($"checkpoint_arrived{tutorialString()}_{checkpointIndex}", new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_CHECKPOINT, checkpointIndex}
        });
    }

    public void SkipCheckpoint(int checkpointIndex)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        Analytics.CustomEvent($"checkpoint_skip{tutorialString()}", new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_CHECKPOINT, checkpointIndex}
        });
    }

    public void TimeWaitedAtCheckpoint(float time)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        Analytics.CustomEvent($"checkpoint_time_spent{tutorialString()}", new Dictionary<string, object>
        {
            {ANALYTIC_TIME, time},
            {ANALYTIC_SEED, seed}
        });
    }

    /// <summary>
    /// The location parameter is always "finish"; only the tutorial suffix varies the name.
    /// </summary>
    public void RetryFromFinish()
    {
        if (Application.isEditor)
        {
            return;
        }
        
        Analytics.CustomEvent($"retry{tutorialString()}", new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_LOCATION, "finish"}
        });
    }

    /// <summary>
    /// The caller's name is used as is, with no tutorial suffix.
    /// </summary>
    public void LogEvent(string eventName)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed}
        });
    }

    public void LogPurchase(string purchaseType, string purchaseLocation)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        Analytics.CustomEvent($"purchase{tutorialString()}", new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_TYPE, purchaseType},
            {ANALYTIC_LOCATION, purchaseLocation},
        });
    }

    public void Finish(float time, int position, bool completedBefore, bool playingPreviousRace)
    {
        if (Application.isEditor)
        {
            return;
        }
        
        // The suffix logic matches RaceStarted, so start and finish events pair up by
        // "_today"/"_previous".
        string eventName = $"finish{tutorialString()}";
        if (playingPreviousRace)
        {
            eventName += "_previous";
        }
        else
        {
            eventName += "_today";
        }
        
        // Sends both the formatted string and the raw seconds.
        var formattedTime = Utils.FormatFloatToTime(time);
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            {ANALYTIC_SEED, seed},
            {ANALYTIC_TIME_FORMATTED, formattedTime},
            {ANALYTIC_TIME, time},
            {ANALYTIC_POSITION, position},
            {ANALYTIC_COMPLETED_BEFORE, completedBefore},
            {ANALYTIC_PLAYING_PREVIOUS_RACE, playingPreviousRace},
        });
    }
}
