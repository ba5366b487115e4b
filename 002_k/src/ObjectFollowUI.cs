using UnityEngine;

/// <summary>
/// Keeps a UI element over a world object, at the object's place on screen.
/// </summary>
public class ObjectFollowUI : MonoBehaviour {
	public Transform followTarget;

	void LateUpdate()
	{
		if (followTarget == null)
		{
			return;
		}
		transform.position = Camera.main.WorldToScreenPoint(followTarget.position);
	}
}
