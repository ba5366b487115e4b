// Stand-in for Unity's Rigidbody2D and 2D joints (HingeJoint2D, WheelJoint2D, JointMotor2D): the
// values the game sets, which the physics step in Physics2D.cs moves by.
namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public sealed class Rigidbody2D : Component
	{
		internal Vector2 v, force;
		internal float w, angle; // w in radians a second, angle unwrapped degrees
		internal WheelJoint2D carrier; // set each step: the wheel joint that carries this body

		public Rigidbody2D() { Physics2D.Add(this); }

		public Vector2 velocity { get { return v; } set { v = value; } }
		/// <summary>Degrees a second, counter-clockwise.</summary>
		public float angularVelocity { get { return w * Mathf.Rad2Deg; } set { w = value * Mathf.Deg2Rad; } }
		public float mass { get; set; } = 1;
		public float gravityScale { get; set; } = 1;
		public float angularDrag { get; set; } = 0.05f;
		public RigidbodyType2D bodyType { get; set; }
		public bool simulated { get; set; } = true;
		/// <summary>Contacts don't turn the body, and it keeps its rotation.</summary>
		public bool freezeRotation { get; set; }

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}
		/// <summary>Degrees; not wrapped, so it counts whole turns as Unity's does.</summary>
		public float rotation { get { return Angle(); } set { Turn(value); } }

		public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Force) force += f;
			else if (bodyType == RigidbodyType2D.Dynamic && mass > 0) v += f / mass;
		}

		internal bool Live { get { return !destroyed && simulated && gameObject != null && !gameObject.isAsset && gameObject.activeInHierarchy; } }

		internal float Angle()
		{
			angle += Mathf.Repeat(transform.eulerAngles.z - angle + 180, 360) - 180;
			return angle;
		}
		internal void Turn(float a)
		{
			Angle();
			transform.rotation = Quaternion.AngleAxis(a - angle, Vector3.forward) * transform.rotation;
			angle = a;
		}
	}

	[RequireComponent(typeof(Rigidbody2D))]
	public class Joint2D : Behaviour
	{
		public Joint2D() { Physics2D.Add(this); }
		public Rigidbody2D connectedBody { get; set; }
		internal Rigidbody2D body { get { return GetComponent<Rigidbody2D>(); } }
		internal bool Live { get { return !destroyed && enabled && gameObject != null && !gameObject.isAsset && gameObject.activeInHierarchy; } }
	}

	public class AnchoredJoint2D : Joint2D
	{
		internal bool configured;
		/// <summary>In the body's own space.</summary>
		public Vector2 anchor { get; set; }
		/// <summary>In the connected body's space, or in the world when there is none.</summary>
		public Vector2 connectedAnchor { get; set; }
		public bool autoConfigureConnectedAnchor { get; set; } = true;
	}

	/// <summary>Holds its body's anchor on the connected anchor; the body may turn about it.</summary>
	public sealed class HingeJoint2D : AnchoredJoint2D { }

	/// <summary>Carries its connected body (the wheel) on this body at the anchor; with useMotor, the
	/// wheel drives the car along the ground it touches (motorSpeed in degrees a second, negative
	/// turns the wheel clockwise and rolls towards +x).</summary>
	public sealed class WheelJoint2D : AnchoredJoint2D
	{
		public bool useMotor { get; set; }
		public JointMotor2D motor { get; set; }
	}

	public struct JointMotor2D
	{
		public float motorSpeed { get; set; }
		public float maxMotorTorque { get; set; }
	}
}
