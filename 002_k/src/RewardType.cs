/// <summary>
/// The kinds of reward a challenge offers, each granted once (ChallengeRewardPopup).
/// </summary>
public enum RewardType { Coins, Junk, Character, Paint }
