/*
 * Shows the buy face when coins cover a loot crate and the shop face otherwise, checking the
 * balance on Awake and whenever UpdateButton is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class GaragePartBuyButton : MonoBehaviour
{
    public GameObject buyButton;
    public GameObject shopButton;

    // Use this for initialization
    void Awake()
    {
        UpdateButton();
    }

    public void UpdateButton()
    {
        if (UserData.Coins < GameValues.LOOTCRATE_COST)
        {
            shopButton.SetActive(true);
            buyButton.SetActive(false);
        }
        else
        {
            shopButton.SetActive(false);
            buyButton.SetActive(true);
        }
    }
}
