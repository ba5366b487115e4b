// Stand-in for Unity's social API (UnityEngine.SocialPlatforms, Social). The local user signs in
// at once; no other player is on this machine, so a leaderboard loads with no scores.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
		int rank { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : SocialPlatforms.ILocalUser
		{
			public bool authenticated { get; private set; }
			public string id { get { return "local"; } }
			public string userName { get { return "Player"; } }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
		}

		public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();

		public static void LoadScores(string leaderboardID, Action<SocialPlatforms.IScore[]> callback)
		{
			callback(new SocialPlatforms.IScore[0]);
		}
	}
}
