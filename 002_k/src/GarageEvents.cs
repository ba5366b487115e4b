/*
 * Runs the garage screen: a scrolling carousel of the player's unlocked parts for one part type,
 * stat bars for the equipped car, and the equip, upgrade and loot-crate actions. Tab handlers call
 * LoadPartsCategory, whose coroutine fetches carouselData from Unlocked, rebuilds the buttons list
 * in ReloadCarousel and then hides a loading panel. The scroll snap reports the centred page to
 * PageChanged, which sets activeIndex and activeButton. Equip and upgrade act on
 * carouselData[activeIndex] and buttons[activeIndex], so both must share indices and activeIndex
 * must be set before those run. A timer that repeats every second compares the last free-upgrade
 * time against an interval, then shows either a countdown or the free gift.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.UI.Extensions;
using System.Linq;

public class GarageEvents : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently woken garage instance is the one other code reaches.
    /// </summary>
    public static GarageEvents singleton;
    public MenuTween[] menuItems;
    public MenuScaleTween[] menuScaleItems;
    public CarPartStatsUI statsPanel;
    public StatBar speedStatBar;
    public StatBar flipStatBar;
    public StatBar armorStatBar;
    public MenuTween[] tabs;
    public Dialog dialog;
    public TouchIcons touchIcon;
    public TransitionPanel transitionPanel;
    public AudioSource equipSound;
    public ParticleSystem equipParticlesCar;
    public ParticleSystem equipParticlesUI;
    public CarControl car;
    public PiggyBankUI piggyBankUI;
    public JunkBankUI junkBankUI;
    public GameObject morePartsPrefab;
    public GameObject moreFreePartsPrefab;
    public GameObject moreFreeGaragePrefab;
    public MenuTween loadingPanel;

    public bool loadingParts;
    public GarageEquipButton equipButton;
    public MenuScaleTween upgradeButton;
    public Transform carouselContentPanel;
    public GameObject garagePartPrefab;
    /// <summary>
    /// Starts as Front while Start loads Back, so the first LoadPartsTransition call differs from
    /// the current type and is not skipped by its early exit.
    /// </summary>
    private PartType currentlyShowingPartType = PartType.Front;
    /// <summary>
    /// Parts for the shown type, filled in LoadPartsTransition. Entry i matches buttons[i]; buttons
    /// can hold up to three extra shop entries past the end of this array.
    /// </summary>
    private UnlockedPartData[] carouselData;
    private readonly List<GaragePartButton> buttons = new List<GaragePartButton>();
    public AudioSource tabSound;
    public AudioSource buySound;
    public AudioSource upgradeSound;
    public AudioSource errorSound;
    /// <summary>
    /// -1 means no page is selected yet. ReloadCarousel resets it so that PageChanged's same-page
    /// check does not skip the first page after a rebuild.
    /// </summary>
    private int activeIndex = -1;
    public HorizontalScrollSnap horizontalScrollSnap;
    public UpgradeModalUI upgradeModalUI;
    /// <summary>
    /// Cycles through Parts.Decoration.All, advancing one step each time a part that supports
    /// decoration is equipped.
    /// </summary>
    private int decorationIndex;

    /// <summary>
    /// Static flags read by backToShip to choose the return scene and the analytics label, then
    /// cleared there.
    /// </summary>
    public static bool backToGame;
    public static bool wasCheckpoint;
    public Sprite goldenPlate;
    public Image[] notificationIconsPartTypeOrder;

    private float enterTime;
    private System.DateTime lastAdDateTime;
    public TMPro.TextMeshProUGUI freeGiftLabel;
    public GameObject dimmerPanel;

    public static CustomAnalytics.Location CurrentLocation;

    /// <summary>
    /// True while the carousel is being rebuilt; PageChanged then leaves the button inactive, and
    /// the loading panel's completion callback activates it instead.
    /// </summary>
    private bool loading;

    public Sprite paintIcon;

    private GaragePartButton activeButton;
    /// <summary>
    /// Cell whose equip marker is currently shown; equipping hides its marker before moving the
    /// marker to activeButton.
    /// </summary>
    private GaragePartButton lastEquipedButton;


    void Awake()
    {
        singleton = this;
        enterTime = Time.time;
        lastAdDateTime = System.DateTime.FromBinary(UserData.LastAdGarageFinishedDate);
        // Runs immediately, then once per second, so the free-gift countdown label stays current.
        InvokeRepeating("ReloadFreeGiftState", 0, 1.0f);
    }

    void Start()
    {
        transitionPanel.Hide(TransitionDirection.Right);
        tabs[0].startTween();
        RefreshNewPartBadges();
        statsPanel.ShowStats();
        foreach (MenuTween menuItem in menuItems)
        {
            // Items slide in half a second after the scene starts, while the scale items start
            // after 0.1 s.
            menuItem.Invoke("startTween", 0.5f);
        }
        foreach (MenuScaleTween menuItem in menuScaleItems)
        {
            menuItem.Invoke("startTween", 0.1f);
        }
        Utils.DelayedBlock(() =>
        {
            piggyBankUI.ShowPiggyBank(false);
            junkBankUI.ShowJunkBank(false);
        }, 0.5f);
        // The tutorial runs only until its progress reaches Ship2, which ShowTutorial sets early
        // on so it is not shown again.
        if (UserData.MetaTutorialStepProgress < UserData.MetaTutorialStep.Ship2)
        {
            StartCoroutine(ShowTutorial());
        }

        ReloadStats();

        // Loads the Back tab first; the carousel fills after LoadPartsTransition's 0.4 s wait.
        LoadPartsCategory(PartType.Back);

        // The one-second delay lets the carousel load set activeButton and lastEquipedButton
        // first. EquipChicken then waits another second, and the flag is reset so the swap happens
        // once.
        if (PlayerPrefs.GetInt("ChangeCharacter") == 1)
        {
            Utils.DelayedBlock(() =>
            {
                EquipChicken();
                PlayerPrefs.SetInt("ChangeCharacter", 0);
            }, 1f);
        }
    }

    void Update()
    {
        // Escape, which is also the Android back button, leaves the garage unless the upgrade
        // modal is open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!upgradeModalUI.IsVisible)
                backToShip();
        }
    }

    private void RefreshNewPartBadges()
    {
        // Badge i maps to PartType value i + 1; Gun and Decoration have no tab, so adding 2 turns
        // them into Paint and Character. A type missing from the dictionary shows no badge.
        for (int i = 0; i < notificationIconsPartTypeOrder.Length; i++)
        {
            PartType p = (PartType)(i + 1);
            if (p == PartType.Gun || p == PartType.Decoration)
            {
                p = (PartType)((int)p + 2);
            }
            notificationIconsPartTypeOrder[i].enabled = UserData.Unlocked.newPartNotification.ContainsKey(p) && UserData.Unlocked.newPartNotification[p];
        }
    }

    public void ShowUpgradeModal()
    {
        upgradeModalUI.ShowUpgradeModal(activeButton.partImage, carouselData[activeIndex]);
    }

    private void ReloadStats()
    {
        // Only the four stat-bearing slots count; paint and character add nothing to the bars.
        var equipedParts = new List<UnlockedPartData> {
            Unlocked.UnlockedPartForId(PartType.Back, UserData.CarSetup.backId),
            Unlocked.UnlockedPartForId(PartType.Middle, UserData.CarSetup.midId),
            Unlocked.UnlockedPartForId(PartType.Front, UserData.CarSetup.frontId),
            Unlocked.UnlockedPartForId(PartType.Wheel, UserData.CarSetup.wheelId)
        };

        int armorAcc = 0, speedAcc = 0, flipAcc = 0;
        // Example: armor 3, 2, 4 and 1 across the four parts gives SetBar(10) on the armor bar.
        foreach (UnlockedPartData equipedPart in equipedParts)
        {
            armorAcc += equipedPart.totalArmor;
            speedAcc += equipedPart.totalSpeed;
            flipAcc += equipedPart.totalFlip;
        }
        armorStatBar.SetBar(armorAcc);
        speedStatBar.SetBar(speedAcc);
        flipStatBar.SetBar(flipAcc);
    }

    /// <summary>
    /// Waits 0.2 s, moves the equip marker from the previously equipped cell to the centred one,
    /// and applies the centred part. Modifiers are zeroed because the previewed part is now the
    /// equipped one, so there is no difference to show.
    /// </summary>
    public void EquipPart()
    {
		Utils.DelayedBlock(() =>
        {
            
            if (lastEquipedButton.equipButton != null) lastEquipedButton.equipButton.enabled = false;
            lastEquipedButton = activeButton;
            lastEquipedButton.equipButton.enabled = true;

            EquipPart(carouselData[activeIndex].partData);
            ReloadStats();
            speedStatBar.SetModifier(0);
            flipStatBar.SetModifier(0);
            armorStatBar.SetModifier(0);
        },0.2f);
    }

    /// <summary>
    /// Same flow as EquipPart(), but it always equips the chicken character rather than the centred
    /// carousel entry.
    /// </summary>
    public void EquipChicken()
    {
        print("1111111");
        Utils.DelayedBlock(() =>
        {

            if (lastEquipedButton.equipButton != null) lastEquipedButton.equipButton.enabled = false;
            lastEquipedButton = activeButton;
            lastEquipedButton.equipButton.enabled = true;

            EquipPart(Parts.Character.chicken);
            ReloadStats();
            speedStatBar.SetModifier(0);
            flipStatBar.SetModifier(0);
            armorStatBar.SetModifier(0);
            print("22222222");
        }, 1f);
    }

    /// <summary>
    /// Plays feedback, and a downward impulse makes the car bounce. Paint recolours the car, and a
    /// character swaps the driver sprite. Any other type rebuilds that slot from its prefab through
    /// a factory delegate. For every type, the choice is saved through CarSetup.SetPart.
    /// </summary>
    private void EquipPart(PartPathData data)
    {
        equipSound.pitch = Random.Range(0.9f, 1.1f);
        equipSound.Play();
        equipParticlesUI.Emit(10);
        equipParticlesCar.Emit(20);
        car.body.AddForce(new Vector2(0, -2000), ForceMode2D.Impulse);
        if (data.type == PartType.Paint)
        {
            car.assembler.SprayPaintId(data.id);
            UserData.PaintUsedProgression++;
        }
        else if (data.type == PartType.Character)
        {
            car.driver.sprite = Resources.Load<Sprite>(data.imagePath);
        }
        else
        {
            // Decoratable parts get the next decoration in rotation, which is saved and passed to
            // the assembler with the part.
            if (data.type.SupportsDecoration())
            {
                PartPathData deco = Parts.Decoration.All[decorationIndex];
                decorationIndex++;
                // Wraps the rotation: with three decorations the index runs 0, 1, 2 and then back
                // to 0.
                if (decorationIndex > Parts.Decoration.All.Count()-1)
                {
                    decorationIndex = 0;
                }
                CarSetup.SetDecoration(data.type, deco);
                car.assembler.SetPart(data.type, () => { return Instantiate(Resources.Load<GameObject>(data.prefabPath)); }, false, deco);
            }
            else
            {
                car.assembler.SetPart(data.type, () => { return Instantiate(Resources.Load<GameObject>(data.prefabPath)); });
            }
            // Re-sorts the car after a slot's object is replaced; paint and character changes skip
            // this step.
            car.Sort();
        }
        CarSetup.SetPart(data.type, data);
    }

    /// <summary>
    /// Tab handlers: each loads its category and reverses every tab tween, while popOutTab pops the
    /// tapped tab out.
    /// </summary>
    public void LoadFrontParts()
    {
        LoadPartsCategory(PartType.Front);
        DeactivateTabs();
    }
    public void LoadMiddleParts()
    {
        LoadPartsCategory(PartType.Middle);
        DeactivateTabs();
    }
    public void LoadBackParts()
    {
        LoadPartsCategory(PartType.Back);
        DeactivateTabs();
    }
    public void LoadWheelParts()
    {
        LoadPartsCategory(PartType.Wheel);
        DeactivateTabs();
    }
    public void LoadPaintParts()
    {
        LoadPartsCategory(PartType.Paint);
        DeactivateTabs();
    }
    public void LoadCharacterParts()
    {
        LoadPartsCategory(PartType.Character);
        DeactivateTabs();
    }

    public void LoadPartsCategory(PartType type)
    {
        StartCoroutine(LoadPartsTransition(type));
    }

    private void DeactivateTabs()
    {
        foreach (MenuTween tab in tabs)
        {
            // Cancelling first stops a running pop-out tween from fighting the reverse tween.
            LeanTween.cancel(tab.gameObject);
            tab.reverseTween();
        }
    }

    public void popOutTab(GameObject tab)
    {
        tabSound.Play();
        LeanTween.cancel(tab.gameObject);
        tab.GetComponent<MenuTween>().startTween();
    }

    /// <summary>
    /// Receives the centred carousel page. Pages past the end of carouselData are the extra shop
    /// cells, which hide the equip and upgrade buttons. Types without stats clear the modifiers.
    /// For stat types, each bar previews the candidate's totals minus those of the part saved in
    /// the same slot.
    /// </summary>
    public void PageChanged(int page)
    {
        if (page == activeIndex) return;
        if (activeButton != null) activeButton.DeactivateButton();
        activeIndex = page;
        activeButton = buttons[page];
        if(!loading)
            activeButton.ActivateButton();
        // Example: with 5 parts plus 3 shop cells, pages 5 to 7 reach this branch.
        if (page > carouselData.Count()-1)
        {
            ResetModifiers();
            upgradeButton.reverseTween();
            equipButton.HideEquip();
            return;
        }
        UnlockedPartData part = carouselData[page];
        if (!part.partData.type.SupportsStats())
        {
            ResetModifiers();
            upgradeButton.reverseTween();
        }
        else
        {
            equipButton.ShowEquip();
            // A part at the maximum level hides the upgrade button.
            if (carouselData[page].unlockedPart.upgradeLevel == GameValues.MAX_UPGRADE_LEVEL)
            {
                upgradeButton.reverseTween();
            }
            else
            {
                upgradeButton.startTween();
            }

            // Example: equipped speed 5 and candidate speed 8 give a speed modifier of +3; the
            // saved part itself shows 0.
            if (part.partData.id != part.partData.type.SavedId())
            {
                var alreadyEquiped = Unlocked.UnlockedPartForId(part.partData.type, part.partData.type.SavedId());
                speedStatBar.SetModifier(-alreadyEquiped.totalSpeed + part.totalSpeed);
                flipStatBar.SetModifier(-alreadyEquiped.totalFlip + part.totalFlip);
                armorStatBar.SetModifier(-alreadyEquiped.totalArmor + part.totalArmor);
            }
            else
            {
                ResetModifiers();
            }
        }
    }

    private void ResetModifiers()
    {
        speedStatBar.SetModifier(0);
        flipStatBar.SetModifier(0);
        armorStatBar.SetModifier(0);
    }

    /// <summary>
    /// Cost grows with the target level and doubles for legendary parts. With a per-level coin cost
    /// of 100, upgrading a legendary part from level 2 to 3 costs 100 × 3 × 2 = 600 coins, and junk
    /// cost is worked out the same way.
    /// </summary>
    public void UpgradePart()
    {
        UnlockedPartData upartData = carouselData[activeIndex];
        int newLevel = upartData.unlockedPart.upgradeLevel + 1;
        if (newLevel > GameValues.MAX_UPGRADE_LEVEL) return;
        int upgradeCost = GameValues.COINS_PER_UPGRADE_LEVEL * newLevel * (upartData.partData.rarity == Rarity.Legendary ? 2 : 1);
        int upgradeJunkCost = GameValues.JUNK_PER_UPGRADE_LEVEL * newLevel * (upartData.partData.rarity == Rarity.Legendary ? 2 : 1);
        bool sufficientCoins = upgradeCost <= UserData.Coins;
		bool sufficientJunk = upgradeJunkCost <= UserData.Junk;
        // The upgrade happens only when coins and junk both cover their costs; both are then spent
        // before the level rises.
        if (sufficientCoins)
		{
			if (sufficientJunk)
			{
				junkBankUI.SpendJunk(upgradeJunkCost);
				piggyBankUI.SpendCoins(upgradeCost);
				upgradeSound.Play();
				Unlocked.UpgradePart(upartData);
				ReloadCellAtIndex(activeIndex);
				upgradeModalUI.HideUpgradeModal();
				ReloadStats();
			}
        }
        // When a currency falls short, that bank's spend call and the error sound run, and the
        // part keeps its level.
        if (!sufficientCoins)
        {
            piggyBankUI.SpendCoins(upgradeCost);
            errorSound.Play();
        }
        if (!sufficientJunk)
		{
			junkBankUI.SpendJunk(upgradeJunkCost);
			errorSound.Play();
		}

        // Logged on every call that passes the level check, whether or not the upgrade happened.
        CustomAnalytics.singleton.LogEvent("garage_upgrade_part");
    }

    /// <summary>
    /// Needs no currency. Storing the current time restarts the free-gift countdown that
    /// ReloadFreeGiftState shows.
    /// </summary>
    public void FreeUpgradePart()
    {
        UnlockedPartData upartData = carouselData[activeIndex];
        int newLevel = upartData.unlockedPart.upgradeLevel + 1;
        if (newLevel > GameValues.MAX_UPGRADE_LEVEL) return;
        lastAdDateTime = System.DateTime.UtcNow;
        UserData.LastAdGarageFinishedDate = lastAdDateTime.ToBinary();
        upgradeSound.Play();
        Unlocked.UpgradePart(upartData);
        ReloadCellAtIndex(activeIndex);
        upgradeModalUI.HideUpgradeModal();
        ReloadStats();
    }

    /// <summary>
    /// Refreshes one cell's stars and the upgrade button after that cell's level changes.
    /// </summary>
    private void ReloadCellAtIndex(int i)
    {
        var button = buttons[i];
        button.SetUpgradeLevel(carouselData[i].unlockedPart.upgradeLevel);
        if (carouselData[i].unlockedPart.upgradeLevel == GameValues.MAX_UPGRADE_LEVEL)
        {
            upgradeButton.reverseTween();
        }
        else
        {
            upgradeButton.startTween();
        }
    }

    /// <summary>
    /// Destroys the old cells, then builds one cell per carouselData entry, in order, so that
    /// buttons[i] matches carouselData[i]. Types that support lootboxes get three extra cells
    /// appended after them. The carousel opens on the saved part, or on index 0 if no entry
    /// matches.
    /// </summary>
    void ReloadCarousel()
    {
        activeIndex = -1;

        foreach (Transform child in carouselContentPanel.transform)
        {
            Destroy(child.gameObject);
        }

        buttons.Clear();
        horizontalScrollSnap.RemoveAllChildren(out GameObject[] removed);

        //materials for images
        var upaintData = Unlocked.UnlockedPartForId(PartType.Paint, PartType.Paint.SavedId());
        // Images of ordinary parts use the saved paint's material, so the cells preview the car's
        // current colour.
        var paintmaterial = Resources.Load<Material>(upaintData.partData.imagePath);

        int initialIndex = 0;
        //load existing parts
        foreach (var i in Enumerable.Range(0, carouselData.Length))
        {
            PartPathData part = carouselData[i].partData;
            var newButton = Instantiate(garagePartPrefab).GetComponent<GaragePartButton>();

            if (part.rarity == Rarity.Legendary)
            {
                newButton.panelImage.sprite = goldenPlate;
            }

            newButton.button.onClick.RemoveAllListeners();
            newButton.button.onClick.AddListener(() =>
            {
                // Tapping the centred cell equips it; tapping any other cell scrolls to it first.
                if (i == activeIndex)
                {
                    EquipPart();
                }
                else
                {
                    horizontalScrollSnap.GoToScreen(i);
                }
            }
        );

            if (part.type == PartType.Paint)
            {
                newButton.partImage.sprite = paintIcon;
                newButton.partImage.material = Resources.Load<Material>(part.imagePath);
            }
            else if (part.type == PartType.Character)
            {
                newButton.partImage.sprite = Resources.Load<Sprite>(part.imagePath);
                newButton.partImage.material = null;
            }
            else
            {
                newButton.partImage.sprite = Resources.Load<Sprite>(part.imagePath);
                newButton.partImage.material = paintmaterial;
            }

            // Passing -1 hides the stars for types without upgrades.
            if (currentlyShowingPartType.SupportsUpgrades())
            {
                newButton.SetUpgradeLevel(carouselData[i].unlockedPart.upgradeLevel);
            }
            else
            {
                newButton.SetUpgradeLevel(-1);
            }

            // The saved part shows its equip marker, becomes lastEquipedButton, and sets where the
            // carousel opens.
            if (part.type.SavedId() == part.id)
            {
                initialIndex = i;
                lastEquipedButton = newButton;
                newButton.equipButton.enabled = true;
            }
            else
            {
                newButton.equipButton.enabled = false;
            }

            buttons.Add(newButton);
            horizontalScrollSnap.AddChild(newButton.gameObject);
        }

        if (currentlyShowingPartType.SupportsLootboxes())
        {
            //buy button
            GaragePartButton moreParts = Instantiate(morePartsPrefab).GetComponent<GaragePartButton>();
            moreParts.button.onClick.AddListener(() =>
            {
                // If SpendCoins reports failure, the player goes to the shop, with the garage set
                // as the return scene, instead of opening a crate.
                if (!piggyBankUI.SpendCoins(GameValues.LOOTCRATE_COST))
                {
                    Shop.backToScene = R.Scene.Garage;
                    CustomAnalytics.singleton.VisitedShopFrom(CustomAnalytics.Location.Garage);
                    transitionPanel.TransitionTo(R.Scene.Shop);
                    return;
                }
                LootCrate.ShowLootCrate(ShowLootCrateHandler);
                buySound.Play();
                CustomAnalytics.singleton.BoughtLootCrateFromGarage();
                // Rechecks the coin balance after a purchase so the cell can switch between its
                // buy and shop faces.
                moreParts.gameObject.GetComponent<GaragePartBuyButton>().UpdateButton();
            });
            horizontalScrollSnap.AddChild(moreParts.gameObject);
            buttons.Add(moreParts);

            //shop button
            GaragePartButton moreFreeParts = Instantiate(moreFreePartsPrefab).GetComponent<GaragePartButton>();
            moreFreeParts.button.onClick.AddListener(() =>
            {
                Shop.backToScene = R.Scene.Garage;
                CustomAnalytics.singleton.VisitedShopFrom(CustomAnalytics.Location.Garage);
                transitionPanel.TransitionTo(R.Scene.Shop);
            });
            horizontalScrollSnap.AddChild(moreFreeParts.gameObject);
            buttons.Add(moreFreeParts);
            
            //free button
            GaragePartButton moreFreeGarage = Instantiate(moreFreeGaragePrefab).GetComponent<GaragePartButton>();
            moreFreeGarage.button.onClick.AddListener(() =>
            {
                Shop.backToScene = R.Scene.Garage;
                CustomAnalytics.singleton.VisitedShopFrom(CustomAnalytics.Location.Garage);
                transitionPanel.TransitionTo(R.Scene.Shop);
            });
            horizontalScrollSnap.AddChild(moreFreeGarage.gameObject);
            buttons.Add(moreFreeGarage);
            
            upgradeButton.startTween();
        }
        else
        {
            upgradeButton.reverseTween();
        }
        //reset part for new notifications
        Unlocked.ReadPartNotification(currentlyShowingPartType);
        RefreshNewPartBadges();
        horizontalScrollSnap.GoToScreen(initialIndex);
        // Set directly because PageChanged may not fire when the scroll snap is already on
        // initialIndex.
        activeButton = buttons[initialIndex];
    }

    /// <summary>
    /// Called when a loot crate closes. If equipNow is set, the part is equipped after 1.25 s. A
    /// forced reload adds the new part to the carousel when its type is the one on show.
    /// </summary>
    private void ShowLootCrateHandler(PartPathData part,bool equipNow)
    {
        if (equipNow)
        {
            Utils.DelayedBlock(() =>
            {
                EquipPart(part);
                ReloadStats();
            }, 1.25f);
        }

        //recarga los carros si salió ese
        if (currentlyShowingPartType == part.type)
        {
            StartCoroutine(LoadPartsTransition(currentlyShowingPartType, true));
        }
        RefreshNewPartBadges();
        junkBankUI.ShowJunkBank(true);
        // During the tutorial, the carousel also switches to the won part's type.
        if (UserData.MetaTutorialStepProgress <= UserData.MetaTutorialStep.Ship2)
        {
            StartCoroutine(LoadPartsTransition(part.type, true));
        }
    }

    /// <summary>
    /// Skips work when the requested type is already shown, unless forced. Otherwise it marks
    /// loading, hides the equip and upgrade controls behind the loading panel, and waits 0.4 s. It
    /// then rebuilds the carousel and reactivates the centred cell once the panel has tweened out.
    /// </summary>
    IEnumerator LoadPartsTransition(PartType type, bool forced = false)
    {
        if (currentlyShowingPartType == type && !forced)
        {
            yield break;
        }
        currentlyShowingPartType = type;
        loading = true;

        if (activeButton != null) activeButton.DeactivateButton();

        loadingPanel.gameObject.SetActive(true);
        loadingPanel.startTween();
        equipButton.HideEquip();
        upgradeButton.reverseTween();
        // Realtime waiting keeps the delay the same whatever Time.timeScale is.
        yield return new WaitForSecondsRealtime(0.4f);
        carouselData = Unlocked.UnlockedPartsForType(type);
        ReloadCarousel();

        loadingPanel.reverseTween().setOnComplete(() =>
        {
            loadingPanel.gameObject.SetActive(false);
            loading = false;
            activeButton.ActivateButton();
            equipButton.ShowEquip();
        });
    }

    /// <summary>
    /// Runs the intro dialog and saves the Ship2 progress, then opens a crate and waits until it is
    /// opened. After the lootbox dialog it forces a tap on the crate's equip button, waits until
    /// the crate completes, and shows the final dialog. dialogText keeps earlier lines, so each
    /// ShowDialog call gets the list with the new line added last.
    /// </summary>
    IEnumerator ShowTutorial()
    {
        List<string> dialogText = new List<string>();

        dialogText.Add(Localisation.StringForKey(LocaleKey.TutorialGarage));
        yield return StartCoroutine(dialog.ShowDialog(dialogText, 1));
        UserData.MetaTutorialStepProgress = UserData.MetaTutorialStep.Ship2;
        LootCrate.ShowLootCrate(ShowLootCrateHandler);
        yield return new WaitUntil(() => LootCrate.openedLootCrate);
        dialogText.Add(Localisation.StringForKey(LocaleKey.TutorialGarageLootbox));
        yield return StartCoroutine(dialog.ShowDialog(dialogText, 1));
        StartCoroutine(touchIcon.ForceButton(LootCrate.equipButtonStatic));
        yield return new WaitUntil(() => LootCrate.completedLootCrate);
        dialogText.Add(Localisation.StringForKey(LocaleKey.TutorialGarageFinal));
        yield return StartCoroutine(dialog.ShowDialog(dialogText, 0.5f));
    }

    /// <summary>
    /// Returns to the game after a checkpoint, otherwise to the player ship, and logs the time
    /// spent under "checkpoint", "finish" or "ship". Both static flags are then cleared so the next
    /// visit starts from the defaults.
    /// </summary>
    public void backToShip()
    {
        Garage.singleton.StartCarFast();
        if (backToGame)
        {
            CustomAnalytics.singleton.GarageTimeSpent(Time.time - enterTime, "checkpoint");
            transitionPanel.TransitionTo(R.Scene.Game);
        }
        else
        {
            CustomAnalytics.singleton.GarageTimeSpent(Time.time - enterTime, wasCheckpoint ? "finish" : "ship");
            transitionPanel.TransitionTo(R.Scene.PlayerShip);
        }
        wasCheckpoint = false;
        backToGame = false;
    }

    void ReloadFreeGiftState()
    {
        if (!gameObject.activeSelf) return;
        // diff is positive once the interval has passed since the last free upgrade. Example: with
        // a 60-minute interval and the last ad 20 minutes ago, diff is -40 minutes, and the label
        // reads 00:40:00 after each part is negated.
        var diff = System.DateTime.UtcNow.AddMinutes(-GameValues.FORCED_AD_INTERVAL_IN_MINUTES) - lastAdDateTime;
        if (diff.TotalSeconds > 0)
        {
            // Only acts while the dimmer is showing, so the label is cleared once when the wait
            // ends.
            if (dimmerPanel.activeSelf)
            {
                dimmerPanel.SetActive(false);
                freeGiftLabel.text = string.Empty;
            }
        }
        else
        {
            freeGiftLabel.text = string.Format("{0:00}:{1:00}:{2:00}", -diff.Hours, -diff.Minutes, -diff.Seconds);
            dimmerPanel.SetActive(true);
        }
    }

    void OnEnable()
    {
        // Refreshes right away on re-enable, rather than leaving the label stale until the next
        // repeating tick.
        ReloadFreeGiftState();
    }
}
