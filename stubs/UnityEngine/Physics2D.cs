// Stand-in for Unity's 2D physics world (Physics2D, RaycastHit2D, Collision2D, ContactPoint2D): a
// plain impulse solver run after each fixed step's FixedUpdate. Bodies fall under gravity, take their
// forces, and are pushed out of what they touch; a wheel joint carries its wheel on the car body and
// its motor drives the car along the ground; trigger and collision messages go out as Unity's do.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
	}

	public struct ContactPoint2D
	{
		internal ContactPoint2D(Vector2 point, Vector2 normal) { this.point = point; this.normal = normal; }
		public Vector2 point { get; }
		/// <summary>Points out of the other collider, towards the one that gets the message.</summary>
		public Vector2 normal { get; }
	}

	/// <summary>What OnCollisionEnter2D gets: the other collider and the contacts.</summary>
	public class Collision2D
	{
		internal Collision2D(Collider2D other, ContactPoint2D[] contacts) { collider = other; this.contacts = contacts; }
		public Collider2D collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public ContactPoint2D[] contacts { get; }
		/// <summary>
		/// Always true in this stub. In Unity a contact can arrive disabled, for example by a
		/// platform effector, and this property reports that.
		/// </summary>
		public bool enabled { get { return true; } }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		/// <summary>
		/// Every solid contact gets the same friction of 0.4, or none on carried wheels, and there
		/// is no bounce. Unity combines the physics materials of both colliders, whose defaults are
		/// 0.4 friction and 0 bounciness, so only objects with their own materials behave
		/// differently.
		/// </summary>
		const float Skin = 0.02f, Slop = 0.005f, Friction = 0.4f, MaxCorrection = 0.2f;
		/// <summary>
		/// This runs ten velocity passes and, further on, four position passes per step. Unity's
		/// defaults are eight velocity iterations and three position iterations, so piled-up
		/// contacts settle slightly differently.
		/// </summary>
		const int Iterations = 10;

		static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		static readonly List<Collider2D> colliders = new List<Collider2D>();
		static readonly List<Joint2D> joints = new List<Joint2D>();
		static readonly HashSet<(int, int)> ignoredPairs = new HashSet<(int, int)>();
		static readonly bool[,] ignoredLayers = new bool[32, 32];
		static Dictionary<(int, int, bool), Pair> touching = new Dictionary<(int, int, bool), Pair>();
		static readonly Group ground = new Group(null);

		static Physics2D() { Engine.physicsStep += Step; }

		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

		internal static void Add(Rigidbody2D b) { bodies.Add(b); }
		internal static void Add(Collider2D c) { colliders.Add(c); }
		internal static void Add(Joint2D j) { joints.Add(j); }

		internal static void Reset()
		{
			bodies.Clear(); colliders.Clear(); joints.Clear(); ignoredPairs.Clear(); touching.Clear();
			Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
			gravity = new Vector2(0, -9.81f);
		}

		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
		{
			if (a == null || b == null) return;
			if (ignore) ignoredPairs.Add(Key(a, b)); else ignoredPairs.Remove(Key(a, b));
		}

		/// <summary>The project's layer collision matrix: the host sets it as the project settings did.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			// Layer numbers are masked to 0 to 31 rather than checked, so layer 33 quietly acts as
			// layer 1. Unity throws for a layer outside that range.
			ignoredLayers[layer1 & 31, layer2 & 31] = ignoredLayers[layer2 & 31, layer1 & 31] = ignore;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var hit = new RaycastHit2D();
			var d = direction.normalized;
			if (d == Vector2.zero || distance < 0) return hit;
			float best = distance;
			for (int i = 0; i < colliders.Count; i++)
			{
				var c = colliders[i];
				if (!c.Live || (layerMask & 1 << c.gameObject.layer) == 0) continue;
				var s = c.World();
				float t; Vector2 n;
				if (s == null || !s.Ray(origin, d, best, out t, out n) || (hit.collider != null && t >= best)) continue;
				var b = c.body;
				if (b != null && !b.Live) continue;
				best = t;
				hit = new RaycastHit2D { collider = c, point = origin + d * t, normal = n, distance = t };
			}
			return hit;
		}

		static (int, int) Key(Collider2D a, Collider2D b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x, y) : (y, x);
		}

		// ---- the step ----
		/// <summary>A body with the wheels its wheel joints carry: they move as one.</summary>
		sealed class Group
		{
			public readonly Rigidbody2D root;
			public readonly List<Rigidbody2D> members = new List<Rigidbody2D>();
			public bool dynamic, moves;
			public float invM, invI, reach, w;
			public Vector2 com, v, shift, start;
			public Group(Rigidbody2D root) { this.root = root; if (root != null) members.Add(root); }
			public float Speed { get { return v.magnitude + Mathf.Abs(w) * reach; } }
			public Vector2 Vel(Vector2 r) { return v + new Vector2(-w * r.y, w * r.x); }
			public void Push(Vector2 r, Vector2 j) { v += j * invM; w += invI * Shape.Cross(r, j); }
			/// <summary>Where a point of the group is after the step.</summary>
			public Vector2 Moved(Vector2 p, float dt) { return com + v * dt + shift + Rot(p - com, w * dt); }
		}

		sealed class Part { public Collider2D c; public Shape s; public Rigidbody2D b; public Group g; }
		sealed class Contact { public Part a, b; public Group ga, gb; public Vector2 p, n, ra, rb; public float depth, mn, mt, jn, jt, mu; }
		sealed class Drive { public Rigidbody2D wheel; public Group g, o; public Vector2 t; public float r, target, max, acc; }
		sealed class Pair { public Collider2D a, b; public List<Hit> hits; }
		/// <summary>A hinge on a dynamic body: its point now, and the velocity that point must keep
		/// (the connected body's there, or none).</summary>
		sealed class Pin { public HingeJoint2D j; public Group g; public Vector2 p, v; }

		static Vector2 Rot(Vector2 v, float a)
		{
			float c = Mathf.Cos(a), s = Mathf.Sin(a);
			return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
		}

		static void Step(float dt)
		{
			bodies.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			joints.RemoveAll(j => j.destroyed);
			// As in Unity, a collider switched off loses the collisions it was told to ignore (a
			// pooled bullet no longer ignores the car that fired it last).
			var off = new HashSet<int>(colliders.Where(c => !c.enabled || !c.gameObject.activeInHierarchy).Select(c => c.GetInstanceID()));
			ignoredPairs.RemoveWhere(k => off.Contains(k.Item1) || off.Contains(k.Item2));
			if (dt <= 0 || (bodies.Count == 0 && touching.Count == 0)) return;

			// bodies, and the wheels their joints carry
			var live = bodies.Where(b => b.Live).ToList();
			foreach (var b in live)
			{
				b.carrier = null;
				b.Angle();
			}
			foreach (var j in joints.OfType<WheelJoint2D>())
			{
				var b = j.Live ? j.body : null;
				// A wheel joint here holds its wheel rigidly on the anchor (see Place), with no
				// suspension spring letting it travel along the joint's axis as in Unity's
				// WheelJoint2D.
				if (b != null && b.Live && j.connectedBody != null && j.connectedBody.Live && j.connectedBody != b) j.connectedBody.carrier = j;
			}
			var map = new Dictionary<Rigidbody2D, Group>();
			foreach (var b in live)
			{
				var root = b;
				for (int i = 0; root.carrier != null && i < 8; i++) root = root.carrier.body;
				if (root.carrier != null) { root = b; b.carrier = null; }
				Group g;
				if (!map.TryGetValue(root, out g)) map[root] = g = new Group(root);
				if (b != root) { g.members.Add(b); map[b] = g; }
			}
			var groups = map.Values.Distinct().OrderBy(g => Depth(g.root.transform)).ToList();

			// colliders in world space
			var parts = new List<Part>();
			foreach (var c in colliders.ToArray())
			{
				if (!c.Live) continue;
				var b = c.body;
				Group g = null;
				if (b != null && !map.TryGetValue(b, out g)) continue;
				var s = c.World();
				if (s != null) parts.Add(new Part { c = c, s = s, b = b, g = g });
			}
			foreach (var g in groups) Prepare(g, parts.Where(p => p.g == g && !p.c.isTrigger).ToList(), dt);
			foreach (var p in parts) p.s.isGround = p.g == null && !p.c.isTrigger;
			Shape.ground = parts.Where(p => p.s.isGround).Select(p => p.s).ToList();

			// contacts and overlaps
			var contacts = new List<Contact>();
			var now = new Dictionary<(int, int, bool), Pair>();
			var moving = parts.Where(p => p.g != null).ToList();
			var still = parts.Where(p => p.g == null).ToList();
			for (int i = 0; i < moving.Count; i++)
			{
				for (int j = i + 1; j < moving.Count; j++) Test(moving[i], moving[j], dt, contacts, now);
				foreach (var s in still) Test(moving[i], s, dt, contacts, now);
			}

			// velocities: contacts, wheel motors, hinges
			var drives = Drives(groups, contacts, dt);
			var pins = Pins(map);
			foreach (var c in contacts)
			{
				c.ra = c.p - c.ga.com; c.rb = c.p - c.gb.com;
				c.mn = Mass(c, c.n);
				c.mt = Mass(c, new Vector2(c.n.y, -c.n.x));
			}
			for (int it = 0; it < Iterations; it++)
			{
				foreach (var c in contacts) SolveContact(c, dt);
				foreach (var d in drives) SolveDrive(d);
			}
			foreach (var pin in pins) pin.g.v = pin.v - (pin.g.Vel(pin.p - pin.g.com) - pin.g.v);

			// positions: move, push out what still overlaps, hold the hinges
			for (int it = 0; it < 4; it++)
				foreach (var c in contacts)
				{
					float k = c.ga.invM + c.gb.invM;
					if (k <= 0) continue;
					float depth = c.depth - Vector2.Dot((c.ga.Vel(c.ra) - c.gb.Vel(c.rb)) * dt + c.ga.shift - c.gb.shift, c.n);
					float corr = Mathf.Min(depth - Slop, MaxCorrection);
					if (corr <= 0) continue;
					c.ga.shift += c.n * (corr * c.ga.invM / k);
					c.gb.shift -= c.n * (corr * c.gb.invM / k);
				}
			foreach (var pin in pins)
			{
				var cb = pin.j.connectedBody;
				pin.g.shift += (cb != null ? (Vector2)cb.transform.TransformPoint(pin.j.connectedAnchor) : pin.j.connectedAnchor) - pin.g.Moved(pin.p, dt);
			}
			foreach (var g in groups) Place(g, drives, dt);

			Notify(now);
		}

		static int Depth(Transform t) { int d = 0; for (; t.parent != null; t = t.parent) d++; return d; }

		/// <summary>Mass, centre of mass and inertia from the group's colliders; forces and gravity.</summary>
		static void Prepare(Group g, List<Part> own, float dt)
		{
			var root = g.root;
			g.dynamic = root.bodyType == RigidbodyType2D.Dynamic;
			g.moves = root.bodyType != RigidbodyType2D.Static;
			g.start = root.position;
			g.v = g.moves ? root.v : Vector2.zero;
			g.w = g.moves && !root.freezeRotation ? root.w : 0;
			g.shift = Vector2.zero;
			float m = 0, inertia = 0;
			var sum = Vector2.zero;
			var centres = new Dictionary<Rigidbody2D, Vector2>();
			foreach (var b in g.members)
			{
				float area = own.Where(p => p.b == b).Sum(p => p.s.area);
				var centre = area > 0 ? own.Where(p => p.b == b).Aggregate(Vector2.zero, (a, p) => a + p.s.centroid * (p.s.area / area)) : b.position;
				centres[b] = centre;
				m += b.mass; sum += centre * b.mass;
			}
			g.com = m > 0 ? sum / m : g.start;
			foreach (var b in g.members)
			{
				float area = own.Where(p => p.b == b).Sum(p => p.s.area);
				if (area <= 0) inertia += b.mass * (centres[b] - g.com).sqrMagnitude;
				foreach (var p in own.Where(p => p.b == b && area > 0))
					inertia += b.mass * p.s.area / area * ((b == root ? p.s.k : 0) + (p.s.centroid - g.com).sqrMagnitude);
			}
			g.reach = own.Count == 0 ? 0 : own.Max(p => Mathf.Max((p.s.min - g.com).magnitude, (p.s.max - g.com).magnitude));
			g.invM = g.dynamic && m > 0 ? 1 / m : 0;
			g.invI = g.dynamic && !root.freezeRotation && inertia > 1e-9f ? 1 / inertia : 0;

			var force = Vector2.zero;
			foreach (var b in g.members)
			{
				force += b.force + gravity * (b.gravityScale * b.mass);
				b.force = Vector2.zero;
			}
			if (!g.dynamic) return;
			g.v += force * (g.invM * dt);
			g.w /= 1 + dt * root.angularDrag;
		}

		static void Test(Part a, Part b, float dt, List<Contact> contacts, Dictionary<(int, int, bool), Pair> now)
		{
			if (a.g == b.g) return;
			var key = Key(a.c, b.c);
			if (ignoredPairs.Contains(key) || ignoredLayers[a.c.gameObject.layer & 31, b.c.gameObject.layer & 31]) return;
			Group ga = a.g, gb = b.g ?? ground;
			var hits = new List<Hit>();
			if (a.c.isTrigger || b.c.isTrigger)
			{
				// a trigger reports only a pair where one side has a body that isn't static
				if (!ga.moves && !gb.moves || !a.s.Overlaps(b.s, 0)) return;
				Shape.Collide(a.s, b.s, 0, hits);
				if (hits.Any(h => h.depth >= 0)) now[(key.Item1, key.Item2, true)] = new Pair { a = a.c, b = b.c };
				return;
			}
			if (!ga.dynamic && !gb.dynamic) return;
			float margin = Skin + (ga.Speed + gb.Speed) * dt;
			if (!a.s.Overlaps(b.s, margin)) return;
			Shape.Collide(a.s, b.s, margin, hits);
			// carried wheels roll: their contacts have no friction (the motor drives instead)
			float mu = a.b?.carrier != null || b.b?.carrier != null ? 0 : Friction;
			foreach (var h in hits)
				contacts.Add(new Contact { a = a, b = b, ga = ga, gb = gb, p = h.point, n = h.normal, depth = h.depth, mu = mu });
			var touch = hits.Where(h => h.depth >= -Skin).OrderByDescending(h => h.depth).ToList();
			if (touch.Count > 0) now[(key.Item1, key.Item2, false)] = new Pair { a = a.c, b = b.c, hits = touch };
		}

		static float Mass(Contact c, Vector2 dir)
		{
			float x = Shape.Cross(c.ra, dir), y = Shape.Cross(c.rb, dir);
			float k = c.ga.invM + c.gb.invM + c.ga.invI * x * x + c.gb.invI * y * y;
			return k > 0 ? 1 / k : 0;
		}

		static void SolveContact(Contact c, float dt)
		{
			var dv = c.ga.Vel(c.ra) - c.gb.Vel(c.rb);
			// a contact still apart lets the bodies close the gap this step, no more
			float lambda = -(Vector2.Dot(dv, c.n) + Mathf.Max(-c.depth, 0) / dt) * c.mn;
			float old = c.jn;
			c.jn = Mathf.Max(old + lambda, 0);
			Apply(c, c.n * (c.jn - old));
			if (c.mu <= 0 || c.jn <= 0) return;
			var t = new Vector2(c.n.y, -c.n.x);
			dv = c.ga.Vel(c.ra) - c.gb.Vel(c.rb);
			old = c.jt;
			c.jt = Mathf.Clamp(old - Vector2.Dot(dv, t) * c.mt, -c.mu * c.jn, c.mu * c.jn);
			Apply(c, t * (c.jt - old));
		}

		static void Apply(Contact c, Vector2 j)
		{
			c.ga.Push(c.ra, j);
			c.gb.Push(c.rb, -j);
		}

		/// <summary>A motorised wheel on the ground pushes its car along the ground, towards the speed
		/// the motor turns it at, with at most the force its torque gives at the wheel's radius.</summary>
		static List<Drive> Drives(List<Group> groups, List<Contact> contacts, float dt)
		{
			var drives = new List<Drive>();
			foreach (var g in groups)
				foreach (var wheel in g.members.Where(b => b.carrier != null))
				{
					Contact best = null;
					foreach (var c in contacts)
						if ((c.a.b == wheel || c.b.b == wheel) && c.depth >= -Skin && (best == null || c.depth > best.depth)) best = c;
					if (best == null) continue;
					bool side = best.a.b == wheel;
					var n = side ? best.n : -best.n;
					var d = new Drive { wheel = wheel, g = g, o = side ? best.gb : best.ga, t = new Vector2(n.y, -n.x) };
					d.r = Mathf.Max((best.p - wheel.position).magnitude, 0.01f);
					var j = wheel.carrier;
					if (j.useMotor && g.dynamic)
					{
						d.target = -j.motor.motorSpeed * Mathf.Deg2Rad * d.r;
						d.max = j.motor.maxMotorTorque / d.r * dt;
					}
					drives.Add(d);
				}
			return drives;
		}

		static void SolveDrive(Drive d)
		{
			float k = d.g.invM + d.o.invM;
			if (d.max <= 0 || k <= 0) return;
			float old = d.acc;
			d.acc = Mathf.Clamp(old + (d.target - Vector2.Dot(d.g.v - d.o.v, d.t)) / k, -d.max, d.max);
			d.g.v += d.t * ((d.acc - old) * d.g.invM);
			d.o.v -= d.t * ((d.acc - old) * d.o.invM);
		}

		static List<Pin> Pins(Dictionary<Rigidbody2D, Group> map)
		{
			var pins = new List<Pin>();
			foreach (var j in joints.OfType<HingeJoint2D>())
			{
				Group g, other = null;
				var b = j.Live ? j.body : null;
				if (b == null || !map.TryGetValue(b, out g) || !g.dynamic) continue;
				var cb = j.connectedBody;
				if (cb != null && !map.TryGetValue(cb, out other)) continue;
				Vector2 p = b.transform.TransformPoint(j.anchor);
				if (j.autoConfigureConnectedAnchor && !j.configured)
				{
					j.connectedAnchor = cb != null ? (Vector2)cb.transform.InverseTransformPoint(p) : p;
					j.configured = true;
				}
				if (other == g) continue;
				pins.Add(new Pin { j = j, g = g, p = p, v = other == null ? Vector2.zero : other.Vel(p - other.com) });
			}
			return pins;
		}

		/// <summary>Writes the group's new pose to its transforms, and sets its wheels on their anchors.</summary>
		static void Place(Group g, List<Drive> drives, float dt)
		{
			if (!g.moves) return;
			var root = g.root;
			float turn = g.w * dt;
			var com = g.com + g.v * dt + g.shift;
			root.position = com + Rot(g.start - g.com, turn);
			if (turn != 0) root.Turn(root.angle + turn * Mathf.Rad2Deg);
			root.v = g.v; root.w = g.w;
			foreach (var b in g.members)
			{
				if (b == root) continue;
				var j = b.carrier;
				Vector2 at = j.body.transform.TransformPoint(j.anchor);
				if (!j.autoConfigureConnectedAnchor) at -= (Vector2)b.transform.TransformPoint(j.connectedAnchor) - b.position;
				b.position = at;
				b.v = g.Vel(at - com);
				var d = drives.FirstOrDefault(x => x.wheel == b);
				// The spin is written from the wheel's speed over the ground divided by the
				// contact radius r, so a grounded wheel never slips or skids as a Unity wheel
				// driven through friction can.
				float spin = d != null ? -Vector2.Dot(b.v - d.o.v, d.t) / d.r : j.useMotor ? g.w + j.motor.motorSpeed * Mathf.Deg2Rad : b.w;
				float start = b.angle;
				b.Turn(start + spin * dt * Mathf.Rad2Deg);
				b.w = spin;
			}
		}

		// ---- messages ----
		static void Notify(Dictionary<(int, int, bool), Pair> now)
		{
			var before = touching;
			touching = now;
			foreach (var kv in now)
				if (!before.ContainsKey(kv.Key)) Send(kv.Value, kv.Key.Item3, true);
			foreach (var kv in before)
				if (!now.ContainsKey(kv.Key)) Send(kv.Value, kv.Key.Item3, false);
		}

		static void Send(Pair p, bool trigger, bool enter)
		{
			var name = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter2D" : "Exit2D");
			var hits = enter && p.hits != null ? p.hits : new List<Hit>();
			Message(p.a, name, trigger ? (object)p.b : new Collision2D(p.b, hits.Select(h => new ContactPoint2D(h.point, h.normal)).ToArray()));
			Message(p.b, name, trigger ? (object)p.a : new Collision2D(p.a, hits.Select(h => new ContactPoint2D(h.point, -h.normal)).ToArray()));
		}

		/// <summary>To every script on the collider's object and on its body's object.</summary>
		static void Message(Collider2D self, string name, object arg)
		{
			if (self.destroyed || self.gameObject == null || !self.gameObject.activeInHierarchy) return;
			var targets = new List<GameObject> { self.gameObject };
			var b = self.body;
			if (b != null && b.gameObject != self.gameObject) targets.Add(b.gameObject);
			foreach (var go in targets)
				foreach (var m in go.GetComponents<MonoBehaviour>())
					if (!m.destroyed) Engine.Message(m, name, arg);
		}
	}
}
