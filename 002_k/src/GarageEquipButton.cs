/*
 * Shows or hides an equip button through its MenuTween; alreadyShowing blocks repeat calls, and
 * tweens on this object are cancelled before each change.
 */
using UnityEngine;

public class GarageEquipButton : MonoBehaviour
{
    public MenuTween myTween;
    public GameObject frontButton;
    public bool frontAndBack;
    public bool alreadyShowing;

    public void ShowEquip()
    {
        if (alreadyShowing)
            return;
        alreadyShowing = true;
        LeanTween.cancel(gameObject);
        myTween.startTween();
    }

    public void HideEquip()
    {
        if (!alreadyShowing)
            return;
        alreadyShowing = false;
        LeanTween.cancel(gameObject);
        myTween.reverseTween();
    }
}
