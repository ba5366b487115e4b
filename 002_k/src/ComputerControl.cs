/*
 * Drives a computer-controlled car. Each Update measures the car's distance to the player's car
 * and its place in the camera view, then releases it to the pool, pauses its physics, or drives
 * it; a driven car steers in the air by levelling to the ground or doing one flip, and jumps when
 * grounded. FixedUpdate fires the gun at the aggro target once the startFiring delay has run out.
 * Setup must run before Update or TriggerBattleEncounter, because it creates the seeded rng that
 * they use and rolls aggressiveness, skill and cleverness. OnEnable resets per-use state so a
 * pooled instance can be reused, and respawns the car on every enable after the first.
 */
using UnityEngine;
using System;

public class ComputerControl : MonoBehaviour
{
  public CarControl car;
  private GunControl gun;
  /// <summary>
  /// Seconds left before another good-spot jump roll; counts down only while grounded.
  /// </summary>
  private float jumpCoolDown;

  private float targetAngle;
  private float currentAngle;
  private float speed;

  /// <summary>
  /// Moves None, MoveUpsideDown, ReturnToNormal, Done; once it leaves None no new flip starts until
  /// OnEnable resets it.
  /// </summary>
  private FlipState flipState = FlipState.None;
  [HideInInspector]
  public float overallDifficulty = 0.98f;
  [HideInInspector]
  public float aggressiveness = 1;
  [HideInInspector]
  public float skill = 1;
  [HideInInspector]
  public float cleverness = 1;

  private System.Random rng;

  // time to start firing at new spot
  private TimedVariable startFiring = new TimedVariable(0.5f);

  /// <summary>
  /// When set, a crash outside the tutorial spawns a coin explosion.
  /// </summary>
  public bool dropsCoins;

  private float difficulty;
  /// <summary>
  /// Keeps Release from returning the object to the pool more than once per activation; OnEnable
  /// clears it.
  /// </summary>
  private bool released;

  private bool firstEnable = true;

  /// <summary>
  /// When set, a car that is ahead of the player and out of view is released rather than paused.
  /// </summary>
  public bool releaseWhenAhead;

  public bool firstBoost = true;

  private void Awake()
  {
    car = GetComponent<CarControl>();
    gun = GetComponentInChildren<GunControl>();
  }

  /// <summary>
  /// Clamps to 0.1..1.9. With the default overallDifficulty of 0.98, rolls of 0.5..1.5 give
  /// 0.49..1.47, so the clamp only matters if overallDifficulty rises above about 1.27 or falls
  /// below 0.2.
  /// </summary>
  private float ClampSetting02(float i)
  {
    if (i < 0.1f)
    {
      return 0.1f;
    }
    if (i > 1.9f)
    {
      return 1.9f;
    }
    return i;
  }

  void Start()
  {
    car.combatTarget.OnCrashEvent += HandleOnCrashEvent;
    // Each aggro trigger restarts the 0.5 s firing delay.
    car.combatTarget.OnAggroTriggerEvent += (GameObject go) =>
    {
      startFiring.Reset();
    };
    gun.colliders = car.colliders;
  }

  private void OnEnable()
  {
    // The first enable skips the respawn; later enables from pool reuse respawn the car.
    if (!firstEnable)
    {
      car.Respawn();
    }
    firstEnable = false;
    released = false;
    gun.SetGunSettings(GunSettings.enemyRaceCarGunSettings);
    gun.isPlayer = false;
    releaseWhenAhead = false;
    startFiring.Reset();
    // Opponent motor speed follows the player's current motor speed, scaled by the CPU multiplier.
    car.motorspeedValue = Game.singleton.playerCar.motorspeedValue * GameValues.CAR_CPU_MOTORSPEED_MULTIPLIER;
    firstBoost = true;
    flipState = FlipState.None;
  }

  public void TriggerBattleEncounter(CarControl enemyCarControl)
  {
    // The roll is 0..10 against a cleverness of 0.1..1.9, about a 1 to 19 percent chance of a jump
    // after 5 to 50 ms.
    float rFloat = rng.NextFloat(0f, 10f);
    if (rFloat < cleverness)
    {
      Utils.DelayedBlock(() =>
      {
        car.jumpInput = true;
      }, rng.NextFloat(0.005f, 0.05f));
    }
  }

  private void HandleOnCrashEvent(DamageSource source)
  {
    if (Game.singleton != null && !Game.singleton.tutorial)
    {
      if (dropsCoins)
      {
        GameObject coinExplosionGO = PoolSystem.resource(Resource.CoinExplosion, new PoolSpawnInfo(car.body.transform));
        CoinExplosion coinExplosion = coinExplosionGO.GetComponent<CoinExplosion>();
        // System.Random.Next excludes its upper bound, so 6 to 12 coins launch at half the car's
        // velocity.
        coinExplosion.SpawnCoins(rng.Next(6, 13), car.body.velocity * 0.5f);
      }
    }
  }

  public void Setup(int seed, float difficulty)
  {
    this.difficulty = difficulty;

    // One seed always gives the same driver, parts and personality, as long as the draws below
    // keep their order.
    rng = new System.Random(seed);
    if (Application.isPlaying)
    {
      // Only opponents with difficulty above 0.5 become aggressive on trigger.
      car.combatTarget.aggroOnTrigger = difficulty > 0.5f;
      car.combatTarget.deaggroOffScreen = true;
      car.driver.sprite = ResourceSystem.randomDriver(rng);
      car.assembler.Randomize(rng, true);
    }

    aggressiveness = ClampSetting02(rng.NextFloat(0.5f, 1.5f) * overallDifficulty);
    skill = ClampSetting02(rng.NextFloat(0.5f, 1.5f) * overallDifficulty);
    cleverness = ClampSetting02(rng.NextFloat(0.5f, 1.5f) * overallDifficulty);
  }

  // needs to be on a jump, about to hit something, and not wall driving
  // check the range to make sure it wont crash on the same peak
  private bool isGoodJumpSpot()
  {

    if (car.wallDriving)
    {
      return false;
    }

    if (speed < 12.5f)
    {
      return false;
    }

    // A diagonal ray up and forward from above the car must hit nothing within 40 units;
    // RaycastHit2D distance is 0 on a miss, so any hit rejects the spot.
    RaycastHit2D hitCheckDistanceLanding = Physics2D.Raycast(car.body.transform.position + car.body.transform.up * 1.5f, 2f * Vector2.right + Vector2.up, 40f, R.Layer.GroundMask);
    if (hitCheckDistanceLanding.distance > 0f)
    {
      return false;
    }

    // Three downward rays start 15 units up, at the car and at 10 and 20 units ahead; if any of
    // them misses, the spot is rejected.
    RaycastHit2D directHit = Physics2D.Raycast((Vector2)car.body.transform.position + Vector2.up * 15f, -Vector2.up, 20, R.Layer.GroundMask);
    RaycastHit2D aheadHit10 = Physics2D.Raycast((Vector2)car.body.transform.position + Vector2.right * 10f + Vector2.up * 15f, -Vector2.up, 20, R.Layer.GroundMask);
    RaycastHit2D aheadHit20 = Physics2D.Raycast((Vector2)car.body.transform.position + Vector2.right * 20f + Vector2.up * 15f, -Vector2.up, 20, R.Layer.GroundMask);

    if (directHit.distance == 0f || aheadHit10.distance == 0f || aheadHit20.distance == 0f)
    {
      return false;
    }

    float angleBetweenDirectHit = MathUtils.Vector2RealAngle(Vector2.up, directHit.normal);
    float angleBetweenAheadHit10 = MathUtils.Vector2RealAngle(Vector2.up, aheadHit10.normal);
    float angleBetweenAheadHit20 = MathUtils.Vector2RealAngle(Vector2.up, aheadHit20.normal);

    // The ground under the car must tilt between 1 and 10 degrees from up, like a ramp, while both
    // points ahead are flat to within 0.1 degree.
    return angleBetweenDirectHit > 1f && angleBetweenDirectHit < 10f && angleBetweenAheadHit10 < 0.1f && angleBetweenAheadHit20 < 0.1f;
  }

  private void Release()
  {
    if (released)
    {
      return;
    }
    released = true;
    PoolSystem.singleton.Release(gameObject);
  }

  void Update()
  {
    // Cached for isGoodJumpSpot and the flip and jump checks.
    speed = car.body.velocity.magnitude;

    if (!Game.singleton.tutorial)
    {
      car.gearTimeProgress = car.gearTime;
    }

    // Positive means this car is ahead of the player's follow target.
    float playerDistance = car.body.transform.position.x - Game.singleton.playerCar.followTarget.position.x;
    Vector3 viewport = Camera.main.WorldToViewportPoint(car.body.transform.position);

    // Viewport x from 0 to 1.5 counts as in view, so the car still counts up to half a screen past
    // the right edge; photo mode always counts.
    bool inCombat = Game.singleton.menuState == MenuState.PhotoMode || (viewport.z > 0f && viewport.x > 0f && viewport.x < 1.5f);

    // More than 30 units behind and out of view: the car goes back to the pool.
    if (playerDistance < -30f && !inCombat)
    {
      Release();
    }
    else if (playerDistance > 0 && !inCombat)
    {
      if (releaseWhenAhead)
      {
        Release();
      }
      else
      {
        // Ahead and out of view without releaseWhenAhead, physics is paused until the car is back
        // in view.
        car.DisablePhysics(true);
      }
    }
    else
    {
      // Between 4 and 8 units ahead the throttle keeps its last value; difficulty above 0.8 always
      // overrides it to full.
      if (playerDistance > 8f)
      {
        car.throttleHold = 0.7f;
      }
      else if (playerDistance < 4f)
      {
        car.throttleHold = 1f;
      }

      if (difficulty > 0.8f)
      {
        car.throttleHold = 1f;
      }

      car.DisablePhysics(false);
      if (firstBoost)
      {
        firstBoost = false;
        // Only on the first driven frame after enabling; example: a motorspeedValue of 4000
        // redirects the car at speed 10.
        car.RedirectVelocityAlongTrackWithSpeed(this.car.motorspeedValue / 400f);
      }
    }

    // A crash always releases the car, whatever the distance checks decided above.
    if (car.combatTarget.crashed)
    {
      Release();
      return;
    }

    if (released || car.physicsDisabled)
    {
      return;
    }

    // Tilt is zeroed every frame; only the airborne branches below set it again.
    car.tiltInput = 0f;
    currentAngle = this.car.body.transform.eulerAngles.z;

    if (!car.isGrounded)
    {
      // The flip holds full tilt of -1, passes to ReturnToNormal once z is between 180 and 220,
      // and to Done once within 45 degrees of level.
      if (flipState == FlipState.MoveUpsideDown || flipState == FlipState.ReturnToNormal)
      {
        car.tiltInput = -1f;
        if (flipState == FlipState.MoveUpsideDown)
        {
          if (car.body.transform.eulerAngles.z > 180f && car.body.transform.eulerAngles.z < 220f)
          {
            flipState = FlipState.ReturnToNormal;
          }
        }
        if (flipState == FlipState.ReturnToNormal)
        {
          if (car.body.transform.eulerAngles.z > 315f || car.body.transform.eulerAngles.z < 45f)
          {
            flipState = FlipState.Done;
          }
        }
      }
      else
      {
        RaycastHit2D hitUpsideDownCheck = Physics2D.Raycast(car.body.transform.position, 1f * Vector2.right - 1.2f * Vector2.up, 100f, R.Layer.GroundMask);
        RaycastHit2D hitCheckDistanceLanding = Physics2D.Raycast(car.body.transform.position, -Vector2.up, 100f, R.Layer.GroundMask);
        // A flip needs no active boost, speed above 5, no earlier flip, more than 10 units of
        // clearance on both rays (a miss reads 0 and fails), and difficulty above 0.7.
        if (
            (car.currentBoostTime <= 0f) &&
            speed > 5f && flipState == FlipState.None && hitUpsideDownCheck.distance > 10f && hitCheckDistanceLanding.distance > 10f && difficulty > 0.7f
        )
        {
          // Either result moves flipState out of None, so only one attempt is made; a cleverness
          // of 1 or more always flips.
          float rFloat = rng.NextFloat(0f, 1f);
          if (rFloat < cleverness)
          {
            flipState = FlipState.MoveUpsideDown;
          }
          else
          {
            flipState = FlipState.Done;
          }
        }
        else
        {
          RaycastHit2D hitLeftCheck = Physics2D.Raycast(car.body.transform.position - Vector3.right * 0.5f, -Vector2.up, 20f, R.Layer.GroundMask);
          RaycastHit2D hitRightCheck = Physics2D.Raycast(car.body.transform.position + Vector3.right * 0.5f, -Vector2.up, 20f, R.Layer.GroundMask);

          float dif = hitRightCheck.distance - hitLeftCheck.distance;

          // When the right ground point lies 10 or more units farther down, as at a drop, no tilt
          // correction is applied.
          if (dif < 10f)
          {
            if (hitLeftCheck.distance == 0f || hitRightCheck.distance == 0f)
            {
              targetAngle = 0f;
            }
            else
            {
              // The target is the ground slope plus a nose-up offset of 5 * (2 - skill): 5 degrees
              // at skill 1 and 0.5 degrees at skill 1.9.
              targetAngle = Mathf.Repeat(MathUtils.Vector2RealAngle(Vector2.right, hitRightCheck.point - hitLeftCheck.point), 360f) + 5f * (2f - skill);
            }

            // Wraps the error into -180..180. Example: target 10 and current 350 give Repeat(-340)
            // = 20, and a tilt of -0.05 * 20 = -1.
            float diff = Mathf.Repeat(targetAngle - currentAngle, 360f);
            if (diff > 180f)
            {
              diff -= 360f;
            }
            float targetAmount = Mathf.Clamp(-0.05f * diff, -1f, 1f);
            // tiltInput was zeroed above, so this sets it to 0.9 of the target amount.
            car.tiltInput = Mathf.Lerp(car.tiltInput, targetAmount, 0.9f);
          }
        }
      }
    }
    else
    {
      bool doJump = false;

      // Each time a good spot appears with the cooldown expired, a new cooldown of 2.5 to 5 s
      // starts and a 0..10 roll against aggressiveness decides the jump.
      if (isGoodJumpSpot() && jumpCoolDown <= 0 && speed > 12.5f)
      {
        jumpCoolDown = rng.NextFloat(2.5f, 5f);
        float roll = rng.NextFloat(0f, 10f);
        if (roll < aggressiveness)
        {
          doJump = true;
        }
      }
      jumpCoolDown -= Time.deltaTime;

      // An obstacle along the velocity closer than the current speed, about one second of travel,
      // forces a jump whatever the cooldown.
      RaycastHit2D checkForObstacle = Physics2D.Raycast(car.body.transform.position, car.body.velocity, 40f, R.Layer.ObstacleMask);
      if (checkForObstacle.distance > 0 && checkForObstacle.distance < speed)
      {
        doJump = true;
      }

      if (doJump)
      {
        car.jumpInput = true;
      }
    }
  }

  void FixedUpdate()
  {
    // The firing delay only counts down while aggro, and shooting stops when the target is within
    // 2 units.
    if (car.combatTarget.aggro)
    {
      startFiring.Step(Time.fixedDeltaTime);
    }
    if (car.combatTarget.aggro && startFiring.finished)
    {
      gun.locationSet = true;
      gun.fireLocation = car.combatTarget.aggroTarget.position;
      if (Vector2.Distance(gun.fireLocation, car.position) < 2f)
      {
        gun.fireInput = false;
      }
      else
      {
        gun.fireInput = true;
      }
    }
    else
    {
      gun.fireInput = false;
    }
  }

  /// <summary>
  /// Steps of the single mid-air flip a computer car may attempt per activation.
  /// </summary>
  enum FlipState
  {
    None,
    MoveUpsideDown,
    ReturnToNormal,
    Done
  }
}
