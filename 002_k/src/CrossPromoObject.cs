/// <summary>
/// Immutable holder for one promoted app: an id, its App Store and Play Store ids, and a scheme,
/// all fixed at construction.
/// </summary>
public class CrossPromoObject
{
    public readonly string id;

    public readonly string appStoreId;

    public readonly string playStoreId;

    public readonly string scheme;

    public CrossPromoObject(string id, string appStoreId, string playStoreId, string scheme)
    {
        this.id = id;
        this.appStoreId = appStoreId;
        this.playStoreId = playStoreId;
        this.scheme = scheme;
    }
}
