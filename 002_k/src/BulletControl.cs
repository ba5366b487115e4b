/*
 * Moves a pooled projectile at a constant speed along its right axis, applies damage on its first
 * collision and returns itself to the pool. OnEnable arms a five-second timeout and restores
 * visibility and physics, which Remove switches off. willBeRemoved makes sure that release happens
 * only once and that no hit counts after removal has begun.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour
{
    /// <summary>
    /// These values are not serialized; the spawner assigns them each time the bullet leaves the
    /// pool.
    /// </summary>
    [System.NonSerialized]
    public float speed;
    [System.NonSerialized]
    public int damage;

    public Resource projectile;

    [System.NonSerialized]
    public bool willBeRemoved;

    public Rigidbody2D body;
    public SpriteRenderer spriteRenderer;
    public TrailRenderer trail;

    void OnDisable()
    {
        // Cancels the pending timeout so that it cannot fire on a later reuse of the instance.
        CancelInvoke();
    }

    void OnEnable()
    {
        Invoke("Remove", 5f);
        willBeRemoved = false;
        spriteRenderer.enabled = true;
        body.simulated = true;
    }

    void FixedUpdate()
    {
        // Resetting the velocity every physics step keeps the speed constant along the current
        // facing.
        body.velocity = speed * transform.right;
    }

    void Remove()
    {
        spriteRenderer.enabled = false;
        body.simulated = false;

        if (!willBeRemoved)
        {
            willBeRemoved = true;

            if (trail != null)
            {

                // Waits out the trail. For example, a 0.2 second trail releases the bullet after 1
                // second.
                PoolSystem.singleton.Release(gameObject, trail.time * 5f);
            }
            else
            {
                PoolSystem.singleton.Release(gameObject, 0.5f);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (willBeRemoved)
        {
            return;
        }

        // CPU cars whose target ends up crashed go to the battle system. Player cars are only
        // damaged here.
        if (LayerMaskExtensions.IsInLayerMask(R.Layer.CarMask, other.gameObject))
        {
            var car = other.gameObject.GetComponentInParent<CarControl>();
            car.combatTarget.Damage(damage, DamageSource.Bullet);
            if (car.combatTarget.crashed && car.isCPU)
            {
                Game.battleSystem.Kill(car);
            }
        }
        else if (LayerMaskExtensions.IsInLayerMask(R.Layer.CombatTargetColliderMask, other.gameObject))
        {
            var combatTarget = other.gameObject.GetComponentInParent<CombatTarget>();
            combatTarget.Damage(damage, DamageSource.Bullet);
        }
        else
        {
            // Only surfaces that take no damage get the OnImpact hook and the impact effect.
            OnImpact(other.gameObject);
            ResourceSystem.singleton.bulletImpact.Show(other);
        }

        Remove();
    }

    public virtual void OnImpact(GameObject other) { }
}
