/*
 * Redraws a two-point line from origin to target every frame, in the editor as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LineRendererTargets : MonoBehaviour {

    public LineRenderer line;
    public Transform origin;
    public Transform target;

    void Awake() {
        // Replaces any line set in the inspector with this object's LineRenderer.
        line = GetComponent<LineRenderer>();
    }

    void Update() {
        if(origin == null || target == null) {
            return;
        }

        line.SetPosition(0, origin.position);
        line.SetPosition(1, target.position);
    }
}
