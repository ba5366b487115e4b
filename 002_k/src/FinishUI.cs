/*
 * Shows the race result panel with a trophy, finishing position, race time and an optional
 * first-victory bonus. Awake shrinks all items to zero scale and deactivates the object.
 * ShowFinish then plays effects on a timed sequence and tweens the items in. HideFinish reverses
 * both item groups but leaves the object active.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FinishUI : MonoBehaviour
{
    public IngameUI ingameUI;
    public bool bonus = true;
    public MenuScaleTween[] menuItems;
    public MenuScaleTween[] bonusItems;
    public TextMeshProUGUI timeText;
    public ParticleSystem trophyParticles;
    public ParticleSystem shineRing;
    public ParticleSystem inverseRing;
    public TextMeshProUGUI positionText;
    public Image trophyImage;
    public DimmerPanel dimmer;
    public AudioSource finishSound;
    public AudioSource bonusSound;
    public TextMeshProUGUI victoryBonusReward;

    // Use this for initialization
    void Awake()
    {
        // Zero scale keeps the items invisible until their tweens grow them.
        foreach (MenuScaleTween item in menuItems) 
        {
            item.transform.localScale = new Vector3(0f,0f,0f);
        }
        foreach (MenuScaleTween item in bonusItems) 
        {
            item.transform.localScale = new Vector3(0f,0f,0f);
        }
        victoryBonusReward.text = "+" + GameValues.FIRST_VICTORY_BONUS.ToString();
        Disable();
    }

    public void ShowFinish(Trophy trophy, int finishPosition, bool allowVictoryBonus, long oldTime, long newTime)
    {
        Enable();
        // Casts the trophy to an index, so trophyImages must follow the enum's order.
        trophyImage.sprite = ResourceSystem.singleton.trophyImages[(int)trophy];
        positionText.text = Localisation.OrdinalForNumber(finishPosition);
        // Timeline from this call: ring now, finish sound at 0.1, particles and camera shake at
        // 0.5, bonus sound at 1.5, bonus window at 2 when allowed.
        this.inverseRing.Emit(1);
        Utils.DelayedBlock(delegate
        {
            this.finishSound.Play();
        }, 0.1f);
        Utils.DelayedBlock(delegate
        {
            this.trophyParticles.Emit(30);
            this.shineRing.Emit(1);
            Shakr.Shake(0.3f, 0.3f, 3f, 0.01f);
        }, 0.5f);
        Utils.DelayedBlock(delegate
        {
            this.bonusSound.Play();
        }, 1.5f);
        dimmer.Dim(0.5f);
        foreach (var tween in menuItems)
        {
            tween.startTween();
        }
        // long.MaxValue means no earlier time exists, so the text stays white. A faster time gets
        // the positive color and a slower one the negative color. An equal time leaves the color
        // unchanged.
        if (oldTime == long.MaxValue)
        {
            timeText.color = Color.white;
        }
        else if (newTime < oldTime)
        {
            timeText.color = GameValues.STAT_POSITIVE_COLOR;
        }
        else if (newTime > oldTime)
        {
            timeText.color = GameValues.STAT_NEGATIVE_COLOR;
        }
        // Shows Game.singleton.time; newTime is used only to choose the color.
        timeText.text = Utils.FormatFloatToTime(Game.singleton.time);
        if (allowVictoryBonus)
        {
            Utils.DelayedBlock(delegate
            {
                ShowBonusWindow();
            }, 2f);
        }
    }

    public void HideFinish()
    {
        foreach (var tween in menuItems)
        {
            tween.reverseTween();
        }
        HideBonusWindow();
    }

    public void ShowAd()
    {
    }

    public void ShowBonusWindow()
    {
        bonusSound.Play();
        foreach (var tween in bonusItems)
        {
            tween.startTween();
        }
    }

    public void HideBonusWindow()
    {
        foreach (var tween in bonusItems)
        {
            tween.reverseTween();
        }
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
