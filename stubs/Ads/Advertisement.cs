// Stand-in for the Unity Ads service in its classic form (UnityEngine.Advertisements): every
// video asked for plays to its end: the result callback gets Finished on the next frame. It
// records the placements it showed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>Every placement shown, in order.</summary>
		public static readonly List<string> shown = new List<string>();
		static readonly List<KeyValuePair<int, ShowOptions>> pending = new List<KeyValuePair<int, ShowOptions>>();
		static Runner runner;

		sealed class Runner : MonoBehaviour
		{
			void Update()
			{
				foreach (var p in pending.ToArray())
				{
					if (p.Key >= Time.frameCount) continue;
					pending.Remove(p);
					p.Value?.resultCallback?.Invoke(ShowResult.Finished);
				}
			}
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (!runner)
			{
				pending.Clear();
				var go = new GameObject("Advertisement");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			shown.Add(placementId);
			Debug.Log("Ad shown: " + placementId);
			pending.Add(new KeyValuePair<int, ShowOptions>(Time.frameCount, showOptions));
		}
	}
}
