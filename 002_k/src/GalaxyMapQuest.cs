/*
 * Represents one challenge node on the galaxy map. Start fills the reward frames from the
 * challenge data and its save state. The info panel opens and closes when a collider named
 * "scroller" enters or leaves this node's trigger. Starting a challenge costs one "Strength" point
 * from PlayerPrefs: StartChallenge spends it directly, while BuffStartChallenge asks for a video
 * ad whose reward path, GetStartBuffByAd, also enables double reward.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GalaxyMapQuest : MonoBehaviour
{
    /// <summary>
    /// Challenger
    /// </summary>
    [Header("Challenger")]
    public Image challengerImage;

    /// <summary>
    /// Challenge Rewards
    /// </summary>
    [Header("Challenge Rewards")]
    [Header("Coin Reward")]
    public TextMeshProUGUI coinNumber;
    public GameObject coinFrame;

    [Header("Junk Reward")]
    public TextMeshProUGUI junkNumber;
    public GameObject junkFrame;

    [Header("Character Reward")]
    public Image characterImage;
    public GameObject characterFrame;
    public Image paintImage;
    public GameObject paintFrame;

    /// <summary>
    /// Challenge animations
    /// </summary>
    [Header("tweens")]
    public MenuScaleTween[] menuItems;
    private bool visible;
    /// <summary>
    /// Counts Update calls up to 10; ShowQuestInfo plays its sound only after that.
    /// </summary>
    private int updateFrames;

    /// <summary>
    /// State dependant objects
    /// </summary>
    [Header("State dependant objects")]
    public RectTransform rewardsPanel;
    public RectTransform rewardsFrame;
    public TextMeshProUGUI rewardsTitle;

    /// <summary>
    /// Challenge data
    /// </summary>
    [Header("Challenge data")]
    public ChallengeData data;

    public ObjectFollowUI objectFollowUI;

    public Image QuestIconImage;

    public AudioSource appearSound;

    public static GalaxyMapQuest singleton;
    private HorizontalLayoutGroup rewardLayout;

    void Awake()
    {
        singleton = this;
        visible = false;
        // The reward frames are switched off here because SetChallengeData only ever turns frames
        // on.
        transform.GetComponent<RectTransform>().position = Vector3.zero;

        coinFrame.SetActive(false);
        junkFrame.SetActive(false);
        characterFrame.SetActive(false);
    }

    private void Start()
    {
        SetChallengeData();
    }

    private void SetChallengeEmpty()
    {
        rewardsFrame.gameObject.SetActive(false);
        rewardsTitle.gameObject.SetActive(false);
        rewardsPanel.sizeDelta = new Vector2(145f, 104f);

        var group = rewardsPanel.GetComponent<HorizontalLayoutGroup>();
        group.padding = new RectOffset(0, 0, 25, 0);
        group.childAlignment = TextAnchor.UpperCenter;
    }

    /// <summary>
    /// The None state leaves the quest icon as it is. Each reward frame appears only when the
    /// challenge grants that reward and the save data says it was not given yet.
    /// </summary>
    public void SetChallengeData()
    {
        ChallengeSaveData challengeSaveDataForChallenge = UserData.ChallengesSaveData.ChallengeSaveDataForChallenge(data);
        switch (challengeSaveDataForChallenge.State)
        {
            case ChallengeCompleteState.None:
                break;
            case ChallengeCompleteState.Partial:

                QuestIconImage.sprite = GalaxyMapUI.singleton.QuestIconPartial;
                QuestIconImage.color = GalaxyMapUI.singleton.QuestPartialColor;
                break;
            case ChallengeCompleteState.Done:
                QuestIconImage.sprite = GalaxyMapUI.singleton.QuestIconDone;
                QuestIconImage.color = GalaxyMapUI.singleton.QuestDoneColor;
                break;
        }
        challengerImage.sprite = data.challenger;
        if (data.coinReward > 0 && !challengeSaveDataForChallenge.CoinsRewarded)
        {
            coinNumber.text = data.coinReward.ToString();
            coinFrame.SetActive(true);
        }
        if (data.junkReward > 0 && !challengeSaveDataForChallenge.JunkRewarded)
        {
            junkNumber.text = data.junkReward.ToString();
            junkFrame.SetActive(true);
        }
        if (data.rewardChallenger && !challengeSaveDataForChallenge.CharacterRewarded)
        {
            characterImage.sprite = data.challenger;
            characterFrame.SetActive(true);
        }
        if (data.paint != null && !challengeSaveDataForChallenge.SpecialPaintRewarded)
        {
            paintImage.material = data.paint;
            paintFrame.SetActive(true);
        }
    }

    private void ShowQuestInfo()
    {
        if (visible)
        {
            return;
        }
        visible = true;
        // The panel width follows the reward frame: a 200-wide frame gives a 290 by 105 panel.
        float x = rewardsFrame.sizeDelta.x;
        rewardsPanel.sizeDelta = new Vector2(90f + x, 105);
        int shownRewards = 0;
        foreach (Transform transform in rewardsFrame)
        {
            
            if (transform.gameObject.activeSelf)
            {
                shownRewards++;
            }
        }
        // With no active reward frames, the panel collapses to the empty layout: a fixed 145 by
        // 104 size with the title hidden.
        if (shownRewards <= 0)
        {
            SetChallengeEmpty();
        }
        // A node already under the scroller when the scene loads opens silently, since fewer than
        // ten frames have run.
        if (updateFrames == 10)
        {
            this.appearSound.PlayDelayed(0.2f);
        }
        foreach (var tween in menuItems)
        {
            tween.startTween();
        }
        
    }

    private void HideQuestInfo()
    {

        if (!visible)
        {
            return;
        }
        visible = false;
        foreach (var tween in menuItems)
        {
            tween.reverseTween();
        }

    }
    public void StartChallenge()
    {
        if (PlayerPrefs.GetInt("Strength") - 1 >= 0) {
        PlayerPrefs.SetInt("Strength", PlayerPrefs.GetInt("Strength") - 1);
        GalaxyMapUI.singleton.Challenge(this.data);
        // The event name uses the object name without spaces, so "Quest 3" logs
        // galaxymap_start_Quest3.
        CustomAnalytics.singleton.LogEvent("galaxymap_start_" + base.name.Replace(" ", string.Empty));
    }
    else { print("体力不足"); GalaxyMapUI.singleton.energyBack.SetActive(true); }
    }
    public void BuffStartChallenge()
    {
        if (PlayerPrefs.GetInt("Strength") - 1 >= 0)
        {
            TryGetStartBuffByAd();
        }
        else { print("体力不足"); GalaxyMapUI.singleton.energyBack.SetActive(true); }
    }

    public void TryGetStartBuffByAd()
    {
        // Every node sets singleton in Awake, so the node asking for the ad points it back to
        // itself first.
        singleton = this;
        InteractiveManager.AdType = "GetStartBuff";
        InteractiveManager.Instance.ShowVideoAD();
    }

    public void GetStartBuffByAd()
    {
        // Spends one Strength point with no balance check of its own, then sets doubleReward
        // before starting the challenge.
        PlayerPrefs.SetInt("Strength", PlayerPrefs.GetInt("Strength") - 1);
        RemoteConfig.singleton.doubleReward = true;
        GalaxyMapUI.singleton.Challenge(this.data);
        CustomAnalytics.singleton.LogEvent("galaxymap_start_" + base.name.Replace(" ", string.Empty));
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "scroller")
        {
            ShowQuestInfo();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "scroller")
        {
            HideQuestInfo();
        }
    }

    private void Update()
    {
        // Stops at 10, so the counter never grows past the value ShowQuestInfo checks.
        if (updateFrames < 10)
        {
            updateFrames++;
        }
    }
    
}
