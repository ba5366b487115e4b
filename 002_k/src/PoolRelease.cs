using UnityEngine;

    /// <summary>The Pool Release component is a convenience component
    /// to send automatically release the spawned prefab instance
    /// 
    /// <para>Add to the root component in the prefab you want automatically
    /// released back into the pool on re-enable. Sends the prefab instance
    /// back to the pool after the delay
    /// </para>
    /// </summary>

	public class PoolRelease : MonoBehaviour {
		/// <summary>
		/// Skips the OnEnable that Instantiate fires on an active prefab. Only later activations,
		/// such as each pool Get, schedule the release.
		/// </summary>
		bool firstEnable = true;

		public float delay = 2;

        void OnEnable() {
			if(firstEnable) {
				firstEnable = false;
				return;
			}

            PoolSystem.singleton.Release(gameObject, delay);
        }
    }
