/*
 * Runs a loot-crate ad button with a cooldown. TryWatchAdForLootbox tags the request as
 * ShopAddLootbox and asks for the ad. WatchAdForLootbox opens a crate with
 * LootCrate.ShowLootCrate(null), logs it as a shop crate purchase, and saves the watch time to
 * UserData.LastAdLootboxDate. Awake reads the time back, and a check every second and on enable
 * dims the button and shows minutes and seconds until GameValues.AD_INTERVAL_IN_MINUTES has
 * passed.
 */
using UnityEngine;
using System;
using TMPro;
using static CustomAnalytics;

public class FreeLootboxAdButton : MonoBehaviour {
	                                                     
    DateTime lastAdDateTime;
    public TextMeshProUGUI freeGiftLabel;
    public GameObject dimmerPanel;
	
	public static FreeLootboxAdButton singleton;
	
	void Awake() {
		singleton = this;

		lastAdDateTime = System.DateTime.FromBinary(UserData.LastAdLootboxDate);

        InvokeRepeating("ReloadFreeGiftState", 0, 1);
    }

    private void ReloadFreeGiftState()
    {
		if(!gameObject.activeSelf) return;

        // Shifts the current time back by the interval, so the sign of diff tells ready (positive)
        // from waiting (zero or below).
        TimeSpan diff = System.DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES) - lastAdDateTime;
		if(diff.TotalSeconds > 0) {
            if (dimmerPanel.activeSelf)
            {
                dimmerPanel.SetActive(false);
                freeGiftLabel.text = string.Empty;
            }
        }
        else
        {
            freeGiftLabel.text = string.Format(Localisation.StringForKey(LocaleKey.BackInLabel), Math.Floor(-diff.TotalSeconds / 60.0), Math.Floor(-diff.TotalSeconds) % 60);

            dimmerPanel.SetActive(true);
        }
    }

    public void TryWatchAdForLootbox()
    {
        InteractiveManager.AdType = "ShopAddLootbox";
        InteractiveManager.Instance.ShowVideoAD();


    }

    public void WatchAdForLootbox()
    {
        LootCrate.ShowLootCrate(null);
        CustomAnalytics.singleton.BoughtLootCrateFromShop();
        CustomAnalytics.singleton.LogEvent("watched_rewarded_ad");
        lastAdDateTime = System.DateTime.UtcNow;
        UserData.LastAdLootboxDate = lastAdDateTime.ToBinary();
    }

    public void ResetWatchAdForCoins()
    {
        lastAdDateTime = System.DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES);
        UserData.LastAdLootboxDate = lastAdDateTime.ToBinary();
    }
	void OnEnable() {
		ReloadFreeGiftState();
    }
}
