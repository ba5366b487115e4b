/*
 * Runs a garage ad button that rewards a random amount of Junk, briefly shows the amount, and then
 * cools down. The watch time lives in UserData.LastAdGarageFinishedDateInGarage. Awake reads it,
 * and a refresh every second and on enable turns it into a dimmer and a countdown.
 * TryWatchAdForGarage tags the request as ShopAddGarage and asks for the ad; WatchAdForGarage
 * grants the reward.
 */
using UnityEngine;
using System;
using TMPro;
using static CustomAnalytics;

public class FreeGarageAdInGarage : MonoBehaviour {

    DateTime lastAdDateTime;
    public TextMeshProUGUI freeGiftLabel;
    public GameObject dimmerPanel;
    public TextMeshProUGUI rewardShow;

    public GameObject showPanel;
	
	public static FreeGarageAdInGarage singleton;
	public static Location CurrentLocation;

    void Awake() {
		singleton = this;

        lastAdDateTime = System.DateTime.FromBinary(UserData.LastAdGarageFinishedDateInGarage);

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

    public void TryWatchAdForGarage()
    {
        InteractiveManager.AdType = "ShopAddGarage";
        InteractiveManager.Instance.ShowVideoAD();
    }


    public void WatchAdForGarage()
    {
		// Unity's integer Random.Range excludes the maximum, so with a minimum of 5 and a maximum
		// of 10 the reward is 5 to 9.
		int rewardAmount = UnityEngine.Random.Range(GameValues.SALVAGE_JUNK_MIN, GameValues.SALVAGE_JUNK_MAX);
        UserData.Junk += rewardAmount;
        rewardShow.text = "+" + rewardAmount.ToString();
        showPanel.SetActive(true);
        // Hides the "+N" panel again after 1.5 seconds through Utils.DelayedBlock.
        Utils.DelayedBlock(() => { showPanel.SetActive(false); }, 1.5f);
        CustomAnalytics.singleton.LogEvent("watched_rewarded_ad");
        lastAdDateTime = System.DateTime.UtcNow;
        UserData.LastAdGarageFinishedDateInGarage = lastAdDateTime.ToBinary();
    }

    public void ResetWatchAdForCoins()
    {
        lastAdDateTime = System.DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES);
        // Backdates the watch time by one interval, so the button is ready from the next refresh.
        UserData.LastAdGarageFinishedDateInGarage = lastAdDateTime.ToBinary();
    }
	
	void OnEnable() {
		ReloadFreeGiftState();
    }
}
