using UnityEngine;

/// <summary>
/// Keeps the phone's audio session in step with the sound options. Only iOS has a session to set;
/// elsewhere Refresh has nothing to do.
/// </summary>
public class SetupAudioSession : MonoBehaviour
{
    private static SetupAudioSession _singleton;

    public static SetupAudioSession singleton
    {
        get
        {
            if (!_singleton)
            {
                var sessionObject = new GameObject("SetupAudioSession");
                DontDestroyOnLoad(sessionObject);
                _singleton = sessionObject.AddComponent<SetupAudioSession>();
            }

            return _singleton;
        }
    }

    public void Refresh()
    {
    }
}
