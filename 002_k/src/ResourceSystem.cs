using UnityEngine;

/// <summary>
/// The shared sounds, sprites and effects, from the "ResourceSystem" prefab in Resources. Loaded
/// on first use and kept across scene loads, so it is never null.
/// </summary>
public class ResourceSystem : MonoBehaviour
{
    private static ResourceSystem _singleton;

    public static ResourceSystem singleton
    {
        get
        {
            if (!_singleton)
            {
                var resourceObject = Instantiate(Resources.Load<GameObject>(k.Resources.RESOURCE_SYSTEM));
                DontDestroyOnLoad(resourceObject);
                _singleton = resourceObject.GetComponent<ResourceSystem>();
            }

            return _singleton;
        }
    }

    public AudioClip buttonPressClip;
    public AudioClip dialogAppearClip;
    public AudioClip endSentenceClip;
    public AudioClip gunShotClip;
    public AudioClip RockBreakClip;
    public AudioClip carHitGround;
    public AudioClip carJumpClip;
    public AudioClip carLandClip;
    public AudioClip enterSlomoClip;
    public AudioClip exitSlomoClip;

    public Sprite[] driverSprites;
    /// <summary>
    /// Indexed by Trophy.
    /// </summary>
    public Sprite[] trophyImages;

    public BulletImpact bulletImpact;

    /// <summary>
    /// One draw from rng, so a seeded sequence stays in step.
    /// </summary>
    public static Sprite randomDriver(System.Random rng)
    {
        return singleton.driverSprites[rng.Next(singleton.driverSprites.Length)];
    }
}
