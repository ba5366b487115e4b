/*
 * Runs a coin-reward ad button with a cooldown that hands coins to a linked PiggyBankUI. It shares
 * UserData.LastAdFinishedDate with FreeGiftAdButton, but each class reads that value only in
 * Awake. A watch through one therefore shows on the other only once that other is awakened again.
 * No method here requests the ad; WatchAdForCoins only grants the reward.
 */
using UnityEngine;
using System;
using TMPro;
using static CustomAnalytics;


public class FreeGarageAdButton : MonoBehaviour {

    DateTime lastAdDateTime;
    public TextMeshProUGUI freeGiftLabel;
    public GameObject dimmerPanel;
    public PiggyBankUI piggyBankUI;


	public static Location CurrentLocation;

    void Awake()
    {
        lastAdDateTime = System.DateTime.FromBinary(UserData.LastAdFinishedDate);

        InvokeRepeating("ReloadFreeGiftState", 0, 1);
    }

    private void ReloadFreeGiftState()
    {
        if (!gameObject.activeSelf) return;

        TimeSpan diff = System.DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES) - lastAdDateTime;

        if (diff.TotalSeconds > 0)
        {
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

    public void WatchAdForCoins()
    {
        // Reports the static CurrentLocation, which this class never assigns.
        CustomAnalytics.singleton.WatchedAdForCoins(CurrentLocation);
        CustomAnalytics.singleton.LogEvent("watched_rewarded_ad");
        lastAdDateTime = System.DateTime.UtcNow;
        UserData.LastAdFinishedDate = lastAdDateTime.ToBinary();
        // Coins are added after the time is saved, through the PiggyBankUI assigned to the public
        // field.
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
