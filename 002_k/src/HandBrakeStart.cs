using UnityEngine;

public class HandBrakeStart : MonoBehaviour
{
    HingeJoint2D hinge;
    bool         released;

    void Start()
    {
        // The released flag stops a late Start from pinning a car that was already released.
        if (hinge == null && !released)
        {
            // If we can't see the ground, don't hinge.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.up, 100, 1 << LayerMask.NameToLayer("Ground"));
            // Make sure we hit the ground
            if (hit.collider != null)
            {
                // Build a hinge between here and where we hit
                hinge = gameObject.AddComponent<HingeJoint2D>();
                hinge.autoConfigureConnectedAnchor = false;
                // With no connected body, this pins the car to a fixed point one wheel radius plus
                // 0.03 above the ground hit.
                hinge.connectedAnchor = hit.point + new Vector2(0, GetComponent<CircleCollider2D>().radius + 0.03f);
            }
        }
    }

    public void Release()
    {
        released = true;
        // Destroy only takes effect later, so the joint is also disabled to free the car at once.
        Destroy(hinge);
        if (hinge != null)
            hinge.enabled = false;
    }
}
