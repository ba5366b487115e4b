/*
 * Plays the timed challenger intro and then loads the Game scene. Awake sets the portrait and name
 * from the current challenge and starts StartSequence, which after about 4.9 s of real time starts
 * EndSequence to reverse the tweens and transition away. The waits use real time, so
 * Time.timeScale does not stretch them.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Shows the cinematic on Challenge Sequence
/// </summary>
public class ChallengerCinematic : MonoBehaviour
{
    [Header("Challenger")]
    public Sprite challengerSprite;
    public Image challengerImage;

    [Header("Tweens")]
    public MenuTween[] menuItems;
    public MenuScaleTween bgTween;
    public TransitionPanel transitionPanel;

    [Header("effects")]
    public ParticleSystem flash;
    public ParticleSystem stripes;
    public AudioSource characterAppear;
    public AudioSource twinkleAudio;
    public TextMeshProUGUI challengerName;
    private bool flipped = false;

    public void SetChallenger () {
        // When the portrait equals the challenger, the image is mirrored horizontally and flipped
        // is remembered.
        if (RaceManager.singleton.Challenge.challengerPortrait == RaceManager.singleton.Challenge.challenger) {
            Vector3 scale = challengerImage.rectTransform.localScale;
            scale.x = -scale.x;
            challengerImage.rectTransform.localScale = scale;
            flipped = true;
        }

        challengerImage.sprite = RaceManager.singleton.Challenge.challengerPortrait;
        challengerName.text = RaceManager.singleton.Challenge.challengeName;
    }

    void Awake()
    {
        SetChallenger ();
        StartCoroutine(StartSequence());
    }

    IEnumerator StartSequence()
    {
      
        transitionPanel.Hide(TransitionDirection.Up);
        twinkleAudio.PlayDelayed(0.35f);
        characterAppear.Play();
        yield return new WaitForSecondsRealtime(0.7f);
        bgTween.startTween();
        foreach (MenuTween item in this.menuItems) {
            item.startTween();
        }

        yield return new WaitForSecondsRealtime(1);

        // The sign of the target x follows flipped, so the growing portrait stays mirrored while
        // it scales to 2.2 over 3 s.
        challengerImage.gameObject.LeanScale (new Vector3 (flipped ? -2.2f : 2.2f, 2.2f, 2.2f), 3f);

        flash.Emit(1);
        stripes.SetEmissionRate(50);
        // 3.2 s is just past the 3 s scale tween, so the zoom finishes before the scene ends.
        yield return new WaitForSecondsRealtime(3.2f);

        StartCoroutine(EndSequence());
    }

    IEnumerator EndSequence()
    {

        foreach (MenuTween item in this.menuItems)
        {
            item.reverseTween();
        }
        transitionPanel.TransitionTo(R.Scene.Game);
        yield return null;
    }
}
