// Stand-in for Unity's social API (UnityEngine.SocialPlatforms, Social). The game only opens the
// namespace; the local user signs in at once.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : SocialPlatforms.ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
		}

		public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
	}
}
