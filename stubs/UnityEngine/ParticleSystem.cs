// Stand-in for Unity's ParticleSystem: nothing is drawn or emitted; the emission module's values
// are held.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool emissionEnabled = true;
		MinMaxCurve emissionRate = 10;

		public EmissionModule emission { get { return new EmissionModule(this); } }

		public void Emit(int count) { }

		/// <summary>A view on the system: setting a value on a copy changes the system, as in Unity.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
			public MinMaxCurve rateOverTime { get { return system.emissionRate; } set { system.emissionRate = value; } }
		}

		public struct MinMaxCurve
		{
			public MinMaxCurve(float constant) { this.constant = constant; }
			public float constant { get; set; }
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}
	}
}
