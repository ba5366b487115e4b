/*
 * Popup that displays a challenge reward and grants it. ShowReward sets the image and amount
 * label, records the reward in the challenge save data and applies it (coins, junk, or an unlocked
 * character or paint), then after 2 s either returns to the reward spinner or hides itself. The
 * visible flag guards both ShowReward and HideReward, so a second ShowReward while the popup is
 * shown grants nothing.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the reward won in a challenge and grants it.
/// </summary>
public class ChallengeRewardPopup : MonoBehaviour
{
    public MenuScaleTween[] menuItems;

    public AudioSource appearSound;

    public ParticleSystem winFlash;
    public RewardSpinnerUI rewardSpinnerUI;
    public TextMeshProUGUI currencyLabel;
    public Image rewardImage;
    public PiggyBankUI piggyBankUi;

    private bool visible = false;

    void Awake()
    {
        Disable();
    }

    void Disable()
    {
        this.gameObject.SetActive(false);
    }

    void Enable()
    {
        this.gameObject.SetActive(true);
    }

    public void ShowReward(RewardType rewardType, bool watchedAd) {
        if (visible) {
            return;
        }

        visible = true;
         
        Enable();

        winFlash.Emit(1);
        rewardType.HandleVisual(rewardImage);

        // Only coin and junk rewards show an amount; the label is hidden for every other type.
        if (rewardType == RewardType.Coins)
        {
            currencyLabel.gameObject.SetActive(true);
            currencyLabel.text = RaceManager.singleton.Challenge.coinReward.ToString();
        }
        else if (rewardType == RewardType.Junk)
        {
            currencyLabel.gameObject.SetActive(true);
            currencyLabel.text = RaceManager.singleton.Challenge.junkReward.ToString();
        }
        else
        {
            currencyLabel.gameObject.SetActive(false);
        }

        ChallengeData challengeData = RaceManager.singleton.Challenge;
        switch (rewardType) {
            case RewardType.Coins:
                UserData.ChallengesSaveData.RewardedCoinsForChallenge(challengeData);
                if (watchedAd)
                {
                    // Coins earned by watching an ad go through AddGiftCoins rather than AddCoins.
                    piggyBankUi.AddGiftCoins(challengeData.coinReward);
                }
                else
                {
                    piggyBankUi.AddCoins(challengeData.coinReward);
                }
                break;
            case RewardType.Junk:
                UserData.ChallengesSaveData.RewardedJunkForChallenge(challengeData);
                UserData.Junk = UserData.Junk + challengeData.junkReward;
                break;
            case RewardType.Character:
                UserData.ChallengesSaveData.RewardedCharacterForChallenge(challengeData);
                    
                // The part id is the type prefix plus the asset name, e.g. a challenger named X
                // gives "Character.X".
                UnlockedPartData newCharacter = Unlocked.UnlockedPartForId(PartType.Character, "Character." + challengeData.challenger.name);
                
                Unlocked.UnlockPart(newCharacter.partData);
                break;
            case RewardType.Paint:
                UserData.ChallengesSaveData.RewardedSpecialPaintForChallenge(challengeData);

                UnlockedPartData newPaint = Unlocked.UnlockedPartForId(PartType.Paint, "Paint." + challengeData.paint.name);
               
                Unlocked.UnlockPart(newPaint.partData);
                break;
            // Any other reward type is displayed but neither recorded nor granted.
            default:
                break;
        }

        foreach (MenuScaleTween item in this.menuItems) {
            item.startTween();
        }

        // A spin made without an ad loops back to the wheel while the save data still reports
        // rewards left for this challenge; an ad-watched spin, or none left, closes the popup.
        if (!watchedAd && UserData.ChallengesSaveData.RewardsRemaining(RaceManager.singleton.Challenge) > 0) {
            Utils.DelayedBlock(ReShowWheel, 2f);
        } else {
            Utils.DelayedBlock(HideReward, 2f);
        }
    }

    public void HideReward()
    {
        if (!visible)
        {
            return;
        }
        visible = false;
        
        foreach (MenuScaleTween item in this.menuItems) {
            item.reverseTween();
        }
        Utils.DelayedBlock(Disable, 1f);
    }

    public void ReShowWheel()
    {
        foreach (MenuScaleTween item in this.menuItems) {
            item.reverseTween();
        }
        // HideReward clears visible and schedules deactivation in 1 s before the spinner is shown
        // with true.
        HideReward();
        rewardSpinnerUI.ShowRewardSpinner(true);
    }
}
