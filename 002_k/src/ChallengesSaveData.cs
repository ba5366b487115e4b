/*
 * Tracks reward progress for each challenge, keyed by challenge name, plus the last galaxy map
 * position. Each reward setter creates the entry if needed, sets its flag, recomputes the
 * completion state and assigns the whole object back to UserData.ChallengesSaveData. The read
 * methods also create a missing entry, but only in memory, because they make no assignment to
 * UserData.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeSaveData
{
	public bool					CoinsRewarded;
	public bool 				JunkRewarded;
	public bool 				CharacterRewarded;
	public bool 				SpecialPaintRewarded;
	public ChallengeCompleteState	State;
	public List<int> 			coinCache;
}

public class ChallengesSaveData
{
	/// <summary>
	/// Keyed by ChallengeData.challengeName, so two challenges with the same name share one entry.
	/// </summary>
	public Dictionary<string, ChallengeSaveData>	data					= new Dictionary<string, ChallengeSaveData>();
	/// <summary>
	/// Used until SaveGalaxyMapPosition stores a position.
	/// </summary>
	public Vector2									LastKnownGalaxyPosition	= new Vector2(0.45f, 0.65f);

	public void RewardedCoinsForChallenge(ChallengeData challenge)
	{
		CreateIfNotExists(challenge);
		data[challenge.challengeName].CoinsRewarded = true;
		UpdateChallengeState(challenge);
		
		UserData.ChallengesSaveData = this;
	}
	
	public void RewardedJunkForChallenge(ChallengeData challenge)
	{
		CreateIfNotExists(challenge);
		data[challenge.challengeName].JunkRewarded = true;
		UpdateChallengeState(challenge);
		
		UserData.ChallengesSaveData = this;
	}
	
	public void RewardedCharacterForChallenge(ChallengeData challenge)
	{
		CreateIfNotExists(challenge);
		data[challenge.challengeName].CharacterRewarded = true;
		UpdateChallengeState(challenge);
		
		UserData.ChallengesSaveData = this;
	}

	public void RewardedSpecialPaintForChallenge(ChallengeData challenge)
	{
		CreateIfNotExists(challenge);
		data[challenge.challengeName].SpecialPaintRewarded = true;
		UpdateChallengeState(challenge);
		
		UserData.ChallengesSaveData = this;
	}

	public void SetCoinCacheForChallenge(ChallengeData challenge, List<int> coinCache)
	{
		CreateIfNotExists(challenge);
		data[challenge.challengeName].coinCache = coinCache;
		UserData.ChallengesSaveData = this;
	}

	public List<int> CoinCacheForChallenge(ChallengeData challenge)
	{
		CreateIfNotExists(challenge);
		// On a freshly created entry this is null until SetCoinCacheForChallenge stores a list.
		return data[challenge.challengeName].coinCache;
	}

	public void SaveGalaxyMapPosition(Vector2 position)
	{
		LastKnownGalaxyPosition = position;
		UserData.ChallengesSaveData = this;
	}

	public ChallengeSaveData ChallengeSaveDataForChallenge(ChallengeData challenge)
	{
		CreateIfNotExists(challenge);
		return data[challenge.challengeName];
	}
	
	void CreateIfNotExists(ChallengeData challenge)
	{
		if(!data.ContainsKey(challenge.challengeName))
			data[challenge.challengeName] = new ChallengeSaveData();
	}
	
	/// <summary>
	/// Counts one for each reward kind the challenge offers that this save has not granted. For
	/// example, coinReward 50, junkReward 0, rewardChallenger true and paint set, with only coins
	/// rewarded, gives 2.
	/// </summary>
	public int RewardsRemaining(ChallengeData challenge)
	{
		int result	= 0;
		CreateIfNotExists(challenge);
		ChallengeSaveData saveData = data[challenge.challengeName];
		
		if(!saveData.CoinsRewarded && challenge.coinReward > 0)
			result++;
		if(!saveData.JunkRewarded && challenge.junkReward > 0)
			result++;
		if(!saveData.CharacterRewarded && challenge.rewardChallenger)
			result++;
		if(!saveData.SpecialPaintRewarded && challenge.paint != null)
			result++;

		return result;
	}

	/// <summary>
	/// These four checks repeat the tests in RewardsRemaining, but they take saveData from the
	/// caller and create no entry.
	/// </summary>
	public bool CoinRewardAvailable(ChallengeData challenge, ChallengeSaveData saveData)
	{
		return !saveData.CoinsRewarded && challenge.coinReward > 0;
	}

	public bool JunkRewardAvailable(ChallengeData challenge, ChallengeSaveData saveData)
	{
		return !saveData.JunkRewarded && challenge.junkReward > 0;
	}

	public bool CharacterRewardAvailable(ChallengeData challenge, ChallengeSaveData saveData)
	{
		return !saveData.CharacterRewarded && challenge.rewardChallenger;
	}

	public bool SpecialPaintRewardAvailable(ChallengeData challenge, ChallengeSaveData saveData)
	{
		return !saveData.SpecialPaintRewarded && challenge.paint != null;
	}
	
	/// <summary>
	/// The state is Partial while any offered reward is unpaid and Done otherwise, so a challenge
	/// that offers no rewards becomes Done on its first setter call.
	/// </summary>
	void UpdateChallengeState(ChallengeData challenge)
	{
		if(RewardsRemaining(challenge) > 0)
			data[challenge.challengeName].State = ChallengeCompleteState.Partial;
		else
			data[challenge.challengeName].State = ChallengeCompleteState.Done;
	}
}
