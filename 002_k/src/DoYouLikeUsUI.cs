/*
 * Runs the rate-the-game prompt. ShowReview counts the attempt, stores the current UTC time and
 * logs an analytics event. TimeToAskForReview allows fewer than three attempts at least 24 hours
 * apart, and a like jumps the count to 3 so the prompt is not offered again.
 */
using UnityEngine;

public class DoYouLikeUsUI : MonoBehaviour
{
    public DimmerPanel dimmerPanel;
    public MenuScaleTween[] menuItems;
    private bool visible;

    public DoYouLikeUsUI()
    {
    }

    private void Awake()
    {
        this.Disable();
    }

    private void Update()
    {
        if (this.visible && Input.GetKeyDown(KeyCode.Escape))
        {
            this.Dismiss();
        }
    }

    public void ShowReview()
    {
        this.visible = true;
        this.Enable();
        foreach (var scaleTween in this.menuItems)
        {
            scaleTween.startTween();
        }
        if (dimmerPanel != null)
        {
            dimmerPanel.Dim(0.4f);
        }
        // Incremented before logging, so the first showing logs the suffix 1, and the later skip,
        // like or dislike events share that number.
        UserData.ReviewAttempt++;
        // Stored as ToBinary and read back with FromBinary in TimeToAskForReview.
        UserData.LastReviewRequestDate = System.DateTime.UtcNow.ToBinary();
        CustomAnalytics.singleton.LogEvent("rate_us_popup_show_" + UserData.ReviewAttempt);
    }

    /// <summary>
    /// Needs at least three menu items. visible clears when the first item's tween finishes, and
    /// the object deactivates when the third item's tween finishes.
    /// </summary>
    public void HideReview()
    {
        if (!this.visible)
        {
            return;
        }

        foreach (var scaleTween in this.menuItems)
        {
            scaleTween.reverseTween();
        }
        this.menuItems[0].reverseTween().setOnComplete(delegate
        {
            this.visible = false;
        });
        this.menuItems[2].reverseTween().setOnComplete(new System.Action(this.Disable));
        if (dimmerPanel != null)
        {
            dimmerPanel.Dim(0f);
        }
    }

    public bool TimeToAskForReview()
    {
        // Example: after a second attempt at noon UTC, the prompt is allowed again after noon UTC
        // the next day; after the third attempt it is not allowed at all.
        return UserData.ReviewAttempt < 3 && System.DateTime.UtcNow > System.DateTime.FromBinary(UserData.LastReviewRequestDate).AddHours(24.0);
    }

    public void Dismiss()
    {
        CustomAnalytics.singleton.LogEvent("rate_us_popup_skip_" + UserData.ReviewAttempt);
        this.HideReview();
    }

    public void MeLike()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.bravelor.roadwarriors");
        this.HideReview();
        CustomAnalytics.singleton.LogEvent("rate_us_popup_like_" + UserData.ReviewAttempt);
        UserData.ReviewAttempt = 3;
    }

    public void NoLike()
    {
        this.HideReview();
        CustomAnalytics.singleton.LogEvent("rate_us_popup_dislike_" + UserData.ReviewAttempt);
    }

    private void Disable()
    {
        base.gameObject.SetActive(false);
    }

    private void Enable()
    {
        base.gameObject.SetActive(true);
    }
}
