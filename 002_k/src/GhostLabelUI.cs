/*
 * Shows a name tag, driver icon and pointer that follow a ghost car's transform. It shrinks the
 * pointer as the ghost gets farther from the player's car. FollowTarget shows the UI and
 * HideLoadingModal hides it again; Update only runs while it is shown, so target is set by then.
 */
using UnityEngine;
using UnityEngine.UI;

public class GhostLabelUI : MonoBehaviour 
{
	bool visible;
	
	public ObjectFollowUI nameTag;
	public Text nameLabel;
	public Image ghostIcon;
	public ObjectFollowUI pointerFollow;
    private RectTransform pointerTransform;
    public Image driverPortrait;
    private Transform target;
	
	void Awake () {
		Disable();
	}

    private void Start() {
        pointerTransform = pointerFollow.GetComponent<RectTransform>();
    }

    void Update() {
        ScaleFromDistance(target, Game.singleton.playerCar.body.transform);
    }
	
	public void FollowTarget(Transform target, string text, Sprite driverIcon) {
		// A second call while the UI is shown is ignored, so the first target stays.
		if(visible) 
			return;

        this.target = target;

		visible = true;
		Enable();
		
		nameTag.followTarget = target;
		nameLabel.text = text;
		ghostIcon.sprite = driverIcon;
		pointerFollow.followTarget = target;
        driverPortrait.sprite = driverIcon;
	}

    void ScaleFromDistance(Transform target, Transform player) {
        // Scale falls linearly with horizontal distance and is clamped to 0.5–1. At 30 units apart
        // it is 1 - 0.3 = 0.7; at 50 or more it is 0.5.
        float scale = Mathf.Clamp((1f - Mathf.Abs(player.position.x - target.position.x) / 100f), 0.5f, 1f);
        pointerTransform.localScale = new Vector3(scale, scale, 1);
    }

    public void HideLoadingModal() {
		if(!visible) 
			return;

		visible = false;
		Disable();
	}

	void Disable() {
		this.gameObject.SetActive(false);
	}
	
	void Enable() {
		this.gameObject.SetActive(true);
	}
}
