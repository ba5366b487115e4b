// Stand-in for Unity's audio (AudioSource, AudioClip and UnityEngine.Audio's mixer): there is no
// sound, but the playing state and every value set are real.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1;
		/// <summary>True from Play (or PlayDelayed) until Pause.</summary>
		public bool isPlaying { get; private set; }
		/// <summary>The clip PlayOneShot was last given (no sound here).</summary>
		public AudioClip lastOneShot { get; private set; }

		public void Play() { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void Pause() { isPlaying = false; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		readonly Dictionary<string, AudioMixerSnapshot> snapshots = new Dictionary<string, AudioMixerSnapshot>();
		/// <summary>The snapshot last transitioned to.</summary>
		public AudioMixerSnapshot currentSnapshot { get; internal set; }

		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
		/// <summary>The mixer's snapshot of that name (made on first use, as the host builds the mixer).</summary>
		public AudioMixerSnapshot FindSnapshot(string name)
		{
			AudioMixerSnapshot s;
			if (!snapshots.TryGetValue(name, out s)) snapshots[name] = s = new AudioMixerSnapshot { name = name, audioMixer = this };
			return s;
		}
	}

	public class AudioMixerGroup : Object { }

	public class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer { get; internal set; }
		public void TransitionTo(float timeToReach) { if (audioMixer != null) audioMixer.currentSnapshot = this; }
	}
}
