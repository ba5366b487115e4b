/*
 * Lets cars whose breaksRock flag is set break an obstacle. The trigger hands off to Break, which
 * hides the obstacle, plays sound and effects and returns its parent to the pool. OnEnable undoes
 * the hiding when a pooled copy is reused.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour 
{
	public UnityEngine.Collider2D actualCollider;
	public UnityEngine.AudioSource audioSource;
	public SpriteRenderer spriteRenderer;

	private bool broken = false;

	void OnTriggerEnter2D(Collider2D coll)
	{
		var carControl = coll.gameObject.GetComponentInParent<CarControl>();
		if(carControl == null)
		{
			return;
		}

		if(carControl.breaksRock)
		{
			Break();

			if(!carControl.isCPU)
			{
				SplashLabel.SplashText(Localisation.StringForKey(LocaleKey.SplashLabelBreaksRock), false);
			}
		}
	}


	public void Break()
	{
		// This guard stops a second trigger, such as one from another collider of the same car,
		// from replaying the effects or releasing the parent twice.
		if(broken)
		{
			return;
		}
		broken = true;
		spriteRenderer.enabled = false;
		actualCollider.enabled = false;
		audioSource.PlayOneShot(ResourceSystem.singleton.RockBreakClip);
		Shakr.Shake(0.05f, 0.1f, 5, 0.2f);
		PoolSystem.resource(Resource.RockBreaking, new PoolSpawnInfo(transform.position)); 
		GetComponentInParent<GeneratedTrack>().RemovePooledObject(transform.parent.gameObject);
		PoolSystem.singleton.Release(transform.parent.gameObject, 0.5f);
	}

	void OnEnable()
	{
		actualCollider.enabled = true;
		broken = false;
		spriteRenderer.enabled = true;
	}
}
