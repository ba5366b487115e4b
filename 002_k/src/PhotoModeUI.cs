/*
 * Runs photo mode. Opening it freezes time and parents the main camera under photoModeParent,
 * which pinch, drag and twist gestures move and rotate. Movement is kept within bounds derived
 * from the camera frustum at the battle distance. TakePhoto renders screenshotCam into a texture
 * and shows it as a polaroid with a flash and share UI. GoBackToPause either closes that preview
 * or leaves photo mode for the pause panel, and HidePhotoModeUI puts the camera back where it was.
 */
using SickDev.DevTools;
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class PhotoModeUI : MonoBehaviour {

	public MenuTween[] menuItems;
    public CanvasGroup flashCanvasGroup;
    private bool visible;
    private Vector3 originalPosition;
    public Camera screenshotCam;
    public GameObject photoModeParent;
    private Rect initialRect;
    private Rect currentRect;
    public MenuScaleTween polaroidTween;
    public MenuTween shareUiTween;
    public MenuTween takePictureButtonTween;
    public UnityEngine.UI.RawImage polaroidImage;
    private bool shotPhoto = false;
    private float dpi;
    public UnityEngine.UI.Image watermarkRWSprite;
    public GameObject watermarkCanvas;
    private Vector3 previousCameraLocalPosition;
    private Quaternion previousCameraLocalRotation;
    private Transform previousCameraParent;
    public GameObject uiParentExceptPHotoMode;

    void Awake()
    {
        watermarkRWSprite.sprite = Localisation.TitleScreenSprite();
        Disable();

        // Screen.dpi can report 0 or less; the fallback of 1 keeps the gesture divisions finite
        // and uses raw pixel deltas.
        dpi = Screen.dpi <= 0 ? 1 : Screen.dpi;
    }

    private void UpdateCurrentRect(bool setinitialRect = false)
    {
        // View height at distance d is 2·d·tan(fov/2). The constant is negated, so it is held as a
        // negative z. E.g. distance 10 and fov 60 give about 11.55 units, and aspect 16:9 gives
        // about 20.5 units wide.
        float screenVerticalWorldSize = 2f * -GameValues.BATTLE_INITIAL_CAMERA_DISTANCE * Mathf.Tan(screenshotCam.fieldOfView * .5f * Mathf.Deg2Rad);
        float screenHorizontalWorldSize = screenVerticalWorldSize * screenshotCam.aspect;

        Rect r = new Rect
        (
            new Vector2(photoModeParent.transform.position.x - screenHorizontalWorldSize / 2f, photoModeParent.transform.position.y - screenVerticalWorldSize / 2f),
            new Vector2(screenHorizontalWorldSize, screenVerticalWorldSize)
        );

        // initialRect is captured once when photo mode opens; currentRect is recomputed around the
        // rig on each gesture.
        if (setinitialRect)
            initialRect = r;
        else
            currentRect = r;
    }

    private Vector3 ClampPosition(Vector3 pos)
    {
        // x and y may stray up to half the current view size past the initial view's edges. z
        // stays between the starting camera z and -1, so pinching can move the camera in but never
        // back past where it started. Mathf.Clamp expects originalPosition.z at or below -1.
        pos.x = Mathf.Clamp(pos.x, initialRect.xMin - currentRect.width / 2f, initialRect.xMax + currentRect.width / 2f);
        pos.y = Mathf.Clamp(pos.y, initialRect.yMin - currentRect.height / 2f, initialRect.yMax + currentRect.height / 2f);
        pos.z = Mathf.Clamp(pos.z, originalPosition.z, -1f);

        return pos;
    }

    public void Pinching(Gesture gesture)
    {
        if (!visible || shotPhoto)
            return;

        UpdateCurrentRect();

        var position = photoModeParent.transform.position;
        // Pinch distance divided by dpi moves the rig along z.
        position.z += gesture.deltaPinch / dpi;
        position = ClampPosition(position);

        photoModeParent.transform.position = position;
    }

    public void Dragging(Gesture gesture)
    {
        if (!visible || shotPhoto)
            return;

        UpdateCurrentRect();

        var position = photoModeParent.transform.position;
        var delta = gesture.deltaPosition / dpi;
        // The delta is rotated by the rig's twist so a drag follows the screen axes, and it is
        // subtracted so the camera moves against the finger and the scene follows it.
        position -= photoModeParent.transform.rotation * delta;
        position = ClampPosition(position);

        photoModeParent.transform.position = position;
    }

    public void Twisting(Gesture gesture)
    {
        if (!visible || shotPhoto)
            return;

        UpdateCurrentRect();

        Vector3 euler = photoModeParent.transform.rotation.eulerAngles;
        euler.z -= gesture.twistAngle;
        photoModeParent.transform.eulerAngles = euler;
    }

	public void ShowPhotoModeUI()
    {
        if (visible)
            return;

        visible = true;
        shotPhoto = false;
        Game.singleton.SetMenuState(MenuState.PhotoMode, false);
        Game.singleton.SetTimeScale(0, 0);
        CustomAnalytics.singleton.LogEvent("photo_mode_show");
        Game.singleton.playerCar.engineSource.Pause();

        Enable();
        foreach (MenuTween t in menuItems)
            t.startTween();

        takePictureButtonTween.startTween();

        //cambiando camara
        originalPosition = screenshotCam.transform.position;
        // The rig is placed on the screenshot camera with no rotation before the main camera is
        // parented to it. Parenting keeps the camera's world pose, and later rig moves carry the
        // camera along.
        photoModeParent.transform.position = screenshotCam.transform.position;
        photoModeParent.transform.rotation = Quaternion.identity;

        // The main camera's parent and local pose are saved so HidePhotoModeUI can restore them
        // exactly.
        previousCameraLocalPosition = Camera.main.transform.localPosition;
        previousCameraLocalRotation = Camera.main.transform.localRotation;
        previousCameraParent = Camera.main.transform.parent;
        Camera.main.transform.parent = photoModeParent.transform;

        // Called after the rig is positioned, so the initial bounds centre on the starting view.
        UpdateCurrentRect(true);
        uiParentExceptPHotoMode.SetActive(false);
	}

    public void HidePhotoModeUI()
    {
        if (!visible)
            return;

        visible = false;
        uiParentExceptPHotoMode.SetActive(true);

        Game.singleton.RestorePreviousMenuState();
        Game.singleton.RestorePreviousTimeScale();
        Game.singleton.playerCar.engineSource.Play();

        foreach (MenuTween t in menuItems)
            t.reverseTween();

        // Disable runs when the first menu item's reverse tween completes, hiding this object and
        // the watermark after the exit animation; menuItems needs at least one entry.
        menuItems[0].reverseTween().setOnComplete(Disable);

        Camera.main.transform.parent = previousCameraParent;
        Camera.main.transform.localPosition = previousCameraLocalPosition;
        Camera.main.transform.localRotation = previousCameraLocalRotation;
    }

    private void Disable()
    {
        print("消失了");
        watermarkCanvas.SetActive(false);
        gameObject.SetActive(false);
    }

    private void Enable()
    {
        watermarkCanvas.SetActive(true);
        gameObject.SetActive(true);
        print("quan");
    }

    public void TakePhoto()
    {
        // shotPhoto blocks gestures until GoBackToPause clears it.
        shotPhoto = true;
        // The capture renders screenshotCam into a screen-sized RenderTexture with a 24-bit depth
        // buffer and makes it active so ReadPixels can read it. Afterwards targetTexture and
        // active are cleared and the texture destroyed, so rendering returns to the screen.
        screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);

        screenshotCam.targetTexture = rt;
        screenshotCam.Render();
        RenderTexture.active = rt;
        screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenshot.Apply(false);
        screenshotCam.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);

        flashCanvasGroup.alpha = 1;

        GetComponent<AudioSource>().Play();

        // The flash fades from full alpha to 0 over 0.4 s on estimated time, so it plays while the
        // time scale is 0.
        LeanTween.value(gameObject, 1, 0.0f, 0.4f).setOnUpdate((float val) =>
        {
            flashCanvasGroup.alpha = val;
        }).setEase(LeanTweenType.easeInExpo).setUseEstimatedTime(true);

        polaroidImage.texture = screenshot;
        polaroidTween.startTween();
        shareUiTween.startTween();
        takePictureButtonTween.reverseTween();
        CustomAnalytics.singleton.LogEvent("photo_mode_took_picture");
    }

    Texture2D screenshot;

    void Update()
    {
        if (visible && Input.GetKeyDown(KeyCode.Escape))
            GoBackToPause();
    }

    public void GoBackToPause()
    {
        // Before a photo is taken this leaves photo mode for the pause panel; after a photo it
        // only closes the preview. In both cases the polaroid and share UI reverse and the shutter
        // button tweens back in.
        if (!shotPhoto)
        {
            HidePhotoModeUI();
            Game.singleton.inGameUI.pausePanel.ShowPauzeUI();
        }
        shotPhoto = false;
            polaroidTween.reverseTween();
        shareUiTween.reverseTween();
        takePictureButtonTween.startTween();
    }
}
