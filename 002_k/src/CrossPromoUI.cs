/*
 * Shows a modal that promotes one game from a fixed list and rotates which one is picked across
 * sessions. The constructor builds the list and the defaults. Awake reads a rollover counter saved
 * in PlayerPrefs and, once the meta tutorial is Done, picks this session's promo and a locale from
 * the system language. ShowModal and HideModal animate the items and the dimmer and switch the
 * GameObject on and off, and OpenURL passes the active promo's store id to the AppstoreHandler
 * singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoUI : MonoBehaviour
{
    public DimmerPanel dimmerPanel;
    public MenuScaleTween[] menuItems;
    private bool visible;
    private List<CrossPromoObject> crossPromos;
    private CrossPromoObject activeCrossPromoObject;
    private int rolloverIndex;
    private int showsPerPromo;
    public Image promoImage;
    private string locale;

    /// <summary>
    /// Four promos with three shows each, so the rotation repeats after twelve picks.
    /// </summary>
    public CrossPromoUI()
    {
        List<CrossPromoObject> list = new List<CrossPromoObject>();
        list.Add(new CrossPromoObject("beatstreet", "1209083304", "com.bravelor.beatstreet", "lk05://"));
        list.Add(new CrossPromoObject("combocritters", "1075920778", "com.bravelor.combocritters", "lk03://"));
        list.Add(new CrossPromoObject("skychasers", "1038866266", "com.bravelor.skychasers", "lk02://"));
        list.Add(new CrossPromoObject("grumpycat", "1151747316", "com.bravelor.grumpycat", "lk04://"));
        this.crossPromos = list;
        this.showsPerPromo = 3;
        this.locale = "en";
    }

    public bool IsVisible
    {
        get
        {
            return this.visible;
        }
    }

    public bool CrossPromoAvailable()
    {
        // Reports false when the stored rollover index is -1, or when Awake picked no promo.
        return rolloverIndex != -1 && activeCrossPromoObject != null;
    }

    /// <summary>
    /// Maps the saved counter to a promo, then advances it. With showsPerPromo 3, counter values 0
    /// to 2 pick promo 0, 3 to 5 pick promo 1, and 9 to 11 pick promo 3. At 12 the index is 4,
    /// which is past the last entry, so both reset to 0 and the counter is stored as 1.
    /// </summary>
    private int DecideTargetPromo()
    {
        int promoIndex = Mathf.FloorToInt(rolloverIndex/showsPerPromo);
        if (promoIndex > crossPromos.Count - 1)
        {
            this.rolloverIndex = 0;
            promoIndex = 0;
        }
        rolloverIndex++;
        // Saved at once, so the next launch continues the rotation from here.
        PlayerPrefs.SetInt("cross_promo_rollover_index", rolloverIndex);
        PlayerPrefs.Save();
        return promoIndex;
    }

    /// <summary>
    /// Deactivates the panel first. The counter is loaded before the tutorial check, but a promo is
    /// only chosen, and the counter only advanced, once the tutorial is Done.
    /// </summary>
    private void Awake()
    {
        this.Disable();
        this.rolloverIndex = PlayerPrefs.GetInt("cross_promo_rollover_index", 0);
        if (UserData.MetaTutorialStepProgress != UserData.MetaTutorialStep.Done)
        {
            return;
        }
        int promoIndex = this.DecideTargetPromo();
        this.activeCrossPromoObject = this.crossPromos[promoIndex];
        this.visible = false;
        // Languages not listed here keep the constructor's default of "en".
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Japanese:
                this.locale = "ja";
                break;
            case SystemLanguage.Korean:
                this.locale = "ko";
                break;
            case SystemLanguage.Russian:
                this.locale = "ru";
                break;
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                this.locale = "zh";
                break;
            case SystemLanguage.ChineseTraditional:
                this.locale = "zt";
                break;
        }
    }

    private void Update()
    {
        if (this.visible && Input.GetKeyDown(KeyCode.Escape))
        {
            this.Close();
        }
    }

    public void Close()
    {
        this.HideModal();
    }

    public void OpenURL()
    {
        Singleton<AppstoreHandler>.Instance.openAppInStore(this.activeCrossPromoObject.playStoreId);
    }

    /// <summary>
    /// Reads activeCrossPromoObject, so it expects a promo to have been chosen in Awake.
    /// </summary>
    public void ShowModal()
    {
        if (this.visible)
        {
            return;
        }
        this.visible = true;
        this.Enable();
        foreach (var scaleTween in this.menuItems)
        {
            scaleTween.startTween();
        }
        if (dimmerPanel != null)
        {
            dimmerPanel.Dim(0.4f);
        }
        // Loads Resources/CrossPromo/<id>/<locale> and falls back to that promo's "en" sprite when
        // no localized sprite exists.
        Sprite localizedSprite = Resources.Load<Sprite>("CrossPromo/" + this.activeCrossPromoObject.id + "/" + this.locale) ?? Resources.Load<Sprite>("CrossPromo/" + this.activeCrossPromoObject.id + "/en");
        this.promoImage.sprite = localizedSprite;
    }

    /// <summary>
    /// visible stays true until the first item's reverse tween completes, so ShowModal returns
    /// early during the closing animation. Each item's reverse tween deactivates the GameObject
    /// when it completes.
    /// </summary>
    public void HideModal()
    {
        if (!this.visible)
        {
            return;
        }
        foreach (var scaleTween in this.menuItems)
        {
            scaleTween.reverseTween().setOnComplete(new System.Action(this.Disable));
        }
        this.menuItems[0].reverseTween().setOnComplete(delegate
        {
            this.visible = false;
        });
        if (dimmerPanel != null)
        {
            dimmerPanel.Dim(0f);
        }
    }

    private void Disable()
    {
        base.gameObject.SetActive(false);
    }

    private void Enable()
    {
        base.gameObject.SetActive(true);
    }
}
