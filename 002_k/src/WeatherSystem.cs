using UnityEngine;

/// <summary>
/// The weather over a track, picked from the track's seed so every player of a track sees the
/// same: sand storms in the desert, rain in the jungle, god rays anywhere but in fire.
/// </summary>
public class WeatherSystem : MonoBehaviour {
	public static WeatherSystem singleton;

	public GameObject sandStorm;
	public GameObject rain;
	public GameObject godRays;

	void Awake()
	{
		singleton = this;
	}

	public void Setup(int seed, TrackEnvironment environment)
	{
		var random = new System.Random(seed);
		GameObject local = null;
		if (environment == TrackEnvironment.Desert) local = sandStorm;
		if (environment == TrackEnvironment.Jungle) local = rain;
		GameObject[] choices = environment == TrackEnvironment.Fire
			? new GameObject[] { null }
			: new GameObject[] { null, local, godRays };
		GameObject weather = choices[random.Next(choices.Length)];

		sandStorm.SetActive(weather == sandStorm);
		rain.SetActive(weather == rain);
		godRays.SetActive(weather == godRays);
	}
}
