using UnityEngine;

/// <summary>
/// Handles the credits screen.
/// </summary>
public class CreditsEvents : MonoBehaviour
{
    /******* State *******/
    // Tweens
    public TransitionPanel transitionPanel;

    public MenuTween[] menuItems;

    void Start() {
        transitionPanel.Hide(TransitionDirection.Up);
        foreach (MenuTween item in this.menuItems)
        {
            item.startTween();
        }
    }

    void Update()
    {
#if UNITY_STANDALONE || UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.Escape)) {
            StartPlayership ();
        }
#elif UNITY_ANDROID || UNITY_IOS
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StartPlayership();
        }
#endif
    }

    public void StartPlayership()
    {
        foreach (MenuTween item in this.menuItems)
        {
            item.reverseTween();
        }
        Utils.DelayedBlock(() => transitionPanel.TransitionTo(R.Scene.Settings), 0.4f);

    }

  
    public void DebugThign()
    {

    }
}
