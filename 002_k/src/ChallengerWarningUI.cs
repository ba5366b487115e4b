/*
 * Warning popup for an incoming challenger: ShowChallenge activates it, dims the background to
 * 0.75, plays the warning sound after 0.4 s and scales the items in, while HideChallenge undims
 * and reverses them. The visible flag ignores repeated show or hide calls.
 */
using UnityEngine;

/// <summary>
/// Shows the challenger warning popup.
/// </summary>
public class ChallengerWarningUI : MonoBehaviour {
    public DimmerPanel dimmer;
    public MenuScaleTween[] menuItems;

    public AudioSource warningSound;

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

    public void ShowChallenge() {
        if (visible) {
            return;
        }
        visible = true;

        Enable();

        // HideChallenge sets the dimmer back to 0, so the two calls work as a pair.
        dimmer.Dim(0.75f);
        warningSound.PlayDelayed(.4f);

        foreach (MenuScaleTween item in this.menuItems) {
            item.startTween();
        }
    }

    public void HideChallenge()
    {
        if (!visible)
        {
            return;
        }
        visible = false;

        dimmer.Dim(0f);

        foreach (MenuScaleTween item in this.menuItems)
        {
            item.reverseTween();
        }
        // Deactivation waits 1 s so the reverse tweens can finish, unless it was shown again meanwhile.
        Utils.DelayedBlock(() => { if (!visible) Disable(); }, 1f);
    }
}
