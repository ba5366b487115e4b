/*
 * Shows a queue of text lines in a framed dialog with a portrait, one line per tap. ShowDialog
 * activates the object, starts ShowText and waits until Dismiss sets finished. Tap either skips
 * the current line's reveal, shows the next line, or dismisses the dialog once the queue is empty.
 * While a Game singleton exists, Update and Tap act only in MenuState.Dialog, which ShowText sets
 * and Dismiss restores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Dialog : MonoBehaviour
{
    public TMPReadText dialogText;
    public MenuTween dialogFrame;
    public MenuTween portrait;
    public TouchIcons touchIcon;
    public AudioSource audioSource;
    public Image touchBlocker;
    bool visible;
    bool started;
    bool _finished;
    List<string> dialog;

    public bool finished
    {
        get
        {
            return _finished;
        }
    }
     
    void Start ()
    {
        Disable();
	}
	
	void Update ()
    {
        if (!started)
        {
            return;
        }
        if (!visible)
        {
            return;
        }
        if (Game.singleton != null)
        {
            if (Game.singleton.menuState != MenuState.Dialog)
            {
                return;
            }
        }
        // The tap hand appears once the current line has fully revealed; NextMessage hides it
        // again.
        if (!dialogText.reading)
        {
            touchIcon.ShowHand(HandType.Tap);
        }
    }

    public void Tap()
    {
        if (!started)
        {
            return;
        }
        if (!visible)
        {
            return;
        }
        if (Game.singleton != null)
        {
            if (Game.singleton.menuState != MenuState.Dialog)
            {
                return;
            }
        }
        if (dialogText.reading)
        {
            dialogText.SkipToEnd();
        }
        else
        {
            if (dialog.Count > 0)
            {
                NextMessage();
            }
            else
            {
                Dismiss();
            }
        }
    }

    /// <summary>
    /// Needs at least one line in the queue, since First throws on an empty list. The line is
    /// shown, then removed.
    /// </summary>
    void NextMessage()
    {
        dialogText.ShowText(dialog.First());
        dialog.RemoveAt(0);
        touchIcon.HideHand();
    }

    /// <summary>
    /// Show the specified dialog with an optional delay.
    /// </summary>
    /// <param name="dialog">Dialog lines.</param>
    /// <param name="delay">Delay.</param>
    public IEnumerator ShowText(List<string> dialog, float delay = 0)
    {
        // visible is set before the delay, so a second call during the wait returns at once.
        // started is only set after it, so Tap and Update ignore input until then.
        if (visible)
        {
            yield break;
        }
        visible = true;
        _finished = false;
        touchBlocker.raycastTarget = true;

        if (delay>0)
        {
            yield return new WaitForSeconds(delay);
        }

        started = true;
        // Keeps the caller's list itself, so the caller's list is emptied as lines are shown.
        this.dialog = dialog;
        NextMessage();
        audioSource.PlayOneShot(ResourceSystem.singleton.dialogAppearClip);
        dialogFrame.startTween();
        portrait.startTween();
        if (Game.singleton != null)
        {
            Game.singleton.SetMenuState(MenuState.Dialog);
        }

    }

    public void Dismiss()
    {
        if (!visible)
        {
            return;
        }
        visible = false;
        started = false;
        touchBlocker.raycastTarget = false;
        // Setting finished releases the WaitUntil in ShowDialog. The object is deactivated only
        // after the frame tween finishes.
        _finished = true;
        dialogFrame.reverseTween().setOnComplete(Disable);
        portrait.reverseTween();
        audioSource.PlayOneShot(ResourceSystem.singleton.endSentenceClip);
        if (Game.singleton != null)
        {
            Game.singleton.RestorePreviousMenuState();
        }
    }

    /// <summary>
    /// delay, in seconds, is passed to ShowText.
    /// </summary>
    public IEnumerator ShowDialog(List<string> dialog, float delay = 0f)
    {
        // Activated first because a coroutine cannot be started on an inactive GameObject.
        Enable();
        StartCoroutine(ShowText(dialog, delay));
        yield return new WaitUntil(() => this.finished);
    }

    void Disable()
    {
        this.gameObject.SetActive(false);
    }

    void Enable()
    {
        this.gameObject.SetActive(true);
    }
}
