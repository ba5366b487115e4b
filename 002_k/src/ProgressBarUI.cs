/*
 * Shows a checkpoint panel. Its scale tweens grow in, the race time is printed, and a split
 * against today's record appears when one exists. The run's coins count down from the wallet while
 * the bank counts up. SetCoinCount must be called before ShowProgressBar so that wallet holds the
 * amount to transfer. Hiding reverses every item and deactivates the object as each one finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProgressBarUI : MonoBehaviour {

    public MenuScaleTween[] menuItems;

    public GameObject playerIcon;
    public RectTransform barFill;

    public TextMeshProUGUI timePopup;
    float wallet;
    float bank;
    public TextMeshProUGUI tempCoins;
    public TextMeshProUGUI bankCoins;
    public GameObject coinPig;
    public ParticleSystem coinTransfer;
    public AudioSource bankingSound;
    int totalCheckPoints;

    public float currentValue;
    float targetValue;

    public MenuScaleTween timeSplitTween;
    public TextMeshProUGUI timeSplitPopup;

    int checkpointIndex;

    void Awake ()
    {
        // Items start at zero scale and the object stays inactive until ShowProgressBar.
        foreach(MenuScaleTween t in menuItems)
            t.transform.localScale = new Vector3(0, 0, 0);

        Disable();
    }

    public void ShowProgressBar (int checkpointIndex)
    {
        this.checkpointIndex = checkpointIndex;

        Enable();

        foreach(MenuScaleTween t in menuItems)
            t.startTween();

        // With no coins, item 1's tween is stopped right after it starts, leaving that item at its
        // startScale.
        if(Mathf.Approximately(wallet, 0))
            menuItems[1].CancelTween();

        ProgressSequence();
    }

    public void SetCoinCount(int coins)
    {
        wallet = coins;
    }

    void ProgressSequence ()
    {
        timePopup.text = Utils.FormatFloatToTime(Game.singleton.time);
        RaceDayData rdd = RaceManager.singleton.RaceDayDataToday();

        if(rdd.trophy > Trophy.None)
        {
            // A split is shown only when today's race already has a trophy. checkpointIndex is
            // 1-based and split times are in ms. E.g. 12.5 s against a 13000 ms record gives -500,
            // shown in the positive colour as -0.5 s.
            long splitAgainstRecord = (long)(Game.singleton.time * 1000) - rdd.splitTimes[checkpointIndex - 1];
            bool positive = splitAgainstRecord < 0;

            timeSplitPopup.color = positive ? GameValues.STAT_POSITIVE_COLOR : GameValues.STAT_NEGATIVE_COLOR;
            timeSplitPopup.text = (positive? "-" : "+") + Utils.FormatFloatToTime(Mathf.Abs(splitAgainstRecord) / 1000f);

            timeSplitTween.startTween();
        }

        bank = UserData.Coins; 

        if(wallet > 0)
        {
            // The wallet counts down over 2 s while the bank counts up by the same amount starting
            // 0.4 s in; both values are floored for display.
            LeanTween.value(this.gameObject, DumpCoins, wallet, 0, 2f).setEase(LeanTweenType.linear);
            LeanTween.value(this.gameObject, GetCoins, bank, bank + wallet, 2f).setEase(LeanTweenType.linear).setDelay(0.4f);

            // Particle emission steps through 10, 5, 10 and 0 at 0.5, 0.8, 1.1 and 1.3 s, and the
            // coins are banked at the last step.
            Utils.DelayedBlock( () => {
                coinTransfer.SetEmissionRate(10);
                bankingSound.Play();

                Utils.DelayedBlock( () => {coinTransfer.SetEmissionRate(5);}, 0.3f);
                Utils.DelayedBlock( () => {coinTransfer.SetEmissionRate(10);}, 0.6f);
                Utils.DelayedBlock( () => {coinTransfer.SetEmissionRate(0); Game.singleton.BankRoundCoins(); }, 0.8f);
            }, 0.5f);
        }
    }

    void DumpCoins (float val, float ratio)
    {
        wallet = Mathf.FloorToInt(val); 
        tempCoins.text = wallet + string.Empty; 
    }

    void GetCoins (float val, float ratio)
    { 
        bank = Mathf.FloorToInt(val); 
        bankCoins.text = bank + string.Empty;
    }

    void SetBarWidth (float val, float ratio) {
        barFill.sizeDelta = new Vector2(val, 4.4f);
    }

    public void HideProgressBar ()
    {
        foreach(MenuScaleTween t in menuItems)
        t.reverseTween().setOnComplete(Disable);

        timeSplitTween.reverseTween();
    }

    void Disable ()
    {
        gameObject.SetActive(false);
    }

    void Enable ()
    {
        gameObject.SetActive(true);
    }
}
