// Stand-in for Unity's social API (UnityEngine.SocialPlatforms, Social). The local user signs in
// at once; no other player is on this machine, so a leaderboard loads with no scores.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }
		string userName { get; }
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
			public string id { get { return "local"; } }
			public string userName { get { return "Player"; } }
		}

		public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();

		public static void LoadScores(string leaderboardID, Action<SocialPlatforms.IScore[]> callback)
		{
			callback(new SocialPlatforms.IScore[0]);
		}
	}
}
