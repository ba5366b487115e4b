/*
 * Each method reads the emission module, a struct whose setters apply straight to the particle
 * system, so changing the local copy takes effect.
 */
using UnityEngine;

public static class ParticleSystemExtensions {
	public static void DisableEmission(this ParticleSystem particleSystem) {
		var emission = particleSystem.emission;
		emission.enabled = false;
	}

	public static void EnableEmission(this ParticleSystem particleSystem) {
		var emission = particleSystem.emission;
		emission.enabled = true;
	}

	public static void SetEmissionRate(this ParticleSystem particleSystem, float rate) {
		var emission = particleSystem.emission;
		// The float converts to a constant MinMaxCurve.
		emission.rateOverTime = rate;
	}
}
