/*
 * Slides a set of stat panels in or out together; the visible flag turns repeated ShowStats or
 * HideStats calls into no-ops, so the tweens are not restarted.
 */
using UnityEngine;

public class CarPartStatsUI : MonoBehaviour
{
    public MenuTween[] menuItems;
    private bool visible;

    public void ShowStats()
    {
        if (visible)
            return;
        visible = true;
        foreach (MenuTween menuTween in menuItems)
        {
            menuTween.startTween();
        }
    }

    public void HideStats()
    {
        if (!visible)
            return;
        visible = false;
        foreach (MenuTween menuTween in menuItems)
        {
            menuTween.reverseTween();
        }
    }
}
