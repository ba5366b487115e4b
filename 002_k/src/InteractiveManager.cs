using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The rewarded-ad manager. A caller sets AdType and asks for a video; once the ad service reports
/// the video watched to the end, the reward method for that AdType is called. A skipped or failed
/// video grants nothing.
/// </summary>
public class InteractiveManager : MonoBehaviour
{
    public const string PLACEMENT = "rewardedVideo";

    public static string AdType;

    private static InteractiveManager _instance;

    public static InteractiveManager Instance
    {
        get
        {
            if (!_instance)
            {
                var managerObject = new GameObject("InteractiveManager");
                DontDestroyOnLoad(managerObject);
                _instance = managerObject.AddComponent<InteractiveManager>();
            }

            return _instance;
        }
    }

    public void ShowVideoAD()
    {
        // The type is taken now, so a later request cannot change which reward this video pays.
        string adType = AdType;
        Advertisement.Show(PLACEMENT, new ShowOptions
        {
            resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                {
                    Reward(adType);
                }
            }
        });
    }

    void Reward(string adType)
    {
        switch (adType)
        {
            case "RestoreCar": BuyButtons.singleton.RestoreCar(); break;
            case "ShopAddCharacter": FreeCharacterButton.singleton.WatchAdForCharacter(); break;
            case "ShopAddCheck": FreeCheckButton.singleton.WatchAdForCheck(); break;
            case "AddEnergy": FreeEnergyButton.singleton.WatchAdForEnergy(); break;
            case "ShopAddGarage": FreeGarageAdInGarage.singleton.WatchAdForGarage(); break;
            case "ShopAddCoins": FreeGiftAdButton.singleton.WatchAdForCoins(); break;
            case "ShopAddLootbox": FreeLootboxAdButton.singleton.WatchAdForLootbox(); break;
            case "UnlockByCheckLootbox": FreeLootboxAdCheck.singleton.WatchAdForLootbox(); break;
            case "GetStartBuff": GalaxyMapQuest.singleton.GetStartBuffByAd(); break;
            case "dailyReward": PlayerShipEvents.singleton.GetFreeReward(); break;
            case "MainFreeCoinss": PlayerShipEvents.singleton.GetFreeCoinss(); break;
            case "GetCoinInEnd": Game.singleton.GetCoinInEnd(); break;
            case "BuffStartGame": GameplayUI.singleton.BuffStartGame(); break;
            case "UnlockByAd": CheckPointUI.singleton.UnlockByAd(); break;
            case "GoToDate": Descent.singleton.GoToDateByAd(); break;
            case "AdRestoreHealth": RestoreCar.singleton.AdRestoreHealth(); break;
            case "SpinRewardWheel": RewardSpinnerUI.singleton.SpinByAd(); break;
            default: Debug.LogWarning("No reward for ad type " + adType); break;
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
