using UnityEngine;

/// <summary>
/// The physics car: a body carrying two wheels on WheelJoint2D motors. While motorEnabled the
/// motors drive the car to the right; a boost raises their speed for a while, a jump pushes the car
/// off the ground, tilt turns it in the air, and each full turn in the air is a flip that boosts on
/// landing. The same car serves the player (Game.playerCar), the rivals (ComputerControl) and the
/// ghost (CarRecorder), and tells which it is by itself.
/// </summary>
public class CarControl : MonoBehaviour {
	/// <summary>
	/// Rim speed in units a second for each unit of motorspeedValue: the start value 9000 drives at
	/// 22.5, the speed ComputerControl's first push along the track also uses.
	/// </summary>
	const float MOTOR_TO_SPEED = 1f / 400f;
	const float MOTOR_TORQUE = 6000f;
	const float BOOST_TIME = 1.5f;
	/// <summary>
	/// Longer than this in the air makes the next touch of the ground a landing, so small bumps
	/// land nothing.
	/// </summary>
	const float AIR_TIME_TO_LAND = 0.2f;
	/// <summary>
	/// A turn short of a full one by up to this many degrees still counts as a flip.
	/// </summary>
	const float FLIP_TOLERANCE = 30f;
	const float FLING_SPEED = 40f;

	public delegate void OnLand(Vector2 velocity);
	public event OnLand OnLandEvent;
	public delegate void OnGainFlip(int flipCount);
	public event OnGainFlip OnGainFlipEvent;
	public delegate void OnBoost(int level, bool frontFlip, bool freeBoost);
	public event OnBoost OnBoostEvent;
	public delegate void OnJump();
	public event OnJump OnJumpEvent;

	public Rigidbody2D body;
	/// <summary>
	/// The point the camera and the track generator follow: the body.
	/// </summary>
	public Transform followTarget;
	/// <summary>
	/// When set, the car drives up to this point's x and stops there (a checkpoint's stop).
	/// </summary>
	public Transform targetTransform;
	public CombatTarget combatTarget;
	public SpriteRenderer driver;
	public Assembler assembler;
	public Collider2D[] colliders;
	/// <summary>
	/// The wheel parts on show; each turns with the physical wheel its joint carries.
	/// </summary>
	public GameObject frontWheel;
	public GameObject backWheel;
	public WheelJoint2D frontWheelJoint;
	public WheelJoint2D backWheelJoint;
	public CrashCheck crashCheck;
	public AudioSource engineSource;
	public SpriteRenderer[] bloodArray;
	public bool breaksRock;

	public float motorspeedValue;
	public bool motorEnabled = true;
	/// <summary>
	/// Share of the motor speed used, 0..1.
	/// </summary>
	public float throttleHold = 1;
	/// <summary>
	/// The motor speeds up from half to full over gearTime seconds of driving.
	/// </summary>
	public float gearTime = 2;
	public float gearTimeProgress;
	public float currentBoostTime;
	public float tiltSpeed;
	/// <summary>
	/// -1..1 in the air: -1 turns the car nose up (counter-clockwise) at tiltSpeed degrees a second.
	/// The turn grows with the square of the input, so a slight input only steadies the car.
	/// </summary>
	public float tiltInput;
	/// <summary>
	/// Asks for one jump; the car takes it at its first step on the ground.
	/// </summary>
	public bool jumpInput;

	GroundHitCheck frontGround;
	GroundHitCheck rearGround;
	float boostMultiplier = 1;
	float airTime;
	bool inAir;
	float takeoffRotation;
	int flips;
	bool physicsOff;
	Vector2 parkedVelocity;
	Transform flingTarget;

	public Vector2 position { get { return body.position; } }
	public Quaternion rotation { get { return body.transform.rotation; } }
	public bool physicsDisabled { get { return physicsOff; } }

	/// <summary>
	/// The player's car is the one the Game drives; every other car (rival, ghost) counts as CPU.
	/// </summary>
	public bool isPlayer { get { return Game.singleton != null && Game.singleton.playerCar == this; } }
	public bool isCPU { get { return !isPlayer; } }

	/// <summary>
	/// True while either wheel's GroundHitCheck finds the ground under it.
	/// </summary>
	public bool isGrounded { get { return frontGround.isGrounded || rearGround.isGrounded; } }

	/// <summary>
	/// On the ground with the roof turned more than 60° from up: driving a wall or a loop.
	/// </summary>
	public bool wallDriving { get { return isGrounded && body.transform.up.y < 0.5f; } }

	/// <summary>
	/// Callers set this to stop the stuck boost; CrashCheck reads it as timedCrashEnabled.
	/// </summary>
	public bool timedCrashDisableOverride {
		set { crashCheck.timedCrashEnabled = !value; }
	}

	void Awake() {
		frontGround = frontWheelJoint.connectedBody.GetComponent<GroundHitCheck>();
		rearGround = backWheelJoint.connectedBody.GetComponent<GroundHitCheck>();
	}

	void FixedUpdate() {
		if (physicsOff) {
			return;
		}
		float dt = Time.fixedDeltaTime;
		bool grounded = isGrounded;

		if (grounded) {
			airTime = 0;
			takeoffRotation = body.rotation;
		} else {
			airTime += dt;
			if (airTime > AIR_TIME_TO_LAND) {
				inAir = true;
			}
		}

		if (currentBoostTime > 0) {
			currentBoostTime -= dt;
		}
		gearTimeProgress = motorEnabled ? Mathf.Min(gearTimeProgress + dt, gearTime) : 0;
		Drive();

		if (jumpInput && grounded) {
			jumpInput = false;
			Jump();
		}

		if (!grounded) {
			if (Mathf.Abs(tiltInput) > 0.01f) {
				body.angularVelocity = -tiltInput * Mathf.Abs(tiltInput) * tiltSpeed;
			}
			CountFlips();
		}

		if (flingTarget != null) {
			Vector2 toTarget = (Vector2)flingTarget.position - body.position;
			body.velocity = Vector2.Lerp(body.velocity, toTarget.normalized * FLING_SPEED, 0.2f);
		}
	}

	float TopSpeed() {
		return motorspeedValue * MOTOR_TO_SPEED * throttleHold;
	}

	void Drive() {
		float gear = gearTime > 0 ? Mathf.Lerp(0.5f, 1f, gearTimeProgress / gearTime) : 1;
		float speed = TopSpeed() * gear * (currentBoostTime > 0 ? boostMultiplier : 1);
		if (targetTransform != null) {
			// Slows down on the way in and holds the car once it is there, however fast it came in.
			speed = Mathf.Clamp((targetTransform.position.x - body.position.x) * 1.5f, 0, speed);
			body.velocity = new Vector2(Mathf.Min(body.velocity.x, speed), body.velocity.y);
		}
		SetMotor(frontWheelJoint, speed);
		SetMotor(backWheelJoint, speed);
	}

	void SetMotor(WheelJoint2D joint, float speed) {
		joint.useMotor = motorEnabled;
		float radius = joint.connectedBody.GetComponent<CircleCollider2D>().radius;
		// Negative turns the wheel clockwise, rolling the car to the right.
		joint.motor = new JointMotor2D { motorSpeed = -speed / (radius * Mathf.Deg2Rad), maxMotorTorque = MOTOR_TORQUE };
	}

	void Jump() {
		body.AddForce(GameValues.CAR_JUMP_FORCE, ForceMode2D.Impulse);
		if (OnJumpEvent != null) {
			OnJumpEvent();
		}
	}

	/// <summary>
	/// Counts whole turns since leaving the ground; body.rotation is not wrapped, so it holds them.
	/// </summary>
	void CountFlips() {
		float turned = Mathf.Abs(body.rotation - takeoffRotation);
		int whole = Mathf.FloorToInt((turned + FLIP_TOLERANCE) / 360f);
		if (whole > flips) {
			flips = whole;
			if (OnGainFlipEvent != null) {
				OnGainFlipEvent(flips);
			}
		}
	}

	/// <summary>
	/// Each wheel's GroundHitCheck calls this when it touches down; only the first touch after a
	/// real time in the air lands the car. Flips made in the air boost by their count, 3 at most.
	/// </summary>
	public void Landed(Vector2 preLandVelocity) {
		if (!inAir) {
			return;
		}
		inAir = false;
		if (flips > 0) {
			// A front flip turns clockwise, so the rotation went down.
			Boost(Mathf.Min(flips, 3), body.rotation < takeoffRotation);
		}
		flips = 0;
		if (OnLandEvent != null) {
			OnLandEvent(preLandVelocity);
		}
	}

	/// <summary>
	/// Level 1 to 3 picks the tier of GameValues.CAR_BOOST_*: the forward speed jumps to the top
	/// speed times the tier's force multiplier, and the motor runs faster by its speed multiplier
	/// for BOOST_TIME seconds. A car held at its stop point takes no boost.
	/// </summary>
	public void Boost(int level, bool frontFlip, bool freeBoost = false) {
		if (targetTransform != null) {
			return;
		}
		int tier = Mathf.Clamp(level, 1, 3) - 1;
		currentBoostTime = BOOST_TIME;
		boostMultiplier = GameValues.CAR_BOOST_MOTORSPEED_MULTIPLIER[tier];

		Vector2 forward = body.transform.right;
		float along = Vector2.Dot(body.velocity, forward);
		float wanted = Mathf.Max(along, TopSpeed()) * GameValues.CAR_BOOST_INITIAL_FORCE_MULTIPLIER[tier];
		body.velocity += forward * (wanted - along);

		if (OnBoostEvent != null) {
			OnBoostEvent(level, frontFlip, freeBoost);
		}
	}

	/// <summary>
	/// Sets the velocity to speed along the ground under the car, to the right; without ground
	/// below, along the car.
	/// </summary>
	public void RedirectVelocityAlongTrackWithSpeed(float speed) {
		Vector2 direction = body.transform.right;
		RaycastHit2D hit = Physics2D.Raycast(body.position, Vector2.down, 20, R.Layer.GroundMask);
		if (hit.collider != null) {
			direction = new Vector2(hit.normal.y, -hit.normal.x);
		}
		if (direction.x < 0) {
			direction = -direction;
		}
		body.velocity = direction.normalized * speed;
	}

	/// <summary>
	/// Holds the car still (body and wheels kinematic) or lets it go again. A car parked without
	/// alsoX drives on at its old velocity when let go; with alsoX it starts from rest.
	/// </summary>
	public void DisablePhysics(bool disabled, bool alsoX = false) {
		if (disabled == physicsOff) {
			return;
		}
		physicsOff = disabled;
		if (disabled) {
			parkedVelocity = alsoX ? Vector2.zero : body.velocity;
		}
		foreach (var b in new[] { body, frontWheelJoint.connectedBody, backWheelJoint.connectedBody }) {
			b.bodyType = disabled ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
			b.velocity = Vector2.zero;
			b.angularVelocity = 0;
		}
		if (!disabled) {
			body.velocity = parkedVelocity;
		}
	}

	/// <summary>
	/// Makes a car fit to drive again where it is: physics on, at rest, health restored, no boost,
	/// flips or fling left over.
	/// </summary>
	public void Respawn() {
		DisablePhysics(false, true);
		body.velocity = Vector2.zero;
		body.angularVelocity = 0;
		airTime = 0;
		inAir = false;
		flips = 0;
		currentBoostTime = 0;
		gearTimeProgress = 0;
		jumpInput = false;
		tiltInput = 0;
		StopFling();
		crashCheck.Reset();
		combatTarget.RestoreHealth();
	}

	public void Respawn(Vector2 position, Quaternion rotation) {
		body.transform.position = position;
		body.transform.rotation = rotation;
		Respawn();
		takeoffRotation = body.rotation;
	}

	/// <summary>
	/// Draw order, back to front: rear part, middle, front, then the driver. Sprites sort by depth
	/// here, the nearer to the camera in front.
	/// </summary>
	public void Sort() {
		GameObject[] order = { assembler.rearPart, assembler.middlePart, assembler.frontPart, driver.gameObject };
		for (int i = 0; i < order.Length; i++) {
			Vector3 p = order[i].transform.localPosition;
			order[i].transform.localPosition = new Vector3(p.x, p.y, -0.01f * i);
		}
	}

	/// <summary>
	/// Throws the car up with FLING_FORCE, then steers it at the target until StopFling.
	/// </summary>
	public void FlingTo(Transform target) {
		flingTarget = target;
		body.AddForce(GameValues.FLING_FORCE, ForceMode2D.Impulse);
	}

	public void StopFling() {
		flingTarget = null;
	}

	public void SetFrontWheel(GameObject wheel) {
		frontWheel = wheel;
		Mount(wheel, frontWheelJoint);
	}

	public void SetRearWheel(GameObject wheel) {
		backWheel = wheel;
		Mount(wheel, backWheelJoint);
	}

	/// <summary>
	/// Puts the wheel part on the physical wheel its joint carries, and that wheel on the joint's
	/// anchor.
	/// </summary>
	void Mount(GameObject wheel, WheelJoint2D joint) {
		Transform axle = joint.connectedBody.transform;
		axle.localPosition = joint.anchor;
		wheel.transform.SetParent(axle, false);
		wheel.transform.localPosition = Vector3.zero;
		wheel.transform.localRotation = Quaternion.identity;
	}
}
