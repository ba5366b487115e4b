using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts a reward's icon on an image: the coin or junk icon, the challenger for the character
/// reward, and the challenge's paint material for the paint reward.
/// </summary>
public static class RewardTypeExtensions
{
	public const string COINS_ICON = "Textures/UI/Rewards/Coins";
	public const string JUNK_ICON = "Textures/UI/Rewards/Junk";
	public const string PAINT_ICON = "Textures/UI/Rewards/Paint";

	public static void HandleVisual(this RewardType rewardType, Image image)
	{
		ChallengeData challenge = RaceManager.singleton.Challenge;
		image.material = null;
		switch (rewardType)
		{
			case RewardType.Coins:
				image.sprite = Resources.Load<Sprite>(COINS_ICON);
				break;
			case RewardType.Junk:
				image.sprite = Resources.Load<Sprite>(JUNK_ICON);
				break;
			case RewardType.Character:
				image.sprite = challenge.challenger;
				break;
			case RewardType.Paint:
				image.sprite = Resources.Load<Sprite>(PAINT_ICON);
				image.material = challenge.paint;
				break;
		}
	}
}
