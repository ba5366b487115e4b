/*
 * Drives the calendar screen that sits between the player ship and a race. Start registers the
 * static singleton, plays the intro tweens, runs DescentSequence to reveal the calendar and
 * leaderboard, and subscribes to login and day-change events, which OnDestroy removes again.
 * Starting a race costs one "Strength" point from PlayerPrefs. GoToGame spends it directly, while
 * GoToDate only checks it and then requests a video ad through InteractiveManager. Both exits
 * reverse the same tweens and wait one real-time second before TransitionPanel loads the next
 * scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Descent : MonoBehaviour
{
    public MenuTween[] menuTweens;
    public TransitionPanel transitionPanel;
    public CalendarUI calendarPanel;
    public float screenDuration;
    public MiniLeaderboardsUI leaderboardPanel;
    public Button nextButton;

public GameObject nextAdButton;
	public GameObject uinextbtn;
    public MenuTween nextbuttonTween;
    public MenuTween todayButtonTween;

    public MenuTween todayADButtonTween;
    public TouchIcons touchIcon;
    public Dialog dialogUI;
    public GameObject energyBack;

    public static Descent singleton;

    public Descent()
    {
    }

    private void Start()
    {
        Descent.singleton = this;
        foreach (var tween in this.menuTweens)
        {
            tween.startTween();
        }
        StartCoroutine(DescentSequence());
        FBProxy.singleton.OnLoginEvent += new FBProxy.OnLogin(OnLogin);
        this.calendarPanel.OnChangeDayEvent += new CalendarUI.OnChangeDay(this.OnChangeDay);
        // Only players who have not yet reached Done get this tutorial.
        if (UserData.MetaTutorialStepProgress < UserData.MetaTutorialStep.Done)
        {
            StartCoroutine(ShowTutorial());
        }
    }

    /// <summary>
    /// Escape goes back to the ship only while no ModalUI is open.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !ModalUI.singleton.IsVisible)
        {
            GoToShip();
        }
    }

    /// <summary>
    /// Each step waits for the previous one. The tutorial is marked Done only after the player
    /// presses the forced next button, so leaving the scene before that shows it again on the next
    /// visit.
    /// </summary>
    private IEnumerator ShowTutorial()
    {
        List<string> dialogText = new List<string>
        {	
            Localisation.StringForKey(LocaleKey.TutorialShipCalendar),
            Localisation.StringForKey(LocaleKey.TutorialShipFinal1)
        };
        yield return StartCoroutine(this.dialogUI.ShowDialog(dialogText, 1f));
        FBProxy.singleton.ListenForNotifications();
        yield return StartCoroutine(this.touchIcon.ForceButton(this.nextButton));
        UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Done;
    }

    /// <summary>
    /// When viewing today, the today buttons tween out; on any other day they tween in to offer a
    /// way back. The next button is hidden on other days unless FreeCheckpoints has been purchased.
    /// </summary>
    private void OnChangeDay(bool today)
    {
        nextbuttonTween.startTween();

        if (!BillingManager.singleton.IsProductPurchased(InAppPurchase.FreeCheckpoints.id()))
        {
            this.uinextbtn.SetActive(today);
        }
        if (today)
        {
            this.todayButtonTween.reverseTween();
			this.todayADButtonTween.reverseTween();
        }
        else
        {
            this.todayButtonTween.startTween();
			this.todayADButtonTween.startTween();
        }
        if (FBProxy.singleton.IsSignedInGlobal)
        {
            this.leaderboardPanel.FetchData();
        }
    }

    private void OnDestroy()
    {
        // Removing a new delegate instance works because delegates with the same target and method
        // compare equal.
        FBProxy.singleton.OnLoginEvent -= new FBProxy.OnLogin(OnLogin);
        this.calendarPanel.OnChangeDayEvent -= new CalendarUI.OnChangeDay(this.OnChangeDay);
    }

    /// <summary>
    /// The friendsAreThere argument is not used; the leaderboard is shown after a 1 delay.
    /// </summary>
    private void OnLogin(bool friendsAreThere)
    {
        Utils.DelayedBlock(delegate
        {
            this.leaderboardPanel.ShowLeaderboard(false);
        }, 1f);
    }

    public void BackToToday()
    {
        this.calendarPanel.ResetToToday();
    }

    private IEnumerator DescentSequence()
    {
        this.transitionPanel.Hide(TransitionDirection.Up);
        // Real-time wait, so the reveal still happens when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(1f);
        calendarPanel.ShowCalendar(UserData.TotalTrophies, Trophy.None);
        if (FBProxy.singleton.IsSignedInGlobal)
        {
            this.leaderboardPanel.ShowLeaderboard(true);
        }
    }

    public void GoToGame()
    {
        // GetInt returns 0 when the key is missing, so a player with no saved Strength fails this
        // check. With Strength 1 it is set to 0 and the race starts; with 0 the energy panel
        // appears.
        if (PlayerPrefs.GetInt("Strength") - 1 >= 0) {
            PlayerPrefs.SetInt("Strength", PlayerPrefs.GetInt("Strength") - 1);
        StartCoroutine(this.DescentEndSequence());} else { print("体力不足"); energyBack.SetActive(true); }
		
    }

    public void GoToDate()
    {
        if (PlayerPrefs.GetInt("Strength") - 1 >= 0)
        {
            TryGoToDateByAd();
        }
        else { print("体力不足"); energyBack.SetActive(true); }

    }

    public void TryGoToDateByAd()
    {
        InteractiveManager.AdType = "GoToDate";
        InteractiveManager.Instance.ShowVideoAD();
    }

    /// <summary>
    /// Spends one Strength point and starts the race, with no balance check of its own.
    /// </summary>
    public void GoToDateByAd()
    {
        PlayerPrefs.SetInt("Strength", PlayerPrefs.GetInt("Strength") - 1);
        StartCoroutine(this.DescentEndSequence());
    }

    public void GoToShip()
    {
        energyBack.SetActive(false);
        StartCoroutine(this.DescentBack());
    }

    /// <summary>
    /// Reverses every menu tween and panel, waits one real-time second for them to play out, then
    /// loads the game scene. DescentBack does the same but loads the player ship.
    /// </summary>
    private IEnumerator DescentEndSequence()
    {
        for (int i = 0; i < this.menuTweens.Length; i++)
        {
            this.menuTweens[i].reverseTween();
        }
        this.calendarPanel.HideCalendar();
        this.leaderboardPanel.HideLeaderboard();
        this.todayButtonTween.reverseTween();
		this.todayADButtonTween.reverseTween();
        yield return new WaitForSecondsRealtime(1f);
        this.transitionPanel.TransitionTo(R.Scene.Game);
    }
	private IEnumerator DescentBack()
    {
        for (int i = 0; i < this.menuTweens.Length; i++)
        {
            this.menuTweens[i].reverseTween();
        }
        this.calendarPanel.HideCalendar();
        this.leaderboardPanel.HideLeaderboard();
        this.todayButtonTween.reverseTween();
		this.todayADButtonTween.reverseTween();
        yield return new WaitForSecondsRealtime(1f);
        this.transitionPanel.TransitionTo(R.Scene.PlayerShip);
    }
}
