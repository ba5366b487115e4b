/*
 * Keeps one music object alive across scene loads while play stays in the shop or garage. The
 * first instance becomes the singleton and survives loads, and later ones destroy themselves.
 * Loading any other scene destroys it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GarageMusic : MonoBehaviour
{
    private static GarageMusic _singleton;
    public static GarageMusic singleton
    {
        get
        {
            return _singleton;
        }
    }

    void Awake()
    {
        if (_singleton != null)
        {
            Debug.LogWarning("Multiple GarageMusic instances detected, removing duplicate.");
            Destroy(gameObject);
        }
        else
        {
            _singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        // A duplicate also subscribes here, but its OnDestroy removes the handler again.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != R.Scene.Shop && scene.name != R.Scene.Garage)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }
}
