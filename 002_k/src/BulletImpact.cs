/*
 * Moves a shared particle effect to the first contact point, turns its up axis to the surface
 * normal and emits one particle.
 */
using UnityEngine;

public class BulletImpact : MonoBehaviour
{
	public ParticleSystem particles;

	public void Show(Collision2D collision)
	{
		gameObject.transform.position = collision.contacts[0].point;
		gameObject.transform.rotation = Quaternion.FromToRotation(Vector3.up, collision.contacts[0].normal);
		particles.Emit(1);
	}
}
