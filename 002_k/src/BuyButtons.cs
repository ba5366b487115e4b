/*
 * Drives the in-game buy panel shown at checkpoints and at the end of a run: it tweens its buttons
 * in and out, spends coins on loot crates, sends the player to the garage and requests a
 * restore-car video ad. Awake registers the static singleton, shrinks every menu item to zero
 * scale and subscribes to Game's checkpoint event, so Game.singleton must already exist by then.
 * The checkpoint index from that event decides which analytics call BuyLootBox makes, and
 * ShowAfterUnlockButtons resets it to -1.
 */
using TMPro;
using UnityEngine;

public class BuyButtons : MonoBehaviour {
    /******* Singleton ********/
    private int checkpoint = -1;
    public static BuyButtons singleton;
    public bool visible = false;

    /******* State *******/

    public MenuScaleTween freeGiftButton;

    public MenuScaleTween lootBoxButton;
    public TextMeshProUGUI lootcratePriceLabel;
    public MenuScaleTween garageButton;
    public MenuScaleTween restoreButton;
    public MenuScaleTween unlockCheckpointsButton;
    public CombatTarget combatTarget;
    public MenuScaleTween[] menuItems;

    /******* References ********/

    void Awake () {
        singleton = this;
        foreach (MenuScaleTween item in menuItems) {
            // Zero scale lets each item's tween grow it from nothing the first time it starts.
            item.transform.localScale = new Vector3 (0f, 0f, 0f);
        }
        lootcratePriceLabel.text = GameValues.LOOTCRATE_COST.ToString();
        Game.singleton.OnCheckpointEnterEvent += OnCheckPointEnter;
        Disable ();
    }

    void OnCheckPointEnter(int index)
    {
        checkpoint = index;
    }

    public void ShowBeforeUnlockButtons() {
        visible = true;
        Enable ();

        garageButton.startTween ();
        restoreButton.startTween ();
        lootBoxButton.startTween ();
        freeGiftButton.startTween ();
    }

    public void ShowAfterUnlockButtons() {
        // Clearing the index makes BuyLootBox report purchases through the end-game analytics call
        // until another checkpoint is entered.
        checkpoint = -1;
        visible = true;
        Enable ();

        garageButton.startTween ();
        restoreButton.startTween ();
        // A button whose tween has started is reversed before it is deactivated; one that never
        // started is deactivated at once.
        if (unlockCheckpointsButton.started) {
            unlockCheckpointsButton.reverseTween ().setOnComplete (() => unlockCheckpointsButton.gameObject.SetActive (false));
        } else {
            unlockCheckpointsButton.gameObject.SetActive (false);
        }

        if(!lootBoxButton.started)
        {
            lootBoxButton.startTween();
        }
        if(!garageButton.started)
        {
            garageButton.startTween();
            restoreButton.startTween();

        }

        if (!freeGiftButton.started)
        {
            freeGiftButton.startTween();
        }
    }

    public void HideButtons() {
        visible = false;
        foreach (MenuScaleTween item in menuItems) {
            item.reverseTween ();
        }
        // The panel deactivates only when the free gift button's reverse tween completes.
        freeGiftButton.reverseTween ().setOnComplete (Disable);
    }

    public void BuyLootBox()
    {
        // If SpendCoins returns false, nothing follows: no crate and no analytics event.
        if (Game.singleton.inGameUI.piggyBankUI.SpendCoins (GameValues.LOOTCRATE_COST)) {
            LootCrate.ShowLootCrate (null);
            if (checkpoint == -1) {
                CustomAnalytics.singleton.BoughtLootCrateFromEndGame ();
            } else {
                CustomAnalytics.singleton.BoughtLootCrateFromCheckpoint (checkpoint);
            }
        }
    }

    public void GoToGarage()
    {
        GarageEvents.wasCheckpoint = true;
        // backToGame is true while the run is still going and false once Game reports it finished.
        if (Game.singleton.finished) {
            GarageEvents.backToGame = false;
        } else {
            GarageEvents.backToGame = true;
        }

        Game.singleton.inGameUI.GoToGarage ();
    }

    void Disable() {
        this.gameObject.SetActive (false);
    }

    void Enable() {
        this.gameObject.SetActive (true);
    }

    public void TryRestoreCar()
    {
        InteractiveManager.AdType = "RestoreCar";
        InteractiveManager.Instance.ShowVideoAD();
  
    }

    public void RestoreCar()
    {
        combatTarget.RestoreHealth();
    }

}
