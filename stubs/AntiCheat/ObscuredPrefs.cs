// Stand-in for the CodeStage AntiCheat plug-in's ObscuredPrefs: the same store as PlayerPrefs,
// with longs and bools kept as text and ints, and the getters' defaults ("" for a string).
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		/// <summary>
		/// Stores the plain value in PlayerPrefs under the given key, whereas the plug-in encrypts
		/// it.
		/// </summary>
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
		public static float GetFloat(string key, float defaultValue = 0) { return PlayerPrefs.GetFloat(key, defaultValue); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
		public static bool GetBool(string key, bool defaultValue = false) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
		public static void SetLong(string key, long value) { PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static long GetLong(string key, long defaultValue = 0)
		{
			long value;
			return long.TryParse(PlayerPrefs.GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
		public static void Save() { PlayerPrefs.Save(); }
	}
}
