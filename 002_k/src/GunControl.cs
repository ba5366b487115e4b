using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Aims at fireLocation, limits fire rate by gunSettings, and spawns pooled bullets with effects.
/// </summary>
public class GunControl : MonoBehaviour
{
    public GameObject gunAnchor;
    public GameObject gunGraphic;
    public GameObject bulletSpawnPoint;
    public ParticleSystem shellCasingLauncher;

    public AudioSource audioSource;

    public float gunAccuracyOffset;

    public delegate void OnFireProjectile(BulletControl projectile);
    public event OnFireProjectile OnFireProjectileEvent;

    bool waitingForRelease;
    float lastFireTime;

    GunSettings gunSettings;

    [System.NonSerialized]
    public bool fireInput;

    public bool locationSet;
    public Vector2 fireLocation;

    public Collider2D[] colliders;

    public bool isPlayer;

    Vector2 vectorToTarget;
    float angle;

    void Start()
    {
        // Backdates the last shot by one interval so the first press fires at once. Example: 10
        // bullets per second backdates by 0.1 s. SetGunSettings must run before Start; a default
        // struct has a rate of zero.
        lastFireTime = Time.time - (1f / gunSettings.bulletsPerSecond);
    }

    void Update()
    {
        // A target is used once: the gun aims at it this frame, then waits for a new one.
        if (locationSet)
        {
            vectorToTarget = (fireLocation - (Vector2)gunAnchor.transform.position);
            // Degrees from +x around z. Example: a target straight above gives 90.
            angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
            gunAnchor.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            locationSet = false;
        }

        if (fireInput)
        {
            // Fires once more than 1/bulletsPerSecond seconds have passed, or at any time when
            // canRepressAsFastAsYouWant is set. Example: at 10 per second a shot needs over 0.1 s
            // since the last one.
            if (Time.time - lastFireTime > (1f / gunSettings.bulletsPerSecond) || gunSettings.canRepressAsFastAsYouWant)
            {
                // requiresRepress gives one shot per press. waitingForRelease stays set until
                // fireInput goes false.
                if (gunSettings.requiresRepress == true && waitingForRelease == false)
                {
                    waitingForRelease = true;
                    Fire();
                }
                if (gunSettings.requiresRepress == false)
                {
                    Fire();
                }
            }
        }
        if (!fireInput)
        {
            waitingForRelease = false;
        }
    }

    public void SetGunSettings(GunSettings settings)
    {
        gunSettings = settings;
        // canRepressAsFastAsYouWant skips the rate limit, so it is allowed only with
        // requiresRepress, which still caps fire at one shot per press.
        if (gunSettings.canRepressAsFastAsYouWant && !gunSettings.requiresRepress)
        {
            throw (new System.Exception("Do not use canRepressAsFastAsYouWant without requiresRepress!!"));
        }
    }

    /* Defines the muzzle flash being shown. */
    public virtual void ShowMuzzleFlash()
    {
        /* Show muzzle flash */
        var go = PoolSystem.resource(Resource.MuzzleFlash);
        // Parented to the graphic so the flash follows recoil; scale is reset for reuse from the
        // pool.
        go.transform.SetParent(gunGraphic.transform);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.transform.position = bulletSpawnPoint.transform.position;
    }

    /* Defines the physical bullet being thrown from the muzzle of the gun. */
    public virtual void SpawnBullet()
    {
        var bulletObject = PoolSystem.resource(gunSettings.projectile, new PoolSpawnInfo(bulletSpawnPoint.transform));
        var bullet = bulletObject.GetComponent<BulletControl>();

        var bulletCollider = bullet.GetComponent<Collider2D>();

        // Stops the new bullet from colliding with the colliders in colliders.
        for (var i = 0; i < colliders.Length; i++)
        {
            Physics2D.IgnoreCollision(bulletCollider, colliders[i], true);
        }

        // Set after spawning; OnEnable leaves these fields alone, and listeners below see the
        // final values.
        bullet.damage = gunSettings.damagePerBullet;
        bullet.speed = gunSettings.bulletSpeed;

        if (OnFireProjectileEvent != null)
        {
            OnFireProjectileEvent(bullet);
        }
    }

    /* Defines what happens when firing in terms of recoil. */
    public virtual void ShowRecoil()
    {
        /* Apply some recoil if we're running slow-motion */
        if (Time.timeScale < 1f)
        {
            // Stops a running kick and resets the graphic so rapid shots each start from rest.
            LeanTween.cancel(gunGraphic);

            // Set the recoil start and stop
            gunGraphic.transform.localPosition = Vector3.zero;

            // Translate the gun for recoil frame
            LeanTween.moveLocalX(gunGraphic, -0.2f, 0.03f).setEase(LeanTweenType.easeOutQuad);

            // Translate the gun back
            LeanTween.moveLocalX(gunGraphic, 0f, 0.03f).setEase(LeanTweenType.easeInQuad).setDelay(0.03f);
        }

        if (Time.timeScale == 1f)
        {
            LeanTween.cancel(gunGraphic);

            // Set the recoil start and stop
            gunGraphic.transform.localPosition = Vector3.zero;

            // Translate the gun for recoil frame
            LeanTween.moveLocalX(gunGraphic, -0.1f, 0.1f).setEase(LeanTweenType.easeOutQuad);

            // Translate the gun back
            LeanTween.moveLocalX(gunGraphic, 0f, 0.1f).setEase(LeanTweenType.easeInQuad).setDelay(0.1f);
        }

        // Light haptic feedback on every shot, whatever the time scale.
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
    }

    public virtual void OnFired() { }

    /// <summary>
    /// lastFireTime is stamped before spawning, so the rate check in Update measures from this
    /// call.
    /// </summary>
    void Fire()
    {
        if (shellCasingLauncher != null)
        {
            shellCasingLauncher.Emit(1);
        }

        audioSource.PlayOneShot(ResourceSystem.singleton.gunShotClip);
        lastFireTime = Time.time;

        if (gunGraphic != null)
        {
            ShowMuzzleFlash();
            ShowRecoil();
        }

        SpawnBullet();

        if (isPlayer)
        {
            // Only the player's gun shakes the screen.
            Shakr.Shake(.05f, .1f, 5f, 0.2f);
        }

        OnFired();
    }
}

/* A data transfer object describing the gun in terms of projectile, damage, fire rate, shake, etc. */
public struct GunSettings
{
    /* The projectile resource this gun fires. */
    public Resource projectile;

    /* Damage field. */
    public int damagePerBullet;

    /* Relates to the fire rate of the gun. */
    public float bulletsPerSecond;

    /* Prevents the gun from firing bullets automatically. */
    public bool requiresRepress;

    /* What it says basically. Allows weapons to fire in quick succession. */
    public bool canRepressAsFastAsYouWant;

    /* The movement speed of the bullet. */
    public float bulletSpeed;

    /* The shake strength of the gun. This will be applied universally despite the actual graphic of the gun. */
    public float shakeStrength;

    /* The duration of the shake of the gun. Abstraction of the guns generated shake. */
    public float shakeDuration;

    public GunSettings(Resource projectile, int damagePerBullet, float bulletsPerSecond, bool requiresRepress, bool canRepressAsFastAsYouWant, float bulletSpeed, float shakeStrength, float shakeDuration)
    {
        this.projectile = projectile;
        this.damagePerBullet = damagePerBullet;
        this.bulletsPerSecond = bulletsPerSecond;
        this.requiresRepress = requiresRepress;
        this.canRepressAsFastAsYouWant = canRepressAsFastAsYouWant;
        this.bulletSpeed = bulletSpeed;
        this.shakeStrength = shakeStrength;
        this.shakeDuration = shakeDuration;
    }
    /// <summary>
    /// One shot per press with no rate limit.
    /// </summary>
    public static readonly GunSettings assassin = new GunSettings(Resource.EnemyBullet, 10, 1f, true, true, 20f, 0.01f, 0.1f);

    /// <summary>
    /// Fires while held, one shot every 0.1 s.
    /// </summary>
    public static readonly GunSettings machineGunSettings = new GunSettings(Resource.Bullet, 10, 10f, false, false, 60f, 0.05f, 0.1f);
    public static readonly GunSettings pistolGunSettings = new GunSettings(Resource.Bullet, 100, 1f, true, true, 60f, 0.05f, 0.1f);

    /// <summary>
    /// Fires while held, one shot every 5 s.
    /// </summary>
    public static readonly GunSettings enemyRaceCarGunSettings = new GunSettings(Resource.Bullet, 10, 0.2f, false, false, 60f, 0.05f, 0.1f);

    /// <summary>
    /// One shot per press, and at most one every 5 s.
    /// </summary>
    public static readonly GunSettings phoenixBossGunSettings = new GunSettings(Resource.Rocket, 120, 0.2f, true, false, 0f, 0.05f, 0.1f);

}
