/*
 * Lazily creates one BillingManager that persists across scenes and answers purchase checks from
 * saved user data. IsProductPurchased returns true only for the free-checkpoints product id, and
 * only while UserData.FullGameUnlocked is set.
 */
using UnityEngine;

public class BillingManager: MonoBehaviour
{
    private static BillingManager _singleton;
    
    public static BillingManager singleton
    {
        get
        {
            // Unity's bool test on a component treats a destroyed instance as missing, so a fresh
            // object is also built after destruction.
            if (!_singleton)
            {
                var BillingManagerObject = new GameObject("BillingManager");
                DontDestroyOnLoad (BillingManagerObject);
                _singleton = BillingManagerObject.AddComponent <BillingManager>();
            }
                
            return _singleton;
        }
    }

    public void Boo()
    {
        
    }
    
    void Start()
    {
    }

    public bool IsProductPurchased(string id)
    {
        bool iapFreeUnlocked = id == InAppPurchase.FreeCheckpoints.id() && UserData.FullGameUnlocked;
        return iapFreeUnlocked;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
}
