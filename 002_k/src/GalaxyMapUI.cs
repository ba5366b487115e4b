/*
 * Runs the galaxy map scene. Awake registers the singleton and locks scrolling and quest taps.
 * Start plays the intro, zooms the main camera, and turns input back on when the zoom ends. It
 * then hides quest packs beyond the player's saved progress and restores the last scroll position.
 * Choosing a challenge or returning to the ship hides the UI, waits briefly and loads the next
 * scene; the challenge path also saves the scroll position that Start reads back.
 */
using System.Collections;
using System.Collections.Generic;
using FullInspector;
using UnityEngine;

public class GalaxyMapUI : BaseBehavior
{
    public static GalaxyMapUI singleton;
    [Header("tweens")]
    public MenuScaleTween touchIcon;
    public MenuTween[] menuItems;
    public TransitionPanel transitionPanel;

    [Header("CameraStuff")]
    public GameObject camera1;
    public GameObject camera2;
    public HedgehogTeam.EasyTouch.EasyTouchInput ez;

    private bool touchIconHidden;
    public GameObject GalaxyMapQuestPrefab;

    public ChallengeData challenge;
    public Transform questParent;
    public Sprite QuestIconNew;
    public Sprite QuestIconPartial;
    public Sprite QuestIconDone;
    public Color QuestPartialColor;
    public Color QuestDoneColor;
    public List<GalaxyMapQuest[]> QuestPacks;
    public UnityEngine.UI.ScrollRect scrollRect;
    public CircleCollider2D questCollider;

    public GameObject bananaQuest;

    public GameObject energyBack;

    int progress = 0;

    public bool unlockAll = false;

    public AudioSource source;

    protected override void Awake()
    {
        base.Awake();
        singleton = this;
        // Input stays off until the camera zoom in Start completes, so taps and drags cannot land
        // mid-animation.
        questCollider.enabled = false;
        scrollRect.enabled = false;
        if (unlockAll)
        {
            progress = 999; //All unlocked
        }
        if(UserData.BananaCounter >= GameValues.BANANA_COUNT_REQUIRED)
        {
            bananaQuest.SetActive(true);
        }

    }

    // Use this for initialization
    void Start()
    {
        ShowUI();
        source.Play();
        LeanTween.moveLocalZ(Camera.main.gameObject, 80f, 1f)
                .setEaseOutCubic().setOnComplete(() =>
                {
                    questCollider.enabled = true;
                    scrollRect.enabled = true;
                });
        // Packs are walked in order and progress can rise along the way, so each pack is tested
        // against what earlier packs and its own first quest set. Example: if only pack 0's first
        // quest is Done, progress becomes 2, pack 1 stays shown and packs 2 onward are hidden.
        for(int k = 0; k < QuestPacks.Count; k++)
        {
            var pack = QuestPacks[k];

            for(int i = 0; i < pack.Length; i++)
            {
                var quest = pack[i];
                ChallengeSaveData saveData = UserData.ChallengesSaveData.ChallengeSaveDataForChallenge(quest.data);
                if (saveData.State == ChallengeCompleteState.Done 
                    || saveData.State == ChallengeCompleteState.Partial)
                {
                    if (i == 0)
                    {
                        // With unlockAll in the editor, the 999 from Awake is kept; otherwise
                        // saved completion decides progress.
                        if (!unlockAll || !Application.isEditor)
                        {
                            progress = k + 2;
                        }
                    }
                }


                if (k == 0) //Skip the first quest pack, represents the tutorial
                    continue;

                if (progress <= k)
                {
                    quest.gameObject.SetActive(false);
                    // Both the quest and the parent of its follow target are switched off, so
                    // neither shows for a locked pack.
                    quest.objectFollowUI.followTarget.parent.gameObject.SetActive(false);
                }
            }

        }

        scrollRect.normalizedPosition = UserData.ChallengesSaveData.LastKnownGalaxyPosition;
    }

    void ShowUI()
    {
        transitionPanel.Hide(TransitionDirection.Up);
        foreach (MenuTween menuTween in menuItems)
        {
            menuTween.startTween();
        }
        touchIcon.startTween();
    }

    void HideUI()
    {
        foreach (MenuTween menuTween in menuItems)
        {
            menuTween.reverseTween();
        }
        touchIcon.reverseTween();
    }


    void FixedUpdate()
    {
        // Mirrors camera1 through the world origin on each physics step; camera1 at (1, 2, 3) puts
        // camera2 at (-1, -2, -3).
        camera2.transform.position = Vector3.zero - camera1.transform.position;
    }

    public void HideTouchIcon()
    {
        if (!touchIconHidden)
        {
            touchIconHidden = true;
            touchIcon.reverseTween();
        }
    }

    public void ToShip()
    {
        energyBack.SetActive(false);
        StartCoroutine(BackToShip());
    }

    public void Challenge(ChallengeData challenge)
    {
        RaceManager.singleton.SetChallenge(challenge);
        StartCoroutine(ToChallenge());
    }

    IEnumerator ToChallenge()
    {
        HideUI();
        // Saved before leaving so that Start can restore the same scroll offset on return.
        UserData.ChallengesSaveData.SaveGalaxyMapPosition(scrollRect.normalizedPosition);
        // The realtime wait runs even when the time scale is zero, giving the hide tweens a moment
        // before the scene transition.
        yield return new WaitForSecondsRealtime(.1f);
        transitionPanel.TransitionTo(R.Scene.ChallengeCinematic);
    }

    IEnumerator BackToShip()
    {
        HideUI();
        yield return new WaitForSecondsRealtime(.1f);
        transitionPanel.TransitionTo(R.Scene.PlayerShip);
    }
}
