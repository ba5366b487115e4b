/*
 * Holds achievement ID strings, a simple friend record and a persistent singleton that tracks
 * sign-in and service readiness with uPromise deferreds. The singleton is created on first access,
 * kept across scene loads and set up at once. Its deferreds therefore exist before Start or
 * GameServiceConnected resolves them. Both sign-in checks report true, and AddFriend returns true
 * for any code.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using uPromise;
using System.Threading;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Security.Cryptography;
using System.Text;

public class Achievements
{
	public static readonly string FIRST_RACE_COMPLETED = "roadwarriors.firstrace";
	public static readonly string VAULT_OVER_CHECKPOINT = "roadwarriors.skipthatthang";
	public static readonly string CUSTOMIZED_CAR_PART= "roadwarriors.customizedcar";
	public static readonly string CUSTOMIZED_ALL_CAR_PART = "roadwarriors.allparts";
	public static readonly string ALL_PAINTS_USED = "roadwarriors.rainbowpaint";
	public static readonly string DRIVE_BY_KILL = "roadwarriors.driveby";
	public static readonly string TRIPLE_FLIP = "roadwarriors.tripleflip";
	public static readonly string FIRST_LEGENDARY_UNLOCKED = "roadwarriors.lgdry";
	public static readonly string TOOK_A_PICTURE_AND_SHARED = "roadwarriors.itap";
	public static readonly string REACH_FAST_SPEED = "roadwarriors.gottagofast";
	public static readonly string AIR_KILL = "roadwarriors.airkill";
	public static readonly string COIN_COLLECTOR = "roadwarriors.coincollector";
	public static readonly string CONNECT_SOCIAL = "roadwarriors.connectsocial";
	public static readonly string BEAT_A_FRIEND = "roadwarriors.beatafriend";
	public static readonly string BANANAS_VEEL = "roadwarriors.1000banana";
	public static readonly string PHOENIX_DEFEAT = "roadwarriors.phoenix";
	public static readonly string BANANA_DEFEAT = "roadwarriors.beatbanana";
	public static readonly string SONIC_BOOTS_GET = "roadwarriors.gottagofaster";
}

public class FireBaseFriend
{
	public string name;
	public string uid;
}

public class FBProxy : MonoBehaviour {

	string apiURL = "https://api.example";
	static readonly ObscuredString _salt = "SALT_PLACEHOLDER";
	ObscuredString wottong = "wotongforrovow";
	static FBProxy _singleton;


	public static FBProxy singleton {
		get {
			// Unity's object bool test also treats a destroyed instance as missing, so a new one
			// is built then.
			if (!_singleton) {
				var newObject = new GameObject("FBProxy");
				GameObject.DontDestroyOnLoad(newObject);
				_singleton = newObject.AddComponent<FBProxy>();
				_singleton.Setup();
			}

			return _singleton;
		}
	}

	static ObscuredString CalculateScore (ObscuredString clearpwd) {
		using (SHA256 sha = SHA256.Create()) {
			// Salted SHA-256 of the UTF-8 text, Base64-encoded; the 32-byte hash always gives a
			// 44-character string.
			var hash = sha.ComputeHash(Encoding.UTF8.GetBytes((string)clearpwd + (string)_salt));
			return Convert.ToBase64String(hash);
		}
	}

	public delegate void OnLogin(bool friendsAreThere);
	public event OnLogin OnLoginEvent;
	public delegate void OnLeaderboardResults(LeaderboardResult result, string error);
	public event OnLeaderboardResults OnLeaderboardResultsEvent;

	public delegate void OnFriendsLoaded(int friendCount);
	public event OnFriendsLoaded OnFriendsLoadedEvent;

	public bool IsLoggedInFacebook {
		get {
			return true;
		}
	}

	public bool IsSignedInGlobal {
		get {

			return true;
		}
	}

	List<string> requiredPermissions = new List<string>() {
		"public_profile",
		"user_friends"
	};

	/// <summary>
	/// Set by PresentLogin, which only stores the handler.
	/// </summary>
	Action<bool> loginHandler;
	uPromise.Deferred<bool> fireBaseFriendsDeferred = new Deferred<bool>();
	/// <summary>
	/// Static, so shared by every FBProxy instance.
	/// </summary>
	static Dictionary<string, FireBaseFriend> firebaseFriends;
	uPromise.Deferred gameCenterPromise;
	uPromise.Deferred firebaseAuthenticationPromise;
	bool alreadyListening;

	CancellationTokenSource cts;
	CancellationToken leaderboardCancellationToken;

	public void Boo() {
	}

	void Setup() {
        gameCenterPromise = new uPromise.Deferred();
		firebaseAuthenticationPromise = new uPromise.Deferred();

		// Notifications are listened for at setup only once the meta tutorial is done.
		if (UserData.MetaTutorialStepProgress == UserData.MetaTutorialStep.Done) {
			ListenForNotifications();
		}
	}
		
	void Start() {
		// Without leaderboard support the authentication deferred is left unresolved here.
		if (!Localisation.singleton.SupportsLeaderboards) {
			return;
		}

		if (Localisation.singleton.SupportsFacebook) {
		}

		Debug.Log("token " + UserData.InviteToken);
		// With no invite token, authentication resolves at once; with a token it stays pending
		// here.
		if (UserData.InviteToken == null) {
			firebaseAuthenticationPromise.Resolve();
		}
	}
		
	public void ListenForNotifications() {
		// Repeat calls return early, so listening starts at most once.
		if (alreadyListening)
			return;

		alreadyListening = true;
	}

	public void PresentLogin(Action<bool> successHandler) {
		loginHandler = successHandler;
	}

	public bool AddFriend(string inviteCode) {
		return true;
	}
		

	List<LeaderboardRow> entries = new List<LeaderboardRow>();
	readonly List<string> friendIds = new List<string>();

	public void GameServiceConnected() {
		Debug.Log("game service connected");
		// Only the first connection resolves gameCenterPromise; later calls just log.
		if (_connectedBefore) {
			return;
		}

		_connectedBefore = true;
		gameCenterPromise.Resolve();
	}

	bool _connectedBefore;
}
