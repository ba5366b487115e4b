/*
 * Drives the in-race HUD: a digit-sprite stopwatch, and race position and coin labels that bounce
 * on change. It also handles the tweens that show or hide the coin, timer and pause frames, and
 * Escape-to-pause. Last comes the start-of-race buff offer, which either turns on doubled rewards
 * after a video ad or is skipped. Game.singleton supplies the menu state, start time and car.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameplayUI : MonoBehaviour {
    public TextMeshProUGUI coinCounter;
    public MenuTween coinCounterTween;
    public MenuTween stopWatchTween;
    public Image coinSprite;

    public MenuTween pauseTween;

    public MenuTween flipCountLabelTween;
    public TextMeshProUGUI flipCountLabel;

    public TextMeshProUGUI positionLabel;

    public Image[] times;
    public Sprite[] numbers;
    public GameObject buffImage;
    public GameObject buffPanel;

    public static GameplayUI singleton;

    int positionCache;

    void Start()
    {
        singleton = this;
    }

    void FixedUpdate()
    {
        if(Game.singleton.menuState == MenuState.Game)
        {
            // Clamped at zero so that a start time still in the future shows all zeros.
            float seconds = Mathf.Max(0, (Time.time - Game.singleton.startTime));
            // Each digit sprite is picked by its value from numbers. Example: 125.347 s gives mins
            // 2, secs 5, millis 347, shown as 0 2, 0 5, 3 4 7.
            int mins = (int)(seconds / 60);
            int secs = (int)(seconds % 60);
            int millis = (int)((seconds * 1000) % 1000);         

            times[0].sprite = numbers[mins / 10];
            times[1].sprite = numbers[mins % 10];
            times[2].sprite = numbers[secs / 10];
            times[3].sprite = numbers[secs % 10];
            times[4].sprite = numbers[millis / 100];
            times[5].sprite = numbers[(millis / 10) % 10];
            times[6].sprite = numbers[millis % 10];
        }

    }

    public void SetPosition(int position)
    {
        // Only a changed position updates the label; since the cache starts at 0, an initial call
        // with 0 changes nothing.
        if (position != positionCache)
        {
            positionCache = position;
            positionLabel.text = Localisation.OrdinalForNumber(position);
            // Squashed wide, then scaled back to one with an elastic ease, giving a bounce on each
            // position change.
            positionLabel.transform.localScale = new Vector3(2, 0.4f, 1);
            LeanTween.scale(positionLabel.gameObject, Vector3.one, 1.5f).setEase(LeanTweenType.easeOutElastic);
        }
    }

    public void SetCoinCount(int coins)
    {
        coinCounter.text = coins.ToString();
        // Cancelling first lets back-to-back pickups restart the squash from 1.2 by 0.7 instead of
        // stacking tweens.
        LeanTween.cancel(coinSprite.gameObject);
        coinSprite.gameObject.transform.localScale = new Vector3(1.2f, 0.7f, 1f);
        LeanTween.scale(coinSprite.gameObject, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic);
    }


    public void ShowCoinAndTimeFrame(bool show)
    {
        if (show)
        {
            coinCounterTween.startTween();
            stopWatchTween.startTween();
        }
        else
        {
            coinCounterTween.reverseTween();
            stopWatchTween.reverseTween();
        }
    }

    public void ShowPauseButton(bool show)
    {
        if (show)
        {
            pauseTween.startTween();
        }
        else
        {
            pauseTween.reverseTween();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape pauses only in these four states and is ignored elsewhere.
            if (Game.singleton.menuState == MenuState.Game
                || Game.singleton.menuState == MenuState.PreGame
                || Game.singleton.menuState == MenuState.CheckPoint
                || Game.singleton.menuState == MenuState.Start)
            {
                Pause();
            }
        }

    }

    public void Pause()
    {
        Game.singleton.inGameUI.pausePanel.ShowPauzeUI();
    }

    public void TryBuffStartGame()
    {
        // AdType is set before ShowVideoAD is called, so it is already in place while the ad runs.
        InteractiveManager.AdType = "BuffStartGame";
        InteractiveManager.Instance.ShowVideoAD();
    }

    public void BuffStartGame()
    {
        // Accepting and skipping share the same resume steps; only this path sets doubleReward and
        // shows the buff icon.
        RemoteConfig.singleton.doubleReward = true;
        buffImage.SetActive(true);
        Game.singleton.RestorePreviousTimeScale(2.0f);
        Game.singleton.playerCar.engineSource.Play();
        buffPanel.SetActive(false);
    }

    public void SkipBuffStartGame()
    {
        Game.singleton.RestorePreviousTimeScale(2.0f);
        Game.singleton.playerCar.engineSource.Play();
        buffPanel.SetActive(false);
    }
}
