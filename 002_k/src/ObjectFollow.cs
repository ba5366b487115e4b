using UnityEngine;

/// <summary>
/// Keeps this object on its target: the camera rig on the car (held back by distance along z and
/// moved by currentOffset), or a crosshair on its enemy.
/// </summary>
public class ObjectFollow : MonoBehaviour {
	public Transform followTarget;
	public Vector3 currentOffset;
	public float distance;

	void LateUpdate()
	{
		if (followTarget == null)
		{
			return;
		}
		transform.position = followTarget.position + currentOffset + Vector3.back * distance;
	}
}
