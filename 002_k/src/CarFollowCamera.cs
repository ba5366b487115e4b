/*
 * Moves this camera transform in local space each frame to frame a followed 2D car. It offsets
 * with the car's vertical velocity, centres between the car body and the ground below, and pulls
 * back along z as speed and ground distance grow. While the car is grounded it also leans up or
 * down toward terrain ahead. Start measures the car's offsets from the screen corner, which
 * LateUpdate uses as a look-ahead distance and a height clamp. Each frame eases 10% toward the
 * target, smoothing motion over several frames.
 */
using UnityEngine;

public class CarFollowCamera : MonoBehaviour
{
    public Rigidbody2D rigidbodyToFollow;
    CarControl car;
    public LayerMask heightRaycastLayers;
    float cameraWidth;
    float cameraHeight;

    void Start()
    {
        car = rigidbodyToFollow.GetComponentInParent<CarControl>();

        // Screen coordinates are pixels, so these points sit at the screen's bottom-left corner
        // projected to the car's depth; the results are the car's x and y offsets from that
        // corner.
        cameraWidth = car.position.x - Camera.main.ScreenToWorldPoint(new Vector3(0.5f, 1f, car.transform.position.z - Camera.main.transform.position.z)).x;
        cameraHeight = car.position.y - Camera.main.ScreenToWorldPoint(new Vector3(0.5f, 0f, car.transform.position.z - Camera.main.transform.position.z)).y;
    }

    Rect RectForDistance(float z, Vector2 center)
    {
        var height = 2 * z * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
        var width = height * Camera.main.aspect;
        return new Rect(new Vector2(center.x - width / 2, center.y - height / 2), new Vector2(width, height));
    }
    
    void LateUpdate()
    {
        if(rigidbodyToFollow == null)
        {
            return;
        }

        // Velocity is expressed in the camera's local axes so the offset follows the camera's
        // orientation.
        Vector3 localSpeedVelocity = transform.InverseTransformDirection(rigidbodyToFollow.velocity);

        Vector3 targetPosition = transform.localPosition;
        var height = 0.18f;

        // Example: a local vertical speed of 10 gives a target y of 10 × 0.18 × 0.9 = 1.62.
        targetPosition.y = localSpeedVelocity.y * height * 0.9f;

        
        float distanceFactor = 0;
        //centered by cliff/terain 
        RaycastHit2D result = Physics2D.Raycast(car.body.transform.position, Vector2.down, 1000, heightRaycastLayers);

        if (result.collider != null)
        {
            // Example: ground 50 units below the body gives a factor of 2. With no hit the factor
            // stays 0, so z stays at 0 below.
            distanceFactor += result.distance / 25;

            // Overrides the velocity offset with the world gap between the camera and the midpoint
            // between the body and the ground hit.
            targetPosition.y = -(transform.position.y - Vector2.Lerp(car.body.transform.position, result.point, 0.5f).y);
        }

        // Example: speed 4 with factor 2 gives -8, which is clamped to -5.
        targetPosition.z = Mathf.Clamp(-Mathf.Abs(localSpeedVelocity.magnitude) * distanceFactor, -5, 0);

        if (car.isGrounded)
        {
            // Probes terrain one cameraWidth to the right of the car.
            Vector2 castPoint = car.position + new Vector2(cameraWidth, 0);

            bool obstructedView = ObstructedVisionToCarFromPosition(castPoint);

            var upResult = Physics2D.Raycast(castPoint,  Vector2.up, 100, heightRaycastLayers);
            
            // Terrain above the probe point, with the line from the car blocked, raises the view.
            // The upward hit lies above the probe, so the clamped difference is negative and its
            // negation lifts the target by up to cameraHeight, blended at 40%.
            if (upResult.collider != null && obstructedView != false)
            {
                //go up 
                float heightClamped = Mathf.Clamp(castPoint.y - upResult.point.y, -cameraHeight, cameraHeight);

                targetPosition.y = Mathf.Lerp(targetPosition.y, -heightClamped, 0.4f);
            }
            else
            {
                // The downward probe is used only when the view from the car is clear.
                var downResult = Physics2D.Raycast(castPoint, Vector2.down, 100, heightRaycastLayers);

                if (downResult.collider != null && !obstructedView)
                {
                    float heightClamped = Mathf.Clamp(castPoint.y - downResult.point.y, -cameraHeight, cameraHeight);
                    targetPosition.y = Mathf.Lerp(targetPosition.y, -heightClamped, 0.4f);
                }
            }
        }

        // The fixed 10% blend is applied per frame, so the settling speed depends on frame rate.
        transform.localPosition = Vector3.Lerp(transform.localPosition, targetPosition, 0.1f);
    }

    bool ObstructedVisionToCarFromPosition(Vector2 position)
    {
        // Returns true when a ray from the car toward the position, limited to their distance,
        // hits anything on heightRaycastLayers.
        var distance = Vector2.Distance(position, car.position);

        var direction = (position - car.position).normalized;
        var horizontalResult = Physics2D.Raycast(car.position, direction, distance, heightRaycastLayers);
        
        Debug.DrawLine(car.position, car.position + (direction * distance), Color.green);
        
        if(horizontalResult.collider != null)
        {
            return true;
        }
        
        return false;
    }
}
