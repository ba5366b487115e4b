using UnityEngine;

/// <summary>
/// Lazily created persistent singleton holding values that change how a race pays out.
/// </summary>
public class RemoteConfig : MonoBehaviour
{
    private static RemoteConfig _singleton;

    public static RemoteConfig singleton
    {
        get
        {
            if (!_singleton)
            {
                var remoteConfigObject = new GameObject("RemoteConfig");
                DontDestroyOnLoad(remoteConfigObject);
                _singleton = remoteConfigObject.AddComponent<RemoteConfig>();
            }

            return _singleton;
        }
    }

    /// <summary>
    /// Doubles the next banked coins: set by the start buff, cleared once the coins are banked.
    /// </summary>
    public bool doubleReward;

    public void Boo()
    {

    }
}
