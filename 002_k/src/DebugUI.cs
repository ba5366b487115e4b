/*
 * After a 0.5 delay, shows the track generator's seed in debug builds and destroys this GameObject
 * in any other build.
 */
using UnityEngine;

public class DebugUI : MonoBehaviour
{
    public SuperTextMesh text;

    private void Start()
    {
        Utils.DelayedBlock(delegate
        {
            if (Debug.isDebugBuild)
            {
                this.text.Text = "seed " + Game.singleton.trackGen.seed;
            }
            else
            {
                Destroy(base.gameObject);
            }
        }, 0.5f);
    }
}
