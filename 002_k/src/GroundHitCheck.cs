/*
 * Detects landings by casting a ray down from the car body each frame, twice the circle's radius
 * long, against the ground mask. On the first frame the ray hits again, it passes the velocity
 * recorded while airborne to the car's Landed.
 */
using UnityEngine;

public class GroundHitCheck : MonoBehaviour
{
	[HideInInspector]
	public bool isGrounded= false;
	public LayerMask groundLayers;

	CarControl car;

    public CircleCollider2D circleCollider;

	Vector2 preLandVelocity;

	void Awake()
	{
		car = GetComponentInParent<CarControl>();
        circleCollider = GetComponent<CircleCollider2D>();
	}

    void LateUpdate () 
	{
        //throwing a raycast down from the car body
	    RaycastHit2D hit = Physics2D.Raycast(circleCollider.transform.position, 
                                             car.body.transform.down(), 
                                             circleCollider.radius * 2, 
                                             R.Layer.GroundMask);

	    Debug.DrawLine(circleCollider.transform.position, 
                        circleCollider.transform.position + car.body.transform.down()
                            * (circleCollider.radius * 2), 
                        Color.green);

	    bool hitGround = hit.collider;
		
		// Sampling stops on contact, so Landed gets the speed from before the impact.
		if(!hitGround)
			preLandVelocity = car.body.velocity;
		
		if(hitGround && !isGrounded)
			car.Landed(preLandVelocity);

		isGrounded = hitGround;
	}
}
