/*
 * Runs a rewarded-ad button that adds one checkpoint and then dims itself with a countdown until
 * GameValues.AD_INTERVAL_IN_MINUTES has passed since the last watch. TryWatchAdForCheck tags the
 * request as ShopAddCheck and asks InteractiveManager for the ad. WatchAdForCheck grants the
 * reward and saves the time to UserData.LastAdCheckDate, which Awake reads back.
 */
using UnityEngine;
using System;
using TMPro;
using static CustomAnalytics;

public class FreeCheckButton : MonoBehaviour {

    DateTime lastAdDateTime;
    public TextMeshProUGUI freeGiftLabel;
    public GameObject dimmerPanel;
	
	public static Location CurrentLocation;
	public static FreeCheckButton singleton;
	
	void Awake() {
		singleton = this;

		lastAdDateTime = System.DateTime.FromBinary(UserData.LastAdCheckDate);
        InvokeRepeating("ReloadFreeGiftState", 0, 1);
    }

    private void ReloadFreeGiftState()
    {
		if(!gameObject.activeSelf) return;

        TimeSpan diff = System.DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES) - lastAdDateTime;
        if (diff.TotalSeconds > 0)
        {
            // Clears the label only when leaving the dimmed state, so a ready button is not
            // rewritten every second.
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

    public void TryWatchAdForCheck()
    {
        InteractiveManager.AdType = "ShopAddCheck";
        InteractiveManager.Instance.ShowVideoAD();
    }

    public void WatchAdForCheck()
    {
        // GetInt yields 0 when the key is absent, so the first reward stores 1.
        PlayerPrefs.SetInt("CheckPoint", PlayerPrefs.GetInt("CheckPoint")+1);
        CustomAnalytics.singleton.LogEvent("watched_rewarded_ad");
        lastAdDateTime = System.DateTime.UtcNow;
        UserData.LastAdCheckDate = lastAdDateTime.ToBinary();
    }

    public void ResetWatchAdForCoins()
    {
        // Backdates the last watch by a full interval, so the next refresh finds diff above zero
        // and undims the button.
        lastAdDateTime = System.DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES);
        UserData.LastAdCheckDate = lastAdDateTime.ToBinary();
    }
	void OnEnable() {
		ReloadFreeGiftState();
    }
}
