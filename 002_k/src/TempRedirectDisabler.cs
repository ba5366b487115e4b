/*
 * When an enabled player enters this trigger, its redirect is disabled for a time unless it is
 * already disabled.
 */
using UnityEngine;

public class TempRedirectDisabler : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collider)
    {
        PlayerControl playerControl = collider.GetComponentInParent<PlayerControl>();
        if (playerControl != null
            && playerControl.enabled
            && !playerControl.disabledRedirect)
        {
            playerControl.TempDisableRedirect();
        }
    }
}
