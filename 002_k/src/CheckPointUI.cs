/*
 * Checkpoint screen shown when the player reaches a checkpoint: it prices the unlock, shows a
 * free-unlock button when allowed, and lets the player unlock by coins or by ad, or skip.
 * SetCheckPoint must run before StartCheckPoint, since the track and number come from it. Every
 * unlock path ends in Unlock, which activates the track's crew, saves the checkpoint the first
 * time and brings in the buy panel and unlock items; EndCheckPoint tears everything down. Start
 * registers the static singleton and hides the object.
 */
using UnityEngine;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class CheckPointUI : MonoBehaviour {
    // links to other things
    public CheckpointTrack checkPointTrack;

    public PiggyBankUI pigPanel;


    public MenuTween[] menuItems;

    public MenuTween[] unlockItems;
    public TextMeshProUGUI checkPointTitle;
    public TextMeshProUGUI stopwatchText;
    public MenuScaleTween unlockedText;
    public ParticleSystem unlockFX;
    public ParticleSystem unlockFX2;
    public int checkPointNumber = 0;

    public AudioSource checkPointUnlockSound;

    private bool visible = false;
    private bool unlocked = false;
    private float time;
    public static CheckPointUI singleton;
    public TextMeshProUGUI checkpointCostLabel;
    public GameObject freeCheckpointsButton;
    private ObscuredInt checkpointCost;

    // Use this for initialization
    void Start () {
        singleton = this;
        Disable();
    }

    void OnDestroy () {

    }

    public void FreeUnlock()
    {
        // Unlike the coin and ad paths this has no unlocked guard; when already unlocked, Unlock
        // takes its branch that saves nothing.
        Unlock();
    }

    public void SetCheckPoint(CheckpointTrack checkPointTrackRef)
    {
        checkPointTrack =checkPointTrackRef;
        checkPointNumber = checkPointTrack.index;
    }

    public void SaveCheckPoint()
    {
        Game.singleton.UnlockedCheckpoint(this.checkPointTrack);
    }

    public void StartCheckPoint()
    {
        if(this.visible)
        {
            return;
        }
        this.visible = true;


        // Checkpoints 1 to 4 cost 50, 60, 80 and 100 coins; any other number keeps whatever cost
        // was set before.
        switch (checkPointNumber) {
            case 1:
                checkpointCost = 50;
            break;
            case 2:
                checkpointCost = 60;
            break;
            case 3:
                checkpointCost = 80;
                break;
            case 4:
                checkpointCost = 100;
        break;
        
        }

        checkpointCostLabel.text = checkpointCost.ToString();
        // Hidden unless one of the two checks below shows it.
        freeCheckpointsButton.SetActive(false);
        // Each start with a positive stored count shows the free button and uses one, e.g. 3
        // becomes 2; owning the free checkpoints purchase shows it without using any.
        if (PlayerPrefs.GetInt("CheckPoint") > 0) {
            freeCheckpointsButton.SetActive(true);
            PlayerPrefs.SetInt("CheckPoint", PlayerPrefs.GetInt("CheckPoint") - 1);
        }
        if (BillingManager.singleton.IsProductPurchased(InAppPurchaseExtensions.id(InAppPurchase.FreeCheckpoints))) {
            freeCheckpointsButton.SetActive(true);
        }
        
        Enable();
        time = Time.time;
        // is it unlocked?
        if ((UserData.SavedCheckpoint != null && checkPointNumber <= UserData.SavedCheckpoint.index) ||
            (Game.singleton.tutorial && UserData.MetaTutorialStepProgress == UserData.MetaTutorialStep.Checkpoint)) {
            unlocked = true;
        } else {
            unlocked = false;
        }

        // set title
        checkPointTitle.text = string.Format(Localisation.StringForKey(LocaleKey.CheckpointTitle), checkPointNumber, !Game.singleton.tutorial ? GameValues.CHECKPOINT_COUNT : 1);
        stopwatchText.text = Utils.FormatFloatToTime (Game.singleton.time);
        // check if unlocked already
        if (!this.unlocked) {
            Game.singleton.inGameUI.piggyBankUI.ShowPiggyBank(false);
            // show unlock stuff
            foreach (MenuTween item in this.menuItems)
            {
                item.startTween();
            }
        } else {
            // An already unlocked checkpoint skips the unlock menu: only item 1 tweens in, and
            // Unlock runs at once with unlocked true.
            Game.singleton.playerCamera.Center(-3f,0);

            this.menuItems[1].startTween();  
             
            Unlock();
        }

       
    }

    /// <summary>
    /// Needs at least three menu items and four unlock items, since it indexes them directly.
    /// </summary>
    public void SkipCheckpoint()
    {
        CustomAnalytics.singleton.SkipCheckpoint(checkPointNumber);
        Game.singleton.inGameUI.endBuyPanel.ShowBeforeUnlockButtons();
        this.menuItems[0].reverseTween();
        this.menuItems[2].reverseTween();
        this.unlockItems[0].startTween();
        this.unlockItems[2].startTween();
        this.unlockItems[3].startTween();
    }

    public void EndCheckPoint()
    {
        if (!this.visible) {
            return;
        }
        this.visible = false;
        Game.singleton.ExitCheckpoint();
        // Reports the seconds since StartCheckPoint stored Time.time.
        CustomAnalytics.singleton.TimeWaitedAtCheckpoint(Time.time - time);

        foreach (MenuTween item in this.menuItems)
        {
            item.reverseTween();
        }
        // The object deactivates when item 1's reverse tween completes.
        this.menuItems[1].reverseTween().setOnComplete(Disable);

        foreach (MenuTween item in this.unlockItems)
        {
            item.reverseTween();
        }
        Game.singleton.inGameUI.endBuyPanel.HideButtons();
        this.pigPanel.HidePiggyBank();

    }
    // unlock ui things
    public void UnlockByCoins()
    {
        if (unlocked) {
            return;
        }

        // On false, nothing is unlocked or logged.
        if (Game.singleton.inGameUI.piggyBankUI.SpendCoins (checkpointCost)) {
            Unlock ();
            CustomAnalytics.singleton.UnlockedCheckpointForCoins (checkPointNumber);
        }
    }

    public void TryUnlockByAd () {
            // Only tags the ad type and requests the video; nothing is unlocked here.
            InteractiveManager.AdType = "UnlockByAd";
            InteractiveManager.Instance.ShowVideoAD();
    }

    public void UnlockByAd()
    {
        if (unlocked) {
            return;
        }
        Unlock();
        CustomAnalytics.singleton.UnlockedCheckpointForAd(checkPointNumber);
        CustomAnalytics.singleton.LogEvent("watched_rewarded_ad");
    }

    void Unlock()
    {
        // this is so the player can go back to it!
        checkPointTrack.ActivateCrew();
        print(unlocked);
       
        // First unlock: save, play the effects, then after 1 s stop the particles, hide the label
        // and bring in the buy panel (outside the tutorial) and the unlock items. Setting unlocked
        // here keeps UnlockByCoins and UnlockByAd from unlocking again.
        if (!unlocked) {
            SaveCheckPoint();
            unlockedText.startTween ();
            checkPointUnlockSound.Play ();
            unlockFX.Emit (1);
            unlockFX2.SetEmissionRate (10);
            Utils.DelayedBlock (() => unlockFX2.SetEmissionRate (0), 1f);
            Utils.DelayedBlock (() => unlockedText.reverseTween (), 1f);
            Game.singleton.playerCamera.Center(-3f,2f);
            unlocked = true;
            Utils.DelayedBlock(() => {
                      if (!Game.singleton.tutorial) {
                    Game.singleton.inGameUI.endBuyPanel.ShowAfterUnlockButtons();
                      }
                    foreach (MenuTween item in this.unlockItems) {
                        item.startTween ();
                    }
                },1f);
            
        } else {
            if (!Game.singleton.tutorial) {
                Game.singleton.inGameUI.endBuyPanel.ShowAfterUnlockButtons();
            }
            foreach (MenuTween item in this.unlockItems)
            {
                item.startTween();
            }
        }

            
        // Items 0 and 2 reverse on both branches, as in SkipCheckpoint.
        this.menuItems[0].reverseTween();
        this.menuItems[2].reverseTween();

        this.pigPanel.ShowPiggyBank(false);
    }

    void Disable()
    {
        this.gameObject.SetActive(false);
    }

    void Enable()
    {
        this.gameObject.SetActive(true);
    }
}
