/*
 * Slides a panel between the local origin and a point distance units off to one side. Hide shows
 * it at the origin, eases it out toward the given side, then deactivates it. TransitionTo stops
 * any running tween on the panel, eases it back to the origin and loads the scene on arrival. Both
 * tweens use estimated time, so they still run while the time scale is zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The screen wipe between scenes: Hide uncovers the new scene, TransitionTo covers the screen and
/// then loads the named scene.
/// </summary>
public class TransitionPanel : MonoBehaviour {
	public float duration = 0.4f;
	public float distance = 2000f;

	public void Hide(TransitionDirection direction)
	{
		gameObject.SetActive(true);
		transform.localPosition = Vector3.zero;
		LeanTween.moveLocal(gameObject, Offset(direction), duration).setEase(LeanTweenType.easeInQuad).setUseEstimatedTime(true)
			.setOnComplete(() => gameObject.SetActive(false));
	}

	public void TransitionTo(string sceneName)
	{
		gameObject.SetActive(true);
		LeanTween.cancel(gameObject);
		LeanTween.moveLocal(gameObject, Vector3.zero, duration).setEase(LeanTweenType.easeOutQuad).setUseEstimatedTime(true)
			.setOnComplete(() => SceneManager.LoadScene(sceneName));
	}

	Vector3 Offset(TransitionDirection direction)
	{
		switch (direction)
		{
			case TransitionDirection.Up: return new Vector3(0, distance);
			case TransitionDirection.Down: return new Vector3(0, -distance);
			case TransitionDirection.Left: return new Vector3(-distance, 0);
			// Right is also the fallback for any other direction value.
			default: return new Vector3(distance, 0);
		}
	}
}
