/*
 * Runs a rewarded-ad button that grants a free character and then dims itself for a cooldown. A
 * refresh every second compares the saved watch time with GameValues.AD_INTERVAL_IN_MINUTES and
 * shows the time left. TryWatchAdForCharacter only requests the ad, and WatchAdForCharacter grants
 * the reward. The granted character's index is kept in PlayerPrefs under freeID so that the next
 * reward can take it back first.
 */
using UnityEngine;
using System;
using TMPro;
using UnityEngine.SceneManagement;
using static CustomAnalytics;


public class FreeCharacterButton : MonoBehaviour {

    DateTime lastAdDateTime;
    public TextMeshProUGUI freeGiftLabel;
    public GameObject dimmerPanel;
	private GarageEvents events;
	
	public static Location CurrentLocation;
	public static FreeCharacterButton singleton;
	
	
	void Awake() {
		singleton = this;
		
		lastAdDateTime = System.DateTime.FromBinary(UserData.LastAdCharacterDate);

        InvokeRepeating("ReloadFreeGiftState", 0, 1);
			
		events = new GarageEvents();
    }

    private void ReloadFreeGiftState()
    {
		if(!gameObject.activeSelf) return;

        // A positive diff means more than one interval has passed since the last ad. With a
        // 30-minute interval and an ad 20m15s ago, diff is -585 s, so the label shows 9 and 45.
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

    public void TryWatchAdForCharacter()
    {
        InteractiveManager.AdType = "ShopAddCharacter";
        InteractiveManager.Instance.ShowVideoAD();
    }

    public void WatchAdForCharacter()
    {
        // Takes back the character from the previous reward before unlocking a new one, so the
        // free character is swapped rather than added.
        RemoveFreeCharacter();
        RandomFreeCharacter();
		GarageEvents.backToGame = false;
		GarageEvents.wasCheckpoint = false;
		// LoadScene takes effect after this frame, so the lines below still run and save the watch
		// time.
		SceneManager.LoadScene(R.Scene.Garage);
        PlayerPrefs.SetInt("ChangeCharacter", 1);
        CustomAnalytics.singleton.LogEvent("watched_rewarded_ad");
        lastAdDateTime = System.DateTime.UtcNow;
        UserData.LastAdCharacterDate = lastAdDateTime.ToBinary();
    }

    public void ResetWatchAdForCoins()
    {
        lastAdDateTime = System.DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES);
        UserData.LastAdCharacterDate = lastAdDateTime.ToBinary();
    }


	void OnEnable() {
		ReloadFreeGiftState();
	}

    public void RandomFreeCharacter() {
        System.Random rand = new System.Random();
        int i = rand.Next(0,Parts.Character.All.Length);
        PartPathData randomPartInfo = Parts.Character.All[i];
        Unlocked unlocked = UserData.Unlocked;
		// Draws again until the part's type is a key of the unlocked parts.
		while (!unlocked.parts.ContainsKey(randomPartInfo.type)) {
            i = rand.Next(0, Parts.Character.All.Length);
            randomPartInfo = Parts.Character.All[i];
        }
        Unlocked.UnlockPart(randomPartInfo);
        PlayerPrefs.SetInt("freeID", i);
    }

    public void RemoveFreeCharacter() {
        if (PlayerPrefs.HasKey("freeID")) {
            Unlocked.RemoveSingleUnlockPart(Parts.Character.All[PlayerPrefs.GetInt("freeID")]);
        }
    }
}
