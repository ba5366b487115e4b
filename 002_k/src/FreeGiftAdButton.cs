/*
 * Runs a coin-reward ad button with a cooldown, exposed as a static singleton. TryWatchAdForCoins
 * tags the request as ShopAddCoins and asks InteractiveManager for a video. WatchAdForCoins
 * reports the location, records the watch in UserData.LastAdFinishedDate, and adds
 * GameValues.COINS_FOR_AD_REWARD() coins through piggyBankUI. The same UserData field backs
 * FreeGarageAdButton.
 */
using UnityEngine;
using System;
using TMPro;
using static CustomAnalytics;

public class FreeGiftAdButton : MonoBehaviour {

    DateTime lastAdDateTime;
    public TextMeshProUGUI freeGiftLabel;
    public GameObject dimmerPanel;
    public PiggyBankUI piggyBankUI;
	
	public static Location CurrentLocation;
	public static FreeGiftAdButton singleton;
	
	void Awake() {
		// Holds the most recently awakened instance; if there are several instances, the last one
		// to run Awake wins.
		singleton = this;
		
        lastAdDateTime = System.DateTime.FromBinary(UserData.LastAdFinishedDate);

        InvokeRepeating("ReloadFreeGiftState", 0, 1);
    }

    private void ReloadFreeGiftState()
    {
		// Skips the refresh while this object is itself inactive; OnEnable refreshes at once when
		// the object becomes active again.
		if(!gameObject.activeSelf) return;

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

    public void TryWatchAdForCoins()
    {

        InteractiveManager.AdType = "ShopAddCoins";
        InteractiveManager.Instance.ShowVideoAD();
    }

    public void WatchAdForCoins()
    {
        CustomAnalytics.singleton.WatchedAdForCoins(CurrentLocation);
        CustomAnalytics.singleton.LogEvent("watched_rewarded_ad");
        lastAdDateTime = System.DateTime.UtcNow;
        UserData.LastAdFinishedDate = lastAdDateTime.ToBinary();
        piggyBankUI.AddGiftCoins(GameValues.COINS_FOR_AD_REWARD());
    }

    public void ResetWatchAdForCoins()
    {
        lastAdDateTime = System.DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES);
        UserData.LastAdFinishedDate = lastAdDateTime.ToBinary();
    }
	
	void OnEnable() {
		ReloadFreeGiftState();
    }
}
