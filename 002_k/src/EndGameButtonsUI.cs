/*
 * Shows and hides the end-of-race buttons. visible blocks repeated calls, and hiding clears the
 * flag at once while each item's reverse tween deactivates the GameObject when it completes.
 */
using UnityEngine;

public class EndGameButtonsUI : MonoBehaviour
{
    public MenuTween[] menuItems;
    public GameObject doubleReward;
    private bool visible;

    private void Awake()
    {
        this.Disable();
    }

    public void ShowEndButtons()
    {
        if (this.visible)
        {
            return;
        }
        this.visible = true;
        this.Enable();
        foreach (var tween in this.menuItems)
        {
            tween.startTween();
        }
    }

    public void HideEndButtons()
    {
        if (!this.visible)
        {
            return;
        }
        this.visible = false;
        foreach (var tween in this.menuItems)
        {
            tween.reverseTween().setOnComplete(this.Disable);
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
