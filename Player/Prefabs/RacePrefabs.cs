// The prefabs the race loads: the ResourceSystem, the pooled car, coin, rocks and effects, the start
// line, the backgrounds, the car parts of Parts (blank parts with the connectors the Assembler lays
// out by) and the hand-made track parts (blank parts that lay plain ground). Missing art stays blank.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class RacePrefabs
{
	/// <summary>Wheel radius and where the parts put the wheels, in the body's space.</summary>
	public const float WheelRadius = 0.45f;
	static readonly Vector2 rearAxle = new Vector2(-1.4f, -0.5f), frontAxle = new Vector2(1.4f, -0.5f);

	public static void Register()
	{
		Engine.RegisterAsset(k.Resources.RESOURCE_SYSTEM, () => Engine.Prefab("ResourceSystem", ResourceSystem));
		Engine.RegisterAsset(k.Resources.CAR, () => Engine.Prefab("Car", go => { Car(go, false); go.AddComponent<PoolReference>(); }));
		Pooled(k.Resources.COIN, Coin);
		Pooled(k.Resources.COIN_EXPLOSION, go => go.AddComponent<CoinExplosion>());
		foreach (var path in new[] { k.Resources.ROCK_OBSTACLE, k.Resources.ICE_OBSTACLE }) Pooled(path, Rock);
		foreach (var path in new[] { k.Resources.ROCK_FORMATION, k.Resources.ICE_ROCK_FORMATION, k.Resources.SAND_PLANT, k.Resources.ICE_PLANTS })
			Pooled(path, go => go.AddComponent<SpriteRenderer>());
		Pooled(k.Resources.ROCK_BREAKING, go => { go.AddComponent<ParticleSystem>(); go.AddComponent<PoolRelease>(); });
		Pooled(k.Resources.MUZZLE_FLASH, go => { go.AddComponent<SpriteRenderer>(); go.AddComponent<PoolRelease>().delay = 0.1f; });
		Pooled(k.Resources.BULLET, go => Bullet(go, Resource.Bullet));
		Pooled(k.Resources.ENEMY_BULLET, go => Bullet(go, Resource.EnemyBullet));
		Pooled(k.Resources.CROSSHAIR, Crosshair);
		Engine.RegisterAsset(k.Resources.START_LINE, () => Engine.Prefab("StartLine", StartLine));

		foreach (var name in new[] { "Sand1", "Sand2", "Snow", "Jungle", "Fire1", "Fire2" })
			Engine.RegisterAsset("Prefabs/Backgrounds/" + name, () => Engine.Prefab(name, go => { }));

		foreach (var part in Parts.collectionEverything.Values.SelectMany(a => a).Where(p => p.prefabPath != null))
			if (part.type == PartType.Back || part.type == PartType.Front || part.type == PartType.Middle || part.type == PartType.Wheel || part.type == PartType.Decoration)
			{
				var type = part.type;
				Engine.RegisterAsset(part.prefabPath, () => Engine.Prefab(part.prefabPath.Split('/').Last(), go => Part(go, type)));
			}

		foreach (TrackPart tp in Enum.GetValues(typeof(TrackPart)))
			if (tp.ToString().Contains("HandMade"))
				Engine.RegisterAsset("Prefabs/Track/" + tp, () => Engine.Prefab(tp.ToString(), go => go.AddComponent<BlankTrackPart>()));
	}

	static void Pooled(string path, Action<GameObject> build)
	{
		Engine.RegisterAsset(path, () => Engine.Prefab(path.Split('/').Last(), go => { build(go); go.AddComponent<PoolReference>(); }));
	}

	static GameObject Child(string name, GameObject parent, Vector2 at = default(Vector2))
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = at;
		return go;
	}

	static void ResourceSystem(GameObject go)
	{
		var rs = go.AddComponent<global::ResourceSystem>();
		AudioClip Clip(string name) => Resources.Load<AudioClip>("Audio/SFX/" + name);
		rs.buttonPressClip = Clip("ButtonPress"); rs.dialogAppearClip = Clip("DialogAppear"); rs.endSentenceClip = Clip("EndSentence");
		rs.gunShotClip = Clip("GunShot"); rs.RockBreakClip = Clip("RockBreak"); rs.carHitGround = Clip("CarHitGround");
		rs.carJumpClip = Clip("CarJump"); rs.carLandClip = Clip("CarLand"); rs.enterSlomoClip = Clip("EnterSlomo"); rs.exitSlomoClip = Clip("ExitSlomo");
		rs.driverSprites = Enumerable.Range(0, 12).Select(i => Resources.Load<Sprite>("Textures/Drivers/driver" + i)).ToArray();
		rs.trophyImages = Enum.GetNames(typeof(Trophy)).Select(t => Resources.Load<Sprite>("Textures/Trophies/" + t)).ToArray();
		var impact = Child("BulletImpact", go).AddComponent<BulletImpact>();
		impact.particles = impact.gameObject.AddComponent<ParticleSystem>();
		rs.bulletImpact = impact;
	}

	/// <summary>The car: a root with the controls, a body carrying two wheels on wheel joints, the
	/// parts laid out by the Assembler, the driver, the gun and the health marks. A rival (the pooled
	/// car) also drops coins and has the trigger that draws its aggro; the player's car records.</summary>
	public static CarControl Car(GameObject root, bool player)
	{
		int carLayer = LayerMask.NameToLayer(R.Layer.Car);
		var car = root.AddComponent<CarControl>();
		// The player's controls set these from the upgrades; a rival keeps the tilt speed, the first
		// rivals (placed in Game.Start) copy the motor speed, and the ghost drives on at it once its
		// replay ends.
		car.tiltSpeed = GameValues.CAR_TILTSPEED;
		car.motorspeedValue = GameValues.CAR_MOTOR_START_SPEED;
		root.AddComponent<PlayerControl>();
		var ai = root.AddComponent<ComputerControl>();
		ai.enabled = false;
		ai.dropsCoins = !player;
		if (player) root.AddComponent<CarRecorder>();
		car.engineSource = root.AddComponent<AudioSource>();
		var control = root.GetComponent<PlayerControl>();
		control.audioSource = root.AddComponent<AudioSource>();
		control.autoTiltLayerMask = R.Layer.GroundMask;

		var bodyObject = Child("Body", root);
		bodyObject.layer = carLayer;
		car.body = bodyObject.AddComponent<Rigidbody2D>();
		car.body.mass = 1500;
		car.body.angularDrag = 4;
		car.followTarget = bodyObject.transform;
		var box = bodyObject.AddComponent<BoxCollider2D>();
		box.size = new Vector2(4f, 0.8f);
		car.crashCheck = bodyObject.AddComponent<CrashCheck>();
		car.combatTarget = bodyObject.AddComponent<CombatTarget>();
		car.combatTarget.carControl = car;
		car.combatTarget.warningSystem = Child("Warning", bodyObject).AddComponent<ParticleSystem>();

		car.backWheelJoint = Wheel(bodyObject, "RearWheel", rearAxle, carLayer);
		car.frontWheelJoint = Wheel(bodyObject, "FrontWheel", frontAxle, carLayer);
		car.colliders = new Collider2D[] { box, car.backWheelJoint.connectedBody.GetComponent<Collider2D>(), car.frontWheelJoint.connectedBody.GetComponent<Collider2D>() };

		car.driver = Child("Driver", bodyObject).AddComponent<SpriteRenderer>();
		control.bobbleHead = car.driver.gameObject.AddComponent<BobbleHeads>();
		car.bloodArray = Enumerable.Range(0, 3).Select(i => Child("Blood" + i, bodyObject).AddComponent<SpriteRenderer>()).ToArray();

		var gun = Child("Gun", bodyObject, new Vector2(0, 0.6f)).AddComponent<GunControl>();
		gun.audioSource = gun.gameObject.AddComponent<AudioSource>();
		gun.gunAnchor = Child("GunAnchor", gun.gameObject);
		gun.gunGraphic = Child("GunGraphic", gun.gunAnchor);
		gun.gunGraphic.AddComponent<SpriteRenderer>();
		gun.bulletSpawnPoint = Child("BulletSpawnPoint", gun.gunGraphic, new Vector2(0.6f, 0));
		gun.colliders = new Collider2D[0];

		// The default parts, laid out as the Assembler lays them.
		var assembler = Child("Assembler", bodyObject).AddComponent<Assembler>();
		car.assembler = assembler;
		assembler.car = car;
		assembler.wheelsParent = Child("Wheels", assembler.gameObject).transform;
		assembler.rearPart = Child("Classic Back", assembler.gameObject, new Vector2(-1.1f, 0));
		Part(assembler.rearPart, PartType.Back);
		assembler.middlePart = Child("ClassicScratched Middle", assembler.gameObject);
		Part(assembler.middlePart, PartType.Middle);
		assembler.frontPart = Child("BoxEngine Front", assembler.gameObject, new Vector2(1.1f, 0));
		Part(assembler.frontPart, PartType.Front);
		assembler.rearWheel = Child("ClassicWheel", car.backWheelJoint.connectedBody.gameObject);
		Part(assembler.rearWheel, PartType.Wheel);
		assembler.frontWheel = Child("ClassicWheel", car.frontWheelJoint.connectedBody.gameObject);
		Part(assembler.frontWheel, PartType.Wheel);
		car.backWheel = assembler.rearWheel;
		car.frontWheel = assembler.frontWheel;

		if (!player)
		{
			// Draws the rival's aggro when the player comes near; on its own layer, it touches nothing.
			var aggro = Child("AggroTrigger", bodyObject);
			aggro.layer = LayerMask.NameToLayer(R.Layer.CombatTarget);
			var trigger = aggro.AddComponent<CircleCollider2D>();
			trigger.isTrigger = true;
			trigger.radius = 15;
		}
		return car;
	}

	static WheelJoint2D Wheel(GameObject body, string name, Vector2 axle, int layer)
	{
		var wheel = Child(name, body, axle);
		wheel.layer = layer;
		var rb = wheel.AddComponent<Rigidbody2D>();
		rb.mass = 50;
		wheel.AddComponent<CircleCollider2D>().radius = WheelRadius;
		wheel.AddComponent<GroundHitCheck>();
		var joint = body.AddComponent<WheelJoint2D>();
		joint.connectedBody = rb;
		joint.anchor = axle;
		joint.autoConfigureConnectedAnchor = false;
		joint.useMotor = true;
		return joint;
	}

	/// <summary>A blank part: a sprite at its root and the connectors of its kind. A body part meets
	/// the middle half a unit from its centre; the rear and front parts carry a wheel 0.3 out and
	/// 0.5 down; each has one decoration slot, and the middle a driver's seat.</summary>
	static void Part(GameObject go, PartType type)
	{
		go.AddComponent<SpriteRenderer>();
		void Connector(ConnectableType t, Vector2 anchor) { var c = go.AddComponent<Connectable>(); c.type = t; c.anchor = anchor; }
		switch (type)
		{
			case PartType.Back:
				Connector(ConnectableType.LeftChassis, new Vector2(0.5f, 0));
				Connector(ConnectableType.Wheel, new Vector2(-0.3f, -0.5f));
				Connector(ConnectableType.Decoration, new Vector2(0, 0.4f));
				break;
			case PartType.Front:
				Connector(ConnectableType.RightChassis, new Vector2(-0.5f, 0));
				Connector(ConnectableType.Wheel, new Vector2(0.3f, -0.5f));
				Connector(ConnectableType.Decoration, new Vector2(0, 0.4f));
				break;
			case PartType.Middle:
				Connector(ConnectableType.LeftChassis, new Vector2(-0.6f, 0));
				Connector(ConnectableType.RightChassis, new Vector2(0.6f, 0));
				Connector(ConnectableType.DriverSeat, new Vector2(0, 0.5f));
				Connector(ConnectableType.Decoration, new Vector2(0.3f, 0.4f));
				break;
			case PartType.Wheel:
				go.AddComponent<Wheel>().sprite = Child("Sprite", go).AddComponent<SpriteRenderer>();
				break;
			case PartType.Decoration:
				Connector(ConnectableType.Decoration, new Vector2(0, -0.1f));
				break;
		}
	}

	static void Coin(GameObject go)
	{
		go.layer = LayerMask.NameToLayer(R.Layer.Collectable);
		go.AddComponent<SpriteRenderer>();
		var trigger = go.AddComponent<CircleCollider2D>();
		trigger.isTrigger = true;
		trigger.radius = 0.5f;
		go.AddComponent<global::Coin>();
	}

	/// <summary>The rock sits one level under the pooled root, which Obstacle releases: a solid
	/// outline the car crashes on and a wider trigger that a rock-breaking car breaks it by.</summary>
	static void Rock(GameObject go)
	{
		var rock = Child("Rock", go);
		rock.layer = LayerMask.NameToLayer(R.Layer.Obstacle);
		var obstacle = rock.AddComponent<Obstacle>();
		var outline = rock.AddComponent<PolygonCollider2D>();
		outline.points = new[] { new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0.5f, 1.5f), new Vector2(-0.5f, 1.5f) };
		obstacle.actualCollider = outline;
		var trigger = rock.AddComponent<CircleCollider2D>();
		trigger.isTrigger = true;
		trigger.radius = 2;
		obstacle.spriteRenderer = rock.AddComponent<SpriteRenderer>();
		obstacle.audioSource = rock.AddComponent<AudioSource>();
	}

	static void Bullet(GameObject go, Resource projectile)
	{
		go.layer = LayerMask.NameToLayer(R.Layer.Bullets);
		var bullet = go.AddComponent<BulletControl>();
		bullet.projectile = projectile;
		bullet.body = go.AddComponent<Rigidbody2D>();
		bullet.body.gravityScale = 0;
		bullet.body.mass = 0.1f;
		// It flies along its own right: a hit doesn't turn it, nor the bullet it is again from the pool.
		bullet.body.freezeRotation = true;
		go.AddComponent<CircleCollider2D>().radius = 0.15f;
		bullet.spriteRenderer = go.AddComponent<SpriteRenderer>();
	}

	static void Crosshair(GameObject go)
	{
		var crosshair = go.AddComponent<global::Crosshair>();
		crosshair.objectFollow = go.AddComponent<ObjectFollow>();
		go.AddComponent<UnityEngine.UI.Image>();
		crosshair.button = Child("Button", go).AddComponent<CrosshairButton>();
	}

	static void StartLine(GameObject go)
	{
		var line = go.AddComponent<BoxCollider2D>();
		line.isTrigger = true;
		line.size = new Vector2(1, 40);
		line.offset = new Vector2(0, 10);
		go.AddComponent<global::StartLine>();
	}

	/// <summary>A hand-made part whose art is missing: 60 units of flat ground, with what its
	/// interactive pool picks on it.</summary>
	class BlankTrackPart : GeneratedTrack
	{
		public override void Generate()
		{
			BuildMainTrack(new List<Vector2> { startPathPoint.position + new Vector2(60, 0) }, 10);
		}
	}
}
