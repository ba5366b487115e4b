/*
 * Defeat screen for challenges: the object starts inactive, ShowDefeat activates it, plays the
 * sound 0.2 s later and scales its items in, and HideDefeat reverses them. The visible flag turns
 * repeated show or hide calls into no-ops.
 */
using UnityEngine;

/// <summary>
/// Shows the challenge defeat screen.
/// </summary>
public class ChallengeDefeatUI : MonoBehaviour
{
    public MenuScaleTween[] menuItems;

    public AudioSource defeatSound;

    private bool visible = false;

    void Awake()
    {
        Disable();
    }

    void Disable()
    {
        this.gameObject.SetActive(false);
    }

    void Enable()
    {
        this.gameObject.SetActive(true);
    }

    public void ShowDefeat()
    {
        if (visible)
        {
            return;
        }
        visible = true;

        Enable();


        defeatSound.PlayDelayed(0.2f);
        foreach (MenuScaleTween item in this.menuItems)
        {
            item.startTween();
        }
    }

    public void HideDefeat()
    {
        if (!visible)
        {
            return;
        }
        visible = false;

       

        foreach (MenuScaleTween item in this.menuItems)
        {
            item.reverseTween();
        }
        // Deactivation waits 1 s so the reverse tweens can play out.
        Utils.DelayedBlock(Disable, 1f);
    }
}
