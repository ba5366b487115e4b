/*
 * Gates a free loot crate behind a rewarded video ad and a cooldown. Awake loads the last ad time
 * from its binary form in UserData and polls once a second. While the cooldown runs, the poll
 * shows the dimmer and a minutes/seconds countdown; once it ends, both are cleared.
 * WatchAdForLootbox shows a crate, logs analytics and restarts the cooldown by saving the current
 * UTC time.
 */
using System;
using TMPro;
using UnityEngine;

public class FreeLootboxAdCheck: MonoBehaviour
{
    DateTime lastAdDateTime;

    public TextMeshProUGUI freeGiftLabel;
    public GameObject dimmerPanel;

    public static FreeLootboxAdCheck singleton;
    
    void Awake()
    {
        singleton = this;

        lastAdDateTime = DateTime.FromBinary(UserData.LastAdLootboxCheck);
        InvokeRepeating(nameof(ReloadFreeGiftState), 0.0f, 1.0f);
    }

    void ReloadFreeGiftState()
    {
        // Polls are skipped while this object is inactive itself; OnEnable refreshes the state on
        // reactivation.
        if (!gameObject.activeSelf)
        {
            return;
        }

        var intervalAgo = DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES);
        // Positive once more than AD_INTERVAL_IN_MINUTES have passed since the last ad.
        var delta = intervalAgo - lastAdDateTime;
        
        if(delta.TotalSeconds > 0)
        {
            if (dimmerPanel.activeSelf)
            {
                dimmerPanel.SetActive(false);
                freeGiftLabel.text = string.Empty;
            }
        }
        else
        {
            // Example: 90 seconds remaining gives delta -90 s, shown as 1 and 30.
            freeGiftLabel.text = string.Format(Localisation.StringForKey(LocaleKey.BackInLabel), Math.Floor(-delta.TotalSeconds / 60), Math.Floor(-delta.TotalSeconds) % 60);
            dimmerPanel.SetActive(true);
        }
    }

    public void TryWatchAdForLootbox()
    {
        InteractiveManager.AdType = "UnlockByCheckLootbox";
        InteractiveManager.Instance.ShowVideoAD();
    }
    
    public void WatchAdForLootbox()
    {
        LootCrate.ShowLootCrate(null);
        CustomAnalytics.singleton.BoughtLootCrateFromCheckpoint(2);
        CustomAnalytics.singleton.LogEvent("watched_rewarded_ad");

        lastAdDateTime = DateTime.UtcNow;
        UserData.LastAdLootboxCheck = lastAdDateTime.ToBinary();
    }

    public void ResetWatchAdForCoins()
    {
        // Backdates the stored time by one full interval, so the next poll sees a positive delta
        // and clears the dimmer.
        lastAdDateTime = DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES);
        UserData.LastAdLootboxCheck = lastAdDateTime.ToBinary();
    }
    
    void OnEnable()
    {
        ReloadFreeGiftState();
    }
}
