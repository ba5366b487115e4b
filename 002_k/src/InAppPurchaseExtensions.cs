/// <summary>
/// The store product id of each purchase.
/// </summary>
public static class InAppPurchaseExtensions
{
    public static string id(this InAppPurchase purchase)
    {
        return purchase.ToString();
    }
}
