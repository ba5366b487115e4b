using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The in-race canvas: holds the race's panels and runs the sequences that span several of them,
/// the checkpoint stop and the end of the race.
/// </summary>
public class IngameUI : MonoBehaviour {
	public GameplayUI gameplayPanel;
	public GhostLabelUI ghostLabelUI;
	public PiggyBankUI piggyBankUI;
	public LevelProgressUI lvlProgressPanel;
	public ProgressBarUI progressBarPanel;
	public ChallengerWarningUI challengerUI;
	public CheckPointUI checkpointUI;
	public ReviveUI reviveUI;
	public WarningUI warningUI;
	public Dialog dialog;
	public BuyButtons endBuyPanel;
	public PauseUI pausePanel;
	public TouchIcons touchIcon;
	public FinishUI finishUI;
	/// <summary>
	/// Today's date, shown while the car drops in on a track not raced before.
	/// </summary>
	public MenuTween trackIntro;
	public TextMeshProUGUI trackIntroLabel;
	public TextMeshProUGUI trophyCountLabel;
	public ChallengeVictoryUI challengeVictoryUI;
	public ChallengeDefeatUI challengeDefeatUI;
	public RewardSpinnerUI rewardSpinnerUI;

	[HideInInspector]
	public bool startOfTrack;
	[HideInInspector]
	public bool showTrackIntro;

	/// <summary>
	/// How long the progress panel shows at a checkpoint (the coins are banked in it), before the
	/// checkpoint screen.
	/// </summary>
	const float PROGRESS_TIME = 2.5f;

	void Start() {
		if (startOfTrack && showTrackIntro) {
			trackIntroLabel.text = RaceManager.singleton.DayTitle();
			trackIntro.startTween();
			Utils.DelayedBlock(() => trackIntro.reverseTween(), 6f);
		}
	}

	/// <summary>
	/// Run by Game.EnteredCheckpoint: the race time and the coins banked, then the checkpoint screen.
	/// </summary>
	public IEnumerator CheckPointSequence(int checkpointIndex) {
		progressBarPanel.ShowProgressBar(checkpointIndex);
		yield return new WaitForSeconds(PROGRESS_TIME);
		progressBarPanel.HideProgressBar();
		checkpointUI.StartCheckPoint();
	}

	/// <summary>
	/// The finish screen: the round's coins banked, the first win of the day paid its bonus, the
	/// trophy total counted up from fromTrophy, then the end buttons.
	/// </summary>
	public void EndGame(Trophy trophy, int finishPosition, bool showVictoryBonus, int fromTrophy, long oldTime, long newTime) {
		Game.singleton.BankRoundCoins();
		if (showVictoryBonus) {
			piggyBankUI.AddGiftCoins(GameValues.FIRST_VICTORY_BONUS);
		}
		piggyBankUI.ShowPiggyBank(true);
		finishUI.ShowFinish(trophy, finishPosition, showVictoryBonus, oldTime, newTime);

		trophyCountLabel.text = fromTrophy.ToString();
		LeanTween.value(gameObject, fromTrophy, UserData.TotalTrophies, 1f).setDelay(1f).setUseEstimatedTime(true)
			.setOnUpdate((float value) => trophyCountLabel.text = Mathf.RoundToInt(value).ToString());

		Utils.DelayedBlock(() => {
			Game.singleton.endGameUI.ShowEndButtons();
			endBuyPanel.ShowAfterUnlockButtons();
		}, 2.5f);

		if (RaceManager.singleton.IsChallenge) {
			ChallengeEnd(finishPosition);
		}
	}

	/// <summary>
	/// A challenge is won by passing the ghost: the victory screen, then the reward wheel once it
	/// has gone; behind the ghost, the defeat screen.
	/// </summary>
	void ChallengeEnd(int finishPosition) {
		if (finishPosition == 1) {
			challengeVictoryUI.ShowVictory();
			Utils.DelayedBlock(() => rewardSpinnerUI.ShowRewardSpinner(false), 5f);
		} else {
			challengeDefeatUI.ShowDefeat();
		}
	}

	public void RestartScene() {
		Game.singleton.ResetTimeScale();
		SceneManager.LoadScene(R.Scene.Game);
	}

	public void GoToGarage() {
		Game.singleton.ResetTimeScale();
		SceneManager.LoadScene(R.Scene.Garage);
	}

	public void GoToShip() {
		Game.singleton.ResetTimeScale();
		SceneManager.LoadScene(R.Scene.PlayerShip);
	}

	/// <summary>
	/// During a battle's slow motion only the race itself shows: the coin and time frame, the pause
	/// button and the level progress go.
	/// </summary>
	public void setCinemaMode(bool on) {
		gameplayPanel.ShowCoinAndTimeFrame(!on);
		gameplayPanel.ShowPauseButton(!on);
		if (on) {
			lvlProgressPanel.HideLVLProgress();
		} else {
			lvlProgressPanel.ShowLVLProgress();
		}
	}
}
