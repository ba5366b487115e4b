/*
 * Drives the ship hub menu. On load it tweens the menu in, restores the ad cooldown and energy
 * data, and runs the tutorial or the first-visit offers. It also picks the planet material from
 * the race seed and checks the daily sign-in reward. Scene buttons reverse the tweens, wait about
 * 1.3 s and then load the target scene. Rewarded-ad buttons set InteractiveManager.AdType before
 * showing the video. Energy and sign-in state live in PlayerPrefs keys, while the free-coin
 * cooldown is checked every second against lastAdDateTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FullInspector;
using Mkey;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = System.Random;
using UnityEngine.SocialPlatforms;

/// <summary>
/// singleton points to whichever instance ran Awake last.
/// </summary>
public class PlayerShipEvents : BaseBehavior {
	public static PlayerShipEvents singleton;

	public MenuTween[] menuTweens;
	public MenuTween[] hatchDoors;
	public MenuTween[] mainMenuItems;
	public MenuTween[] splitItems;
	public MenuScaleTween[] menuScaleTweens;
	public AudioSource audioSource;

	public PiggyBankUI piggyPanel;
	public CalendarUI calendarPanel;
	public DimmerPanel dimmer;
	public ClockUI clockPanel;
	public SpecialOfferUI specialOfferUI;
	public DoYouLikeUsUI doYouLikeUsUI;
	public UIPlaySplit playSplit;

    public AudioSource wooshSound;

    public Dialog dialog;
	public TouchIcons touchIcon;

	public SpriteRenderer todaysRaceImage;
	public GameObject[] platformGameCenterObjects;

	public UnityEngine.UI.Button garageButton;
	public UnityEngine.UI.Button playButton;
	public UnityEngine.UI.Button dailyRaceButton;

	public Dictionary<TrackEnvironment, Material> planetMaterials;
	public MeshRenderer bigPlanetRenderer;
	public Image notificationBlipOnShopButton;

	public GameObject[] galaxyMapLock;
	public Image galaxyMapImage;
	public GameObject galaxyButton;

	public GameObject giftPrefab;
	public Camera uiCamera;

	public GameObject everydayReward;
	public Button freeGetButton;
	public Button closeButton;
	public GameObject rewardButton;
	public AudioSource buySound;

	private DateTime lastAdDateTime;
    public TextMeshProUGUI freeGiftLabel;
	public GameObject dimmerPanel;
    
	/// <summary>
	/// 能量
	/// </summary>
	public UnityEngine.UI.Slider energySlider;

	/// <summary>
	/// 显示当前的点数
	/// </summary>
	public TextMeshProUGUI currentEnergy;

	public GetNetTime netTime;

	public StrengthAddWithTime addWithTime;

	public static CustomAnalytics.Location CurrentLocation;

    protected override void Awake() {
		base.Awake();
		singleton = this;

	    // Index 1 of platformGameCenterObjects is switched on unconditionally, so the array needs
	    // at least two entries.
	    platformGameCenterObjects[1].SetActive(true);

	    // Restores the free-coin cooldown start from the binary DateTime written by GetFreeCoinss.
	    lastAdDateTime = DateTime.FromBinary(UserData.LastAdShipFinishedDate);

        // Checks the free-gift cooldown immediately and then once per second.
        InvokeRepeating(nameof(ReloadFreeGiftState), 0f, 1f);


		// A missing Strength key marks a first run, and EnergyInit seeds the defaults; otherwise
		// network time is fetched through netTime.
		if (!PlayerPrefs.HasKey("Strength"))
        {
            Debug.Log("Init StrengthSystem" + !PlayerPrefs.HasKey("Strength"));
            EnergyInit();
        }
		else
        {
	        netTime.GetNetTimes();
        }

    }

    void Start() {
        RaceManager.singleton.ResetDate();

		if (BillingManager.singleton.IsProductPurchased(InAppPurchase.FreeCheckpoints.id()))
		{
			UserData.ForcedAdsDisabled = true;
		}

	    CustomAnalytics.singleton.seed = string.Empty;

        foreach(MenuTween t in menuTweens)
			t.startTween();

		foreach (MenuScaleTween tw in menuScaleTweens)
			tw.startTween();

		// Main menu items start 0.6 s after the other tweens. Invoke looks the method up by name,
		// so renaming startTween on MenuTween silently breaks this.
		foreach(MenuTween t in mainMenuItems)
			t.Invoke("startTween", 0.6f);

	    piggyPanel.ShowPiggyBank(false);
	    piggyPanel.ShowShopButton();
	    clockPanel.ShowClock();

		UpdateTodaysRacePanel();

		// An unfinished tutorial runs as a coroutine; the notifications, offer, blip and review
		// prompt below run only once the tutorial is done.
		if (UserData.MetaTutorialStepProgress < UserData.MetaTutorialStep.Done)
			StartCoroutine(ShowTutorial());

		if (UserData.MetaTutorialStepProgress == UserData.MetaTutorialStep.Done)
		{
			RegisterNotifications();

			// LimitedOfferShownInShip acts as a once-only flag: it is set to 1 and the offer start
			// time is stamped before the modal opens 0.5 s later, so later visits skip the modal.
			if (UserData.LimitedOfferShownInShip == 0)
			{
				UserData.LimitedOfferShownInShip = 1;
				UserData.LimitedOfferStartDate = DateTime.UtcNow.ToBinary();
				Utils.DelayedBlock(() =>
				{
					specialOfferUI.ShowModal();
				}, 0.5f);
			}

			// Checked after the block above, so the shop blip lights on the first visit as well as
			// later ones while the flag is 1.
			if (UserData.LimitedOfferShownInShip == 1)
				notificationBlipOnShopButton.enabled = true;

			if (doYouLikeUsUI.TimeToAskForReview())
				doYouLikeUsUI.ShowReview();
		}

		Array environments = Enum.GetValues(typeof(TrackEnvironment));
		
		// The planet environment is drawn from a System.Random seeded with the race seed's hash,
		// so the choice follows RaceManager's seed.
		Rondom r = new Rondom(new System.Random(RaceManager.singleton.seed.GetHashCode()));
		TrackEnvironment planetEnvironment = (TrackEnvironment)environments.GetValue(r.RangeNoIndexKnowWhatYouAreDoing(0, environments.Length));
		
		// planetMaterials must hold an entry for the chosen environment, or the lookup throws.
		bigPlanetRenderer.sharedMaterial = planetMaterials[planetEnvironment];
		TrophyUnlocks.UnlockTrophies();

		UnityDeeplinks.singleton.Boo();

		UnlockedPartData part = Unlocked.UnlockedPartForId(PartType.Character, Parts.Character.shibe.id);
		DateTime now = DateTime.Now;
		if (now.Day >= 16 && now.Month == 2 && now.Year == 2018 && Unlocked.IsLocked(part.partData) &&
		    UserData.MetaTutorialStepProgress >= UserData.MetaTutorialStep.Done)
		{
			Utils.DelayedBlock(() =>
			{
				Unlocked.UnlockPart(part.partData);
				this.UnlockGiftAnimation(part.partData);
			}, 1f);
		}    

		//每日签到的检测
		EverydayReward();
		
		// Energy is shown as the stored Strength out of 20; Update refreshes it every frame, so
		// changes made elsewhere appear without any call here.
		this.energySlider.value = PlayerPrefs.GetInt("Strength");
		this.currentEnergy.text = PlayerPrefs.GetInt("Strength") + "/20";
		Debug.Log(UserData.MetaTutorialStepProgress);
	}

	void UnlockGiftAnimation (PartPathData reward)
	{
		TrophyGiftUI tg = Instantiate(giftPrefab).GetComponent<TrophyGiftUI>();
		tg.GetComponent<Canvas>().worldCamera = uiCamera;
		tg.SetGift(reward);
		StartCoroutine(tg.GiftSequence());
	}

	void Update()
	{
		// Escape exits the game only when the split panel, the special offer and the modal are all
		// hidden; while any of them is open it does nothing here.
		if (Input.GetKeyDown(KeyCode.Escape) && !playSplit.visible && !specialOfferUI.IsVisible && !ModalUI.singleton.IsVisible)
		{
			InteractiveManager.Instance.ExitGame();
		}

		energySlider.value = PlayerPrefs.GetInt("Strength");
		currentEnergy.text = PlayerPrefs.GetInt("Strength") + "/20";


	}

	public void UpdateTodaysRacePanel()
	{
		// The trophy value is cast to int and used directly as an index, so trophyImages must
		// cover every trophy value.
		int cupNum = (int)RaceManager.singleton.TrophyToday();
		todaysRaceImage.sprite = ResourceSystem.singleton.trophyImages[cupNum];
		// The image's 2D physics simulates only for cup values above 1.
		todaysRaceImage.GetComponent<Rigidbody2D>().simulated = cupNum > 1;
	}

	IEnumerator ShowTutorial ()
	{
		List<string> dialogText = new List<string>();

		// At or before Ship1, the intro dialog plays and the stored step advances to Garage before
		// the garage button is forced and awaited.
		if (UserData.MetaTutorialStepProgress <= UserData.MetaTutorialStep.Ship1) {
            dialogText.Add(Localisation.StringForKey(LocaleKey.TutorialShip1));
		    yield return StartCoroutine(dialog.ShowDialog(dialogText));
			UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Garage;

            yield return StartCoroutine(touchIcon.ForceButton(garageButton));
        }

		// The Ship2 step shows the final dialog, then forces the play button and, 0.5 s later, the
		// daily race button, awaiting each in turn.
		if (UserData.MetaTutorialStepProgress == UserData.MetaTutorialStep.Ship2)
		{
			dialogText.Add(Localisation.StringForKey(LocaleKey.TutorialShipFinal0));

			yield return StartCoroutine(dialog.ShowDialog(dialogText));
			
			yield return StartCoroutine(touchIcon.ForceButton(playButton));
			yield return new WaitForSeconds(0.5f);
			yield return StartCoroutine(touchIcon.ForceButton(dailyRaceButton));
		}
	}

	void RegisterNotifications ()
	{
	}

	public void startRace ()
	{
		StartCoroutine (sceneTransitionHatch (R.Scene.Descent));
	}

	public IEnumerator sceneTransitionHatch (string sceneName)
	{
        // Opens the hatch doors while hiding the menu items, scale tweens, piggy bank, shop button
        // and clock. After 0.5 s the remaining menu tweens reverse, and 0.8 s later the scene
        // loads, giving the exit animations time to play.
        foreach (MenuTween t in hatchDoors)
			t.startTween();

		foreach (MenuTween t in mainMenuItems)
			t.reverseTween();

		foreach (var tw in menuScaleTweens)
			tw.reverseTween();

        piggyPanel.HidePiggyBank();
        piggyPanel.HideShopButton();
        clockPanel.HideClock();

        yield return new WaitForSeconds(0.5f);

        foreach (MenuTween t in menuTweens)
            t.reverseTween();

        yield return new WaitForSeconds(0.8f);
		SceneManager.LoadScene(sceneName);
	}

	public void startShop ()
	{
		CustomAnalytics.singleton.VisitedShopFrom(CustomAnalytics.Location.Ship);
		StartCoroutine (SceneTransition (R.Scene.Shop));
	}

	public void startGarage ()
	{
		GarageEvents.backToGame = false;
		GarageEvents.wasCheckpoint = false;
		StartCoroutine (SceneTransition (R.Scene.Garage));
	}

	public void startSettings ()
	{
		StartCoroutine (SceneTransition (R.Scene.Settings));
	}

	public void startTavern()
	{
		StartCoroutine(SceneTransition(R.Scene.Tavern));
	}

	public void StartGalaxyMap()
	{
		StartCoroutine(SceneTransition(R.Scene.GalaxyMap));
	}

	public void ShowGameCenter()
	{
	}

	public IEnumerator SceneTransition (string sceneName)
	{
		// Same sequence as sceneTransitionHatch without the hatch doors, plus a whoosh that starts
		// 0.2 s in.
		wooshSound.PlayDelayed(0.2f);

        foreach (MenuTween t in mainMenuItems)
			t.reverseTween();

		foreach (var tw in menuScaleTweens)
			tw.reverseTween();

        piggyPanel.HidePiggyBank();
        piggyPanel.HideShopButton();
        clockPanel.HideClock();

        yield return new WaitForSeconds(0.5f);

		foreach (MenuTween t in menuTweens)
			t.reverseTween();

		yield return new WaitForSeconds(0.8f);
		SceneManager.LoadScene(sceneName);
		yield return null;
	}

    /// <summary>
    /// 每日礼物
    /// </summary>
    public void GetFreeReward()
    {
        // Marks today's gift as handled and the reward as received, then shows a loot crate, adds
        // 200 coins and hides both the panel and the retry button.
        buySound.Play();
        PlayerPrefs.SetString("GiftDay", "success");
        PlayerPrefs.SetString("GetReward", "success");
        LootCrate.ShowLootCrate();
        CustomAnalytics.singleton.BoughtLootCrateFromShop();
        piggyPanel.AddGiftCoins(200);
        everydayReward.SetActive(false);
        rewardButton.SetActive(false);
    }

    public void OpenRewardPanel()
    {
        everydayReward.SetActive(true);
    }

    /// <summary>
    /// 关闭每日奖励领取面板
    /// </summary>
    public void CloseReward()
    {
        // Closing without taking the reward still marks the day as handled, but records GetReward
        // as fail, so rewardButton appears for another try.
        PlayerPrefs.SetString("GiftDay", "success");
        PlayerPrefs.SetString("GetReward", "fail");
        rewardButton.SetActive(true);//生成下一个按钮
        everydayReward.SetActive(false);
    }

    public void TryEverydayReward()
    {
        // The AdType string tags which reward the video is for and must be set before ShowVideoAD.
        InteractiveManager.AdType = "dailyReward";
        InteractiveManager.Instance.ShowVideoAD();
    }

	/// <summary>
	/// 签到广告
	/// </summary>
	public void EverydayReward()
    {
        // The panel opens only after the tutorial; the date checks below may hide it again.
        if (UserData.MetaTutorialStepProgress == UserData.MetaTutorialStep.Done)
        {
			everydayReward.SetActive(true);
        }

        // DATE1 holds the last day this check ran, formatted as yyyy-MM-dd.
        string now = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("DATE1") == null)
        {
            PlayerPrefs.SetString("DATE1", now);
        }
        else if (PlayerPrefs.GetString("DATE1") == now)
        {
            // Same day and gift already handled, so the panel is closed again.
            if (PlayerPrefs.GetString("GiftDay") == "success")
            {
                PlayerPrefs.SetString("DATE1", now);
                everydayReward.SetActive(false);
            }
        }
        else
        {
            // On a new day, today is stored and GiftDay is cleared, so the panel opened above
            // stays up.
            PlayerPrefs.SetString("DATE1", now);//将当前日期设置为现在的
            PlayerPrefs.DeleteKey("GiftDay");
        }

        // GetReward is not cleared on a new day, so an earlier fail keeps showing rewardButton.
        if (PlayerPrefs.GetString("GetReward") != null)
        {
            if (PlayerPrefs.GetString("GetReward") == "fail")
            {
                rewardButton.SetActive(true);//生成下一个按钮
            }     
        }       
    }

    public void TryGetFreeCoinss()
    {
        InteractiveManager.AdType = "MainFreeCoinss";
        InteractiveManager.Instance.ShowVideoAD();
    }

    public void GetFreeCoinss()
    {
        // This is UTC for the cooldown, while NextDay below uses the local date.
        lastAdDateTime = DateTime.UtcNow;
        UserData.LastAdShipFinishedDate = lastAdDateTime.ToBinary();
        string now = System.DateTime.Now.ToString("dd-MM-yy");

        // The first ad on a date different from the stored one pays 200, and later ones pay
        // 80 to 150 since Next's upper bound is exclusive. E.g. stored "14-12-26", today "15-12-26"
        // gives 200 and stores "15-12-26".
        if (PlayerPrefs.GetString("NextDay") == null || PlayerPrefs.GetString("NextDay") != now)
        {
            PlayerPrefs.SetString("NextDay", now);
            piggyPanel.AddGiftCoins(200);
        }
        else
        {
            piggyPanel.AddGiftCoins(random.Next(80, 151));
        }
    }

	Random random = new Random();

    void ReloadFreeGiftState()
    {
        if (!gameObject.activeSelf)
            return;

        // timeDelta is the time since the cooldown ended: positive means the full ad interval has
        // passed since the last free-coin ad, negative is the wait left.
        var timeDelta = (DateTime.UtcNow.AddMinutes(-GameValues.AD_INTERVAL_IN_MINUTES) - lastAdDateTime); 
        if (timeDelta.TotalSeconds > 0)
        {
            if(dimmerPanel.activeSelf)
            {
                dimmerPanel.SetActive(false);
                freeGiftLabel.text = string.Empty;
            }
        }
        else
        {
            // E.g. with 90.4 s left, floor(90.4 / 60) = 1 minute and floor(90.4) % 60 = 30 seconds
            // are passed to the BackInLabel format.
            freeGiftLabel.text = string.Format(Localisation.StringForKey(LocaleKey.BackInLabel), Math.Floor(-timeDelta.TotalSeconds / 60), (Math.Floor(-timeDelta.TotalSeconds) % 60)); 
            dimmerPanel.SetActive(true);
        }
    }

    void OnEnable()
    {
        ReloadFreeGiftState();
    }

    public void EnergyInit()
    {
        Debug.Log("初始化内存数据");
        // First-run defaults: full energy of 20, and the other counters at 0.
        PlayerPrefs.SetInt("Strength", 20);
        PlayerPrefs.SetInt("day", 0);
        PlayerPrefs.SetInt("CheckPoint", 0);
        PlayerPrefs.SetString("ShowGetButton", "true");
        PlayerPrefs.SetInt("ChangeCharacter", 0);
    }

}
