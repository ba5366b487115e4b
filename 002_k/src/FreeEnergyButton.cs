/*
 * Follows the same cooldown-button pattern for energy: the reward adds 10 to the Strength value in
 * PlayerPrefs, and the watch time is kept in UserData.LastAdEnergyDate. A refresh runs once a
 * second and also on enable. It dims the button and shows the minutes and seconds left until the
 * interval has passed.
 */
using UnityEngine;
using System;
using TMPro;
using static CustomAnalytics;

public class FreeEnergyButton : MonoBehaviour {

    DateTime lastAdDateTime;
    public TextMeshProUGUI freeGiftLabel;
    public GameObject dimmerPanel;
	
	public static Location CurrentLocation;
	public static FreeEnergyButton singleton;
	
	void Awake() {
		singleton = this;

		lastAdDateTime = System.DateTime.FromBinary(UserData.LastAdEnergyDate);

        InvokeRepeating("ReloadFreeGiftState", 0, 1);
    }

    private void ReloadFreeGiftState()
    {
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
            // Minutes are the floor of the remaining seconds divided by 60, and seconds are the
            // remainder; for example, 125 s left gives 2 and 5.
            freeGiftLabel.text = string.Format(Localisation.StringForKey(LocaleKey.BackInLabel), Math.Floor(-diff.TotalSeconds / 60.0), Math.Floor(-diff.TotalSeconds) % 60);

            dimmerPanel.SetActive(true);
        }
    }

    public void TryWatchAdForEnergy()
    {
        // Sets the tag before requesting the ad; WatchAdForEnergy is not called from this class.
        InteractiveManager.AdType = "AddEnergy";
        InteractiveManager.Instance.ShowVideoAD();
    }

    public void WatchAdForEnergy()
    {
        PlayerPrefs.SetInt("Strength", PlayerPrefs.GetInt("Strength") + 10);
        CustomAnalytics.singleton.LogEvent("watched_rewarded_ad");
        lastAdDateTime = System.DateTime.UtcNow;
        // Saved so the cooldown survives a reload, since Awake reads it back.
        UserData.LastAdEnergyDate = lastAdDateTime.ToBinary();
    }

    public void ResetWatchAdForCoins()
    {
        lastAdDateTime = System.DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES);
        UserData.LastAdEnergyDate = lastAdDateTime.ToBinary();
    }
	void OnEnable() {
		ReloadFreeGiftState();
    }
}
