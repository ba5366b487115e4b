/*
 * Countdown clock to the next UTC midnight, drawn as six digit sprites for hh:mm:ss. Start sets
 * the target and calls CockUpdate once a second, and updates are skipped while the clock is
 * hidden. When the target passes, CelebrateLevelChange resets the race date, refreshes the race
 * panel and sets a new target, at most once per component.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClockUI : MonoBehaviour {
    // Tweens
    public MenuTween[] menuItems;
    private bool visible = false;

    public Image[] times;

    public Sprite[] numbers;

    private DateTime dateTimeTarget;

    private bool celebrated;

    public TextMeshProUGUI timeDescriptionLabel;

    public void Start () {
        this.RefreshInitialStuff ();
        // The method is looked up by name, so renaming CockUpdate stops the clock.
        InvokeRepeating ("CockUpdate", 0f, 1f);
    }

    void RefreshInitialStuff()
    {
        DateTime nowUtc = DateTime.UtcNow;

        // The countdown target is midnight UTC at the end of the current UTC day, when the day changes.
        dateTimeTarget = new DateTime (nowUtc.Year, nowUtc.Month, nowUtc.Day).AddDays(1);

        Trophy trophyToday = RaceManager.singleton.TrophyToday ();

        bool raceCompleted = trophyToday != Trophy.None;

        // A trophy for today means the race is done, so the label reads as time to the next race
        // rather than time left.
        timeDescriptionLabel.text = raceCompleted ? Localisation.StringForKey(LocaleKey.NextRaceInLabel) : Localisation.StringForKey(LocaleKey.ClockTimeLeftToFinish);
    }

    void CockUpdate()
    {
        if (!visible) { return; }

        TimeSpan timeDifference = dateTimeTarget - DateTime.UtcNow;
       

        int hours = timeDifference.Hours;
        int minutes = timeDifference.Minutes;
        int seconds = timeDifference.Seconds;

        if(timeDifference.TotalSeconds < 0)
        {
            CelebrateLevelChange();
            return;
        }

        // numbers is indexed by digit, so it needs sprites for 0 to 9; e.g. 14 hours shows
        // numbers[1] and numbers[4].
        times [0].sprite = numbers [hours / 10];
        times [1].sprite = numbers [hours % 10];
        times [2].sprite = numbers [minutes / 10];
        times [3].sprite = numbers [minutes%10];
        times [4].sprite = numbers [seconds / 10];
        times [5].sprite = numbers [seconds % 10];
    }

    void CelebrateLevelChange()
    {

        if (celebrated) {
            return;
        }
        celebrated = true;
        // Without a PlayerShipEvents instance nothing is reset, yet celebrated stays true.
        if (PlayerShipEvents.singleton != null)
        {
            RaceManager.singleton.ResetDate();
            PlayerShipEvents.singleton.UpdateTodaysRacePanel();
            RefreshInitialStuff();
        }
        
    }

    public void ShowClock () {

        if (this.visible) {
            return;
        }
        this.visible = true;



        foreach (MenuTween item in this.menuItems)
        {
            item.startTween();
        }
    }

    public void HideClock()
    {
        if (!this.visible) {
            return;
        }
        this.visible = false;

        foreach (MenuTween item in this.menuItems)
        {
            item.reverseTween();
        }
    }
}
