/*
 * Tells the parent entry track that the start line was crossed, but only when the entering
 * collider belongs to the player's car.
 */
using UnityEngine;

public class StartLine : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D collider)
	{
		CarControl carControl = collider.gameObject.GetComponentInParent<CarControl>();
		if(carControl != null && carControl.isPlayer)
		{
			GetComponentInParent<EntryTrack>().StartLineTriggered();
		}
	}
}
