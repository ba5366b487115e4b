/*
 * One carousel cell. ActivateButton and DeactivateButton fade the glow in or out and play or
 * reverse the child tweens, cancelling tweens on this object first. Stars show the upgrade level,
 * the equipButton image marks the equipped part, and panelImage holds the plate sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class GaragePartButton : MonoBehaviour
{
    public Image glow;
    public RectTransform glowRect;
    public Color glowColor;
    public MenuTween[] menuItems;

    public Image partImage;
    public Button button;
    public Image[] stars;
    public Color starEnabledColor;
    public Color starDisabledColor;
    public Image equipButton;
    public AudioSource buttonSound;
    public Image panelImage;

    // Use this for initialization
    void Awake()
    {
        // Every cell starts with a transparent glow until PageChanged activates it.
        DeactivateButton();
    }

    public void ActivateButton()
    {
        LeanTween.cancel(gameObject);
        LeanTween.color(glowRect, glowColor, 0.4f).setEase(LeanTweenType.easeOutCubic);
        buttonSound.pitch = Random.Range(0.8f, 1.2f);
        buttonSound.Play();
        foreach (MenuTween tween in menuItems)
        {
            tween.startTween();
        }
    }

    public void DeactivateButton()
    {
        LeanTween.cancel(gameObject);
        LeanTween.color(glowRect, new Color(0, 0, 0, 0), 0.4f).setEase(LeanTweenType.easeInOutQuart);
        foreach (MenuTween tween in menuItems)
        {
            tween.reverseTween();
        }
    }

    /// <summary>
    /// Stars with an index below currentLevel use the enabled colour: level 2 with three stars
    /// lights the first two. -1 hides all the stars.
    /// </summary>
    public void SetUpgradeLevel(int currentLevel)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            var star = stars[i];
            star.color = (i < currentLevel) ? starEnabledColor : starDisabledColor;
            star.enabled = currentLevel > -1;
        }
    }
}
