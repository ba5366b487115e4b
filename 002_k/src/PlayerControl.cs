/*
 * Turns touch input into the player car's controls and answers car events with sound, camera
 * shake, splash text and haptics. When no touch is held, Update levels the car in the air by
 * itself; a touch outside battle jumps and tilts backward, and a touch in battle aims and fires
 * the gun at the touched point. FixedUpdate eases the tilt once tiltEaseTimeShould is set. Battle
 * enter and leave events from the battle system control short windows of changed input handling.
 * SetupCar, run from Start, builds the car from the stored CarSetup and derives motor speed,
 * health and tilt speed from the clamped bonus totals.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using HedgehogTeam.EasyTouch;

[RequireComponent(typeof(CarControl))]
public class PlayerControl : MonoBehaviour
{
  private CarControl car;
  private GunControl gun;
  public BobbleHeads bobbleHead;
  /// <summary>
  /// While true, FixedUpdate eases the tilt; ResetTiltEasing clears it.
  /// </summary>
  public bool tiltEaseTimeShould;
  public AudioSource audioSource;

  /// <summary>
  /// While true, touch handling is skipped until the 0.2 s leave-battle timer fires.
  /// </summary>
  private bool controlsOnCooldown;

  // easing variables
  private TimedVariable tiltEaseTimedVariable = new TimedVariable(0.3f);
  private TimedVariable tiltEaseJumpedTimedVariable = new TimedVariable(0.3f);
  /// <summary>
  /// Measures how long the current touch has been held; the 0.15 s progress ramps the tilt up.
  /// </summary>
  private TimedVariable tapMeasureTimedVariable = new TimedVariable(0.15f);
  private TimedVariable leaveBattleControlsCooldownTimedVariable = new TimedVariable(0.2f);

  /// <summary>
  /// True while the player is not holding a touch, so automatic levelling runs in the air.
  /// </summary>
  private bool aiShouldTilt = true;

  public bool initialBoost;
  public bool jumpEnabled;
  public bool tiltEnabled;
  public bool updateDisabled;
  public LayerMask autoTiltLayerMask;

  /// <summary>
  /// The first two landings never redirect velocity.
  /// </summary>
  private int skipRedirectCount = 2;
  /// <summary>
  /// Counts down five Updates after entering battle; until it reaches 0, touches still jump and
  /// tilt instead of firing.
  /// </summary>
  private int justEnteredBattle;

  /// <summary>
  /// Set when the car survives a ground hit, so the next landing redirects even without a speed
  /// change.
  /// </summary>
  private bool nextForcedRedirect;
  public bool disabledRedirect;

  void Awake()
  {
    car = GetComponent<CarControl>();
    gun = GetComponentInChildren<GunControl>();

    tiltEaseTimedVariable.triggerAction = ResetTiltEasing;
    leaveBattleControlsCooldownTimedVariable.triggerAction = () =>
    {
      controlsOnCooldown = false;
    };

    if (Game.singleton != null)
    {
      Game.battleSystem.OnEnterBattleEvent += () =>
      {
        // Entering battle clears any leave-battle cooldown and starts the five-frame window.
        justEnteredBattle = 5;
        controlsOnCooldown = false;
      };

      Game.battleSystem.OnLeaveBattleEvent += () =>
      {
        leaveBattleControlsCooldownTimedVariable.Reset();
        controlsOnCooldown = true;
      };
    }
  }


  void Start()
  {
    car.OnLandEvent += OnLand;
    car.OnGainFlipEvent += OnGainFlip;
    car.OnBoostEvent += OnBoost;
    car.OnJumpEvent += OnJump;
    car.combatTarget.OnCrashEvent += OnCrash;
    car.combatTarget.OnDamageEvent += OnDamage;

    SetupCar();
  }

  private void OnEnable()
  {
    gun.SetGunSettings(GunSettings.pistolGunSettings);
    gun.isPlayer = true;
  }

  private void OnDamage(int damage, int remainingHealth, DamageSource source)
  {
    if (source == DamageSource.Ground)
    {
      // Ground hits shake harder, and play a sound and force a redirect only if the car survives.
      Shakr.Shake(0.02f, 0.3f, 5, 0.02f);
      if (remainingHealth > 0)
      {
        audioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        audioSource.PlayOneShot(ResourceSystem.singleton.carHitGround);
        nextForcedRedirect = true;
      }
    }
    else
    {
      Shakr.Shake(0.01f, 0.15f, 5, 0.01f);
    }
  }

  void Update()
  {
    if (updateDisabled)
    {
      return;
    }

    // Sets the achievement once twice the speed reaches 88.
    if ((car.body.velocity.magnitude * 2f) >= 88 && !UserData.ReachFastSpeedAchievement)
    {
      UserData.ReachFastSpeedAchievement = true;
    }

    if (Game.singleton.menuState == MenuState.CheckPoint)
    {
      // At a checkpoint, automatic levelling always takes over again.
      aiShouldTilt = true;
    }

    if (aiShouldTilt && !car.isGrounded)
    {
      float targetAngle = 0f;
      float currentAngle = car.body.transform.eulerAngles.z;

      // Two rays 1 unit apart point down and forward; their hit points give the ground slope, the
      // target adds 5 degrees nose-up, and a miss by either ray targets level.
      RaycastHit2D frontHit = Physics2D.Raycast(car.body.transform.position + Vector3.right * 0.5f, new Vector2(0.5f, -1f), 20, autoTiltLayerMask);
      RaycastHit2D rearHit = Physics2D.Raycast(car.body.transform.position - Vector3.right * 0.5f, new Vector2(0.5f, -1f), 20, autoTiltLayerMask);
      if (rearHit.distance == 0f || frontHit.distance == 0f)
      {
        targetAngle = 0f;
      }
      else
      {
        targetAngle = Mathf.Repeat(MathUtils.Vector2RealAngle(Vector2.right, frontHit.point - rearHit.point), 360f) + 5f;
      }

      // Wraps the error into -180..180, so the car turns the short way round.
      float diff = Mathf.Repeat(targetAngle - currentAngle, 360f);
      if (diff > 180f)
      {
        diff -= 360f;
      }
      float targetAmount = Mathf.Clamp(-0.05f * diff, -1f, 1f);

      if (!tapMeasureTimedVariable.finished)
      {
        tapMeasureTimedVariable.Step(Time.deltaTime);
      }
      // Within 15 degrees, control passes to the FixedUpdate easing; otherwise tilt ramps
      // quadratically toward half the target amount.
      if (Mathf.Abs(diff) < 15)
      {
        tiltEaseTimeShould = true;
      }
      else
      {
        car.tiltInput = TweenFunc.easeInQuad(0, targetAmount * 0.5f, tapMeasureTimedVariable.progress);
      }
    }
    else if (tiltEnabled)
    {
      // With tilt enabled, holding a touch or being grounded cancels any easing in progress.
      ResetTiltEasing();
    }

    if (Game.singleton.menuState == MenuState.Game || Game.singleton.menuState == MenuState.Start)
    {
      Gesture gesture = EasyTouch.current;
      // Touches over the GUI return early, which also skips the grounded tilt reset and the battle
      // counter below.
      if (gesture.isOverGui)
      {
        return;
      }
      if (controlsOnCooldown)
      {
        // The cooldown timer advances only here, so it stalls outside Game and Start states and
        // while over the GUI.
        leaveBattleControlsCooldownTimedVariable.Step(Time.deltaTime);
        return;
      }

      if (Game.battleSystem.inBattle && justEnteredBattle == 0)
      {

        // In battle, jumping is suppressed and levelling stays on while a touch start aims the
        // gun.
        car.jumpInput = false;
        aiShouldTilt = true;
        if (gesture.type == EasyTouch.EvtType.On_TouchStart)
        {
          // The camera-to-car z distance makes ScreenToWorldPoint land in the car's plane.
          float depth = car.body.transform.position.z - Camera.main.transform.position.z;
          gun.fireLocation = Camera.main.ScreenToWorldPoint(new Vector3(gesture.startPosition.x, gesture.startPosition.y, depth));
          gun.locationSet = true;
          gun.fireInput = true;
        }
        if (gesture.type == EasyTouch.EvtType.On_TouchUp)
        {
          gun.fireInput = false;
        }
      }
      else
      {
        // A touch start jumps if enabled, restarts the hold timer and turns levelling off.
        if (gesture.type == EasyTouch.EvtType.On_TouchStart)
        {
          if (jumpEnabled)
          {
            ResetTiltEasing();
            car.jumpInput = true;
          }
          tapMeasureTimedVariable.Reset();
          aiShouldTilt = false;
        }

        if (gesture.type == EasyTouch.EvtType.On_TouchDown)
        {
          aiShouldTilt = false;
          if (tiltEnabled)
          {
            if (!tapMeasureTimedVariable.finished)
            {
              tapMeasureTimedVariable.Step(Time.deltaTime);
            }
            // Holding ramps the tilt from 0 to full -1 over the 0.15 s hold timer.
            car.tiltInput = TweenFunc.easeInQuad(0, -1, tapMeasureTimedVariable.progress);
          }
        }

        if (gesture.type == EasyTouch.EvtType.On_TouchUp)
        {
          TouchUp();
        }
      }
    }

    // Being grounded always zeroes the tilt, overriding everything above.
    if (car.isGrounded)
    {
      car.tiltInput = 0f;
    }

    // With tilt disabled, an airborne car always eases its tilt.
    if (!tiltEnabled && !car.isGrounded)
    {
      tiltEaseTimeShould = true;
    }

    // Decremented once per Update that gets this far, so the battle window lasts five such frames.
    if (justEnteredBattle > 0)
    {
      justEnteredBattle--;
    }
  }

  /// <summary>
  /// Ends the jump and hands the tilt back to automatic levelling.
  /// </summary>
  public void TouchUp()
  {
    car.jumpInput = false;
    aiShouldTilt = true;
  }

  private void ResetTiltEasing()
  {
    tiltEaseTimeShould = false;
    tiltEaseTimedVariable.Reset();
    tiltEaseJumpedTimedVariable.Reset();
  }

  void FixedUpdate()
  {
    if (tiltEaseTimeShould)
    {
      // Eases from the current tilt toward 0.1 over the 0.3 s timer; when it fires,
      // ResetTiltEasing stops the easing.
      car.tiltInput = TweenFunc.easeInSine(car.tiltInput, 0.1f, tiltEaseTimedVariable.progress);
      tiltEaseTimedVariable.Step(Time.fixedDeltaTime);
    }
  }

  void OnCrash(DamageSource source)
  {
    Shakr.Shake(0.3f, 0.3f, 2, 0.05f);
  }

  void OnBoost(int boostLevel, bool frontFlip, bool freeBoost)
  {
    // Free boosts show no text, and only level 1 passes true to SplashText.
    if (!freeBoost)
    {
      if (boostLevel == 1)
      {
        SplashLabel.SplashText(Localisation.StringForKey(LocaleKey.SplashLabelBoostLevel1), true);
      }
      else if (boostLevel == 2)
      {
        SplashLabel.SplashText(Localisation.StringForKey(LocaleKey.SplashLabelBoostLevel2), false);
      }
      else if (boostLevel == 3)
      {
        SplashLabel.SplashText(Localisation.StringForKey(LocaleKey.SplashLabelBoostLevel3), false);
      }
    }
  }

  /// <summary>
  /// Landings skip the velocity redirect for one second.
  /// </summary>
  public void TempDisableRedirect()
  {
    disabledRedirect = true;
    Utils.DelayedBlock(() => disabledRedirect = false, 1f);
  }

  public void SetupCar()
  {
    // Linear scaling by the bonus. Example: start 10, final 20, MAX_UPGRADE 5 and bonus 2 give 10
    // + 2 * (10 / 5) = 14; a negative bonus falls below the start.
    car.motorspeedValue = GameValues.CAR_MOTOR_START_SPEED + CarSetup.totalBonusSpeed() * ((GameValues.CAR_MOTOR_FINAL_SPEED - GameValues.CAR_MOTOR_START_SPEED) / GameValues.MAX_UPGRADE);
    car.combatTarget.initialHealth = GameValues.PLAYER_HEALTH + CarSetup.totalBonusArmor() * ((GameValues.PLAYER_HEALTH_MAX - GameValues.PLAYER_HEALTH) / GameValues.MAX_UPGRADE);
    // Called after initialHealth changes, so the car begins at the new maximum.
    car.combatTarget.RestoreHealth();
    car.tiltSpeed = GameValues.CAR_TILTSPEED + CarSetup.totalBonusFlip() * ((GameValues.CAR_TILTSPEED_FINAL - GameValues.CAR_TILTSPEED) / GameValues.MAX_UPGRADE);
    car.driver.sprite = Resources.Load<Sprite>(Unlocked.UnlockedPartForId(PartType.Character, UserData.CarSetup.characterId).partData.imagePath);
    car.assembler.SprayPaintId(UserData.CarSetup.paintId);
    // Each part comes from a factory that instantiates its unlocked prefab; back, front and middle
    // also get their decoration data, while the wheel passes true and no decoration.
    car.assembler.SetPart(PartType.Back, () =>
    {
      return Instantiate(Resources.Load<GameObject>(Unlocked.UnlockedPartForId(PartType.Back, UserData.CarSetup.backId).partData.prefabPath));
    }, false, Unlocked.UnlockedPartForId(PartType.Decoration, UserData.CarSetup.backDecorationId).partData);
    car.assembler.SetPart(PartType.Front, () =>
    {
      return Instantiate(Resources.Load<GameObject>(Unlocked.UnlockedPartForId(PartType.Front, UserData.CarSetup.frontId).partData.prefabPath));
    }, false, Unlocked.UnlockedPartForId(PartType.Decoration, UserData.CarSetup.frontDecorationId).partData);
    car.assembler.SetPart(PartType.Middle, () =>
    {
      return Instantiate(Resources.Load<GameObject>(Unlocked.UnlockedPartForId(PartType.Middle, UserData.CarSetup.midId).partData.prefabPath));
    }, false, Unlocked.UnlockedPartForId(PartType.Decoration, UserData.CarSetup.midDecorationId).partData);
    car.assembler.SetPart(PartType.Wheel, () =>
    {
      return Instantiate(Resources.Load<GameObject>(Unlocked.UnlockedPartForId(PartType.Wheel, UserData.CarSetup.wheelId).partData.prefabPath));
    }, true);
    car.Sort();
    // The collider list goes to the gun only after every part is assembled and sorted.
    gun.colliders = car.colliders;
  }

  void OnJump()
  {
    audioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
    audioSource.PlayOneShot(ResourceSystem.singleton.carJumpClip);
  }

  void OnLand(Vector2 preLandVelocity)
  {
    bobbleHead.Bobble();
    audioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
    audioSource.PlayOneShot(ResourceSystem.singleton.carLandClip);

    // Redirects along the track at the pre-landing speed when speed changed by more than 0.2 or a
    // redirect was forced; the skip count drops on every landing, even while disabled.
    if (!disabledRedirect && skipRedirectCount <= 0)
    {
      float speedChange = Mathf.Abs(preLandVelocity.magnitude - car.body.velocity.magnitude);
      if (speedChange > 0.2f || nextForcedRedirect)
      {
        nextForcedRedirect = false;
        car.RedirectVelocityAlongTrackWithSpeed(preLandVelocity.magnitude);
      }
    }
    skipRedirectCount--;

    Shakr.Shake(0.01f, 0.15f, 5, 0.01f);
    car.tiltInput = 0f;
    // The first landing after initialBoost is set gives a level 2 boost that is not free.
    if (initialBoost)
    {
      initialBoost = false;
      car.Boost(2, false);
    }

    iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
  }

  void OnGainFlip(int flipCount)
  {
    // Haptic strength grows with flip count; counts above 3 give none.
    switch (flipCount)
    {
      case 1:
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        break;
      case 2:
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactMedium);
        break;
      case 3:
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactHeavy);
        break;
    }
  }

}
