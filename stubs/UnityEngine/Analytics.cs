// Stand-in for Unity Analytics: records each event with its values (no network).
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		/// <summary>Every event sent, in order: its name and its values.</summary>
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> sent = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
		{
			sent.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData ?? new Dictionary<string, object>()));
			return AnalyticsResult.Ok;
		}
	}
}
