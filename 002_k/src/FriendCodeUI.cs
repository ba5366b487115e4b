using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FriendCodeUI : MonoBehaviour
{
    public DimmerPanel dimmerPanel;
    public MenuScaleTween[] menuItems;
    public Image shareImage;
    public Sprite androidShareIcon;
    public Sprite iOSShareIcon;
    public TextMeshProUGUI inviteURL;
    private bool visible;

    public FriendCodeUI()
    {
    }

    private void Awake()
    {
        this.Disable();
    }
	

    public void ShareCode()
    {
    }

    public void ShowFriendCode()
    {
        // No early return here, so calling it again replays the tweens.
        this.visible = true;
        // The link is rebuilt from the current token every time the panel is shown.
        inviteURL.text = "https://invite.example/?invite=" + UserData.InviteToken;
        this.Enable();
#if UNITY_IOS
        shareImage.sprite = iOSShareIcon;
#else
        shareImage.sprite = androidShareIcon;
#endif
        foreach (var scaleTween in this.menuItems)
        {
            scaleTween.startTween();
        }
        if (dimmerPanel != null)
        {
            dimmerPanel.Dim(0.4f);
        }
    }

    public void HideFriendCode()
    {
        if (!this.visible)
        {
            return;
        }
        this.visible = false;
        // Only the tweens reverse. Nothing here deactivates the object after hiding.
        foreach (var scaleTween in this.menuItems)
        {
            scaleTween.reverseTween();
        }
        if (dimmerPanel != null)
        {
            dimmerPanel.Dim(0f);
        }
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
