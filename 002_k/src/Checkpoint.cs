using UnityEngine;

/// <summary>
/// The stop of a checkpoint part: the car parks at targetStop, and the crew appears once the
/// checkpoint is unlocked.
/// </summary>
public class Checkpoint : MonoBehaviour {
	public Transform targetStop;
	public GameObject crew;
}
