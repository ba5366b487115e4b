using UnityEngine;

    /// <summary>The Pool Reference is a component that is
    /// required on objects instantiated by the
    /// pool.
    /// 
    /// <para>References its prefab to speed up searching
    /// the pool set and finding its self and releasing
    /// itself.
    /// </para>
    /// </summary>

    public class PoolReference : MonoBehaviour {
        /// <summary>
        /// Set by the pool on the prefab and on every instance; Release uses it to find the pool.
        /// </summary>
        public GameObject prefabReference;
        /// <summary>
        /// Invoked on the next Release, then reset to a no-op.
        /// </summary>
        public System.Action willReleaseHandler = () => {};
    }
