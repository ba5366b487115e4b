/*
 * Keys for localized text, one member per string, grouped by blank lines into tutorial messages,
 * tutorial dialog steps, tutorial screens and general interface strings. Members carry no explicit
 * values, so each key's number is its position: TutorialFlipsCompleted is 0 and
 * TutorialCrashCount1 is 1.
 */
using UnityEngine;

/// <summary>
/// Blank lines between groups do not affect numbering; inserting a member anywhere shifts every
/// later key's value up by one, so only appending keeps existing numbers.
/// </summary>
public enum LocaleKey {
  TutorialFlipsCompleted,

  /// <summary>
  /// Four numbered crash-count keys, then TutorialCrashCountAlways right after them at value 5.
  /// </summary>
  TutorialCrashCount1,
  TutorialCrashCount2,
  TutorialCrashCount3,
  TutorialCrashCount4,
  TutorialCrashCountAlways,

  /// <summary>
  /// Dialog keys declared as intro, jump, jump obstacle, flip, combat, checkpoint and finished,
  /// each Complete key after its step's lines.
  /// </summary>
  TutorialDialogIntro,
  TutorialDialogIntro2,
  TutorialDialogJump,
  TutorialDialogJumpComplete,
  TutorialDialogJumpObstacle,
  TutorialDialogJumpObstacleComplete,
  TutorialDialogFlip1,
  TutorialDialogFlip2,
  TutorialDialogFlipComplete,
  TutorialDialogCombat1,
  TutorialDialogCombat2,
  TutorialDialogCombatComplete,
  TutorialDialogCheckpoint,
  TutorialDialogCheckpointUnlock1,
  TutorialDialogCheckpointUnlock2,
  TutorialDialogCheckpointUnlockComplete,
  TutorialDialogFinished,

  /// <summary>
  /// Ship and garage tutorial keys; TutorialShipFinal0 is declared much later, so its value is not
  /// next to TutorialShipFinal1.
  /// </summary>
  TutorialShip1,
  TutorialShipCalendar,
  TutorialGarage,
  TutorialGarageLootbox,
  TutorialGarageFinal,
  TutorialShipFinal1,
  TutorialShipFinal2,



  RaceReadyPushNotification1,
  GarageEquipButtonTitle,
  GarageUpgradeButtonTitle,
  ShipTodaysRace,
  ShopButtonTitle,
  FreeCheckpointsTitle,
  LootBoxTitle,
  FreeCoinsTitle,
  BackInLabel,
  Get,
  BuyValue,
  CheckpointUnlockTitle,
  CheckpointTitle,
  FinishTitle,
  FirstWinBonus,
  TimeResult,
  /// <summary>
  /// Three boost-level splash keys with consecutive values, so level n sits at
  /// SplashLabelBoostLevel1 plus n minus 1.
  /// </summary>
  SplashLabelBoostLevel1,
  SplashLabelBoostLevel2,
  SplashLabelBoostLevel3,
  SplashLabelBreaksRock,
  SplashLabelKillsCar,
  PositionNumbers,
  CountdownGoText,
  ModalConfirmButtonTitle,
  StatsPanelTitle,
  PauseScreenTitle,
  BankCoinsTitle,
  WarningDangerTitle,
  ReplayRaceTitle,
  ReplayRaceMessage,
  NoAdAvailableTitle,
  NoAdAvailableMessage,
  AppTitle,
  RaceReadyPushNotificationDay2,
  ComeBackPushNotificationWeek1,
  ComeBackPushNotificationWeek2,

  CheckPointUnlockedMessage,
  NextRaceInLabel,
  TapToStartLabel,
  PurchasedLabel,
  ErrorTitle,
  ErrorPurchaseMessage,

  SettingsAudioTitle,
  SettingsOtherTitle,
  SettingsBatterySaverLabel,
  SettingsResetUserDataLabel,
  SettingsResetUserDataAreYouSureTitle,
  SettingsResetUserDataAreYouSureMessage,
  RestorePurchasesButtonTitle,

  LegendaryPartUnlockedMessage,
  UpgradePartPanelTitle,
  UpgradePartPanelUpgradeButton,

  RankingLeaderboardLabelFriends,
  RankingLeaderboardLabelGlobal,
  SettingsTitle,
  FreeCoinsButtonTitle,
  BuyButtonsGarageTitle,
  UpgradePartPanelCost,
  CreditsTitle,

  DoublePartPanelMessage,
  EquipNowButtonTitle,
  LootGetMessage,
  MiniLeaderBoardError,
  PurchaseRemovesAdsMessage,

  FacebookLikeUsButton,
  TwitterFollowUsButton,
  InviteYourFriendsMiniLeaderboard,
  InviteFriendsPlatformMessage,
  ConnectButtonString,
  CreditsButtonLabel,
  LogoutSocialButtonLabel,
  FacebookConnectBonusLabel,
  FacebookConnectPanelHeader,
  LogOutSocialSuccessTitle,
  LogOutSocialSuccessMessage,

  ClockTimeLeftToFinish,
  TutorialHoldTouchMessage,
  TutorialShipFinal0,
  DescentTodayButton,

  ModalConfirmButtonTitleOk,
  RestorePurchaseTitle,
  RestorePurchaseMessageSuccess,
  RestorePurchaseMessageFail,

  TutorialReleaseTouchMessage,
  LimitedOfferTitle,
  LimitedOfferEndsInLabel,
  RevivesLeft,
  ReviveActionTitle,
  NoThanksButtonTitle,
  ReviveActionButtonTitle,
  DoYouLikeRoadWarriorsTitle,
  FeedbackEmailTitle,
  InviteFriendUrlTitle,
  FriendAddedModalTitle,
  FriendAddedModalBody,

  GeneralErrorMessage,
  GetMorePartsButtonTitle,
  RemovesAdsLabel,
  HapticFeedbackToggleTitle,

  ChallengerLabel,
  PossibleRewardsLabel,
  StartChallengeActionButtonLabel,
  SpinTheWheelActionButtonLabel,
  GalaxyMapOpenActionButtonLabel,
  DailyRaceOpenActionButtonLabel,
  ChallengerAppearedLabel,
};
