using UnityEngine;

/// <summary>
/// Receives the links the game is opened with. Lazily created and kept across scene loads.
/// </summary>
public class UnityDeeplinks : MonoBehaviour
{
    private static UnityDeeplinks _singleton;

    public static UnityDeeplinks singleton
    {
        get
        {
            if (!_singleton)
            {
                var deeplinksObject = new GameObject("UnityDeeplinks");
                DontDestroyOnLoad(deeplinksObject);
                _singleton = deeplinksObject.AddComponent<UnityDeeplinks>();
            }

            return _singleton;
        }
    }

    public void Boo()
    {

    }
}
