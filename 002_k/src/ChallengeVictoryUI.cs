/*
 * Victory screen for challenges: ShowVictory activates the object, fires a flash with its sound,
 * plays the victory sound 0.2 s later, scales the items in and hides itself after 5 s. The visible
 * flag turns repeated show or hide calls into no-ops.
 */
using UnityEngine;

/// <summary>
/// Shows the challenge victory screen.
/// </summary>
public class ChallengeVictoryUI : MonoBehaviour
{
    public MenuScaleTween[] menuItems;

    public AudioSource particleSound;
    public AudioSource victorySound;
    public ParticleSystem winFlash;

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

    public void ShowVictory()
    {
        if (visible)
        {
            return;
        }
        visible = true;
         
        Enable();

        winFlash.Emit(1);
        particleSound.Play();
        victorySound.PlayDelayed(0.2f);
        foreach (MenuScaleTween item in this.menuItems)
        {
            item.startTween();
        }

        // If HideVictory was already called, this delayed call hits its guard and does nothing.
        Utils.DelayedBlock(() => HideVictory(), 5f);
    }

    public void HideVictory()
    {
        if (!visible) {
            return;
        }
        visible = false;
        
        foreach (MenuScaleTween item in this.menuItems)
        {
            item.reverseTween();
        }
        Utils.DelayedBlock(Disable, 1f);
    }
}
