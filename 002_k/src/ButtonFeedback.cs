/*
 * On ClickMe, plays the shared press clip and squashes the object 0.3 wider and 0.2 shorter than
 * its Start scale, then bounces it back to that scale over 1 s on estimated time.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ButtonFeedback : MonoBehaviour {

    Vector3 startSize;
    public AudioSource audioSource;
	void Start () {
        startSize = transform.localScale;
	}

    public void ClickMe()
    {
        audioSource.PlayOneShot(ResourceSystem.singleton.buttonPressClip);
        transform.localScale = new Vector3(startSize.x + 0.3f, startSize.y - 0.2f, startSize.z);
        LeanTween.scale(this.gameObject, startSize, 1f).setEase(LeanTweenType.easeOutBounce).setUseEstimatedTime(true);
    }
}
