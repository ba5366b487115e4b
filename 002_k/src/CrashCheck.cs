using UnityEngine;

/// <summary>
/// Treats two kinds of contact as a crash, roof-first hits and hard side hits, and boosts a non-CPU
/// car that has been stuck too long.
/// </summary>
public class CrashCheck : MonoBehaviour
{
	public LayerMask	targetRayCast;

	CarControl			car;

	TimedVariable		crashWhenStillTimedVariable;
	public bool			timedCrashEnabled		= true;

	void Awake()
	{
		car		= GetComponentInParent<CarControl>();

		crashWhenStillTimedVariable	= new TimedVariable(0.6f);
		// When the car has been slow for long enough, this boosts it and resets, so a car that
		// stays stuck is boosted again.
		crashWhenStillTimedVariable.triggerAction = () =>
		{
			car.Boost(1, false, true);
			crashWhenStillTimedVariable.Reset();
		};
	}

	void FixedUpdate()
	{
		// Crashed cars and CPU cars never get the stuck boost.
		if (car.combatTarget.crashed)
			return;

		if (car.isCPU)
			return;

		if (timedCrashEnabled)
		{
			// Any step at speed 4 or more restarts the count, so only slowness without a break
			// leads to a boost.
			if (car.body.velocity.magnitude < 4)
				crashWhenStillTimedVariable.Step(Time.fixedDeltaTime);
			else
				crashWhenStillTimedVariable.Reset();
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		//	can spam bullets!
		if (!coll.enabled) return;

		if (LayerMaskExtensions.IsInLayerMask(R.Layer.BulletsMask, coll.gameObject)) return;

		// contacts[0] is read below, so a collision with no contacts must stop here.
		if (coll.contacts.Length == 0) return;

		//	normal = the unit vector perpendicular to the contact, pointing toward the outside/positive direction [of 'collider']
		//	transform.up is the local y axis of the car body in world space
		Vector2 LocalUpNormalCollDotProduct = _Utils_Vector.Multiply(coll.contacts[0].normal, car.body.transform.up);
		// Adding the parts of the per-axis product gives the dot product of two unit vectors, and
		// Acos turns it into the angle between the normal and the car's up. For example, a dot of
		// -0.5 gives 120°, which counts as a crash.
		var angleToInvertedVector = Mathf.Acos(LocalUpNormalCollDotProduct.x + LocalUpNormalCollDotProduct.y) * Mathf.Rad2Deg;

		if (angleToInvertedVector > 90 && angleToInvertedVector < 180)
		{
			DestroyCar(coll);
			return;
		}

		//	check side/lateral slides
		float sideAngle = Vector2.Angle(coll.contacts[0].normal, car.body.transform.right);

		// Exactly 180° is left out here, the same as in the up check above.
		if (sideAngle > 120 && sideAngle < 180)
		{
			DestroyCar(coll);
		}
	}

	void DestroyCar(Collision2D coll)
	{
		// hitting an obstacle breaks it and takes full health, hitting anything else takes part of it
		if (LayerMaskExtensions.IsInLayerMask(R.Layer.ObstacleMask, coll.gameObject))
		{
			// Only player cars break the obstacle, but CPU cars still take the full damage.
			if (!car.isCPU)
			{
				var obstacle = coll.transform.parent.GetComponentInChildren<Obstacle>();
				obstacle.Break();
			}
			car.combatTarget.Damage(GameValues.PLAYER_HEALTH_MAX, DamageSource.Obstacle);
		}
		else
		{
			// With the default 100 health, two ground crashes are enough to wreck the car.
			car.combatTarget.Damage(60, DamageSource.Ground);
		}
	}

	public void Reset()
	{
		crashWhenStillTimedVariable.Reset();
	}
}
