/*
 * Unity component whose 2D trigger-enter handler takes no action.
 */
using UnityEngine;

public class VaultOverAchievement : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D other) {

    }
}
