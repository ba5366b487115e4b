/*
 * Connects the follow components to the car body in Awake and lengthens or shortens the follow
 * distance when the window aspect differs from 16:9. Center tweens the follow offset to a zoomed
 * centred view, and Follow tweens it back to the offset captured in Awake. Both first cancel any
 * tween on this object so they never fight.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    public ObjectFollow cameraObjectFollow;
    public CarFollowCamera carFollowCamera;
    public Camera cam;
    public GameObject kickbackTarget;

    public CarControl carToFollow;

    public Camera uiCamera;
    Vector3 initialFollowOffset;

    public Transform mainCameraGameParent;

    private void Awake()
    {
        cameraObjectFollow.followTarget = carToFollow.body.transform;
        carFollowCamera.rigidbodyToFollow = carToFollow.body;

        // Captured before any tween runs, so Follow always returns to the configured starting
        // offset.
        initialFollowOffset = cameraObjectFollow.currentOffset;

        float targetaspect = 1.77777777778f;

        // determine the game window's current aspect ratio
        float windowaspect = Camera.main.aspect;

        // current viewport height should be scaled by this amount
        if (!Mathf.Approximately(targetaspect, windowaspect))
        {
            // Example: a 4:3 window (1.333) gives 1.778 / 1.333 ≈ 1.33, so the distance grows by a
            // third; windows wider than 16:9 shrink it.
            var distanceScale = targetaspect / windowaspect;
            
            cameraObjectFollow.distance *= distanceScale;
        } 
    }

    public void Center(float zoom, float speed = 2f)
    {
        LeanTween.cancel(gameObject);

        LeanTween.value(gameObject, cameraObjectFollow.currentOffset, new Vector3(0, 0, zoom), speed)
            .setEase(LeanTweenType.easeInOutSine)
            .setOnUpdate((Vector3 val) =>
            {
                cameraObjectFollow.currentOffset = val;
            });
    }

    public void Follow(float speed = 0.5f)
    {
        LeanTween.cancel(gameObject);

        LeanTween.value(gameObject, cameraObjectFollow.currentOffset, initialFollowOffset, speed)
            .setOnUpdate((Vector3 val) =>
            {
                cameraObjectFollow.currentOffset = val;
            });
    }

    public void ReparentMainCamera(Transform parent)
    {
        // RestoreCameraParent undoes this by returning the main camera to mainCameraGameParent.
        Camera.main.transform.parent = parent;
    }

    public void RestoreCameraParent()
    {
        Camera.main.transform.parent = mainCameraGameParent;
    }
}
